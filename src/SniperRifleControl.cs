using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// In Off and On the main camera is used. Aim switches to the scope camera and enables Update for
/// touch aiming.
/// </summary>
public sealed class SniperRifleControl : MonoBehaviour
{
	public enum SniperControlState { Off, On, Aim };

	// Главная камера.
	public Camera MainCamera;

	// Камера прицела.
	public Camera FirstCamera;
	private Transform FirstCameraTransform;

	public FreeLookCam LookCam;

	public PlayerCrosshair Crosshair;
	public TargetCrosshair TargetCrosshair;

	public SniperRifleUI SniperRifleUI;
	public UnityAction<SniperControlState> OnChangeState;

	// Максимальный зум в прицеле
	public float MaxZoom = 60f;

	// Минимальный зум в прицеле
	public float MinZoom = 20f;

	public float Zoom = 1f;

	public float MaxAngle = 60f;
	public float MinAngle = -45f;

	// Starts apart from Off, so that setting Off in Start applies it.
	SniperControlState state = SniperControlState.On;
	public SniperControlState State {
		get { return state; }
		set {
			// Setting the same state again does nothing, so OnChangeState fires only on a real
			// change.
			if (state == value) {
				return;
			}

			state = value;
			switch (state)
			{
			case SniperControlState.Off:
				enabled = false;
				ViewAim (false);
				isRotate = false;
				break;

			case SniperControlState.On:
				enabled = false;
				ViewAim (false);
				break;

			case SniperControlState.Aim:
				enabled = true;
				ViewAim (true);
				break;
			}

			if (OnChangeState != null) {
				OnChangeState (state);
			}
		}
	}

	// Вращается ли камера 
	private bool isRotate;

	// Куда наводим
	private Vector2 motionPoint;

	private Vector2 m_PreviousPos;
	private Vector2 scaleRatio;
	private Vector2 pointerPosition;

	// Угол
	private Vector3 oldEulers;
	private Vector3 newEulers;

	// Угол камеры
	private Vector3 oldEulersCamera;
	private Vector3 newEulersCamera;

	private float screenLeft;
	private float screenRight;
	private float screenHeight;

	private const float K = 180f;


	void Awake()
	{
		FirstCameraTransform = FirstCamera.transform;

		float __screenWidth = Screen.width;
		float __screenHeight = Screen.height;

		// Aim zone is 10% to 80% of the screen width, above the bottom 15%. On a 1000x500 screen
		// that is x 100..800 and y ≥ 75.
		screenLeft = __screenWidth * 0.1f;
		screenRight = __screenWidth * 0.8f;
		screenHeight = __screenHeight * 0.15f;

		// Dividing the pixel drag by dpi measures it in inches, so the feel matches across
		// screens. Screen.dpi is 0 when unknown; then the canvas scaler's usual fallback of 96 is
		// used.
		scaleRatio.x = scaleRatio.y = Screen.dpi > 0f ? Screen.dpi : 96f;
	}

	/// <summary>
	/// On switches to Aim and Aim back to On; Off (no rifle in hand) stays Off.
	/// </summary>
	void OnClickModeButton ()
	{
		SniperControlState newState;

		switch (State) {
		case SniperControlState.Off:
			return;

		case SniperControlState.On:
			newState = SniperControlState.Aim;
			break;

		default:
			newState = SniperControlState.On;
			break;
		}

		State = newState;
	}

	private void Start()
	{
		SniperRifleUI.Init (this);

		ChooseWeaponController.Instance.SniperRifleOn += OpenRifleMode;
		ChooseWeaponController.Instance.SniperRifleOff += CloseRifleMode;

		UserInterfaceCallback.ClickAim += OnClickModeButton;

		State = SniperControlState.Off;
	}

