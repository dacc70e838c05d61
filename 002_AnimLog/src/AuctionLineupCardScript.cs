/*
 * Builds one auction lineup row. Init instantiates a mini monster card and, depending on the
 * static auction mode, a bid or sell info panel parented beside it. It then fills the name, skill
 * and initial-bonus views from the monster's master data. In sell mode, a monster whose unique
 * state is neither NORMAL nor DISABLE also gets a unit-set overlay. Clear destroys only the card
 * instance, and Tap forwards the stored monster to the tap delegate.
 */
using Auction;
using UnityEngine;

public class AuctionLineupCardScript : MonoBehaviour
{
	/// <summary>
	/// Monster given to Init; Tap hands it to the tap delegate.
	/// </summary>
	public SIM_Monster  m_MonsterData = null;
	protected GameObject m_InstancedMonsterCardPrefab = null;
	protected GameObject m_InstancedBidInfo = null;
	
	public SystemText_Active2Script m_CardNameText = null;
	public SystemText_Active2Script[] m_SkillNameText = null;
	public SpriteText[] m_SkillLvText = null;
	public SpriteText[] m_SkillLvValueText = null;

	public GameObject m_Button = null;

	public GameObject m_LineUppder = null;
	[HideInInspector]
	public GameObject m_UnitSetPlane = null;
	
	public MonsterCardInitBonusViewScript m_InitBonus = null;
	
	public int m_SkillCount;
	public int m_RaseID;
	public int m_RarityID;
	
	/// <summary>
	/// Set only in SELL mode, when the monster's unique state is neither NORMAL nor DISABLE; it
	/// decides whether the unit-set overlay is created.
	/// </summary>
	public bool m_IsSetUnit;
	
	public delegate void CardTapped(SIM_Monster monster);
	protected CardTapped m_Tapped = null;
	protected System.Action m_ButtonTapped = null;

