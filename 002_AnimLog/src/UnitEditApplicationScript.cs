using System;
using System.Collections.Generic;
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
	public GameObject m_MonsterCardWindowPrefab;	// モンスターカードのウィンドウ (MonsterCardWindowScript)
	public GameObject m_CommanderCardWindowPrefab;	// 将軍カードのウィンドウ (UnitEditCommanderCardWindowScript)
	public int m_DragDropModeChangeCount = 30;	// 長押しでドラッグに切り替わるまで (60分の1秒)

	private static bool s_TouchMask;
	private static bool s_DragMode;

	public static GameObject MonsterCardPrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_MonsterCardPrefab : null; }
	}

	public static GameObject CommanderCardPrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_CommanderCardPrefab : null; }
	}

	/// <summary>
	/// Frames (60 a second) a card must be held before it can be dragged out of a list.
	/// </summary>
	public static int DragDropModeChangeCount
	{
		get { return (s_Instance != null) ? s_Instance.m_DragDropModeChangeCount : 0; }
	}

	/// <summary>
	/// While true, touches are held back (a dropped card is being handled); the UI input is
	/// locked on the change to true and unlocked on the change back.
	/// </summary>
	public static bool TouchMask
	{
		get { return s_TouchMask; }
		set
		{
			if (s_TouchMask == value)
			{
				return;
			}
			s_TouchMask = value;
			if (UIManager.Exists())
			{
				if (value)
				{
					UIManager.instance.LockInput();
				}
				else
				{
					UIManager.instance.UnlockInput();
				}
			}
		}
	}

	/// <summary>
	/// true while a card is being dragged.
	/// </summary>
	public static bool DragMode
	{
		get { return s_DragMode; }
		set { s_DragMode = value; }
	}

	/// <summary>
	/// The tutorial arrows on the cards (the "TutorialArrow" children) are hidden while a card is
	/// dragged and shown again when it is let go.
	/// </summary>
	public static void UpdateTutorial(bool isDrag)
	{
		if (s_Instance == null)
		{
			return;
		}
		foreach (Transform child in s_Instance.GetComponentsInChildren<Transform>(true))
		{
			if (child.name == "TutorialArrow")
			{
				child.gameObject.SetActive(!isDrag);
			}
		}
	}

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			// The input lock taken for a dropped card goes with the screen.
			TouchMask = false;
			s_DragMode = false;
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
	/// Opens the card window of a monster over the screen; it closes itself.
	/// </summary>
	public static void OpenMonsterCardWindow(UnitEditMonsterData monsterData)
	{
		if (s_Instance == null)
		{
			return;
		}
		GameObject window = Instantiate(s_Instance.m_MonsterCardWindowPrefab) as GameObject;
		window.transform.parent = s_Instance.transform;
		window.transform.position = s_Instance.transform.position;
		window.GetComponent<MonsterCardWindowScript>().OpenWindow(monsterData.GetSimMonster(), null);
	}

	/// <summary>
	/// Opens the card window of a commander over the screen. Its arrows page through the
	/// commander cards on the screen, in their order.
	/// </summary>
	public static void OpenCommanderCardWindow(UnitEditCommanderData commanderData)
	{
		if (s_Instance == null)
		{
			return;
		}
		List<UnitEditCommanderData> commanderDataList = new List<UnitEditCommanderData>();
		foreach (UnitEditCommanderDataHolderScript holder in s_Instance.GetComponentsInChildren<UnitEditCommanderDataHolderScript>())
		{
			// A card and its dragged copy hold the same commander; it is listed once.
			if (holder.Data != null && !commanderDataList.Exists(_data => _data.GetUniqId() == holder.Data.GetUniqId()))
			{
				commanderDataList.Add(holder.Data);
			}
		}
		if (!commanderDataList.Exists(_data => _data.GetUniqId() == commanderData.GetUniqId()))
		{
			commanderDataList.Add(commanderData);
		}
		GameObject window = Instantiate(s_Instance.m_CommanderCardWindowPrefab) as GameObject;
		window.transform.parent = s_Instance.transform;
		window.transform.position = s_Instance.transform.position;
		window.GetComponent<UnitEditCommanderCardWindowScript>().OpenWindow(commanderData, commanderDataList);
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
