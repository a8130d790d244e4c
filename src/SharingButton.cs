using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a Canvas when this script is attached.
/// </summary>
[RequireComponent(typeof(Canvas))]
public class SharingButton : MonoBehaviour
{
	private void Awake()
	{
		// Пока выключаем (пока не подключили)
		gameObject.SetActive(false);
	}

	public void DoAction()
	{
	}
}
