/*
 * Switches from the menu to the loading screen on startup. Start hooks AsyncLoading to the
 * player-data load event, then calls OnClickButtonPlay, which shows the loading panel and runs the
 * StartLoading coroutine. That coroutine waits for the end of the frame, requests player data, and
 * passes the stored scene operation to the loading panel. AsyncLoading sets that operation when
 * the data event fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class LoadMenu : MonoBehaviour
{
	public GameObject MenuPanel;
	public UIPanelLoading LoadingPanel;
	public event UnityAction OnLoadMenu = ()=>{ };
	public event UnityAction ClickButtonPlay;

	private AsyncOperation asy;
	private bool playTutorial;

	private void Start()
	{
		GLOBAL_STATIC_INFO.ChangeTutorialOnGame = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1f;
		LoadingPanel.gameObject.SetActive(false);
		MenuPanel.SetActive(true);
		GLOBAL_STATIC_INFO.UseLocalData();
		GLOBAL_STATIC_INFO.EndLoadPD += AsyncLoading;
		// A missing key is stored as 0, so a first launch plays the tutorial.
		if(!PlayerPrefs.HasKey("Tutorial"))
			PlayerPrefs.SetInt("Tutorial", 0);
		OnLoadMenu();
		OnClickButtonPlay();
	}

	public void BackMenuIfFailLoad()
	{
		UserAnalytics.PushMessageSent("Возвращение в меню при ошибке загрузки");
		MenuPanel.SetActive(true);
		LoadingPanel.gameObject.SetActive(false);
	}

	public void OnClickButtonPlay()
	{
		playTutorial = PlayerPrefs.GetInt("Tutorial") == 0;
		PrepareLoading();
		StartCoroutine("StartLoading");
	}

	private void PrepareLoading()
	{
		MenuPanel.SetActive(false);
		LoadingPanel.gameObject.SetActive(true);

		if (ClickButtonPlay != null)
			ClickButtonPlay();
	}

	private System.Collections.IEnumerator StartLoading()
	{
		yield return new WaitForEndOfFrame();
		GLOBAL_STATIC_INFO.LoadPlayerData();

		LoadingPanel.StartLoading(asy, true, false);
	}

	public void PlayGameStart(bool tutorial)
	{
		playTutorial = tutorial;
		PrepareLoading();
		StartCoroutine("StartLoading");
	}

	private void AsyncLoading()
	{
		// Unsubscribing here means one event starts only one scene load.
		GLOBAL_STATIC_INFO.EndLoadPD -= AsyncLoading;

		if (playTutorial)
			asy = SceneLoadAnalytics.SceneLoadAsync(3);
		else
			asy = SceneLoadAnalytics.SceneLoadAsync(2);
	}
}