	//==================================================================
	/*!
	 * @brief 初期化
	 */
	public void Init(
		AuctionCardPrefabs prefabs ,
		SIM_Monster        monster ,
		SIM_AuctionInfoMerge auction_merge ,
		CardTapped         dlgt ,
		System.Action              buttonTapped )
	{
		m_ButtonTapped = buttonTapped;
		
		// 情報を保存
	    m_Tapped      = dlgt;
		m_MonsterData = monster;
		m_IsSetUnit   = false;
		
		// Without a card prefab, Init stops here with the delegates and monster stored but no
		// views built.
		if ( prefabs.m_MonsterCardPrefab == null )
		{
			return ;
		}
		m_InstancedMonsterCardPrefab = Instantiate( prefabs.m_MonsterCardPrefab ) as GameObject;
		if ( m_InstancedMonsterCardPrefab == null )
		{
			return ;
		}
		
		// The mode is a static on AuctionApplicationScript, so it must be set before rows are
		// initialised; any mode other than TOP, BID or SELL adds no info panel.
		switch (AuctionApplicationScript.m_Mode) {
		case AuctionApplicationScript.MODE.TOP:
			if( prefabs.m_PrefabBid!= null )
			{
				m_InstancedBidInfo = Instantiate(prefabs.m_PrefabBid) as GameObject;
				if ( m_InstancedBidInfo == null )
				{
					return ;
				}
				m_InstancedBidInfo.transform.parent = transform;
				m_InstancedBidInfo.transform.localPosition = new Vector3( 440, 0, 0 );
				m_InstancedBidInfo.gameObject.GetComponent<AuctionBidInfoBidScript>().Init(monster,auction_merge,m_ButtonTapped);
			}
			break;
		case AuctionApplicationScript.MODE.BID:
			if( prefabs.m_PrefabBid!= null )
			{
				// BID mode marks the merged info as JOIN before passing it to the panel's Init.
				auction_merge.bid_state = (byte)SIM_AuctionInfoMerge.AUCTION_STATE.JOIN;
				m_InstancedBidInfo = Instantiate(prefabs.m_PrefabBid) as GameObject;
				if ( m_InstancedBidInfo == null )
				{
					return ;
				}
				m_InstancedBidInfo.transform.parent = transform;
				m_InstancedBidInfo.transform.localPosition = new Vector3( 440, 0, 0 );
				m_InstancedBidInfo.gameObject.GetComponent<AuctionBidInfoBidScript>().Init(monster,auction_merge,m_ButtonTapped);
			}
			break;
		case AuctionApplicationScript.MODE.SELL:
			if ( m_MonsterData.uniqData.state != (byte)SIM_UniqData.UNIQ_MONSTER_STATE.NORMAL 
			  && m_MonsterData.uniqData.state != (byte)SIM_UniqData.UNIQ_MONSTER_STATE.DISABLE ) {
				m_IsSetUnit = true;
			}
			if( prefabs.m_PrefabSellBefore != null ){
				// Picks the sell panel: auction_id -1 uses SellBefore, otherwise bid_num 0 or less
				// uses SellAfter, and anything else uses SellAfterBid, whose Init takes no button
				// callback.
				if( auction_merge.auction_id == -1 ){
					m_InstancedBidInfo = Instantiate( prefabs.m_PrefabSellBefore ) as GameObject;
					if( m_InstancedBidInfo == null ) {
						return;
					}
					m_InstancedBidInfo.gameObject.GetComponent<AuctionBidInfoSellBeforeScript>().Init(monster,auction_merge,m_ButtonTapped);
				}
				else if( auction_merge.bid_num <= 0 ) {
					m_InstancedBidInfo = Instantiate( prefabs.m_PrefabSellAfter ) as GameObject;
					if( m_InstancedBidInfo == null ) {
						return;
					}
					m_InstancedBidInfo.gameObject.GetComponent<AuctionBidInfoSellAfterScript>().Init(monster,auction_merge,m_ButtonTapped);
				}
				else{
					m_InstancedBidInfo = Instantiate( prefabs.m_PrefabSellAfterBid ) as GameObject;
					if( m_InstancedBidInfo == null ) {
						return;
					}
					m_InstancedBidInfo.gameObject.GetComponent<AuctionBidInfoSellAfterBidScript>().Init(monster,auction_merge);
				}
				// Sell panels sit at x 420, 20 units left of the 440 used in TOP and BID modes.
				m_InstancedBidInfo.transform.parent = transform;
				m_InstancedBidInfo.transform.localPosition = new Vector3( 420, 0, 0 );
			}
			break;
		}
		
		if( m_IsSetUnit )
		{
			// The overlay is parented to this row and offset by -0.2 on z from its origin.
			m_UnitSetPlane = Instantiate( prefabs.m_PrefabUnitSetPlane ) as GameObject;
			m_UnitSetPlane.transform.parent = transform;
			m_UnitSetPlane.transform.localPosition = new Vector3( 0, 0, -0.2f );
		}
		
		// The card is parented and aligned to m_Button's local position only after its initializer
		// is found; if the initializer is missing, the name, skill and bonus setup is skipped too.
		CardMiniMonsterInitializeScript initializer = 
			m_InstancedMonsterCardPrefab.GetComponent<CardMiniMonsterInitializeScript>();
		if ( initializer == null )
		{
			return ;
		}
		
		initializer.Initialize(monster);
		m_InstancedMonsterCardPrefab.transform.parent = transform;
		m_InstancedMonsterCardPrefab.transform.localPosition = m_Button.transform.localPosition;
		
		// モンスター名
		MonsterDataBase.Monster Data = AppGlobal.GetMonster(monster.m_id);
		// Awake level and edition type fall back to 0 when the monster lacks unique or edition
		// data, and both feed the displayed name.
		int awakeLv = ( monster.uniqData != null ) ?monster.uniqData.awake_level : 0;
		int editType = ( monster.edition != null ) ?monster.edition.type : 0;
		m_CardNameText.Text = AppGlobal.GetMonsterAwakeName( Data.name , awakeLv , editType );
		m_RaseID = Data.race;
		m_RarityID = Data.rarity;
		

		// スキル
		m_SkillCount = monster.skills.Length;
		// The text arrays are indexed by skill slot, so each needs at least as many entries as
		// monster.skills. A slot with id 0 or less hides its name, level label and value and
		// clears their colors; a filled slot looks up the skill name and shows its level.
		for ( int i = 0 ; i < monster.skills.Length ; ++ i ) {
			if( monster.skills[i].id <= 0 ) {
				m_SkillNameText[i].gameObject.SetActive(false);
				m_SkillLvText[i].gameObject.SetActive(false);
				m_SkillLvText[i].color = Color.clear;
				m_SkillLvValueText[i].gameObject.SetActive(false);
				m_SkillLvValueText[i].color = Color.clear;
			}
			else{
				MonsterSkillDataBase.Skill skillData = AppGlobal.GetMonsterSkill(monster.skills[i].id);
				if ( m_SkillNameText[i] != null ) {
					m_SkillNameText[i].Text= skillData.name;
				}
				if ( m_SkillLvValueText[i] != null ) {
					m_SkillLvValueText[i].Text = (monster.skills[i].lv).ToString();
				}
			}
		}
		
		// 初期値
		{
			// The bonus view is activated and filled from the monster, then its mini icon is
			// adjusted after the values are set.
			m_InitBonus.gameObject.SetActive(true);
			m_InitBonus.UpdateViewStatusPoint(monster);
			
			m_InitBonus.AdjustMiniIcon();
		}
		
	}
	
	//==================================================================
	public void Clear()
	{
		// Only the card is destroyed; the info panel and overlay stay parented to this row until
		// the row itself is destroyed.
		if ( m_InstancedMonsterCardPrefab != null )
		{
			GameObject.Destroy( m_InstancedMonsterCardPrefab );
			m_InstancedMonsterCardPrefab = null;
		}
	}
	
	
	private void Tap()
	{
		// Does nothing when Init received a null delegate.
		if ( m_Tapped != null )
		{
			m_Tapped( m_MonsterData );
		}
	}
}
