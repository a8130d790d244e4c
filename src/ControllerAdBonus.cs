/*
 * Offers a reward in exchange for watching an ad, using a dialog built once in Start. SetBonus
 * fills in the text and image and stores the caller's callback. The dialog is shown only when a
 * rewarded video or interstitial is loaded; otherwise the callback gets false at once. Accept
 * passes true and then shows an ad; Cancel passes false.
 */
using System;
using Advertising;
using UserDialogMessage;
using UnityEngine;

/// <summary>
/// If you watch a video you will be rewarded with the enhancements you need
/// </summary>
public class ControllerAdBonus : MonoBehaviour {

    public static ControllerAdBonus I;
    private System.Action<bool> local_callBack;
    private UserDialogMessageControllerParams adParams;

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        // Built once and reused; SetBonus overwrites only mainSprite and main, so it must not be
        // called before Start.
        adParams = new UserDialogMessageControllerParams
        {
            UIParams = new UserDialogMessageUIParams
            {
                acceptSprite = SpriteData.I.AdVideoWatch,
                accept = GLOBAL_STATIC_INFO.RUL ? "Да" : "Yes",
                cancel = GLOBAL_STATIC_INFO.RUL ? "Нет" : "No",
                isAccept = true,
                TypeCancel = TypeCancelButton.Red
            },
            OnAccept = OnTakeBonus,
            OnCancel = OnClosePanelBonus
        };
    }

    /// <summary>
    /// Shows the bonus.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="sprite">Sprite.</param>
    /// <param name="callback">Callback.</param>
    public void SetBonus(string text, Sprite sprite, Action<bool> callback)
    {
        adParams.UIParams.mainSprite = sprite;
        adParams.UIParams.main = text;
        // Each call replaces the stored callback, so only the latest caller is answered.
        local_callBack = callback;
        if (AdCernel.IsLoadedRewardedVideoOrInterstitial())
        {
            UserDialogMessage.ControllerUserDialogMessage.I.SetUserDialogMessage(adParams);
        }
        else 
        {
            // With no ad ready the player is never asked, and the callback gets false just as if
            // they had declined.
            OnClosePanelBonus();
        }
    }

    private void OnTakeBonus()
    {
        if (local_callBack != null)
        {
            // The reward is granted before the ad is shown, not after it finishes.
            local_callBack(true);
        }
        GenAdvert.I.ShowAnyAD(true, 1);
    }

    private void OnClosePanelBonus()
    {
        if(local_callBack != null)
        {
            local_callBack(false);
        }
    }
}
