/*
 * Runs the menu bar of the unit edit screen. Start moves its root by the negative standard
 * orthographic size and picks one button group from the arena mode, or else from whether a target
 * field is set. Groups are swapped by hiding every button in m_AllButtonArray and then showing one
 * array. Each frame, every action button that is active polls its enable check, and its control
 * state changes only when the result changes; the *EnableLast fields keep the last results. Tap
 * handlers open selectors, send an entry request after a confirm dialog, or start trial and raid
 * flows, with m_Lock keeping those actions from overlapping.
 */
using UnityEngine;

public class UnitEditMenuBarScript : MonoBehaviour
{
	//
	// Display
	//
	private enum Display
	{
		/// <summary>
		/// Each value selects one button array in updateButtonActive.
		/// </summary>
		UnitEdit = 0,
		SkillEdit,
		AttackEdit,
		ArenaEntry,
		ArenaTrial,
		ArenaRaid,
		ArenaDebrisRaid,
	}

	// ================================================================

	// Global
	public UICommon					m_UiCommon;
	
	// ============================------------------------------------
	
	// Local
	public Transform				m_RootTransform;
	public Transform				m_MenuButtonTransform;
	public UIButton[]				m_AllButtonArray;
	public UIButton[]				m_UnitButtonArray;
	public UIButton[]				m_SkillButtonArray;
	public UIButton[]				m_AttackButtonArray;
	public UIButton					m_AttackButton;
	public UIButton[]				m_EntryButtonArray;
	public UIButton					m_EntryButton;
	public UIButton[]				m_TrialButtonArray;
	public UIButton					m_TrialButton;
	public UIButton[]				m_RaidButtonArray;
	public UIButton					m_RaidButton;
	public UIButton[]				m_DebrisRaidButtonArray;
	public UIButton					m_DebrisRaidButton;
	public UIButton					m_SynthesisButton;

	// ============================------------------------------------
	
	private bool					m_AttackEnableLast = false;
	private bool					m_EntryEnableLast = false;
	private bool					m_TrialEnableLast = false;
	private bool					m_RaidEnableLast = false;
	private bool					m_DebrisRaidEnableLast = false;
	/// <summary>
	/// Read in Start. Return, attack and entry fade out to this scene, while trial and raid flows
	/// fade to the fixed AnimationLog scene instead.
	/// </summary>
	private string					m_BackSceneName = string.Empty;
	/// <summary>
	/// Held from a tap until its dialog, request or flow reports back. Taps that arrive meanwhile
	/// return at once.
	/// </summary>
	private bool					m_Lock = false;

	// ================================================================

