using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the drag of one finger on the active TouchArea into motionPoint, measured in inches times
/// sensitivity.
/// </summary>
public class ManualTouch : MonoBehaviour
{
	public static ManualTouch I;

	public enum AxisOption    // какие оси црименяются для касания
	{
		Both,				// обе оси
		OnlyHorizontal,	// только горизонталь
		OnlyVertical		// только вертикаль
	}

	public enum ControlStyle
	{
		Absolute,           // перемещение на прямую связанно с движениями пальца 
		Relative,           // перемещение зависит от положения пальца и его удаленности от начала координат
		Swipe               // перемещение импульсами
	}

	[SerializeField] CanvasScaler ThisCanvas;                            // Канвас сканель для чувствительности multitouch
	[SerializeField] AxisOption axesToUse = AxisOption.Both;             // Какие оси учитываются
	[SerializeField] ControlStyle controlStyle = ControlStyle.Absolute; // Старый или новый стиль управления
	[SerializeField] float Xsensitivity = 1f;                            // Чувсвительность для горизонтального движения
	[SerializeField] float Ysensitivity = 1f;                            // Чувсвительность для вертикального движения
	[SerializeField] int DefaultArea = 0;   
	bool m_UseX;        // track whether or not to use x and y public variables                           
	bool m_UseY; 		// track whether or not to use x and y public variables
	protected bool m_Dragging;

	private int m_Id = -1;	    // track what finger is manipulating the touch pad
	protected Vector2 motionPoint = TransEx.V2Zero;  // set to value of dragging vector
	public Vector2 PublicMotionPoint;  // set to value of dragging vector

	protected Vector2 m_PreviousPos;            // track the position of the finger when it first touches down

	protected Vector2 scaleRatio;		// scale value that is dependent on screen resolution

	private TouchArea[] areas;
	private TouchArea currentArea;
	private int curInd = -1;

	public event UnityEngine.Events.UnityAction EndTouch;
	public event UnityEngine.Events.UnityAction StartTouch;

	public void ChangeControlStyle(ControlStyle style)
	{
		if (style == controlStyle)
			return;

		// The running drag is dropped so the new style starts from a clean state.
		SetDefault();
		if (style == ControlStyle.Absolute)
			m_PreviousPos = currentArea.Image.GetComponent<RectTransform>().position;

		controlStyle = style;
	}

	public bool GetDragging => m_Dragging;

	public void ChangeTouchArea(int ind)
	{
		if (ind >= 0 && areas.Length > ind && ind != curInd)
		{
			if (currentArea != null)
			{
				currentArea.PointerDown -= OnPointerDown;
				currentArea.PointerUp -= OnPointerUp;
				currentArea.Active(false);
			}

			curInd = ind;
			currentArea = areas[ind];

			currentArea.PointerDown += OnPointerDown;
			currentArea.PointerUp += OnPointerUp;
			currentArea.Active(true);

			if (controlStyle == ControlStyle.Absolute)
				m_PreviousPos = currentArea.Image.GetComponent<RectTransform>().position;
		}
	}

	public void Active(bool state)
	{
		enabled = state;

		if (currentArea != null)
			currentArea.Active(state);
	}

	/// <summary>
	/// Returns -1 when not dragging and 0 below about 0.39 * dist (0.155 is the squared ratio).
	/// Otherwise it returns 1 right, 2 left, 3 up or 4 down. Equal axes count as horizontal.
	/// </summary>
	public int CheckRelativeSwipeLength(float dist)
	{
		if (!m_Dragging)	return -1;
		float x = motionPoint.x, y = motionPoint.y;
		if ((x * x + y * y) < dist * dist * 0.155f)	return 0;

		x = (x < 0) ? -x : x;
		y = (y < 0) ? -y : y;

		if (x >= y)  return (motionPoint.x > 0) ? 1 : 2;
		return (motionPoint.y > 0) ? 3 : 4;
	}

	public void SetDefault()
	{
		m_Dragging = false;
		m_Id = -1;
		motionPoint.x = 0;
		motionPoint.y = 0;
		PublicMotionPoint.x = 0;
		PublicMotionPoint.y = 0;
	}

	public Vector2 GetPrevPoint() => m_PreviousPos;

	private void Misc()
	{
		m_UseX = (axesToUse == AxisOption.Both ||
					axesToUse == AxisOption.OnlyHorizontal);

		m_UseY = (axesToUse == AxisOption.Both ||
					axesToUse == AxisOption.OnlyVertical);

		float DPI = 1;

		// Screen.dpi is 0 when unknown, so the canvas fallback is used, then 1.
		if (Screen.dpi > DPI)
			DPI = Screen.dpi;
		else if (ThisCanvas.fallbackScreenDPI > DPI)
			DPI = ThisCanvas.fallbackScreenDPI;

		// With sensitivity 1 at 300 dpi, a 150 px drag gives a motion of 0.5.
		scaleRatio.x = Xsensitivity * DPI;
		scaleRatio.y = Ysensitivity * DPI;

		// areas[i] must hold the area whose ID is i. IDs 0..n-1 must each appear exactly once, or
		// the outer loop never ends.
		var trueAreas = GetComponentsInChildren<TouchArea>(true);
		areas = new TouchArea[trueAreas.Length];

		int i = 0;
		while (i < trueAreas.Length)
		{
			for (int j = 0; j < trueAreas.Length && i < trueAreas.Length; j++)
			{
				if (trueAreas[j].ID == i)
					areas[i++] = trueAreas[j];
			}
		}

		for (int j = 0; j < trueAreas.Length; j++)
			areas[j].Active(false);
		
		ChangeTouchArea(DefaultArea);
	}

	void OnEnable()
	{		
	}

	void OnDisable()
	{
		SetDefault();
	}

	/// <summary>
	/// Sets the static instance. The last ManualTouch to wake replaces any earlier one.
	/// </summary>
	void Awake()
	{
		I = this;
		Misc();
	}

	void Update()
	{
		// m_Id is the finger's id, not its place in Input.touches, which shifts when an earlier
		// finger lifts.
		int index = System.Array.FindIndex(Input.touches, t => t.fingerId == m_Id);
		if (m_Dragging && m_Id != -1 && index != -1)
		{
			Vector2 tM = Input.touches[index].position;

			motionPoint.x = m_UseX ? (tM.x - m_PreviousPos.x) / scaleRatio.x : 0;
			motionPoint.y = m_UseY ? (tM.y - m_PreviousPos.y) / scaleRatio.y : 0;
			PublicMotionPoint = motionPoint;

			// Swipe moves the origin every frame, so motion is the per-frame delta. Relative
			// measures from the touch-down point. Absolute measures from the area image position.
			if (controlStyle == ControlStyle.Swipe)
				m_PreviousPos = tM;
		}
		else
			SetDefault();
	}

	void OnPointerDown(PointerEventData data)
	{
		m_Dragging = true;
		m_Id = data.pointerId;

		if (controlStyle == ControlStyle.Relative)
			m_PreviousPos = data.position;
		else if (controlStyle == ControlStyle.Swipe)
			m_PreviousPos = data.position;

		if (StartTouch != null)
			StartTouch();
	}

	void OnPointerUp(PointerEventData data)
	{
		// EndTouch fires before the reset so handlers can still read the last motion.
		if (EndTouch != null)
			EndTouch();
		SetDefault();
	}
}
