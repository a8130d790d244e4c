/*
 * Switches a character between its live state and a dead state by changing its layer, collider and
 * rigidbody physics. Awake caches the CharacterInfo and the starting layer, Start subscribes to
 * the death event, and enabling resets any character that is not the player. On death the
 * character leaves any vehicle, moves to DeadUnitLayer and is knocked down.
 */
using UnityEngine;

public class MyCharScript : MonoBehaviour
{
    CharacterInfo character;
    int defaultLiveLayer;
    int DeadUnitLayer = 13;

    private void Awake()
    {
        // CharacterInfo.cs organize object information from object components
        character = GetComponent<CharacterInfo>();
        // The live layer is read here, before any death can change it, so SetDefault can restore
        // it.
        defaultLiveLayer = character.GO.layer;
    }

    private void Start()
    {
        character.LifeControl.OnDeath += ChangeLayerAfterDeath;
    }

    private void OnEnable()
    {
        // The player's own object is skipped on enable, so it keeps its current state.
        if (Player.Info.GO != character.GO)
            SetDefault();
    }

    public void SetDefault(bool isLife = true)
    {
        character.GO.layer = defaultLiveLayer;
        character.CLD.enabled = true;
        character.RB.isKinematic = false;

        character.MoveControl.SetDefault();

        if (isLife == true)
            character.LifeControl.Set_Health_Armor(-1, -1);

        if (character.GetCarControl != null)
            character.GetCarControl.GetOutOfVehicle();
    }

    public void SetDefault(Vector3 pos, Quaternion rot, bool isLife = true)
    {
        SetDefault(isLife);

        character.TF.position = pos;
        character.TF.rotation = rot;
    }

    private void OnCollisionEnter(Collision coll)
    {
        CollisionManager.CollisionEnterCharacter(character, coll);
    }

    public void FallBack()
    {
        // Cancels a pending GetUp, so a dead character is not stood back up.
        CancelInvoke();
        character.MoveControl.FallBack(true);
    }

    public void FallBackAndGetUp()
    {
        character.MoveControl.FallBack(true);
        // GetUp runs after two TimeDeltaTime steps; for example, a step of 0.02 gives 0.04
        // seconds. The string must match the method name.
        Invoke("GetUp", TimeManager.TimeDeltaTime * 2);
    }

    void GetUp()
    {
        character.MoveControl.FallBack(false);
    }

    void ChangeLayerAfterDeath(GameObject sender)
    {
        if (character.GetCarControl != null)
            character.GetCarControl.GetOutOfVehicle();

        sender.layer = DeadUnitLayer;
        character.RB.isKinematic = true;
        character.CLD.enabled = false;

        FallBack();
    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
