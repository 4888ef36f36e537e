using UnityEngine;

namespace Velmevik.General
{
    public partial class СonfirmationViewModel : Velmevik.UI.UIController
    {
        [Header("UI Elements")]
        [SerializeField] private Velmevik.UI.LabelController _confirmationMessageLabel;

        public void Accept()
        {
            СonfirmationModel.AcceptAction();
        }
        public void Reject()
        {
            СonfirmationModel.RejectAction();
        }

        /// <summary>
        /// Shows the message and opens the window; it closes after the answer, whichever it is.
        /// The model drops its handlers after each answer, so the closing is added per request.
        /// </summary>
        private void Initialized(string message)
        {
            _confirmationMessageLabel.Text = message;
            СonfirmationModel.OnAccept += CloseWindow;
            СonfirmationModel.OnReject += CloseWindow;
            OpenWindow();
        }

        void OnEnable()
        {
            // Only an enabled dialog receives requests; while disabled, this dialog ignores
            // InitiationСonfirmation.
            СonfirmationModel.OnInitialization += Initialized;
        }
        void OnDisable()
        {
            СonfirmationModel.OnInitialization -= Initialized;
        }
    }
}
