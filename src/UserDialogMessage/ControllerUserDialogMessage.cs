using System;
using UnityEngine;

namespace UserDialogMessage
{
    /// <summary>
    /// Shows the user dialogs: death, mission fail, and accept or cancel messages.
    /// </summary>
    public class ControllerUserDialogMessage : MonoBehaviour
    {
        public static ControllerUserDialogMessage I;

        void Awake()
        {
            I = this;
        }

        public void SetUserDialogMessage(UserDialogMessageControllerParams p)
        {
            throw new NotImplementedException();
        }

        public void OnMissionFail(Action onContinue, Action onRestart)
        {
            throw new NotImplementedException();
        }

        public void OnDeathPlayer(Action onContinue, Action onRestart)
        {
            throw new NotImplementedException();
        }
    }
}