	void Update()
	{
		int touchCount = Input.touchCount;

		if (touchCount > 0)
		{
			bool isTouchOnZone = false;

			// The first touch inside the zone wins. A fresh touch resets the previous position, so
			// rotation starts without a jump.
			for (int i = 0; i < touchCount; i++)
			{
				Vector3 fingerPosition = Input.touches [i].position;
				// Проверяем попадание нажатия по экрану в зону наводки
				if (fingerPosition.x <= screenRight && fingerPosition.x >= screenLeft &&
					fingerPosition.y >= screenHeight)
				{
					pointerPosition = fingerPosition;
					if (!isRotate)
					{
						isRotate = true;
						m_PreviousPos = pointerPosition;
					}

					isTouchOnZone = true;
					break;
				}
			}

			// Если не было нажатия в нужную зону, прекращаем вращение
			if (!isTouchOnZone)
			{
				isRotate = false;
			}
		}
		else
		{
			isRotate = false;
		}

		// Преобразуем расстояние на экране, Zoom тут не просто так, чем больше увеличили тем 
		// всё должно быть плавнее, а то какие то скачки 
		motionPoint.x = K * (pointerPosition.x - m_PreviousPos.x) / (scaleRatio.x * Zoom);
		motionPoint.y = K * (pointerPosition.y - m_PreviousPos.y) / (scaleRatio.y * Zoom);

		// Steps of magnitude 1 or less are skipped and m_PreviousPos is kept, so small drags add
		// up until they pass the threshold.
		if (motionPoint.sqrMagnitude > 1f)
		{
			float absMotionX = Mathf.Abs (motionPoint.x);
			float absMotionY = Mathf.Abs (motionPoint.y);

			m_PreviousPos = pointerPosition;

			// Поворачиваем персонажа по горизонтали
			float targetAngle = oldEulers.y + motionPoint.x;
			newEulers.y = Mathf.LerpAngle(oldEulers.y, targetAngle, absMotionX * TimeManager.TimeDeltaTime);
			oldEulers.y = newEulers.y;

			Player.Info.TF.localEulerAngles = oldEulers;

			// Поворачиваем камеру наводки вверх и вниз с ограничением по углам
			float targetAngleCamera = oldEulersCamera.x - motionPoint.y;

			// Pitch is applied only while the target is strictly inside the limits; a step beyond
			// them is dropped, not clamped.
			if (targetAngleCamera > MinAngle && targetAngleCamera < MaxAngle)
			{
				newEulersCamera.x = Mathf.LerpAngle(oldEulersCamera.x, targetAngleCamera, absMotionY * TimeManager.TimeDeltaTime);
				oldEulersCamera.x = newEulersCamera.x;

				FirstCameraTransform.localEulerAngles = oldEulersCamera;
			}
		}
	}

	/// <summary>
	/// Delta is a slider fraction. With MaxZoom 60 and MinZoom 20, +0.5 narrows the field of view
	/// from 60 to 40, so Zoom becomes 1 + 20/20 = 2. A field of view of 20 gives Zoom 3.
	/// </summary>
	public void ChangeZoom(float delta)
	{
		// Увеличиваем/уменьшаем зум при наводке в прицеле
		delta = -delta * (MaxZoom - MinZoom);
		FirstCamera.fieldOfView = Mathf.Clamp(FirstCamera.fieldOfView + delta, MinZoom, MaxZoom);

		Zoom = 1f + (MaxZoom - FirstCamera.fieldOfView) / MinZoom;
	}

	void OpenRifleMode()
	{
		// Сброс начального угла камеры прицела
		oldEulersCamera = TransEx.V3Zero;
		newEulersCamera = oldEulersCamera;
		FirstCameraTransform.localEulerAngles = oldEulersCamera;

		// Возвращаем первоначальное поле зрение и зум при входе в прицел
		FirstCamera.fieldOfView = MaxZoom;
		Zoom = 1f;

		State = SniperControlState.On;
	}

	void CloseRifleMode()
	{
		FirstCamera.fieldOfView = MaxZoom;
		Zoom = 1f;

		State = SniperControlState.Off;
	}

	void ViewAim(bool active) {
		if (active) {
			// Entering Aim starts from the player's current yaw, so the first drag does not snap
			// the body.
			newEulers = oldEulers = Player.Info.TF.localEulerAngles;
		}
		OffViewAim (!active);

		Crosshair.DisableTarget ();
	}

	/// <summary>
	/// The main camera, look camera and crosshairs are on exactly when the scope camera is off.
	/// </summary>
	void OffViewAim(bool isEnabled)
	{
		MainCamera.enabled = isEnabled;
		FirstCamera.enabled = !isEnabled;

		LookCam.enabled = isEnabled;

		Crosshair.enabled = isEnabled;
		TargetCrosshair.enabled = isEnabled;
	}
}
