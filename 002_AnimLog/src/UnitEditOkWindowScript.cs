/*
 * Shows a one-button result or notice window. Its text is chosen by message type from MLTable
 * templates and filled from the wildcard values. OpenWindow hooks the back key to TapOk, so
 * pressing back does the same as tapping OK, then builds the generic window under this object with
 * fixed sizes. TapOk releases the back key, runs the stored action if there is one and destroys
 * this object together with the window.
 */
using UnityEngine;
using System;

public class UnitEditOkWindowScript : MonoBehaviour
{
	private GameObject m_GenericWindow;
	private Action m_OkAction;

	#region ウィンドウ表示

	//--------------------------------------------------
	// 選択ウィンドウ
	//--------------------------------------------------
	public void OpenWindow(UnitEditCommonDefine.MessageType messageType,
		Action action,
		UnitEditCommonDefine.Wildcard wildcard)
	{
		//--------------------------------------------------
		// キー登録
        //--------------------------------------------------
        QuitManager.PushBackDelegate();
        // Pushed and registered before the window exists. TapOk later unregisters and pops in the
        // same pairing, so QuitManager stays balanced.
        QuitManager.RegisterBackDelegate(TapOk);
		
		//--------------------------------------------------
		
		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		m_GenericWindow = Instantiate(prefab) as GameObject;

		// Kept for TapOk; with a null action the window just closes.
		m_OkAction = action;

		m_GenericWindow.transform.parent = transform;
		m_GenericWindow.transform.position = transform.position;
		
		string message = string.Empty;
		// Each case fetches a template by id and replaces its bracketed tokens. The token number
		// and the wildcard field need not match.
		switch(messageType)
		{
		// SkillDelete needs only skillName1.
		case UnitEditCommonDefine.MessageType.SkillDelete:
			message = MLTable.GetString(282);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			break;
			
		// The Sccess and GreatSuccess cases each come in a plain form and a LvUp form; the LvUp
		// forms also fill [VALUE_02] and [VALUE_03].
		case UnitEditCommonDefine.MessageType.SkillUpSccess:
			message = MLTable.GetString(302);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			break;

		case UnitEditCommonDefine.MessageType.SkillUpSccessLvUp:
			message = MLTable.GetString(303);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			message = message.Replace("[VALUE_02]", wildcard.value2);
			message = message.Replace("[VALUE_03]", wildcard.value3);
			break;
			
		case UnitEditCommonDefine.MessageType.SkillUpGreatSuccess:
			message = MLTable.GetString(304);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			break;

		case UnitEditCommonDefine.MessageType.SkillUpGreatSuccessLvUp:
			message = MLTable.GetString(305);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			message = message.Replace("[VALUE_02]", wildcard.value2);
			message = message.Replace("[VALUE_03]", wildcard.value3);
			break;

		case UnitEditCommonDefine.MessageType.SkillLearnSuccess:
			message = MLTable.GetString(306);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			break;
			
		case UnitEditCommonDefine.MessageType.SkillLearnFailure:
			message = MLTable.GetString(307);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			break;

		case UnitEditCommonDefine.MessageType.MonsterAwakeExpUp:
			message = MLTable.GetString(309);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			message = message.Replace("[VALUE_02]", wildcard.value2);
			// Here [VALUE_03] takes value5, not value3.
			message = message.Replace("[VALUE_03]", wildcard.value5);
			break;

		// MonsterAwakeSkillLvMaxUp fills five value tokens from value1 to value5 in order.
		case UnitEditCommonDefine.MessageType.MonsterAwakeSkillLvMaxUp:
			message = MLTable.GetString(310);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[VALUE_01]", wildcard.value1);
			message = message.Replace("[VALUE_02]", wildcard.value2);
			message = message.Replace("[VALUE_03]", wildcard.value3);
			message = message.Replace("[VALUE_04]", wildcard.value4);
			message = message.Replace("[VALUE_05]", wildcard.value5);
			break;

		// MonsterAwakeLvMax is the only case that fills two monster names and two skill names.
		case UnitEditCommonDefine.MessageType.MonsterAwakeLvMax:
			message = MLTable.GetString(308);
			message = message.Replace("[MONSTER_01]", wildcard.monsterName1);
			message = message.Replace("[MONSTER_02]", wildcard.monsterName2);
			message = message.Replace("[SKILL_01]", wildcard.skillName1);
			message = message.Replace("[SKILL_02]", wildcard.skillName2);
			// In this case [VALUE_01] and [VALUE_02] take value4 and value5.
			message = message.Replace("[VALUE_01]", wildcard.value4);
			message = message.Replace("[VALUE_02]", wildcard.value5);
			break;
		
		// The Tutorial, SysnthTutorial, MonsterAwakeError and MonsterAwakeOnlyMarkOne cases below
		// use the template as is, with no tokens replaced.
		case UnitEditCommonDefine.MessageType.Tutorial1:
			message = MLTable.GetString(311);
			break;
		// 強化成功
		case UnitEditCommonDefine.MessageType.Tutorial2:
			message = MLTable.GetString(312);
			break;
		// 生物作成
		case UnitEditCommonDefine.MessageType.Tutorial3:
			message = MLTable.GetString(313);
			break;
		// 生物作成終了
		case UnitEditCommonDefine.MessageType.Tutorial4:
			message = MLTable.GetString(314);
			break;

		// チュートリアル　合成説明
		case UnitEditCommonDefine.MessageType.SysnthTutorial1:
			message = MLTable.GetString(388);
			break;
		// チュートリアル　召喚剤選択
		case UnitEditCommonDefine.MessageType.SysnthTutorial2:
			message = MLTable.GetString(389);
			break;
		// チュートリアル　生物選択
		case UnitEditCommonDefine.MessageType.SysnthTutorial3:
			message = MLTable.GetString(390);
			break;
		// チュートリアル　合成説明終了
		case UnitEditCommonDefine.MessageType.SysnthTutorial4:
			message = MLTable.GetString(391);
			break;

		// チュートリアル　エラー　召喚剤選択で他の種類を選択したので、
		// 説明を召喚剤選択に同じ召喚剤に戻させる（召喚剤IDが注意点）
		case UnitEditCommonDefine.MessageType.SysnthTutorialError1:
			message = MLTable.GetString(847);
			break;


		// チュートリアル　エラー　生物選択で「注目」生物以外を選択した場合
		// 召喚剤選択に戻させる（召喚剤IDを取得して他の召喚剤を選択してもらう）
		case UnitEditCommonDefine.MessageType.SysnthTutorialError2:
			message = MLTable.GetString(848);
			break;

        case UnitEditCommonDefine.MessageType.MonsterAwakeErrorOver:
            message = MLTable.GetString(585);
            break;
        case UnitEditCommonDefine.MessageType.MonsterAwakeErrorIncrease:
            message = MLTable.GetString(586);
			break;
        case UnitEditCommonDefine.MessageType.MonsterAwakeErrorVariation:
            message = MLTable.GetString(587);
			break;

		case UnitEditCommonDefine.MessageType.MonsterAwakeOnlyMarkOne:
            message = MLTable.GetString(601);
			break;
		}

		GenericWindow window = m_GenericWindow.GetComponent<GenericWindow>();
        //--------------------------------------------------
		Vector2 WINDOW_SIZE = new Vector2(552, 330);
		
		// Unlike the OK/Cancel window, the frame here is always 552x330, whatever the message
		// length.
		window.m_WindowSize = WINDOW_SIZE;
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		window.m_IsCloseButton = false;
		// A messageType without a case leaves the message empty.
		window.m_Text = message;

		//--------------------------------------------------

		UIButton okButton = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";
		
		// textareaのサイズ変更 GenericWindowを変更すると他に影響する
		SimpleSpriteSystemFont text_area = m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		// The text area is always 512x256, which is 40 units narrower and 74 units shorter than
		// the frame.
		text_area.m_TextAreaSize = new Vector2(512f, 256f);
	}
	
#endregion
	
#region イベント
	
	//--------------------------------------------------
	// Ok処理
	//--------------------------------------------------
	private void TapOk()
	{
		// デリゲートの削除
		QuitManager.UnregisterBackDelegate(TapOk);

		// Unregisters before popping, mirroring the push-then-register order in OpenWindow.
		QuitManager.PopBackDelegate();

		if (m_OkAction != null)
		{
			// The action runs before Destroy, and in Unity Destroy takes effect only at the end of
			// the frame.
			m_OkAction();
		}

		// Removing this object also removes m_GenericWindow, its child.
		Destroy(gameObject);
	}
	
#endregion
	
}