	//
	// Start
	//
	void Start()
	{
		// ルート移動。
		float standardOrthographicSize = AppGlobal.GetStandardOrthographicSize();
		// Negative y, the mirror of the layout view, which places its root at the positive value.
		m_RootTransform.position = new Vector3( m_RootTransform.position.x, -standardOrthographicSize, m_RootTransform.position.z );

		// 戻り画面名。
		m_BackSceneName = UnitEditApplicationScript.BackSceneName;

		// フィールドキーによってボタンの状態変更。
		if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Rank ||
		    UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Event ||
			UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Free )
		{
			ChangeButtonForArenaEntry();
		}
		else
		if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Trial )
		{
			ChangeButtonForArenaTrial();
		}
		else
		if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Raid )
		{
			ChangeButtonForArenaRaid();
		}
		else
		if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.DebrisRaid )
		{
			ChangeButtonForArenaDebrisRaid();
		}
		else
		if( UnitEditApplicationScript.ToFieldId != 0 )
		{
			ChangeButtonForAttackEdit();
		}
		else
		{
			ChangeButtonForUnitEdit();
		}
	}

	//
	// Update
	//
	void Update()
	{
		UnitEditApplicationScript.UpdateMenuButtonTutorialArrow( m_MenuButtonTransform );
		// The synthesis arrow is updated only while that button is active in the hierarchy.
		if( m_SynthesisButton.gameObject.activeInHierarchy )
		{
			UnitEditApplicationScript.UpdateSymthesisButtonTutorialArrow( m_SynthesisButton.transform );
		}

		// 攻撃クエスト。
		if( m_AttackButton.gameObject.activeInHierarchy )
		{
			bool attackEnable = UnitEditApplicationScript.IsAttack();

			// SetControlState runs only on a change, so a steady result costs one poll per frame
			// and no state writes.
			if( m_AttackEnableLast != attackEnable )
			{
				m_AttackEnableLast = attackEnable;
				m_AttackButton.SetControlState( attackEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
			}
		}

		// 登録。
		if( m_EntryButton.gameObject.activeInHierarchy )
		{
			bool entryEnable = UnitEditApplicationScript.IsEntry();

			// Same change-only rule as the attack button, here for entry.
			if( m_EntryEnableLast != entryEnable )
			{
				m_EntryEnableLast = entryEnable;
				m_EntryButton.SetControlState( entryEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
			}
		}

		// 書庫。
		if( m_TrialButton.gameObject.activeInHierarchy )
		{
			bool trialEnable = UnitEditApplicationScript.IsTrial();

			if( m_TrialEnableLast != trialEnable )
			{
				m_TrialEnableLast = trialEnable;
				m_TrialButton.SetControlState( trialEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
			}
		}

		// レイド。
		if( m_RaidButton.gameObject.activeInHierarchy )
		{
			bool raidEnable = UnitEditApplicationScript.IsRaid();
			
			if( m_RaidEnableLast != raidEnable )
			{
				m_RaidEnableLast = raidEnable;
				m_RaidButton.SetControlState( raidEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
			}
		}

		// デブリレイド。
		if( m_DebrisRaidButton.gameObject.activeInHierarchy )
		{
			bool debrisRaidEnable = UnitEditApplicationScript.IsDebrisRaid();
			
			if( m_DebrisRaidEnableLast != debrisRaidEnable )
			{
				m_DebrisRaidEnableLast = debrisRaidEnable;
				m_DebrisRaidButton.SetControlState( debrisRaidEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
			}
		}
	}

	//
	// ボタン移行。
	//
	public void ChangeButtonForUnitEdit()
	{
		// These public methods are also handed out as callbacks, as TapSkill and TapReturnSkill
		// do.
		updateButtonActive( Display.UnitEdit );
	}
	
	public void ChangeButtonForSkillEdit()
	{
		updateButtonActive( Display.SkillEdit );
	}
	
	public void ChangeButtonForAttackEdit()
	{
		updateButtonActive( Display.AttackEdit );
	}
	
	public void ChangeButtonForArenaEntry()
	{
		updateButtonActive( Display.ArenaEntry );
	}
	
	public void ChangeButtonForArenaTrial()
	{
		updateButtonActive( Display.ArenaTrial );
	}
	
	public void ChangeButtonForArenaRaid()
	{
		updateButtonActive( Display.ArenaRaid );
	}
	
	public void ChangeButtonForArenaDebrisRaid()
	{
		updateButtonActive( Display.ArenaDebrisRaid );
	}
	
	//
	// アクティブ更新。
	//
	void updateButtonActive( Display display )
	{
		// 一旦全非表示。
		setActive( m_AllButtonArray, false );

		// Everything is hidden first, so a button in m_AllButtonArray but in no chosen group stays
		// hidden. A button left out of m_AllButtonArray keeps whatever it had.
		switch( display )
		{
		case Display.UnitEdit:
			setActive( m_UnitButtonArray, true );
			break;
			
		case Display.SkillEdit:
			setActive( m_SkillButtonArray, true );
			break;
			
		case Display.AttackEdit:
			setActive( m_AttackButtonArray, true );
			break;
			
		case Display.ArenaEntry:
			setActive( m_EntryButtonArray, true );
			break;
			
		case Display.ArenaTrial:
			setActive( m_TrialButtonArray, true );
			break;
			
		case Display.ArenaRaid:
			setActive( m_RaidButtonArray, true );
			break;
			
		case Display.ArenaDebrisRaid:
			setActive( m_DebrisRaidButtonArray, true );
			break;
		}

		// Re-applies the cached enable states because Update writes control state only on a
		// change. This way a button just shown gets the latest known state without waiting for
		// one.
		if( m_AttackButton.gameObject.activeInHierarchy )
		{
			m_AttackButton.SetControlState( m_AttackEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		}

		if( m_EntryButton.gameObject.activeInHierarchy )
		{
			m_EntryButton.SetControlState( m_EntryEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		}
		if( m_TrialButton.gameObject.activeInHierarchy )
		{
			m_TrialButton.SetControlState( m_TrialEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		}
		if( m_RaidButton.gameObject.activeInHierarchy )
		{
			m_RaidButton.SetControlState( m_RaidEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		}
		if( m_DebrisRaidButton.gameObject.activeInHierarchy )
		{
			m_DebrisRaidButton.SetControlState( m_DebrisRaidEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		}
	}

	// 配列分ループアクティブ。
	void setActive( UIButton[] buttonArray, bool active )
	{
		// Every array field must be assigned, since a null array would throw here.
		foreach( UIButton button in buttonArray )
		{
			button.gameObject.SetActive( active );
		}
	}

	// ================================================================
	//
	// ユニット表示単機能
	//
	// ================================================================

	void TapSort()
	{
		UnitEditApplicationScript.OpenSortSelector();
	}

	void TapLayout()
	{
		UnitEditApplicationScript.OpenLayoutSelector();
	}

	void TapSkill()
	{
		// Passes ChangeButtonForSkillEdit as the callback, so the skill group appears when the
		// selector calls it. TapComposition opens the same selector with no callback and leaves
		// the buttons as they are.
		UnitEditApplicationScript.OpenSkillLayoutSelector( ChangeButtonForSkillEdit );
	}

	void TapComposition()
	{
		UnitEditApplicationScript.OpenSkillLayoutSelector( null );
	}
	
	void TapReturnSkill()
	{
		// Picks the group to restore from the mode. None, Duel and any unlisted mode return to the
		// unit edit buttons, and each arena mode returns to its own group.
		switch( UnitEditApplicationScript.Mode )
		{
		case AppGlobal.ArenaTransition.None:
		case AppGlobal.ArenaTransition.Duel:
		default:
			UnitEditApplicationScript.ReturnUnitLayout( ChangeButtonForUnitEdit );
			break;
		
		case AppGlobal.ArenaTransition.Rank:
		case AppGlobal.ArenaTransition.Event:
		case AppGlobal.ArenaTransition.Free:
			UnitEditApplicationScript.ReturnUnitLayout( ChangeButtonForArenaEntry );
			break;

		case AppGlobal.ArenaTransition.Trial:
			UnitEditApplicationScript.ReturnUnitLayout( ChangeButtonForArenaTrial );
			break;
				
		case AppGlobal.ArenaTransition.Raid:
			UnitEditApplicationScript.ReturnUnitLayout( ChangeButtonForArenaRaid );
			break;
				
		case AppGlobal.ArenaTransition.DebrisRaid:
			UnitEditApplicationScript.ReturnUnitLayout( ChangeButtonForArenaDebrisRaid );
			break;
		}
	}

	// ================================================================
	//
	// 攻撃クエスト
	//
	// ================================================================

	void TapReturnAttack()
	{
		// Fades straight back to the cached scene without storing the arena mode.
		m_UiCommon.StartWaitFadeOut( m_BackSceneName );
	}

	void TapReturnEntry()
	{
		// Unlike TapReturnAttack, the mode is stored through SetArenaTransition before fading
		// back.
		AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );
		m_UiCommon.StartWaitFadeOut( m_BackSceneName );
	}

	void TapAttack()
	{
		// Attack runs before the fade starts, and no lock guards this handler.
		UnitEditApplicationScript.Attack();
		m_UiCommon.StartWaitFadeOut( m_BackSceneName );
	}

	void TapEntry()
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;

		System.Action<UnitEditCommonDefine.UserData> executeParam = delegate( UnitEditCommonDefine.UserData _userData )
		{
			System.Action callbackSucceed = delegate()
			{
				m_Lock = false;
				
				// The Exists check keeps LockInput off a missing UIManager; the mode is then
				// stored and the view fades back.
				if( UIManager.Exists() )
				{
					UIManager.instance.LockInput();
				}
				
				AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );
				m_UiCommon.StartWaitFadeOut( m_BackSceneName );
			};
			
			System.Action callbackCanceled = delegate()
			{
				m_Lock = false;
			};
			
			ServerWebRequest.ErrorDelegate callbackError = delegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
			{
				m_Lock = false;
			};
			
			// Mode to request value: Rank and any unlisted mode give 10, Event gives 0, and Free
			// gives 2.
			int fieldMode = 0;
			switch( UnitEditApplicationScript.Mode )
			{
			case AppGlobal.ArenaTransition.Rank:
			default:
				fieldMode = 10;
				break;
			case AppGlobal.ArenaTransition.Event:
				fieldMode = 0;
				break;
			case AppGlobal.ArenaTransition.Free:
				fieldMode = 2;
				break;
			}
			
			// The request is built only after the user confirms. Success, cancel and error each
			// clear m_Lock, and only success leaves the scene.
			UnitEditUpdater.MonsterEntryExec updater = new UnitEditUpdater.MonsterEntryExec(
				callbackError,
				callbackSucceed,
				callbackCanceled,
				UnitEditApplicationScript.FieldId,
				UnitEditApplicationScript.UnitIndex,
				fieldMode
			);
		};
		
		System.Action<UnitEditCommonDefine.UserData> cancelParam = delegate( UnitEditCommonDefine.UserData _userData )
		{
			m_Lock = false;
		};
		
		// Cancelling the dialog clears the lock through cancelParam.
		UnitEditApplicationScript.OpenOkCancelWindow( UnitEditCommonDefine.MessageType.DuelEntry, executeParam, cancelParam );
	}

	void TapTrial()
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;
		
		// Every result clears the lock. Only DONE stores the mode and fades to AnimationLog rather
		// than the back scene.
		System.Action<TrialExecFlowScript.RESULT> callbackFinish = delegate( TrialExecFlowScript.RESULT _result )
		{
			m_Lock = false;
			
			if( _result == TrialExecFlowScript.RESULT.DONE )
			{
				AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );
				m_UiCommon.StartWaitFadeOut( "AnimationLog" );
			}
		};
		
		// The flow prefab is loaded by resource path and instantiated on each tap. The lock keeps
		// a second flow from starting until callbackFinish runs.
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/Arena/ExecFlow/Prefabs/TrialExecFlow" ) ) as GameObject;
		TrialExecFlowScript script = obj.GetComponent<TrialExecFlowScript>();
		script.m_SuisideWhenCompleted = true;
		script.Begin( UnitEditApplicationScript.ExamList, UnitEditApplicationScript.ExamId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, callbackFinish );
	}

	void TapRaid()
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;
		
		// Same steps as TapTrial, using the raid prefab, raid list and raid id.
		System.Action<RaidExecFlowScript.RESULT> callbackFinish = delegate( RaidExecFlowScript.RESULT _result )
		{
			m_Lock = false;
			
			if( _result == RaidExecFlowScript.RESULT.DONE )
			{
				AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );
				m_UiCommon.StartWaitFadeOut( "AnimationLog" );
			}
		};
		
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/Arena/ExecFlow/Prefabs/RaidExecFlow" ) ) as GameObject;
		RaidExecFlowScript script = obj.GetComponent<RaidExecFlowScript>();
		script.m_SuisideWhenCompleted = true;
		script.Begin( UnitEditApplicationScript.RaidList, UnitEditApplicationScript.RaidId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, callbackFinish );
	}

	void TapDebrisRaid()
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;
		
		System.Action<DebrisRaidExecFlowScript.RESULT> callbackFinish = delegate( DebrisRaidExecFlowScript.RESULT _result )
		{
			m_Lock = false;
			
			if( _result == DebrisRaidExecFlowScript.RESULT.DONE )
			{
				// The only difference from the raid handler: this flag is set on DONE before the
				// mode is stored and the fade begins.
				ReportContextScript.m_HasDebris = true; 
				AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );
				m_UiCommon.StartWaitFadeOut( "AnimationLog" );
			}
		};
		
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/Arena/ExecFlow/Prefabs/DebrisRaidExecFlow" ) ) as GameObject;
		DebrisRaidExecFlowScript script = obj.GetComponent<DebrisRaidExecFlowScript>();
		script.m_SuisideWhenCompleted = true;
		script.Begin( UnitEditApplicationScript.DebrisRaidList, UnitEditApplicationScript.DebrisRaidId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, callbackFinish );
	}

	// ================================================================
	//
	// 共通。
	//
	// ================================================================

	void TapActionManagement()
	{
		m_UiCommon.PushUnitTaskViewSortieButton();
	}

	void TapMenu()
	{
		m_UiCommon.PushOtherButton();

		if( UnitEditApplicationScript.IsDisplayMenuButtonTutorialArrow() )
		{
			// Runs after PushOtherButton, and only while the menu button tutorial arrow is flagged
			// for display.
			m_UiCommon.SetTutorialArrow( 10 );
		}
	}
}
