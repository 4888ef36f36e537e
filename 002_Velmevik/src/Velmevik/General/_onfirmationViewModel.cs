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
