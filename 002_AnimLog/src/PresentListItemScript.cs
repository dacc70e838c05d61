/*
 * Fills one row of the present list from a Present and routes its taps to the callbacks given to
 * Set. Set writes the title, the description and optional skill levels. For presents whose type is
 * not 1, it moves the icon and texts to the check button's x position and hides that button. It
 * then puts a mini monster card, a commander image or nothing in the icon slot. The tap handlers
 * and GetBtnChecked read m_Present, so they depend on Set having run with a non-null present.
 */
using System;
using UnityEngine;
using Text = SystemText_Active2Script;

[AddComponentMenu( "" )]
public class PresentListItemScript : MonoBehaviour
{
	// -------------------------------------------------------
	// Protected member variables

	protected Action<SIM_Monster>				m_TapCard;
	protected Action							m_TapCheck;
	protected Action<SIM_PresentList.Present>	m_TapCallback;
	protected SIM_PresentList.Present			m_Present;

	public Text 		m_PresentDesc;
	public Text		m_PresentTitle;
	public Text		m_PresentSkill;
	public GameObject 		m_MonsterButton;
	public UIStateToggleBtn  m_CheckButton;

	public MonsterCardInitBonusViewScript 	m_InitBonus;

// -------------------------------------------------------
	// Protected Functions

	//! transformをオフセット
	public void Offset( Transform transforn, Vector3 offset )
	{
		Vector3 pos = transforn.localPosition;
		pos = pos + offset;
		transforn.localPosition = pos;
	}	

	// -------------------------------------------------------
	// Public Functions

