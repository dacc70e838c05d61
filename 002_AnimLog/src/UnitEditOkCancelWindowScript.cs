/*
 * Builds a two-button confirmation window whose text is chosen by message type and filled from the
 * card data or the wildcard values. OpenWindow hooks the back key to TapCancel, stores the
 * callbacks and user data and instantiates the generic window under this object. It then picks a
 * template and two sizes: adjust_window becomes the window frame and WINDOW_SIZE the text area.
 * TapOk or TapCancel later releases the back key, passes m_UserData to the stored callback and
 * destroys this object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitEditOkCancelWindowScript : MonoBehaviour
{
	private Action<UnitEditCommonDefine.UserData> m_OkAction;
	private Action<UnitEditCommonDefine.UserData> m_CancelAction;
	private UnitEditCommonDefine.UserData m_UserData;

	private GameObject m_GenericWindow;

#region ウィンドウ表示
	
	//--------------------------------------------------
	// 選択ウィンドウ
	//--------------------------------------------------
	public void OpenWindow(UnitEditCommonDefine.MessageType messageType,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData,
		UnitEditCommonDefine.Wildcard wildcard)
	{
		//--------------------------------------------------
		// キー登録
		//--------------------------------------------------
		QuitManager.PushBackDelegate();

		// Registered before the window exists. Both handlers unregister TapCancel and then pop, so
		// the back key behaves like Cancel.
		QuitManager.RegisterBackDelegate(TapCancel);
		
		//--------------------------------------------------
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		m_UserData = userData;

		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		m_GenericWindow = Instantiate(prefab) as GameObject;

		//--------------------------------------------------
			
		m_GenericWindow.transform.parent = transform;
		m_GenericWindow.transform.position = transform.position;

		// Defaults are a 552x330 frame with a 512x256 text area; several cases below enlarge both.
		Vector2 WINDOW_SIZE = new Vector2(512, 256);

		GenericWindow window = m_GenericWindow.GetComponent<GenericWindow>();

		string message = string.Empty;
		// After the switch this value goes to window.m_WindowSize, while WINDOW_SIZE goes to the
		// text area.
		Vector2 adjust_window = new Vector2(552, 330);

		switch (messageType)
		{
			case UnitEditCommonDefine.MessageType.Remove:
					// Remove names the card in userData.cardData. The name is built from the
					// card's awake level and from the edition type when an edition exists, or 0
					// when it does not.
					MonsterDataBase.Monster base_monster = AppGlobal.GetMonster(userData.cardData.MonsterData.GetMonsterId());
					SIM_Monster o_monster = userData.cardData.MonsterData.GetSimMonster();
					string m_name = AppGlobal.GetMonsterAwakeName(base_monster.name, o_monster.uniqData.awake_level, o_monster.edition != null ? o_monster.edition.type : 0);
					// Template strings come from MLTable by id, and bracketed tokens such as
					// [MONSTER_01] are replaced with the computed values.
					message = MLTable.GetString(283);
					message = message.Replace("[MONSTER_01]", m_name);
				break;

			case UnitEditCommonDefine.MessageType.Replace:
				// Collects only the non-null slots of the unit, so the index below counts occupied
				// cards only.
				List<UnitEditCommonDefine.CardData> card_list = new List<UnitEditCommonDefine.CardData>();

				foreach(UnitEditCommonDefine.CardData cardData in userData.unitFormData.cardDataArray)
				{
					if(cardData != null)
					{
						card_list.Add(cardData);
					}
				}

				int index = 0;

				// Picks the second occupied card only when the first has HP of 100 or less and the
				// second has more than 100. For example, HP 80 then 150 gives index 1, while 150
				// then 80, or a single card, gives index 0.
				if (card_list.Count >= 2 && card_list[0].MonsterData.GetHP() <= 100 && card_list[1].MonsterData.GetHP() > 100)
				{
					index = 1;
				}
				else
				{
					index = 0;
				}

				// card_list must hold at least one card here. The chosen card fills [MONSTER_01]
				// and the incoming userData.cardData fills [MONSTER_02].
				MonsterDataBase.Monster base1_monster = AppGlobal.GetMonster(card_list[index].MonsterData.GetMonsterId());
				MonsterDataBase.Monster base2_monster = AppGlobal.GetMonster(userData.cardData.MonsterData.GetMonsterId());
				SIM_Monster m1_monster = card_list[index].MonsterData.GetSimMonster();
				SIM_Monster m2_monster = userData.cardData.MonsterData.GetSimMonster();
				string m1_name = AppGlobal.GetMonsterAwakeName(base1_monster.name, m1_monster.uniqData.awake_level, m1_monster.edition != null ? m1_monster.edition.type : 0);
				string m2_name = AppGlobal.GetMonsterAwakeName(base2_monster.name, m2_monster.uniqData.awake_level, m2_monster.edition != null ? m2_monster.edition.type : 0);
				message = MLTable.GetString(284);
				message = message.Replace("[MONSTER_01]", m1_name);
				message = message.Replace("[MONSTER_02]", m2_name);
				break;

			// 上昇
			case UnitEditCommonDefine.MessageType.SkillUpCP:
				message = MLTable.GetString(271);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[SKILL_01]", wildcard.skillName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);
				message = message.Replace("[CARD_01]", wildcard.cardNum);

				// When is_warning_init is set, another template is appended after a blank line.
				// The frame then grows from 552x330 to 552x380 and the text area from 512x256 to
				// 512x306, each 50 units taller.
				if (wildcard.is_warning_init)
				{
					message = message + "\n\n" + MLTable.GetString(654);
					adjust_window = new Vector2(552, 380);
					WINDOW_SIZE = new Vector2(512, 306);
				}
				
				break;
			// 上昇
			case UnitEditCommonDefine.MessageType.SkillUpDP:
				message = MLTable.GetString(272);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[SKILL_01]", wildcard.skillName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);
				message = message.Replace("[CARD_01]", wildcard.cardNum);

				// Same warning handling as SkillUpCP.
				if (wildcard.is_warning_init)
				{
					message = message + "\n\n" + MLTable.GetString(654);
					adjust_window = new Vector2(552, 380);
					WINDOW_SIZE = new Vector2(512, 306);
				}
				break;
			case UnitEditCommonDefine.MessageType.SkillLearnCP:
				message = MLTable.GetString(273);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[MONSTER_02]", wildcard.monsterName2);
				message = message.Replace("[SKILL_01]", wildcard.skillName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);
				// The extra value line is added only when value2 is non-empty and this is not a
				// retry; otherwise the layout matches the other skill cases.
				if(wildcard.value2.Length > 0 && wildcard.retry == false)
				{
					if (wildcard.is_warning_init)
					{
						message = message + "\n\n" + MLTable.GetString(654);
						// With both the warning and the extra line, the frame is 552x500 and the
						// text area 512x426, 170 units taller than the default. The text is placed
						// at half the frame width, 276, and at height 150.
						adjust_window = new Vector2(552, 500);
						WINDOW_SIZE = new Vector2(512, 426);
						window.SetTextPosition(new Vector2(adjust_window.x * 0.5f, 150f));
					}
					else
					{
						// With the extra line alone, the frame is 552x460 and the text area
						// 512x386, 130 units taller than the default.
						adjust_window = new Vector2(552, 460);
						WINDOW_SIZE = new Vector2(512, 386);
					}

					string msg = MLTable.GetString(599);
					// The extra template is appended with value2 in its [VALUE_01], after any
					// warning text, so the warning sits above it.
					message += msg.Replace("[VALUE_01]", wildcard.value2);
				}
				else
				{
					if (wildcard.is_warning_init)
					{
						message = message + "\n\n" + MLTable.GetString(654);
						adjust_window = new Vector2(552, 380);
						WINDOW_SIZE = new Vector2(512, 306);
					}
				}
				break;
			case UnitEditCommonDefine.MessageType.SkillLearnDP:
				message = MLTable.GetString(274);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[MONSTER_02]", wildcard.monsterName2);
				message = message.Replace("[SKILL_01]", wildcard.skillName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);

				if (wildcard.is_warning_init)
				{
					message = message + "\n\n" + MLTable.GetString(654);
					adjust_window = new Vector2(552, 380);
					WINDOW_SIZE = new Vector2(512, 306);
				}
				break;
			case UnitEditCommonDefine.MessageType.MonsterAwake:
				message = MLTable.GetString(275);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[CARD_01]", wildcard.cardNum);
				break;
			case UnitEditCommonDefine.MessageType.Create:
				message = MLTable.GetString(276);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);
				message = message.Replace("[TIME_01]", wildcard.time);
				break;
			case UnitEditCommonDefine.MessageType.CreateCancel:
				message = MLTable.GetString(363);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				break;
			case UnitEditCommonDefine.MessageType.Delete:
				message = MLTable.GetString(277);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				// N0 prints the crystal amount with group separators and no decimals in the
				// current culture, for example 12345 as "12,345" where commas group digits.
				message = message.Replace("[CRYSTAL_01]", UnitEditApplicationScript.GetMonsterDeleteGetCrystal().ToString("N0"));
				break;

			case UnitEditCommonDefine.MessageType.StatusUp:
				message = MLTable.GetString(278);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				break;

			case UnitEditCommonDefine.MessageType.StatusReset:
				message = MLTable.GetString(279);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				// The CP cost uses the same N0 formatting.
				message = message.Replace("[CP_01]", UnitEditApplicationScript.GetStatusResetUseCp().ToString("N0"));
				break;

			case UnitEditCommonDefine.MessageType.UnitAutoSet:
				message = MLTable.GetString(351);
				break;

			case UnitEditCommonDefine.MessageType.DuelEntry:
				message = MLTable.GetString(379);
				// DuelEntry widens the frame to 600x360 but keeps the default text area.
				adjust_window = new Vector2(600, 360);
				break;

			case UnitEditCommonDefine.MessageType.SkillLearnCPRetry:
				message = MLTable.GetString(600);
				message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
				message = message.Replace("[SKILL_01]", wildcard.skillName1);
				message = message.Replace("[VALUE_01]", wildcard.value1);
				break;
			// コマンダー外す
			case UnitEditCommonDefine.MessageType.CommanderRemove:

				// value1 selects one of three templates: "a", "b", or anything else, including
				// null.
				if (wildcard.value1 == "a")
				{
					message = MLTable.GetString(638);
				}
				else if (wildcard.value1 == "b")
				{
					message = MLTable.GetString(639);
				}
				else
				{
					message = MLTable.GetString(640);
				}

				message = message.Replace("[COMMANDER_01]", wildcard.monsterName1);
				break;

			// コマンダー入れ替え
			case UnitEditCommonDefine.MessageType.CommanderReplace:
				// retry chooses between two sets of three templates; in both sets, value1 picks
				// among "a", "b" and any other value.
				if (wildcard.retry)
				{
					if (wildcard.value1 == "a")
					{
						message = MLTable.GetString(641);
					}
					else if (wildcard.value1 == "b")
					{
						message = MLTable.GetString(642);
					}
					else
					{
						message = MLTable.GetString(643);
					}

					message = message.Replace("[COMMANDER_01]", wildcard.monsterName1);
                    // [UNIT_01] becomes a fixed MLTable prefix followed by value2.
                    message = message.Replace("[UNIT_01]", MLTable.GetString(3292) + wildcard.value2);
				}
				else
				{

					if (wildcard.value1 == "a")
					{
						message = MLTable.GetString(644);
					}
					else if (wildcard.value1 == "b")
					{
						message = MLTable.GetString(645);
					}
					else
					{
						message = MLTable.GetString(646);
					}

					message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
					message = message.Replace("[MONSTER_02]", wildcard.monsterName2);
                    message = message.Replace("[UNIT_01]", MLTable.GetString(3292) + wildcard.value2);
					// Only the non-retry templates receive value3 and value4.
					message = message.Replace("[VALUE_01]", wildcard.value3);
					message = message.Replace("[VALUE_02]", wildcard.value4);
				}
				break;
		}

		//--------------------------------------------------

		window.m_WindowSize = adjust_window;
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		window.m_IsCloseButton = false;
		// A messageType with no case above leaves the message empty and the sizes at their
		// defaults.
		window.m_Text = message;

		//--------------------------------------------------

		UIButton cancelButton = m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
		cancelButton.scriptWithMethodToInvoke = this;
		cancelButton.methodToInvoke = "TapCancel";

		UIButton okButton = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";

		// For SkillLearnCPRetry the OK label is cleared and replaced by a CP button prefab that
		// shows value1. That button is parented to the OK button and offset 0.1 along local z.
		if (messageType == UnitEditCommonDefine.MessageType.SkillLearnCPRetry)
		{
			UnityEngine.Object button_prefab = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCPButton");
			GameObject button = Instantiate(button_prefab) as GameObject;

			SpriteText sprite_text = button.GetComponentInChildren<SpriteText>();
			sprite_text.Text = MLTable.GetString(2188).Replace("[VALUE_01]", wildcard.value1);

			okButton.Text = string.Empty;

			button.transform.parent = okButton.transform;
			button.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		}

		// The text area size is set last, so it uses WINDOW_SIZE as adjusted by the switch.
		SimpleSpriteSystemFont text_area = m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		text_area.m_TextAreaSize = WINDOW_SIZE;
	}
	
#endregion
	
#region イベント
	
	//--------------------------------------------------
	// Cancel処理
	//--------------------------------------------------
	private void TapCancel()
	{
		// デリゲートの削除
		QuitManager.UnregisterBackDelegate(TapCancel);

		QuitManager.PopBackDelegate();

		// The callbacks are optional; with a null action the window just closes.
		if (m_CancelAction != null)
		{
			m_CancelAction(m_UserData);
		}

		// Destroying this object also removes m_GenericWindow, which was parented under it.
		Destroy(gameObject);
	}

	//--------------------------------------------------
	// Ok処理
	//--------------------------------------------------
	private void TapOk()
	{
		// デリゲートの削除
		QuitManager.UnregisterBackDelegate(TapCancel);

		QuitManager.PopBackDelegate();

		if (m_OkAction != null)
		{
			m_OkAction(m_UserData);
		}

		Destroy(gameObject);
	}

#endregion
	
}
