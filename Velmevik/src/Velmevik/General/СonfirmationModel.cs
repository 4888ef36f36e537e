using System;

namespace Velmevik.General
{
    /// <summary>
    /// Единичный общий модуль для управления подтверждающими окнами.
    /// Окно разворачивается методом InitiationСonfirmation до тех пор,
    /// пока не получит ответ от пользователя, после чего сворачивается.
    /// Перед развертыванием окна стоит задать колбеки с действиями, после клика кнопки "Принять" и "Отмена"
    /// </summary>
    public static class СonfirmationModel
    {
        public static event Action<string> OnInitialization;
        public static event Action OnAccept;
        public static event Action OnReject;

        /// <summary>
        /// onAccept and onReject join the same events as direct subscribers, so they fire alongside
        /// them and are cleared with them.
        /// </summary>
        public static void InitiationСonfirmation(string message, Action onAccept = null, Action onReject = null)
        {
            if(onAccept != null)
            {
                OnAccept += () =>
                {
                    onAccept?.Invoke();
                };
            }
            if(onReject != null)
            {
                OnReject += () =>
                {
                    onReject?.Invoke();
                };
            }
            OnInitialization?.Invoke(message);
        }
        public static void AcceptAction()
        {
            OnAccept?.Invoke();
            // Clearing after the call makes every handler one-shot. Both events are emptied
            // whatever the answer, including handlers added while they run.
            RemoveAllListeners();
        }
        public static void RejectAction()
        {
            OnReject?.Invoke();
            RemoveAllListeners();
        }

        static void RemoveAllListeners()
        {
            OnAccept = null;
            OnReject = null;
        }
    }
}
