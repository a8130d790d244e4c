/*
 * Scene singleton that shows timed text records in either the large macro panel or the small mini
 * panel. Each ManualShow overload builds the record array, selects the panel through
 * ChoosePlaceDialog and starts playback in ActiveDialog. Update then counts each record's time
 * down, switches to the next record when the time runs out or a skip is requested, and calls Hide
 * after the last one. The macro panel counts with unscaled time and the mini panel with scaled
 * time. Events report the start and end of both kinds, and each skipped record.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControllerDialog : MonoBehaviour
{
	const float defaultTimer = 5f;
	public static UIControllerDialog I;
	public event UnityEngine.Events.UnityAction OnBeginDialogShow;
	public event UnityEngine.Events.UnityAction OnDialogWasShown;

	public event UnityEngine.Events.UnityAction OnBeginMicroDialogShow;
	public event UnityEngine.Events.UnityAction OnMicroDialogWasShown;

	public event UnityEngine.Events.UnityAction OnSkipOneRecordDialog;

	enum TypeChooseDialog 
	{
		Concrete,
		IndexCount,
		All
	}

	public bool IsDialogShow { get { return isDialogShow; } }
	private int offset;
	private bool skipCurrentText;
	private bool isDialogShow;
	/// <summary>
	/// A negative timer makes the first Update show record 0 immediately instead of waiting.
	/// </summary>
	private float tmpTimer = -1;
	/// <summary>
	/// Index of the next record to show. It equals the record count once every record has been
	/// displayed.
	/// </summary>
	private int typeDilog = -1;
	private RecordDialog[] rds;
	public UIPanelMacroDialog MacroDialog;
	public UIPanelMiniDialog MiniDialog;
	private Text currentText;
	private bool unscale;
	/// <summary>
	/// While set, Update returns early, so the current record's countdown is frozen.
	/// </summary>
	public bool DeepPaused = false;

	private void ActiveDialog(bool macro)
	{
		if(rds != null)
		{
			if(!isDialogShow)
			{
				isDialogShow = true;
			}
			tmpTimer = -1;
			offset = 0;
			if(macro)
			{
				if(OnBeginDialogShow != null)
					OnBeginDialogShow();
			}
			else
			{
				if(OnBeginMicroDialogShow != null)
					OnBeginMicroDialogShow();
			}
		}
		else
		{
			// In this branch nothing is shown, so the begin and end events fire back to back to
			// let listeners continue.
			EditorDebugError.AnyError(this.GetType(), "dialog is empty", false);
			if(macro)
			{
				if(OnBeginDialogShow != null)
					OnBeginDialogShow();
				if(OnDialogWasShown != null)
					OnDialogWasShown();
			}
			else
			{
				if(OnBeginMicroDialogShow != null)
					OnBeginMicroDialogShow();
				if(OnMicroDialogWasShown != null)
					OnMicroDialogWasShown();
			}
		}
	}

	public void SkipOneRecordDialog()
	{
		if(isDialogShow)
		{
			// Consumed by the next Update, which moves to the next record at once.
			skipCurrentText = true;
			if(OnSkipOneRecordDialog != null)
				OnSkipOneRecordDialog();
		}
	}

	public void Hide()
	{
		MacroDialog.Active(false);
		MiniDialog.Active(false);
		isDialogShow = false;
		// Fires for both panels. A mini dialog additionally reaches the micro listeners.
		if(OnDialogWasShown != null)
			OnDialogWasShown();
		// The end of a mini dialog (unscale is false for it) also reaches the micro listeners.
		if(!unscale && OnMicroDialogWasShown != null)
			OnMicroDialogWasShown();
	}

	/// <summary>
	/// A new call replaces any running dialog, since the records, index and timer are all reset. A
	/// timer of zero or less falls back to 5 seconds.
	/// </summary>
	public void ManualShow(string[] texts, bool MacroDialog = true, float timer = defaultTimer)
	{
		if(texts == null || texts.Length == 0)
		{
			return;
		}

		if(timer <= 0)
		{
			timer = defaultTimer;
		}

		rds = new RecordDialog[texts.Length];

		for(int i = 0; i < texts.Length; i++)
		{
			rds[i] = new RecordDialog(texts[i], timer);
		}

		ChoosePlaceDialog(MacroDialog);
		ActiveDialog(MacroDialog);
	}

	public void ManualShow(string text, bool MacroDialog = true, float timer = defaultTimer)
	{
		if(string.IsNullOrEmpty(text))
		{
			return;
		}

		if(timer <= 0)
		{
			timer = defaultTimer;
		}

		rds = new RecordDialog[]{ new RecordDialog(text, timer) };

		ChoosePlaceDialog(MacroDialog);
		ActiveDialog(MacroDialog);
	}

	/// <summary>
	/// Missing or non-positive entries use the default. For example, three texts with timers {2, 0}
	/// play for 2, 5 and 5 seconds.
	/// </summary>
	public void ManualShow(string[] texts, float[] timers, bool MacroDialog = true)
	{
		if(texts == null || texts.Length == 0)
		{
			return;
		}

		rds = new RecordDialog[texts.Length];

		if(timers == null || timers.Length == 0)
		{
			ManualShow(texts, MacroDialog, defaultTimer);
			return;
		}

		for(int i = 0; i < texts.Length; i++)
		{
			float tmp = defaultTimer;
			if(i < timers.Length && timers[i] > 0)
			{
				tmp = timers[i];
			}
			rds[i] = new RecordDialog(texts[i], tmp);
		}

		ChoosePlaceDialog(MacroDialog);
		ActiveDialog(MacroDialog);
	}

	void ChoosePlaceDialog(bool macro)
	{
		// The macro panel uses unscaled time, so its countdown keeps running when the game's time
		// scale is slowed or zero.
		unscale = macro;

		MacroDialog.Active(macro);
		MiniDialog.Active(!macro);

		currentText = macro ? MacroDialog.Text : MiniDialog.Text;
	}

	void Awake()
	{
		I = this;
	}
	void Start()
	{
		MacroDialog.SkipButton.Callback += (int id, bool state) =>
		{
			// Only the release state, where the flag is false, triggers a skip.
			if(!state) SkipOneRecordDialog();
		};
	}
	void Update()
	{
		if(DeepPaused)
			return;

		if(isDialogShow)
		{
			if(!skipCurrentText && tmpTimer > 0)
			{
				tmpTimer -= unscale ? TimeManager.UnscaledDeltaTime : TimeManager.TimeDeltaTime;
			}
			else
			{
				skipCurrentText = false;
				if(offset == rds.Length)
				{
					Hide();
				}
				else
				{
					tmpTimer = rds[offset].time;
					currentText.text = rds[offset].text;
					offset++;
				}
			}
		}
		else if(MacroDialog.Panel.activeSelf || MiniDialog.Panel.activeSelf)
		{
			Hide();
		}
	}

	public struct RecordDialog
	{
		public string text;
		public float time;
		public RecordDialog(string text, float time)
		{
			this.text = text;
			this.time = time;
		}
	}
}
