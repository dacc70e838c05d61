/*
 * Decides each frame what the escape key does: run the registered back handlers, reload the
 * previous scene from a history stack, or show the native quit dialog. The static methods act on
 * the single instance set in Awake, so the component must exist before they are called.
 * ChangeScene wipes the per-scene back settings and resets the history whenever a top or ignored
 * scene is entered. PushBackDelegate and PopBackDelegate save and restore handler chains around
 * nested screens.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class QuitManager : MonoBehaviour
{
	protected static QuitManager m_instance = null;

	protected State m_state;

	//デリゲート
	protected Action m_backDelegate;
	//デリゲートスタック（シーン遷移のときに積み、戻るとき上からpopしてデリゲートにセットする）
	protected Stack<Action> m_backDelegateStack;

	protected Stack<string> m_sceneStack;
	
	protected HashSet<string> m_topScene;
	protected HashSet<string> m_ignoreScene;

	//canGoBackFromTopオプション使用中かどうか
	protected bool m_goBackFromTop;
	
	//トップ遷移を強制
	protected bool m_forceTopScene;
	//戻るボタン無効を強制
	protected bool m_forceDisableBackButton;
	//すぐにQuitダイアログを強制表示（city, ranking, mail, profile）
	protected bool m_forceQuit;

	/// <summary>
	/// Scene names where back opens the quit dialog instead of navigating, and where ChangeScene
	/// clears the history.
	/// </summary>
	protected readonly string[] m_topSceneName =
	{
		 "logo"
		, "title"
		, "City"
		, "Map"
		, "UnitEdit"
		, "AllianceTOP"
		, "AllianceTOPOthers"
		, "Shop"
		, "Report"
		, "Mail"
		, "Ranking"
		, "ProfileTop"
		, "Present"
		, "ArenaTop"
		, "AuctionTop"
		, "DungeonSelect"
		, "OpeningStart"
		, "OpeningMiddle"
		, "OpeningEnd"
		, "OpeningRing"
		, "UserNameEntry"
		, "HomeSelect"
		, "JobDecide"
		, "OpeningPack"
		, "LoginBonus"
		, "Ending"
		, "Ending01"
		, "Ending02"
		, "Ending03"
		, "AllianceRoll"
	};

	/// <summary>
	/// Scene names that clear the history on entry, and where back only runs a forced quit or the
	/// registered handlers.
	/// </summary>
	protected readonly string[] m_ignoreSceneName =
	{
		 "bootstrap"
		, "preboot"
		, "StartupCheck"
		, "LoadAsset"
		, "IAPSetup"
		, "NotificationSetup"
		, "AllianceBoot"
		, "AllianceReboot"
	};

	protected enum State
	{
		NORMAL = 0,
		QUIT_DIALOG,
	};

	//-------------------------------- 参照系

	//----

	public static bool IsExist()
	{
		return (m_instance != null);
	}

	//----

	public static void RegisterBackDelegate(Action dlgt)
	{
		// The first registration stores the delegate directly. Later ones remove it and then
		// re-add it, so a repeated registration leaves one copy at the end of the chain:
		// registering A, B, A gives B then A.
		if (m_instance.m_backDelegate == null)
		{
			m_instance.m_backDelegate = dlgt;
		}
		else
		{
			m_instance.m_backDelegate -= dlgt;
			m_instance.m_backDelegate += dlgt;
		}
	}

	public static void UnregisterBackDelegate(Action dlgt)
	{
		if (m_instance != null && m_instance.m_backDelegate != null)
		{
			m_instance.m_backDelegate -= dlgt;
		}
	}

	/// <summary>
	/// Parks the current handler chain and clears it. When no handler is set nothing is pushed, so
	/// a later PopBackDelegate restores an older chain instead.
	/// </summary>
	public static void PushBackDelegate()
	{
		if (m_instance.m_backDelegate != null)
		{
			m_instance.m_backDelegateStack.Push(m_instance.m_backDelegate);
			m_instance.m_backDelegate = null;
		}
	}

	public static void PopBackDelegate()
	{
		if (m_instance != null && m_instance.m_backDelegateStack.Count > 0)
		{
			m_instance.m_backDelegate = m_instance.m_backDelegateStack.Pop();
		}
	}

	//----

	//戻ってくるときTOP扱いで戻す
	public static void EnableGoBackFromTop()
	{
		m_instance.m_goBackFromTop = true;
	}
	
	//----

	public static bool IsDispQuitDialog()
	{
		return (m_instance.m_state == State.QUIT_DIALOG);
	}

	public static void ForceCancelQuitDialog()
	{
		ErrorDialog.CloseDialog();

		m_instance.m_state = State.NORMAL;
	}
	
	//----

	public static void PushSceneStack(string sceneName)
	{
		m_instance.m_sceneStack.Push(sceneName);
	}

	public static void ChangeScene(string nowScene)
	{
		m_instance.changeSceneClear();

		// Top and ignored scenes reset the history, so back from them never returns further. Other
		// scenes are pushed on top of the existing stack.
		if (m_instance.isTopScene(nowScene) || m_instance.isIgnoreScene(nowScene))
		{
			m_instance.m_sceneStack.Clear();
		}

		PushSceneStack(nowScene);
	}

	public static void ForceTopSceneRequest()
	{
		m_instance.m_forceTopScene = true;
	}
	
	//----
	public static void ForceDisableBackButton(bool f)
	{
		m_instance.m_forceDisableBackButton = f;
	}

	//強制的にすぐにQuitダイアログを表示
	public static bool SetForceQuit(bool set )
	{
		// Returns the previous value so a caller can restore it later.
		bool val = m_instance.m_forceQuit;
		m_instance.m_forceQuit = set;
		return val; // 前の強制終了設定を返す
	}


	//----
	public static bool IsDetectBack()
	{
		// Back is only accepted when no dialog is open, the button isn't forced off, no fade or
		// page load is running, and ServerWebAccessMain.IsIdle() returns true.
		if(IsBackKeyDown() 
		   && !ErrorDialog.IsOpen()
		   && ! m_instance.m_forceDisableBackButton
		   && ServerWebAccessMain.IsIdle() // サーバーとの通信中かチェック	
		   && !SceneManager.IsLoading()  // page-loading中かチェック
		   && !FadeManager.IsFading()	// フェード中かどうか
		   )
		{
			return true;
		}
		return false;
	}

	public static bool IsBackKeyDown()
	{
		return Input.GetKeyDown("escape");
	}
	
	//-------------------------------- 設定系

	protected void changeSceneClear()
	{
		m_goBackFromTop = false;
		
		m_backDelegate = null;
		m_backDelegateStack.Clear();

		m_forceTopScene = false;
		
		m_forceDisableBackButton = false;
		m_forceQuit = false;
	}

	/// <summary>
	/// An empty history leaves all state untouched. Otherwise the popped scene is loaded, and the
	/// per-scene back settings are reset after the load request.
	/// </summary>
	protected void goBackScene()
	{
		if (m_sceneStack.Count <= 0)
		{
			return;
		}


		string sceneName = m_sceneStack.Pop();

		SceneManager.LoadLevelBack(sceneName);
		
		changeSceneClear();
	}

	protected void dispQuitDialog()
	{
		NativeService.QuitApplicationDialogue();
	}

	protected bool isTopScene(string sceneName)
	{
		return m_topScene.Contains(sceneName);
	}

	protected bool isIgnoreScene(string sceneName)
	{
		return m_ignoreScene.Contains(sceneName);
	}

	//-------------------------------- サポート関数
	
	//-------------------------------- メンバ

	private void Awake()
	{
		m_instance = this;

		m_backDelegate = null;
		m_backDelegateStack = new Stack<Action>();
		m_sceneStack = new Stack<string>();

		m_topScene = new HashSet<string>();
		// The name arrays are copied into sets so that isTopScene and isIgnoreScene are hash
		// lookups.
		foreach (string name in m_topSceneName){ m_topScene.Add(name); }

		m_ignoreScene = new HashSet<string>();
		foreach (string name in m_ignoreSceneName){ m_ignoreScene.Add(name); }

		m_goBackFromTop = false;
		
		m_forceTopScene = false;
		
		m_forceDisableBackButton = false;
		m_forceQuit = false;
	}
	
	private void Update()
	{
		switch (m_state)
		{
			case State.NORMAL:
				if (IsDetectBack())
				{
					// Priority order is forced quit, then registered handlers, then goBackFromTop
					// navigation, then the quit dialog on top scenes, forced-top requests or an
					// empty history, and otherwise navigation back. Ignored scenes only reach the
					// first two branches.
					bool ignore = isIgnoreScene(SceneManager.GetCurrentSceneName());

					if (m_forceQuit)
					{
						dispQuitDialog();
					}
					else if (m_backDelegate != null && m_backDelegate.GetInvocationList().Length > 0)
					{
						m_backDelegate();
					}
					else if (m_goBackFromTop && ! ignore)
					{
						goBackScene();
					}
					else if ((ignore == false)
						&& (isTopScene(SceneManager.GetCurrentSceneName())
							|| m_forceTopScene || m_sceneStack.Count <= 0)
					)
					{
						dispQuitDialog();
					}
					else if (ignore == false)
					{
						goBackScene();
					}
				}
				break;



			case State.QUIT_DIALOG:
				// Any result other than OK or CANCEL keeps the state unchanged, so this branch
				// polls every frame until the dialog ends.
				ErrorDialog.EndStatus res = ErrorDialog.GetLastStatus();
					
				if (res == ErrorDialog.EndStatus.OK)
				{
					Application.Quit();
				}
				else if (res == ErrorDialog.EndStatus.CANCEL)
				{
					m_state = State.NORMAL;
				}
				break;
		}
	}

	private void OnDestroy()
	{
		m_instance = null;
	}
}
