/*
 * Keeps the health and armor sliders at current/max fractions. It follows the player's change
 * events and re-reads the health component on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UIInfoPanel : FreeMonoBehaviourTemplate
{
	public Slider HealthSlider;
	public Slider ArmorSlider;

	private void OnChangeHealth(int val, int max)
	{
		// A max of zero or less is treated as 1, avoiding a division by zero.
		if(max <= 0){
			max = 1;
		}
		HealthSlider.value = (float)val/max;
	}

	private void OnChangeArmor(int val, int max)
	{
		if(max <= 0){
			max = 1;
		}
		ArmorSlider.value = (float)val/max;
	}

	public override void InitStart()
	{
		PlayerController.I.ControlHealth.ChangeHealth += OnChangeHealth;
		PlayerController.I.ControlHealth.ChangeArmor += OnChangeArmor;

		Active();
	}

	public override void SetDisable()
	{
	}

	public override void SetEnable()
	{
		Active();
	}

	void Active()
	{
		Healther health = PlayerController.I.ControlHealth.Healther;

		if (health != null)
		{
			// Health and Armor serve as the maxima and HP and ARMOR as the current values. For
			// example, HP 30 with Health 120 gives 0.25.
			int max = health.Health <= 0 ? 1 : health.Health;
			HealthSlider.value = (float)health.HP / max;
			max = health.Armor <= 0 ? 1 : health.Armor;
			ArmorSlider.value = (float)health.ARMOR / max;
		}
	}
}