	//! セットする
	public void	Set( PresentListPrefabs prefabs , SIM_PresentList.Present present, Action<SIM_PresentList.Present> tapItem, Action<SIM_Monster> tapCard, Action tapCheck )
	{
		// A null present leaves the row's texts and stored callbacks as they were.
		if( present == null ){
			return;
		}

		m_Present = present;
		m_TapCallback = tapItem;
		m_TapCard = tapCard;
		m_TapCheck = tapCheck;

		m_PresentTitle.Text = HTMLUtility.ProcessNewLine( present.title );
		m_PresentDesc.Text =HTMLUtility.ProcessNewLine( present.desc );
		if( m_PresentSkill != null ){
			// The skill line starts from a localized label and gets " / level" appended for each
			// shown skill.
			string tex_skill = MLTable.GetString(MsgIndex.ctl_101_1723);										
			int size = 0;
			int race = 0;
			if( present.monster != null ){
				MonsterDataBase.Monster monster = AppGlobal.GetMonster( present.monster.m_id );
				size = monster.size;
				race = monster.race;
			}

			int skillMax;
			// Size 0 allows up to 3 skill levels and any other size allows 5. Without a monster
			// the size stays 0.
			if( size == 0 ){
				skillMax = 3;
			}else{
				skillMax = 5;
			}

			// The limit is also capped by the monster's skill count, and is 0 with no monster.
			// Size 5 with 2 skills gives label + " / 3 / 1" when the levels are 3 and 1.
			skillMax = present.monster != null ? Mathf.Min( skillMax, present.monster.skills.Length) : 0; 
			for( int ii = 0; ii < skillMax; ii++){
				tex_skill +=" / " + present.monster.skills[ii].lv.ToString();
			}
			m_PresentSkill.Text = tex_skill;				
		}
		
		if( present.type != 1 ){
			Vector3 checkPos = m_CheckButton.transform.localPosition;
			Vector3 buttonPos = m_MonsterButton.transform.localPosition;
			// The offset is the x distance from the icon to the check button, so the icon lands at
			// the check button's x and both texts move by the same amount.
			Vector3 offsetPos = new Vector3( checkPos.x-buttonPos.x, 0, 0 );
			Offset( m_MonsterButton.transform, offsetPos );
			Offset( m_PresentDesc.transform, offsetPos );
			Offset( m_PresentTitle.transform, offsetPos );

			// Zero scale hides the check button while keeping its object active.
			m_CheckButton.transform.localScale = Vector3.zero;
			m_CheckButton.transform.localPosition = Vector3.zero;
		}


		{
			//ボタンモンスターイラスト念の為削除してたりする
			MeshRenderer btn_rend;
			btn_rend = m_MonsterButton.GetComponent<MeshRenderer>();
			// The button's own mesh renderer is destroyed so only the prefab placed below is drawn
			// in the slot.
			UnityEngine.Object.Destroy( btn_rend );

			//モンスタープレファブを配置
			GameObject obj;
			if( present.monster != null ){
				// The mini card is parented to the icon button and centred on it, and the
				// initial-bonus view is updated from the same monster.
				obj = ( GameObject )UnityEngine.Object.Instantiate( prefabs.m_MonsterCardMiniPrefab );
				obj.transform.parent = m_MonsterButton.transform;
				obj.transform.localPosition = Vector3.zero;
				
				
				CardMiniMonsterInitializeScript initScript = obj.GetComponent<CardMiniMonsterInitializeScript>();
				initScript.Initialize( present.monster );
				m_InitBonus.gameObject.SetActive(true);
				m_InitBonus.UpdateViewStatusPoint( present.monster );
				m_InitBonus.AdjustMiniIcon();

			}
			else if( present.texture != null ) {
				// Only the two commander texture types get a prefab; any other texture type leaves
				// the slot empty but still at its size.
				switch(present.texture.type)
				{
					case CSimPresentListChallengeMessage.TYPE_TEXTURE_AWAKE_COMMANDER:	//覚醒指揮官
					case CSimPresentListChallengeMessage.TYPE_TEXTURE_TS_COMMANDER_PRESENT:	//TimeStoneから交換した指揮官

						obj = ( GameObject )UnityEngine.Object.Instantiate( prefabs.m_PresentCommanderAwakePrefab );
						obj.transform.parent = m_MonsterButton.transform;
						obj.transform.localPosition = Vector3.zero;
						
						CardMiniCmdAwakeItemScript awakeScript = obj.GetComponent<CardMiniCmdAwakeItemScript>();
						awakeScript.Initialize( present );

						break;
					default:
						break;
				}					
			}
			else{
				// With neither monster nor texture, the texts move to the icon's x position and
				// the icon is shrunk to zero scale.
				Vector3 offsetPos = new Vector3( m_MonsterButton.transform.localPosition.x - m_PresentDesc.transform.localPosition.x, 0, 0 );
				Offset( m_PresentDesc.transform, offsetPos );
				Offset( m_PresentTitle.transform, offsetPos );
				
				m_MonsterButton.transform.localScale = Vector3.zero;
				m_MonsterButton.transform.localPosition = Vector3.zero;
			}
		}
	}

	//! 押した処理
	void	TapGet()
	{
		if( m_TapCallback != null ){
			m_TapCallback( m_Present );
		}
	}

	//! 押した処理
	void	TapCheck()
	{
		m_TapCheck();
	}

	//! 押した処理
	void	TapMonster()
	{
		// The card tap fires only for presents that carry a monster.
		if( m_Present.monster != null ){
			m_TapCard( m_Present.monster );
		}
	}



	public void BtnCheck(bool bSet)
	{
		m_CheckButton.SetToggleState( bSet? "ON" : "OFF" );
	}
	
	//押してる
	public bool GetBtnChecked()
	{
		// Rows with a type other than 1 never count as checked, since their check button is
		// hidden.
		if( m_Present.type != 1   ) return false;
		// A row is checked when the toggle's current state index equals that of the "ON" state set
		// by BtnCheck.
		return m_CheckButton.StateNum == m_CheckButton.GetStateIndex( "ON" );
	}

	// -------------------------------------------------------
	// Properties
	public SIM_PresentList.Present Present
	{
		get{ return m_Present; }
	}
}
