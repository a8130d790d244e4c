/*
 * Drives the scope zoom from a slider. Init hooks the control's state changes and the slider. Each
 * slider move sends only the change since the last value to ChangeZoom, then shows the resulting
 * Zoom.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SniperMode = SniperRifleControl.SniperControlState;

public class SniperRifleUI : MonoBehaviour
{
	[Header("UI:")]
	public Slider ZoomRifleSlider;
	public Text ZoomText;

	SniperRifleControl Control;
	float prevValue = 0f;


	void OnChangeState(SniperMode state) {
		gameObject.SetActive (state == SniperMode.Aim);
		if (state == SniperMode.Off) {
			// Setting the value fires SliderUpdate, so the negative delta undoes the zoom and
			// prevValue returns to 0.
			ZoomRifleSlider.value = 0f;
		}
	}

	public void Init (SniperRifleControl control) {
		Control = control;

		Control.OnChangeState += OnChangeState;

		ZoomRifleSlider.onValueChanged.AddListener(SliderUpdate);

		ZoomText.text = "1.0";
	}

	private void SliderUpdate(float value)
	{
		// Получаем шаг изменения зума
		float delta = value - prevValue;
		prevValue = value;

		// Меняем зум прицела
		Control.ChangeZoom(delta);

		ZoomText.text = Control.Zoom.ToString("0.0");
	}
}
