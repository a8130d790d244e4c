using UnityEngine;

/// <summary>
/// Runs the final stage: a cutscene, the shootout, a second cutscene, then the player is placed and
/// a car is spawned at CarRespawn before TaskComplete(2).
/// </summary>
public class Mission2_part3 : MonoBehaviour
{
    public CutSceneM2_2 CutScene1;
    public CutSceneM2_3 CutScene2;

    public BestSystemCover CoverSystem;
    public TestHallwayController Perestrelka_iopta;

    public Transform   PlayerEndPos;
    public Transform   CarRespawn;
    public Transform   Misc;
    private Mission2Main manager;

    public void TaskStart(Mission2Main task)
    {
        this.manager = task;
        this.StartMission();
    }

    public void StartMission()
    {
        base.gameObject.SetActive(true);
        
        this.CutScene1.MainStart(manager.Global.Tommy, Player.Info, manager.Global.CarTommy);
        this.CutScene1.EndCutScene += OnEndCutScene1;
    }

    /// <summary>
    /// A death in the shootout starts it again from its start point. The battle is ended first so
    /// that the new start adds its handlers once, and this part's end handler is added after them
    /// again, so the last cutscene starts once the shootout has given the hero back.
    /// </summary>
    public void RestartMission()
    {
        HallwayMission shootout = CoverSystem.CurrentMission;
        if (shootout)
        {
            shootout.MissionCompleteEvent -= this.OnEndPerestrelka_iopta;
            CoverSystem.DisableMobs();
            CoverSystem.CurrentMission = shootout;
            Perestrelka_iopta.RestartMissionWhenPlayerDeath();
            shootout.MissionCompleteEvent += this.OnEndPerestrelka_iopta;
        }
    }

    private void OnEndCutScene1()
    {
        CutScene1.EndCutScene -= OnEndCutScene1;
        Perestrelka_iopta.StartMission();
        CoverSystem.CurrentMission.MissionCompleteEvent += this.OnEndPerestrelka_iopta;
    }

    private void OnEndPerestrelka_iopta()
    {
        this.CutScene2.MainStart(this.manager.Global.Tommy, this.manager.Global.Z, Player.Info);
        this.CutScene2.EndCutScene += this.OnEndCutScene2;
    }

    private void OnEndCutScene2()
    {
        this.CutScene2.EndCutScene -= this.OnEndCutScene2;
        Player.Info.TF.position = PlayerEndPos.position;
        StaticCarData.CreateCarByIDAtPosition(7, CarRespawn.position, CarRespawn.rotation);
        // Detached so that Misc outlives this object when TaskRelease destroys it.
        Misc.SetParent(null);
        WalkLifeController.I.SetManualRespawnActions(null, null, null);
        UserAnalytics.PushMessageSent("CHECKPOINTS:{ Mission_2_Part_3 - Complete } ");
        this.manager.TaskComplete(2);
    }

    public void TaskRelease()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
