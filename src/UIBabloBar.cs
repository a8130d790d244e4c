/*
 * Animates the money label from its shown value toward the player's balance in rounded steps.
 * Balance changes arrive through ChangeValue, which sets the target and a signed step. The
 * ChangeCash coroutine adds that step at a fixed interval and finally snaps the label to the exact
 * target. The isEnd flag keeps only one counter running, and SetDisable clears it so a counter cut
 * off while hidden starts again on the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UIBabloBar : FreeMonoBehaviourTemplate
{
	public Text moneyLabelText;

	enum CashStep 
	{
		ONES = 1,
		DECIMAL = 10,
		HUNDREDS = 100,
		THOUSANDS = 1000,
		TENTHOUSANDS = 10000
	}

	public float Speed = 0.1f;
	private bool isEnd = true;
	private int currMoney, targetMoney, stepMoney;
	/// <summary>
	/// Built once in InitStart, so changing Speed afterwards does not change the interval.
	/// </summary>
	private YieldInstruction yi_step;

	public override void InitStart()
	{
		yi_step = new WaitForSeconds(Speed);
		Active();
	}

	public override void SetEnable()
	{
		Active();
	}

	public override void SetDisable()
	{
		StopAllCoroutines();
		// A counter stopped halfway starts again on the next enable.
		isEnd = true;
	}

	private void Active()
	{
		// Removing before adding keeps repeated enables from subscribing the handler twice.
		PlayerController.I.ControlMoney.Change -= ChangeValue;
		PlayerController.I.ControlMoney.Change += ChangeValue;
		targetMoney = PlayerController.I.ControlMoney.Money;
		// This reuses the step from the last ChangeValue. If that step is zero, ChangeCash exits
		// at once and only snaps the label.
		if (isEnd && currMoney != targetMoney)
		{
			StartCoroutine(ChangeCash());
		}
		else if (currMoney == targetMoney)
		{
			moneyLabelText.text = targetMoney.ToString();
		}
	}

	private void ChangeValue(int value)
	{
		targetMoney = value;
		if (targetMoney - currMoney == 0)
			return;

		stepMoney = CalculateStep(targetMoney - currMoney);
		if (targetMoney < currMoney)
			stepMoney = -stepMoney;

		// While the bar is hidden only the target and the step follow the balance; the counter
		// starts on the next enable.
		if (isEnd && stepMoney != 0 && isActiveAndEnabled)
		{
			StartCoroutine(ChangeCash());
		}
	}

	/// <summary>
	/// Returns the largest of 1000, 100, 10 or 1 that does not exceed the absolute difference, or 0
	/// for no difference. For example, 2345 gives 1000 and -50 gives 10, which the caller then
	/// negates.
	/// </summary>
	int CalculateStep(int value)
	{
		if (value < 0)
		{
			value = -value;
		}
		if (value >= (int)CashStep.THOUSANDS)
		{
			return (int)CashStep.THOUSANDS;
		}
		if (value >= (int)CashStep.HUNDREDS)
		{
			return (int)CashStep.HUNDREDS;
		}
		if (value >= (int)CashStep.DECIMAL)
		{
			return (int)CashStep.DECIMAL;
		}
		if (value >= (int)CashStep.ONES)
		{
			return (int)CashStep.ONES;
		}
		return 0;
	}

	System.Collections.IEnumerator ChangeCash()
	{
		isEnd = false;
		while (true)
		{
			// The strict comparisons stop before the step would pass the target. For 0 to 2345
			// with a step of 1000, the label shows 1000 and 2000, then the loop breaks and the
			// label is set to 2345.
			if ((stepMoney > 0 && currMoney + stepMoney < targetMoney) ||
			    (stepMoney < 0 && currMoney + stepMoney > targetMoney))
			{
				currMoney += stepMoney;
				moneyLabelText.text = currMoney.ToString();
				yield return yi_step;
			}
			else
			{
				break;
			}
		}
		currMoney = targetMoney;
		moneyLabelText.text = currMoney.ToString();
		isEnd = true;
	}
}
