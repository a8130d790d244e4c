/*
 * Inspector references to the shop view's buy buttons, item arrows, price texts and images.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainView : MonoBehaviour
{
    [Header("General UI:")]
    public Button BuyMoneyButton;
    public Button BuyGemsButton, NextItemButton, PrevItemButton;
    public Text PriceMoneyText;
    public Text PriceGemsText;
    public Image ItemImage, ButtonBackground, ButtonIcon;
}
