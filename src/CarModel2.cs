/*
 * Shop record for a car that can be serialized. Its isBuy setter takes the price from the player's
 * money and raises ChangeModelEvent and BuyModelEvent, or raises NoMoneyEvent when the price
 * cannot be paid.
 */
using System;

[Serializable]
public class CarModel2 : IModel
{
    private bool bought = false;
    public CarsKinds Kind;
    public bool isLocked = false;

    public int ID = 1;
    public string Name = string.Empty;
    public float Speed = 0.5f;
    public float Health = 0.5f;
    public float Control = 0.5f;
    public int price = 1000;
    public int gems = 10;

    public event Action ChangeModelEvent;
    public event Action NoMoneyEvent;
    public event Action<CarsKinds> BuyModelEvent;

    public bool isBuy
    {
        get { return bought; }
        set
        {
            // Setting isBuy charges the price only when the value set is true; a price of 0 or
            // less always counts as no money.
            if (price > 0 && PlayerController.I.ControlMoney.Money >= price)
            {
                // With enough money, setting false clears bought without giving any money back and
                // raises no event.
                if (value) PlayerController.I.ControlMoney.Money -= price;

                bought = value;
                if (bought && ChangeModelEvent != null) ChangeModelEvent();
                if (bought && BuyModelEvent != null) BuyModelEvent(Kind);
            }
            else
            {
                if (NoMoneyEvent != null)
                    NoMoneyEvent();
            }
        }
    }

    /// <summary>
    /// Always gives an empty string, whatever the car's stats are.
    /// </summary>
    public void GetStats(ref string outText)
    {
        outText = string.Empty;
    }
}
