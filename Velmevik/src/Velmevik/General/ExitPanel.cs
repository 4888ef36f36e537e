/*
 * Asks the shared confirmation model to confirm leaving, and quits the application only once the
 * user accepts.
 */
using UnityEngine;

namespace Velmevik.General
{
    public class ExitPanel : MonoBehaviour
    {
        private const string CONFIRMATION_MESSAGE = "Вы уверены, что хотите выйти и перейти на рабочий стол?";
        public void ExitApplication()
        {
            // Subscribe before opening the request, because the model clears its accept handlers
            // after any answer, so rejecting drops ExitAction as well.
            СonfirmationModel.OnAccept += ExitAction;
            СonfirmationModel.InitiationСonfirmation(CONFIRMATION_MESSAGE);
        }
        private void ExitAction()
        {
            Debug.Log("Приложение закрыто");
            Application.Quit();
        }
    }
}
