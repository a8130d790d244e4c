/*
 * Shop record for a clothing item that can be serialized. Its isBuy setter checks the player's
 * money against the price, takes it on a purchase and reports through its events.
 */
using System;

[Serializable]
public class ClothModel2 : IModel
{
    private bool bought;
    /// <summary>
    /// Neither flag is read or written inside this class.
    /// </summary>
    public bool isDressed = false, isLocked = false;
    public int ID = 1;
    public string Name = string.Empty, Description = "Description text";
    public ClothesSubTypes SubType;
    public ClothKinds Kind;
    public int price = 1000;
    public int gems = 10;

    public event Action ChangeModelEvent;
    public event Action NoMoneyEvent;
    public event Action<ClothKinds, ClothesSubTypes> BuyModelEvent;

    public bool isBuy
    {
        get { return bought; }
        set
        {
            // Both outcomes leave ChangeModelEvent and BuyModelEvent silent when value is false,
            // and money is taken only when value is true.
            if (price > 0 && PlayerController.I.ControlMoney.Money >= price)
            {
                // With enough money, setting false clears bought and takes nothing.
                if (value) PlayerController.I.ControlMoney.Money -= price;

                bought = value;
                if (bought)
                {
                    if (ChangeModelEvent != null) ChangeModelEvent();
                    // Listeners get both the kind and the subtype of the clothing.
                    if (BuyModelEvent != null) BuyModelEvent(Kind, SubType);
                }
            }
            else
            {
                if (NoMoneyEvent != null)
                    NoMoneyEvent();
            }
        }
    }

    /// <summary>
    /// Always gives an empty string.
    /// </summary>
    public void GetStats(ref string outText)
    {
        outText = string.Empty;
    }
}
