/*
 * Runs the player's death and respawn flow and the brief damage flash. Start subscribes to the
 * global death and respawn events and to health damage, then installs the default respawn actions.
 * A death slows time, shows the damage panel for 1.5 seconds and then opens the death dialog. The
 * dialog's continue and restart callbacks fade the screen, reset the character and move it to
 * PlayerRespawnPlace.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WalkLifeController : MonoBehaviour {

    #region Action
    private Action PreRespawnPlayer, continueAction, restartAction;
    #endregion

    public static WalkLifeController I;
    public GameObject VisualDamagePanel;
    public Transform PlayerRespawnPlace;

    private const float TimeToDamageUI = 0.2f;
    private const float TimeScaleToDeath = 0.5f;
    private Coroutine damageTake = null, AfterDeathPlayer = null;
    private YieldInstruction yi_VisualDamagePanel;

    /// <summary>
    /// Null arguments fall back to the built-in dialog, restart and continue, so all three action
    /// slots are filled after this call.
    /// </summary>
    public void SetManualRespawnActions(Action preRespawn, Action actRestart = null, Action actContinue = null) {
        PreRespawnPlayer = preRespawn == null ? (Action)UIDeathPlayer : preRespawn;
        restartAction = actRestart == null ? (Action)DefaultRestart : actRestart;
        continueAction = actContinue == null ? (Action)DefaultContinue : actContinue;
    }

    private void DefaultRestart() {
        ControllerScreenBlack.Instance.Show(1, delegate {
            DefaultRespawnAction();
            // Restarting costs 200 money, and the respawn runs inside the fade callback while the
            // screen is black.
            PlayerController.I.ControlMoney.Money -= 200;
            ControllerScreenBlack.Instance.Hide(1, null, false);
        }, true);
    }

    private void DefaultContinue() {
        ControllerScreenBlack.Instance.Show(1, delegate {
            DefaultRespawnAction();
            ControllerScreenBlack.Instance.Hide(1, null, false);
        }, true);
    }

    private void DefaultRespawnAction() {
        RespawnAction();
        Player.Info.TF.position = PlayerRespawnPlace.position;
        Player.Info.TF.rotation = PlayerRespawnPlace.rotation;
    }

    void OnDeathPlayer() {
        // A second death restarts the sequence instead of running two coroutines at once.
        if(AfterDeathPlayer != null) StopCoroutine(AfterDeathPlayer);
        AfterDeathPlayer = StartCoroutine(FallDeath());
    }

    public void OnRespawnPlayer() {
        VisualDamagePanel.SetActive(false);
        TimeManager.SetScaleTime(1);
        PoliceController.Instance.SetStarsToZero();

        // Stopping the pending coroutine keeps a respawn during the 1.5-second wait from opening
        // the death dialog afterwards.
        if(AfterDeathPlayer != null) StopCoroutine(AfterDeathPlayer);
    }

    IEnumerator FallDeath() {
        // A running damage flash is stopped so it can't hide the panel that the death sequence has
        // just shown.
        if(damageTake != null) {
            StopCoroutine(damageTake);
            damageTake = null;
        }

        TimeManager.SetScaleTime(TimeScaleToDeath);
        VisualDamagePanel.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        TimeManager.SetScaleTime(1);

        if(PreRespawnPlayer == null) UIDeathPlayer();
        else PreRespawnPlayer();
    }

    void RestartAction() {
        if(restartAction != null) restartAction();
    }

    void ContinueAction() {
        // An advert is requested before the continue callback runs.
        GenAdvert.I.ShowAnyAD(true, 1);
        if(continueAction != null) continueAction();
    }

    public void RespawnAction() {
        VisualDamagePanel.SetActive(false);
        Player.Info.Character.SetDefault(true);
    }

    void UIDeathPlayer() {
        UserDialogMessage.ControllerUserDialogMessage.I.OnDeathPlayer(ContinueAction, RestartAction);
    }

    public void OnTakeDamage(int k) {
        // Damage during a running flash is ignored; the panel stays on for the cached 0.2-second
        // wait, then the handle is cleared.
        if(damageTake == null) damageTake = StartCoroutine(OffVisualDamagePanel());
    }

    IEnumerator OffVisualDamagePanel() {
        VisualDamagePanel.SetActive(true);
        yield return yi_VisualDamagePanel;
        VisualDamagePanel.SetActive(false);
        damageTake = null;
    }

    void Awake() {
        I = this;
        yi_VisualDamagePanel = new WaitForSeconds(TimeToDamageUI);
    }

    void Start() {

        GlobalEventInGame.PlayerIsDeath += OnDeathPlayer;
        GlobalEventInGame.PlayerRespawn += OnRespawnPlayer;
        PlayerController.I.ControlHealth.OnTakeDamage += OnTakeDamage;

        SetManualRespawnActions(UIDeathPlayer);
    }
}
