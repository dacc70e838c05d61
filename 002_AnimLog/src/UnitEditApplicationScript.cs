using System;
using UnityEngine;

/// <summary>
/// Root of the unit edit screen. So far: the card prefabs the scene gives it, the notice window
/// and the loading indicator that the screen's server requests (UnitEditNetwork) start and stop.
/// </summary>
public class UnitEditApplicationScript : MonoBehaviour
{
	private static UnitEditApplicationScript s_Instance;

	public GameObject m_MonsterCardPrefab;		// モンスターカードのボタン
	public GameObject m_CommanderCardPrefab;	// 将軍カードのボタン

	public static GameObject MonsterCardPrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_MonsterCardPrefab : null; }
	}

	public static GameObject CommanderCardPrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_CommanderCardPrefab : null; }
	}

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	/// <summary>
	/// Opens the notice window of the given message under the screen; action runs on OK.
	/// </summary>
	public static void OpenOkWindow(UnitEditCommonDefine.MessageType messageType, Action action)
	{
		OpenOkWindow(messageType, action, null);
	}

	public static void OpenOkWindow(UnitEditCommonDefine.MessageType messageType, Action action, UnitEditCommonDefine.Wildcard wildcard)
	{
		GameObject window = new GameObject("UnitEditOkWindow");
		if (s_Instance != null)
		{
			window.transform.parent = s_Instance.transform;
			window.transform.position = s_Instance.transform.position;
		}
		window.AddComponent<UnitEditOkWindowScript>().OpenWindow(messageType, action, wildcard);
	}
	/// <summary>
	/// Shows the loading indicator while a request is on its way.
	/// </summary>
	public static void StartIndicatorView()
	{
		IndicatorView.Start();
	}

	/// <summary>
	/// Closes the indicator; isException tells that the reply could not be read.
	/// </summary>
	public static void StopIndicatorView(bool isException)
	{
		IndicatorView.Stop();
		if (isException)
		{
			Debug.LogWarning("UnitEdit: the server reply could not be read");
		}
	}
}
