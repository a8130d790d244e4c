/*
 * Pickup that, when the player or the player's car enters it, runs the base behaviour, credits
 * money to the player, shows the amount in a screen popup and destroys itself.
 */
using UnityEngine;

public class BabloDropItem : GetOutObject
{
    public int CountMoney;
    public bool FixMoney;
    public float MultiMin = 0.5f;
    public float MultiMax = 1.5f;

    protected override bool ConditionsTakeDropObject(GameObject sender)
    {
        return TriggerZone.ConditionsEnterPlayerOrPlayerCar(sender);
    }

    protected override void EnterToTrigger(GameObject sender)
    {
        base.Fire(false);
        if (!FixMoney)
            CountMoney = (int)UnityEngine.Random.Range(CountMoney * MultiMin, CountMoney * MultiMax);
        // A zero or negative amount is not credited but is still shown in the popup.
        if (CountMoney > 0)
            PlayerController.I.ControlMoney.Money += CountMoney;

        UIMoneyTake mu = (GameObject.Instantiate(GlobalPrefabInfo.Get("TakenMoneyView"), FreeLookCam.I.cam.WorldToScreenPoint(transform.position), Quaternion.identity) as GameObject).GetComponent<UIMoneyTake>();
        mu.Set(CountMoney.ToString(), CountMoney >= 0);

        Destroy(gameObject);
    }
}
