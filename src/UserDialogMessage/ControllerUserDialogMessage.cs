/*
 * Shows one dialog at a time on a single panel. SetUserDialogMessage fills the texts, sprites and
 * buttons from its params and stores them as the current dialog, replacing any dialog already
 * shown. OnMissionFail and OnDeathPlayer build a continue-or-restart dialog through
 * SetContinueOrRestart, in Russian or English by GLOBAL_STATIC_INFO.RUL. A click on accept or
 * cancel hides the panel first and then runs the stored action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UserDialogMessage
{
    /// <summary>
    /// Shows the user dialogs: death, mission fail, and accept or cancel messages. One dialog at a
    /// time: a new one replaces the shown one, and a button hides it before its action runs.
    /// </summary>
    public class ControllerUserDialogMessage : MonoBehaviour
    {
        public static ControllerUserDialogMessage I;

        public GameObject Panel;
        public Text MainText;
        public Image MainImage;
        public Button AcceptButton;
        public Text AcceptText;
        public Image AcceptImage;
        public Button CancelButton;
        public Text CancelText;
        public Sprite AdVideoSprite;

        /// <summary>
        /// The dialog last shown. The button handlers read its actions, so it stays set after the
        /// panel hides.
        /// </summary>
        private UserDialogMessageControllerParams current;

        void Awake()
        {
            I = this;
            // Listeners are added once, here; each new dialog only swaps current, so a click never
            // runs two actions.
            AcceptButton.onClick.AddListener(OnClickAccept);
            CancelButton.onClick.AddListener(OnClickCancel);
            Panel.SetActive(false);
        }

        public void SetUserDialogMessage(UserDialogMessageControllerParams p)
        {
            current = p;
            UserDialogMessageUIParams ui = p.UIParams;
            MainText.text = ui.main;
            MainImage.sprite = ui.mainSprite;
            // A null sprite switches the image off rather than showing it blank.
            MainImage.enabled = ui.mainSprite != null;
            AcceptText.text = ui.accept;
            AcceptImage.sprite = ui.acceptSprite;
            AcceptImage.enabled = ui.acceptSprite != null;
            // With isAccept false, only the cancel button is left.
            AcceptButton.gameObject.SetActive(ui.isAccept);
            CancelText.text = ui.cancel;
            // The panel is reused, so the colour is set every time: red for Red, white for any
            // other value.
            CancelButton.image.color = ui.TypeCancel == TypeCancelButton.Red ? Color.red : Color.white;
            Panel.SetActive(true);
        }

        /// <summary> Continue comes with an ad (its sprite on the button), restart without. </summary>
        public void OnMissionFail(Action onContinue, Action onRestart)
        {
            SetContinueOrRestart(GLOBAL_STATIC_INFO.RUL ? "Миссия провалена" : "Mission failed", onContinue, onRestart);
        }

        public void OnDeathPlayer(Action onContinue, Action onRestart)
        {
            SetContinueOrRestart(GLOBAL_STATIC_INFO.RUL ? "Вы погибли" : "You are dead", onContinue, onRestart);
        }

        void SetContinueOrRestart(string main, Action onContinue, Action onRestart)
        {
            // Continue carries AdVideoSprite on its button; Restart gets the red cancel button.
            SetUserDialogMessage(new UserDialogMessageControllerParams
            {
                UIParams = new UserDialogMessageUIParams
                {
                    main = main,
                    accept = GLOBAL_STATIC_INFO.RUL ? "Продолжить" : "Continue",
                    acceptSprite = AdVideoSprite,
                    cancel = GLOBAL_STATIC_INFO.RUL ? "Заново" : "Restart",
                    isAccept = true,
                    TypeCancel = TypeCancelButton.Red
                },
                OnAccept = onContinue,
                OnCancel = onRestart
            });
        }

        void OnClickAccept()
        {
            // Close runs before the action, so an action that opens another dialog leaves that one
            // shown. A null action only closes the panel.
            Action act = Close().OnAccept;
            if (act != null)
                act();
        }

        void OnClickCancel()
        {
            Action act = Close().OnCancel;
            if (act != null)
                act();
        }

        UserDialogMessageControllerParams Close()
        {
            Panel.SetActive(false);
            return current;
        }
    }
}
