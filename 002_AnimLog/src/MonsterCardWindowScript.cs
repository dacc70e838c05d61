/*
 * Runs the full monster card window. OpenWindow builds the base frame with its close button, the
 * skills frame, one scroll list entry holding the card, and then fills the stat texts and skill
 * rows. Awake loads the skill row prefab and pushes a back-key handler. CloseWindow and OnDestroy
 * both pop that handler, and m_Registerd keeps it from being popped twice. FixedUpdate refreshes
 * the stats while a monster is set, and Update shows the scroll arrows. ChangeMonster empties both
 * lists and rebuilds the card and skills for another monster, reusing the frames.
 */
using UnityEngine;

public class MonsterCardWindowScript : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the arrow shown while the scroll can still move forward, and index 1 the one
	/// shown while it can move back. At least two entries are needed.
	/// </summary>
	public GameObject[] m_ArrowArray;

	public UIScrollList m_SkillLayoutList;
	public ArrowSliderScript m_SkillSlider;

	public SpriteText m_RaceValueText;
	public SpriteText m_GrowthValueText;
	public SpriteText m_AttackValueText;
	public SpriteText m_AttackRankText;
	public SpriteText m_DefenseValueText;
	public SpriteText m_DefenseRankText;
	public SpriteText m_IntelligenceValueText;
	public SpriteText m_IntelligenceRankText;
	public SpriteText m_AgilityValueText;
	public SpriteText m_AgilityRankText;
	public SpriteText m_SiegeValueText;
	public SpriteText m_SiegeRankText;
	public SpriteText m_RangeValueText;
	public SpriteText m_StaminaValueText;
	public SpriteText m_TimeValueText;
	public SpriteText m_AwakeValueText;

	public MonsterCardWindowGaugeScript m_Gauge;

	public UIScrollList m_ScrollList;
	public MonsterCardSystemFontServerScript m_SystemFontServer;
	
	public SpriteText m_SkillNumText;
	
	private SIM_Monster m_Monster;
	private System.Action m_CloseWindowAction;
	/// <summary>
	/// Passed only to skill rows after the first, and only for monsters with no present set.
	/// </summary>
	private System.Action<long,int> m_SkillDeleteAction;

	private MonsterCardWindowInnerScript m_InnerWindow;
	
	private UnityEngine.Object m_SkillResource;
	private bool m_Registerd;
	
	/// <summary>
	/// The handler is pushed and then registered here, and UnRegistQuitManager undoes this in
	/// reverse order.
	/// </summary>
	private void RegistQuitManager()
	{
		m_Registerd = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
	}

	private void UnRegistQuitManager()
	{
		if (!m_Registerd) {
			return;
		}

		m_Registerd = false;
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
	}

	private void Awake()
	{
		m_SkillResource = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardWindowSkillPrefab");

		RegistQuitManager();
	}
	
	private void OnDestroy()
	{
		UnRegistQuitManager();
	}
	
	private void Update()
	{
		// Arrows show only when the content is wider than the view. At position 0 only arrow 0
		// shows, at 1 only arrow 1 shows, and between them both show.
		if (m_ScrollList.ContentExtents > m_ScrollList.viewableArea.x) {
			float scroll_posision = m_ScrollList.ScrollPosition;
			m_ArrowArray[0].SetActive(scroll_posision < 1.0f);
			m_ArrowArray[1].SetActive(scroll_posision > 0.0f);
		} else {
			m_ArrowArray[0].SetActive(false);
			m_ArrowArray[1].SetActive(false);
		}
	}
	
	private void FixedUpdate()
	{
		// Stats are rewritten every physics step, so stamina and recovery time follow changes to
		// the monster data.
		if (m_Monster != null) {
			initParam();
		}
	}

	public void UpdateParam()
	{
		initParam();
		initSkill();
	}

	public void ChangeMonster(SIM_Monster monster)
	{
		// Both lists are emptied and the scroll is reset to the start before the new card is
		// added. The new card is opened without a bonus accessory, so it gets a level-up marker.
		m_ScrollList.ClearList(true);
		m_SkillLayoutList.ClearList(true);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		m_ScrollList.ScrollPosition = 0.0f;
		
		addInnerWindow(monster);
		initParam();
		initSkill();
	}
	
	public void OpenWindow(SIM_Monster monster, System.Action closeWindowAction)
	{
		// The shorter overloads pass null for the callbacks or accessory they omit.
		OpenWindow(monster, closeWindowAction, null, null);
	}

	public void OpenWindow(SIM_Monster monster, System.Action closeWindowAction, MonsterCardInitBonusViewScript bonus_accessary)
	{
		OpenWindow(monster, closeWindowAction, null, bonus_accessary);
	}

	public void OpenWindow(SIM_Monster monster, System.Action closeWindowAction, System.Action<long,int> skillDeleteAction)
	{
		OpenWindow(monster, closeWindowAction, skillDeleteAction, null);
	}
	
	public void OpenWindow(SIM_Monster monster, System.Action closeWindowAction, System.Action<long,int> skillDeleteAction, MonsterCardInitBonusViewScript bonus_accessary)
	{
		m_CloseWindowAction = closeWindowAction;
		m_SkillDeleteAction = skillDeleteAction;

		// The frames are built first. addInnerWindow must run before initParam and initSkill
		// because it sets m_Monster, which both read.
		instantiateBaseWindow(transform);
		instantiateSkillWindow(transform);
		addInnerWindow(monster, bonus_accessary);
		initParam();
		initSkill();
	}
	
	public void CloseWindow()
	{
		// The back handler is removed before anything else. The close callback runs while this
		// object still exists, and Destroy takes effect at the end of the frame.
		UnRegistQuitManager();

		if (m_InnerWindow != null) {
			m_InnerWindow.CloseWindow();
		}

		if (m_CloseWindowAction != null) {
			m_CloseWindowAction();
		}
		
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void instantiateBaseWindow(Transform parentTransform)
	{
		Object window_obj = ResourceManager.Load("Window/GenericWindow");
		
		GameObject window_obj_new = Instantiate(window_obj) as GameObject;
		window_obj_new.transform.parent = parentTransform;
		window_obj_new.transform.position = parentTransform.position;
		window_obj_new.transform.Translate(0.0f, 0.0f, 0.3f);

		GenericWindow window = window_obj_new.GetComponent<GenericWindow>();		
		// The frame is 920 by 605 with no buttons of its own. Its close button calls CloseWindow
		// by name.
		window.m_WindowSize = new Vector2(920.0f, 605.0f);
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		window.m_Text = string.Empty;
		
		UIButton close_window_button = window_obj_new.transform.FindChild("CloseButton").GetComponent<UIButton>();
		close_window_button.scriptWithMethodToInvoke = this;
		close_window_button.methodToInvoke = "CloseWindow";
	}
	
	private GameObject instantiateSkillWindow(Transform parentTransform)
	{
		Object window_obj = ResourceManager.Load("Window/Window02");
		
		GameObject window_obj_new = Instantiate(window_obj) as GameObject;
		window_obj_new.transform.parent = parentTransform;
		window_obj_new.transform.position = parentTransform.position;
		// The skills frame is 308 by 416, offset right by 266 and up by 24 from the window center.
		window_obj_new.transform.Translate(266.0f, 24.0f, 0.3f);

		NinePartsWindow window = window_obj_new.GetComponent<NinePartsWindow>();
		
		window.m_WindowSize = new Vector2(308.0f, 416.0f);
		window.CreateWindow();
		
		return window_obj_new;
	}
	
	private void initParam()
	{
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(m_Monster.m_id);

		m_RaceValueText.Text = AppGlobal.GetRace(monster.race).name;
		m_GrowthValueText.Text = AppGlobal.GetGrowth(monster.growth).name;

		m_AttackValueText.Text = getParamText(m_Monster.attack_m1000, m_Monster.attack_bonus_m1000);
		m_DefenseValueText.Text = getParamText(m_Monster.defense_m1000, m_Monster.defense_bonus_m1000);
		m_IntelligenceValueText.Text = getParamText(m_Monster.intelli_m1000, m_Monster.intelli_bonus_m1000);
		m_AgilityValueText.Text = getParamText(m_Monster.agility_m1000, m_Monster.agility_bonus_m1000);
		m_SiegeValueText.Text = getParamText(m_Monster.siege_m1000, m_Monster.siege_bonus_m1000);

		m_AttackRankText.Text = MonsterCardGrowthRank.GetText(MonsterCardGrowthRank.Param.Attack, m_Monster.up_attack_m1000);
		m_DefenseRankText.Text = MonsterCardGrowthRank.GetText(MonsterCardGrowthRank.Param.Defense, m_Monster.up_defense_m1000);
		m_IntelligenceRankText.Text = MonsterCardGrowthRank.GetText(MonsterCardGrowthRank.Param.Intelligence, m_Monster.up_intelli_m1000);
		m_AgilityRankText.Text = MonsterCardGrowthRank.GetText(MonsterCardGrowthRank.Param.Agility, m_Monster.up_agility_m1000);
		m_SiegeRankText.Text = MonsterCardGrowthRank.GetText(MonsterCardGrowthRank.Param.Siege, m_Monster.up_siege_m1000);
		
		m_RangeValueText.Text = monster.range.ToString();
		
		// Without unique data, fixed values are shown: 100 stamina, zero time, 0 awake exp, and a
		// gauge a third full (100 of 300).
		if (m_Monster.uniqData != null) {
			// The casts drop fractions, so 45.7 of 120.0 shows "45/120".
			m_StaminaValueText.Text = (int)m_Monster.uniqData.stamina + "/" + (int)m_Monster.uniqData.stamina_max;
			m_TimeValueText.Text = ServerWebAccessMain.GetStringFromSecond((long)m_Monster.uniqData.recovery_time);
			m_AwakeValueText.Text = m_Monster.uniqData.awake_exp.ToString();
			m_Gauge.SetValue(m_Monster.uniqData.stamina, m_Monster.uniqData.stamina_max);
		} else {
			m_StaminaValueText.Text = "100";
			m_TimeValueText.Text = "00:00:00";
			m_AwakeValueText.Text = "0";
			m_Gauge.SetValue(100.0f, 300.0f);
		}
	}

	private void initSkill()
	{
		// Existing rows are reused in order of the shown skills. A skill with id 0 removes the next
		// unused row, and later skills then take the rows after it.
		int rowIndex = 0;
		// For example, with ids [5, 0, 7] and three existing rows: 5 fills row 0, the 0 removes
		// row 1 so the old row 2 moves up, and 7 fills row 1. That leaves two shown.
		for (int skillIndex = 0; skillIndex < m_Monster.skills.Length; ++skillIndex) {
			SIM_Monster.Skill skill = m_Monster.skills[skillIndex];
			
			if (skill.id != 0) {
				GameObject skillObj = null;
				IUIListObject item = null;
				
				if (rowIndex < m_SkillLayoutList.Count) {
					item = m_SkillLayoutList.GetItem(rowIndex);
				}
				
				if (item == null) {
					skillObj = Instantiate(m_SkillResource) as GameObject;
					m_SkillLayoutList.AddItem(skillObj);
				} else {
					skillObj = item.gameObject;
					skillObj.SetActive(true);
				}
				
				MonsterCardWindowSkillScript monsterCardWindowSkill = skillObj.GetComponent<MonsterCardWindowSkillScript>();
				
				// The level cap is 10 when there is no unique data or the slot index is 5 or more.
				// Otherwise it comes from the awake-exp level entry for slots 0 to 4.
				int max = 10;
				if (m_Monster.uniqData != null) {
					MonsterSkillDataBase.Level level = AppGlobal.GetMonsterSkillLevel(m_Monster.uniqData.awake_exp);

					switch (skillIndex) {
					case 0:
						max = level.max;
						break;
						
					case 1:
						max = level.max_2;
						break;

					case 2:
						max = level.max_3;
						break;
						
					case 3:
						max = level.max_4;
						break;

					case 4:
						max = level.max_5;
						break;
						
					default:
						break;
					}
				}

				// The first skill row never gets a delete action, and neither does any row of a
				// monster with a present.
				System.Action<long,int> action = ((skillIndex != 0) && (m_Monster.present == null)) ? m_SkillDeleteAction : null;
				// The index shown on the row is one-based.
				monsterCardWindowSkill.Initialize(skillIndex + 1, m_Monster, skillIndex, max, m_SystemFontServer, action);
				++rowIndex;
			} else {
				if (rowIndex < m_SkillLayoutList.Count) {
					m_SkillLayoutList.RemoveItem(rowIndex, true);
				}
			}
		}
		
		// The slider is refitted after rows are added, reused or removed.
		m_SkillSlider.AdjustSlider();
		
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(m_Monster.m_id);
		// The used row count is shown against a cap of 3 for size 0 cards and 5 otherwise, for
		// example "2/3".
		int skillNum = m_SkillLayoutList.Count;
		int skillMax = 5;
		if (monster.size == 0) {
			skillMax = 3;
		} else {
			skillMax = 5;
		}
		m_SkillNumText.Text = skillNum + "/" + skillMax;
	}

	/// <summary>
	/// Values are stored times 1000, and integer division drops the remainder toward zero. For
	/// example, 12345 and -2500 give "12(-2)". A bonus from -999 to 999 adds no suffix.
	/// </summary>
	private static string getParamText(int baseParam, int bonusParam)
	{
		string text;
		
		int parsedBaseParam = baseParam / 1000;
		text = parsedBaseParam.ToString();
		int parsedBonusParam = bonusParam / 1000;
		
		if (parsedBonusParam > 0) {
			text += "(+" + parsedBonusParam + ")";
		} else if (parsedBonusParam < 0) {
			text += "(-" + -parsedBonusParam + ")";
		}
		
		return text;
	}
	
	private MonsterCardWindowInnerScript instantiateInnerWindow(Transform parentTransform)
	{
		Object window_window = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardWindowInnerPrefab");
		
		GameObject window_obj = Instantiate(window_window) as GameObject;
		window_obj.transform.parent = parentTransform;
		window_obj.transform.position = parentTransform.position;

		return window_obj.GetComponent<MonsterCardWindowInnerScript>();
	}
	
	private static UIListItemContainer instantiateListItemContainer()
	{
		// A new root object that holds the card. It is handed to the scroll list as one entry.
		GameObject game_object = new GameObject("List Item Container");
		return game_object.AddComponent<UIListItemContainer>();
	}
	
	private void addInnerWindow(SIM_Monster monster)
	{
		addInnerWindow(monster, null);
	}
	
	/// <summary>
	/// A non-null accessory switches the card to bonus view. The accessory is told whether the card
	/// is small and is placed at the container's origin before the container is added to the list.
	/// </summary>
	private void addInnerWindow(SIM_Monster monster, MonsterCardInitBonusViewScript bonus_accessary)
	{
		m_Monster = monster;
		m_SystemFontServer.Setup(m_Monster, false);
		
		// The arrows stay hidden until Update measures the new content.
		m_ArrowArray[0].SetActive(false);
		m_ArrowArray[1].SetActive(false);
		
		UIListItemContainer itemContainer = instantiateListItemContainer();
		m_InnerWindow = instantiateInnerWindow(itemContainer.gameObject.transform);
		
		bool view_bonus = bonus_accessary != null;
		m_InnerWindow.OpenWindow(monster, m_SystemFontServer, view_bonus);
		
		if (view_bonus) {
			bonus_accessary.AdjustDetail((m_InnerWindow.GetCardSize() == 0));
			bonus_accessary.transform.parent = itemContainer.transform;
			bonus_accessary.transform.localPosition = Vector3.zero;
		}
		
		m_ScrollList.AddItem(itemContainer.gameObject);
	}
}
