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
	public GameObject m_MonsterCardSpritePrefab;	// モンスターカードの中身 (CardMonsterInitializeScript)
	public GameObject m_CommanderCardSpritePrefab;	// 将軍カードの中身 (CardCommanderInitializeScript)
	public GameObject m_CardLevelUpResource;		// レベルアップ表示
	public GameObject m_CardStateResource;			// カードの状態表示 (子の Text)
	public GameObject m_InitBonusList;				// 初期ボーナス表示 (MonsterCardInitBonusViewScript)
	public Camera m_Camera3D;						// カードを映すカメラ
	public GameObject m_UnitLayoutPrefab;			// 編成のレイアウト (UnitEditLayoutBase)
	public GameObject[] m_LayoutPrefabArray;		// 合成のレイアウト (UnitEditCommonDefine.UnitLayout 順)
	public GameObject m_SortSelectorPrefab;			// ソートの選択 (UnitEditSortSelectorScript)
	public GameObject m_TownSelectorPrefab;			// フィールドの選択 (UnitEditTownSelectorScript)
	public GameObject m_SkillLayoutSelectorPrefab;	// 合成の選択 (UnitEditSkillLayoutSelectorScript)
	public GameObject m_StatusPointWindowPrefab;	// ステータスポイントの割り振り (UnitEditStatusPointWindowScript)
	public Camera m_Camera2D;						// UIを映すカメラ
	public UIScrollList m_CardsFileCommanderList;	// カード置き場 (将軍)
	public UIScrollList m_CardsFileMonsterList;		// カード置き場 (モンスター)

	private static bool s_TouchMask;
	private static bool s_DragMode;

	private UnitEditDataBaseScript m_DataBase;	// 編成データ
	private static int s_FieldId;
	private static int s_ToFieldId;
	private static UnitEditCommonDefine.TutorialInfo s_TutorialInfo = new UnitEditCommonDefine.TutorialInfo();
	private static UnitEditCommonDefine.LayoutType s_LayoutType = UnitEditCommonDefine.LayoutType.Unit;
	private static AppGlobal.ArenaTransition s_Mode = AppGlobal.ArenaTransition.None;
	private static string s_BackSceneName = "City";
	private static int s_UnitIndex;
	private static int s_MarchType;
	private static SIM_ArenaExamList s_ExamList;
	private static long s_ExamId;
	private static SIM_ArenaRaidList s_RaidList;
	private static long s_RaidId;
	private static SIM_ArenaDebrisRaidList s_DebrisRaidList;
	private static long s_DebrisRaidId;
	// The card file's order: two keys, then the larger monsters first (UnitEditSort).
	private static UnitEditCommonDefine.SortInfo[] s_SortInfoArray =
	{
		new UnitEditCommonDefine.SortInfo(UnitEditCommonDefine.SortKey.Rarity, UnitEditCommonDefine.SortOrder.Lower),
		new UnitEditCommonDefine.SortInfo(UnitEditCommonDefine.SortKey.HeadCount, UnitEditCommonDefine.SortOrder.Upper),
	};
	private UnitEditLayoutBase m_Layout;		// 表示中のレイアウト

	private const string TUTORIAL_ARROW_PATH = "SIM/UI/TutorialArrow";

	public GameObject m_CpPurchaseFlowPrefab;		// CP購入の流れ (CPPurchaseFlowScript)

	/// <summary>
	/// true while the commander awakening layout is up.
	/// </summary>
	public static bool IsAwakeCommander { get; set; }

	/// <summary>
	/// Opens the CP purchase over the screen; done gets the result and the CP after it.
	/// </summary>
	public static void OpenCpPurchaseFlow(int cp, CPPurchaseFlowScript.Done done)
	{
		if (s_Instance == null)
		{
			return;
		}
		GameObject flow = Instantiate(s_Instance.m_CpPurchaseFlowPrefab) as GameObject;
		SceneManager.AppendSceneRoot(flow);
		CPPurchaseFlowScript script = flow.GetComponent<CPPurchaseFlowScript>();
		script.m_WindowPos = s_Instance.transform.position + new Vector3(0f, 0f, -1f);
		script.Begin(cp, done);
	}

	/// <summary>
	/// Takes over the CP after a purchase; action then shows it from the data.
	/// </summary>
	public static void UpdateDataBase_CpPurchase(int cp, Action<UnitEditDataBaseScript> action)
	{
		DataBase.SetUserCp(cp);
		if (action != null)
		{
			action(DataBase);
		}
	}

	/// <summary>
	/// The arena flow the screen was opened for (AppGlobal's arena transition); None for the plain
	/// unit edit and a march.
	/// </summary>
	public static AppGlobal.ArenaTransition Mode
	{
		get { return s_Mode; }
	}

	/// <summary>
	/// The scene the screen goes back to: the march's back scene, the arena top for an arena flow,
	/// else the city.
	/// </summary>
	public static string BackSceneName
	{
		get { return s_BackSceneName; }
	}

	/// <summary>
	/// The unit that marches or is entered (the march's unit, else the first).
	/// </summary>
	public static int UnitIndex
	{
		get { return s_UnitIndex; }
	}

	// The trial (exam), raid and debris raid the unit is chosen for, as their lists handed over.
	public static SIM_ArenaExamList ExamList				{ get { return s_ExamList; } }
	public static long ExamId								{ get { return s_ExamId; } }
	public static SIM_ArenaRaidList RaidList				{ get { return s_RaidList; } }
	public static long RaidId								{ get { return s_RaidId; } }
	public static SIM_ArenaDebrisRaidList DebrisRaidList	{ get { return s_DebrisRaidList; } }
	public static long DebrisRaidId							{ get { return s_DebrisRaidId; } }

	/// <summary>
	/// true when the chosen unit is led by a commander and has at least one monster.
	/// </summary>
	private static bool isUnitFormed()
	{
		if (DataBase == null)
		{
			return false;
		}
		SIM_MonsterUnit unit = DataBase.GetSimMonsterUnit().Find(_unit => _unit.field_id == s_FieldId && _unit.deck_idx == s_UnitIndex);
		return unit != null && unit.commander != null && unit.commander.uniq_id > 0
			&& unit.monsters != null && Array.Exists(unit.monsters, _monster => _monster != null && _monster.uniq_id > 0);
	}

	public static bool IsAttack()		{ return s_ToFieldId != 0 && isUnitFormed(); }
	public static bool IsEntry()		{ return isUnitFormed(); }
	public static bool IsTrial()		{ return s_ExamList != null && s_ExamList.is_regist == 0 && isUnitFormed(); }
	public static bool IsRaid()			{ return s_RaidList != null && s_RaidList.is_regist == 0 && isUnitFormed(); }
	public static bool IsDebrisRaid()	{ return s_DebrisRaidList != null && isUnitFormed(); }

	/// <summary>
	/// Sends the chosen unit on the march: the field map takes it from AppGlobal.
	/// </summary>
	public static void Attack()
	{
		UnitEditFieldData field = (DataBase != null) ? DataBase.GetFieldData(s_FieldId) : null;
		AppGlobal.unitToFieldMarchInfo = new AppGlobal.UnitToFieldMarchInfo(s_MarchType, s_FieldId, s_UnitIndex, s_ToFieldId,
			(field != null) ? field.GetFieldName() : string.Empty);
	}

	/// <summary>
	/// The unit tutorial's step here is done once the chosen unit is formed: the menu button then
	/// shows the way on.
	/// </summary>
	public static bool IsDisplayMenuButtonTutorialArrow()
	{
		return s_TutorialInfo.Mode == GameDef.TUTORIAL_MODE_UNIT && isUnitFormed();
	}

	public static void UpdateMenuButtonTutorialArrow(Transform menuButton)
	{
		setTutorialArrow(menuButton, IsDisplayMenuButtonTutorialArrow());
	}

	/// <summary>
	/// In the synthesis tutorial the synthesis button shows the way while the units are shown.
	/// </summary>
	public static void UpdateSymthesisButtonTutorialArrow(Transform synthesisButton)
	{
		setTutorialArrow(synthesisButton, s_TutorialInfo.Mode == UnitEditCommonDefine.TutorialMode.Synth && s_LayoutType == UnitEditCommonDefine.LayoutType.Unit);
	}

	private static void setTutorialArrow(Transform button, bool show)
	{
		Transform arrow = button.FindChild("TutorialArrow");
		if (show && arrow == null)
		{
			GameObject instance = Instantiate(ResourceManager.Load(TUTORIAL_ARROW_PATH)) as GameObject;
			instance.name = "TutorialArrow";
			instance.transform.parent = button;
			instance.transform.position = button.position;
		}
		else if (!show && arrow != null)
		{
			Destroy(arrow.gameObject);
		}
	}

	// ================================================================ レイアウト

	// Takes the shown layout down and puts up the one of the prefab, built from the data.
	private void createLayout(GameObject prefab, UnitEditCommonDefine.LayoutType layoutType)
	{
		if (m_Layout != null)
		{
			m_Layout.Release();
			Destroy(m_Layout.gameObject);
			m_Layout = null;
		}
		s_LayoutType = layoutType;
		if (prefab == null)
		{
			return;
		}
		GameObject layout = Instantiate(prefab) as GameObject;
		layout.transform.parent = transform;
		layout.transform.position = transform.position;
		m_Layout = layout.GetComponent<UnitEditLayoutBase>();
		m_Layout.Setup(m_DataBase);
		refreshCardsFile();
	}

	// ================================================================ カード置き場

	// The card file: a page of the monsters' rows along the bottom of the screen, under the units
	// (cards are dropped back there), and the commanders' row along the top.
	private const float CARDS_FILE_Y = -256.0f;
	private const float CARDS_FILE_HEIGHT = 128.0f;
	private const float CARDS_FILE_WIDTH = 972.0f;

	/// <summary>
	/// Shows every commander and monster card beside the units (the unit layout), the monsters in
	/// the chosen order; a card is dragged from it into a unit, or from its unit back onto it.
	/// Other layouts show their own lists, and the card file is empty then.
	/// </summary>
	private void refreshCardsFile()
	{
		m_CardsFileCommanderList.ClearList(true);
		m_CardsFileMonsterList.ClearList(true);
		UnitEditLayoutViewUUScript units = m_Layout as UnitEditLayoutViewUUScript;
		if (units == null)
		{
			return;
		}
		m_CardsFileMonsterList.viewableArea = new Vector2(CARDS_FILE_WIDTH, CARDS_FILE_HEIGHT);
		m_CardsFileMonsterList.transform.position = transform.position + new Vector3(0.0f, CARDS_FILE_Y, 0.0f);
		m_CardsFileCommanderList.viewableArea = new Vector2(CARDS_FILE_WIDTH, CARDS_FILE_HEIGHT);
		m_CardsFileCommanderList.transform.position = transform.position + new Vector3(0.0f, -CARDS_FILE_Y, 0.0f);

		List<UnitEditCommonDefine.CardData> monsters = m_DataBase.GetMonsterList();
		UnitEditSort sort = new UnitEditSort(s_SortInfoArray);
		monsters.Sort((_a, _b) => sort.Compare(toSortMonster(_a), toSortMonster(_b)));
		List<UnitEditCommonDefine.CardData> commanders = m_DataBase.GetCommanderList();

		int pageNum = 0;
		int page = 0;
		int start = 0;
		int num = 0;
		UnitEditCardsFile.CalcPageInfo(ref pageNum, ref page, ref start, ref num, monsters, 0, false);
		Action<GameObject> setOption = _card => setCardOptionOfCardsFile(_card, units);
		UnitEditCardsFile.SetScrollListLong(m_CardsFileCommanderList, m_CardsFileMonsterList, commanders, monsters,
			(_prefab, _data) => null, UnitEditInstantiateCard.InstantiateCardButtonOfCardsFile, setOption, 0, commanders.Count, start, num);
	}

	private static Unit_SIM_Monster toSortMonster(UnitEditCommonDefine.CardData cardData)
	{
		Unit_SIM_Monster monster = new Unit_SIM_Monster();
		monster.m_Monster = cardData.MonsterData.GetSimMonster();
		monster.m_Database = AppGlobal.GetMonster(monster.m_Monster.m_id);
		return monster;
	}

	// A card of the file shows its unit, and goes into a unit of either column or back onto the file.
	private void setCardOptionOfCardsFile(GameObject card, UnitEditLayoutViewUUScript units)
	{
		UnitEditInstantiateCard.SetLevelUp(card);
		UnitEditInstantiateCard.SetState(card, true, true, false);
		UnitEditCardDragDropDelegateHolderScript holder = card.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		holder.cardsFileFuncSetList.Clear();
		holder.unitsFuncSetList.Clear();
		holder.targetCardFuncSetList.Clear();
		holder.cardsFileFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(calcDropTargetPositionOfCardsFile, getDroppedFormDataOfCardsFile));
		holder.unitsFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(
			() => UnitEditUnits.CalcDropTargetPosition(units.m_UnitRootLTransform, units.m_UnitLDragCheckScript.UnitIndex),
			(_position, _area, _data) => UnitEditUnits.GetDroppedFormData(_position, _area, units.m_UnitRootLTransform, units.m_UnitLDragCheckScript.UnitIndex, _data)));
		holder.unitsFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(
			() => UnitEditUnits.CalcDropTargetPosition(units.m_UnitRootRTransform, units.m_UnitRDragCheckScript.UnitIndex),
			(_position, _area, _data) => UnitEditUnits.GetDroppedFormData(_position, _area, units.m_UnitRootRTransform, units.m_UnitRDragCheckScript.UnitIndex, _data)));
		GameObjectUtility.SetLayerRecursively(card.transform, LayerMask.NameToLayer("Character"));
	}

	// The corners (lower left, upper right) of the card file's monsters.
	private Vector3[] calcDropTargetPositionOfCardsFile()
	{
		Vector3 center = m_CardsFileMonsterList.transform.position;
		return new Vector3[] {
			new Vector3(center.x - CARDS_FILE_WIDTH * 0.5f, center.y - CARDS_FILE_HEIGHT * 0.5f, center.z),
			new Vector3(center.x + CARDS_FILE_WIDTH * 0.5f, center.y + CARDS_FILE_HEIGHT * 0.5f, center.z),
		};
	}

	// A card of a unit dropped on the file leaves its unit; one in no unit stays where it was.
	private UnitEditCommonDefine.UnitFormData getDroppedFormDataOfCardsFile(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.networkType = UnitEditCommonDefine.NetworkType.Unit;
		formData.isMonster = (cardData.MonsterData != null);
		formData.cardDataArray = new UnitEditCommonDefine.CardData[] { cardData };
		if (formData.isMonster)
		{
			if (cardData.MonsterData.GetState() != UnitEditCommonDefine.MonsterState.Unit)
			{
				return null;
			}
			formData.fieldId = cardData.MonsterData.GetFieldId();
			formData.unitIndex = cardData.MonsterData.GetUnitIndex();
		}
		else
		{
			if (cardData.CommanderData.GetState() != UnitEditCommonDefine.CommanderState.Unit)
			{
				return null;
			}
			formData.fieldId = cardData.CommanderData.GetFieldId();
			formData.unitIndex = cardData.CommanderData.GetUnitIndex();
		}
		return formData;
	}

	/// <summary>
	/// Puts up a synthesis layout; resetBase lets go of the base and materials put so far.
	/// action runs once it is up.
	/// </summary>
	public static void CreateLayoutObjectDirect(UnitEditCommonDefine.UnitLayout unitLayout, Action action, bool resetBase)
	{
		if (s_Instance == null)
		{
			return;
		}
		if (resetBase)
		{
			DataBase.ResetBaseMonster();
		}
		UnitEditCommonDefine.LayoutType layoutType;
		switch (unitLayout)
		{
		case UnitEditCommonDefine.UnitLayout.MonsterAwake:
			layoutType = UnitEditCommonDefine.LayoutType.Awake;
			break;
		case UnitEditCommonDefine.UnitLayout.CommanderAwake:
			layoutType = UnitEditCommonDefine.LayoutType.Unit;
			break;
		default:
			layoutType = UnitEditCommonDefine.LayoutType.Skill;
			break;
		}
		s_Instance.createLayout(s_Instance.m_LayoutPrefabArray[(int)unitLayout], layoutType);
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Goes back to the units from a synthesis; action runs once they are up.
	/// </summary>
	public static void ReturnUnitLayout(Action action)
	{
		if (s_Instance == null)
		{
			return;
		}
		DataBase.ResetBaseMonster();
		s_Instance.createLayout(s_Instance.m_UnitLayoutPrefab, UnitEditCommonDefine.LayoutType.Unit);
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Builds the shown layout and the card file again from the data (after a change of the units,
	/// another field, another order).
	/// </summary>
	public static void RefreshLayout()
	{
		if (s_Instance != null && s_Instance.m_Layout != null)
		{
			s_Instance.m_Layout.Setup(s_Instance.m_DataBase);
			s_Instance.refreshCardsFile();
		}
		// A dropped card's request is answered: the touches held back come again.
		TouchMask = false;
	}

	/// <summary>
	/// true when the screen was opened for a march out of the town: the units are then not
	/// filled automatically.
	/// </summary>
	public static bool IsCitySortie()
	{
		return s_ToFieldId != 0;
	}

	private static T openWindow<T>(GameObject prefab) where T : Component
	{
		GameObject window = Instantiate(prefab) as GameObject;
		window.transform.parent = s_Instance.transform;
		window.transform.position = s_Instance.transform.position;
		return window.GetComponent<T>();
	}

	/// <summary>
	/// Opens the choice of a synthesis; the chosen one is put up with a new base, then action
	/// runs.
	/// </summary>
	public static void OpenSkillLayoutSelector(Action action)
	{
		if (s_Instance == null)
		{
			return;
		}
		openWindow<UnitEditSkillLayoutSelectorScript>(s_Instance.m_SkillLayoutSelectorPrefab).OpenWindow(
			_layout => CreateLayoutObjectDirect((UnitEditCommonDefine.UnitLayout)_layout, action, true), null, s_TutorialInfo);
	}

	/// <summary>
	/// Opens the status point window of a monster (the level-up mark of its card): the points
	/// shared out in it are sent (MonsterStatusUp.do) and its telop shown; the window gives them
	/// all back itself (MonsterStatusReset.do).
	/// </summary>
	public static void OpenStatusPointWindow(UnitEditMonsterData monsterData)
	{
		if (s_Instance == null)
		{
			return;
		}
		SIM_Monster monster = monsterData.GetSimMonster();
		openWindow<UnitEditStatusPointWindowScript>(s_Instance.m_StatusPointWindowPrefab).OpenWindow(monster,
			(_attack, _defense, _intelli, _agility) => new UnitEditUpdater.MonsterStatusUp(null,
				() => InformationBarGlobalScript.pushTelop(DataBase.GetSimTelop()), null,
				monster.uniqData.u_id, _attack, _defense, _intelli, _agility),
			null);
	}

	/// <summary>
	/// Opens the card order; the new order builds the layout again.
	/// </summary>
	public static void OpenSortSelector()
	{
		if (s_Instance == null)
		{
			return;
		}
		openWindow<UnitEditSortSelectorScript>(s_Instance.m_SortSelectorPrefab).OpenWindow(s_SortInfoArray,
			_sortInfoArray => { s_SortInfoArray = _sortInfoArray; RefreshLayout(); }, null);
	}

	/// <summary>
	/// Opens the choice of the field whose units are shown; the chosen one's units are put up.
	/// </summary>
	public static void OpenLayoutSelector()
	{
		if (s_Instance == null)
		{
			return;
		}
		List<UnitEditFieldData> fieldDataList = DataBase.GetFieldDataList();
		openWindow<UnitEditTownSelectorScript>(s_Instance.m_TownSelectorPrefab).OpenWindow(fieldDataList,
			_index => { s_FieldId = fieldDataList[_index].GetFieldId(); s_UnitIndex = 0; RefreshLayout(); }, null);
	}

	/// <summary>
	/// The field whose units are edited (MonsterView.do's from_field_id).
	/// </summary>
	public static int FieldId
	{
		get { return s_FieldId; }
	}

	/// <summary>
	/// The field a march goes to (MonsterView.do's to_field_id); 0 when not marching.
	/// </summary>
	public static int ToFieldId
	{
		get { return s_ToFieldId; }
	}

	/// <summary>
	/// The tutorial the screen is in (MonsterView.do's tutorial_mode and tutorial_val).
	/// </summary>
	public static UnitEditCommonDefine.TutorialInfo TutorialInfo
	{
		get { return s_TutorialInfo; }
	}

	/// <summary>
	/// What the monster cards show now.
	/// </summary>
	public static UnitEditCommonDefine.LayoutType LayoutType
	{
		get { return s_LayoutType; }
	}

	public static GameObject MonsterCardSpritePrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_MonsterCardSpritePrefab : null; }
	}

	public static GameObject CommanderCardSpritePrefab
	{
		get { return (s_Instance != null) ? s_Instance.m_CommanderCardSpritePrefab : null; }
	}

	public static GameObject CardLevelUpResource
	{
		get { return (s_Instance != null) ? s_Instance.m_CardLevelUpResource : null; }
	}

	public static GameObject CardStateResource
	{
		get { return (s_Instance != null) ? s_Instance.m_CardStateResource : null; }
	}

	public static GameObject InitBonusList
	{
		get { return (s_Instance != null) ? s_Instance.m_InitBonusList : null; }
	}

	public static Camera Camera3D
	{
		get { return (s_Instance != null) ? s_Instance.m_Camera3D : null; }
	}

	public static Camera Camera2D
	{
		get { return (s_Instance != null) ? s_Instance.m_Camera2D : null; }
	}

	/// <summary>
	/// Shows a line in the information bar.
	/// </summary>
	public static void OpenInformationBar(string message)
	{
		InformationBarGlobalScript.pushMessage(message);
	}

	// ================================================================ 合成の編集 (DataBase)

	/// <summary>
	/// The base of the synthesis was taken back; the layout shows it.
	/// </summary>
	public static void UpdateDataBase_ResetBaseMonster()
	{
		DataBase.ResetBaseMonster();
		RefreshLayout();
	}

	/// <summary>
	/// The card file goes to the page of that monster.
	/// </summary>
	public static void UpdateDataBase_SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		DataBase.SetMonsterPage(uniqId);
	}

	// The dropped card is put on the base as a material of that kind, or taken back from it; the layout shows it.
	public static void UpdateDataBase_AppendSkillUpList(UnitEditCommonDefine.UserData userData)				{ appendSynthesisList(UnitEditCommonDefine.NetworkType.SkillUp, userData); }
	public static void UpdateDataBase_AppendSkillUpPresentList(UnitEditCommonDefine.UserData userData)		{ appendSynthesisList(UnitEditCommonDefine.NetworkType.SkillUp_Present, userData); }
	public static void UpdateDataBase_AppendSkillLearnList(UnitEditCommonDefine.UserData userData)			{ appendSynthesisList(UnitEditCommonDefine.NetworkType.SkillLearn, userData); }
	public static void UpdateDataBase_AppendMonsterAwakeList(UnitEditCommonDefine.UserData userData)			{ appendSynthesisList(UnitEditCommonDefine.NetworkType.MonsterAwake, userData); }
	public static void UpdateDataBase_AppendMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)	{ appendSynthesisList(UnitEditCommonDefine.NetworkType.MonsterAwake_Present, userData); }
	public static void UpdateDataBase_DeleteSkillUpList(UnitEditCommonDefine.UserData userData)				{ deleteSynthesisList(UnitEditCommonDefine.NetworkType.SkillUp, userData); }
	public static void UpdateDataBase_DeleteSkillUpPresentList(UnitEditCommonDefine.UserData userData)		{ deleteSynthesisList(UnitEditCommonDefine.NetworkType.SkillUp_Present, userData); }
	public static void UpdateDataBase_DeleteSkillLearnList(UnitEditCommonDefine.UserData userData)			{ deleteSynthesisList(UnitEditCommonDefine.NetworkType.SkillLearn, userData); }
	public static void UpdateDataBase_DeleteMonsterAwakeList(UnitEditCommonDefine.UserData userData)			{ deleteSynthesisList(UnitEditCommonDefine.NetworkType.MonsterAwake, userData); }
	public static void UpdateDataBase_DeleteMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)	{ deleteSynthesisList(UnitEditCommonDefine.NetworkType.MonsterAwake_Present, userData); }

	private static void appendSynthesisList(UnitEditCommonDefine.NetworkType networkType, UnitEditCommonDefine.UserData userData)
	{
		DataBase.AppendSynthesisList(networkType, userData.cardData.GetUniqId());
		RefreshLayout();
	}

	private static void deleteSynthesisList(UnitEditCommonDefine.NetworkType networkType, UnitEditCommonDefine.UserData userData)
	{
		DataBase.DeleteSynthesisList(networkType, userData.cardData.GetUniqId());
		RefreshLayout();
	}

	/// <summary>
	/// Puts a tutorial arrow (a "TutorialArrow" child, see UpdateTutorial) on the card, on the
	/// card's layer; a card that has one keeps it.
	/// </summary>
	public static void AddTutorialArrow(GameObject card, UnitEditCommonDefine.ArrowLayer arrowLayer)
	{
		if (card.transform.FindChild("TutorialArrow") != null)
		{
			return;
		}
		GameObject arrow = Instantiate(ResourceManager.Load(TUTORIAL_ARROW_PATH)) as GameObject;
		arrow.name = "TutorialArrow";
		arrow.transform.parent = card.transform;
		arrow.transform.position = card.transform.position;
		GameObjectUtility.SetLayerRecursively(arrow.transform, card.layer);
		arrow.SetActive(!s_DragMode);
	}

	/// <summary>
	/// The screen's data, made on Awake from the MonsterView.do reply that CUnitEditPrefetch
	/// kept; null while no screen is open.
	/// </summary>
	public static UnitEditDataBaseScript DataBase
	{
		get { return (s_Instance != null) ? s_Instance.m_DataBase : null; }
	}

	/// <summary>
	/// Crystal the server gives for releasing a monster (MonsterView.do's monster_delete_get_crystal).
	/// </summary>
	public static int GetMonsterDeleteGetCrystal()
	{
		return (DataBase != null) ? DataBase.GetMonsterDeleteGetCrystal() : 0;
	}

	/// <summary>
	/// CP that resetting a monster's status points costs (MonsterView.do's status_reset_use_cp).
	/// </summary>
	public static int GetStatusResetUseCp()
	{
		return (DataBase != null) ? DataBase.GetStatusResetUseCp() : 0;
	}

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
		m_DataBase = gameObject.AddComponent<UnitEditDataBaseScript>();
		m_DataBase.Setup(CUnitEditPrefetch.s_Result);
		SIM_MonsterView view = CUnitEditPrefetch.s_Result;
		s_FieldId = (view != null) ? view.from_field_id : 0;
		s_ToFieldId = (view != null) ? view.to_field_id : 0;
		s_TutorialInfo = new UnitEditCommonDefine.TutorialInfo();
		if (view != null)
		{
			s_TutorialInfo.Mode = view.tutorial_mode;
			s_TutorialInfo.SVal = view.tutorial_val;
		}
		s_LayoutType = UnitEditCommonDefine.LayoutType.Unit;

		s_Mode = AppGlobal.GetArenaTransition();
		// CUnitEditPrefetch put the march back after reading it.
		AppGlobal.FieldToUnitMarchInfo march = AppGlobal.fieldToUnitMarchInfo;
		s_UnitIndex = (march != null) ? march.unit_idx : 0;
		s_MarchType = (march != null) ? march.type : 0;
		if (march != null)
		{
			s_BackSceneName = march.back_scene;
		}
		else
		{
			s_BackSceneName = (s_Mode != AppGlobal.ArenaTransition.None) ? "ArenaTop" : "City";
		}
		AppGlobal.TrialToUnitMarchInfo trial = AppGlobal.trialToUnitMarchInfo;
		s_ExamList = (trial != null) ? trial.list : null;
		s_ExamId = (trial != null) ? trial.uniq_id : 0;
		AppGlobal.RaidToUnitMarchInfo raid = AppGlobal.raidToUnitMarchInfo;
		s_RaidList = (raid != null) ? raid.list : null;
		s_RaidId = (raid != null) ? raid.uniq_id : 0;
		AppGlobal.DebrisRaidToUnitMarchInfo debrisRaid = AppGlobal.debrisraidToUnitMarchInfo;
		s_DebrisRaidList = (debrisRaid != null) ? debrisRaid.list : null;
		s_DebrisRaidId = (debrisRaid != null) ? debrisRaid.uniq_id : 0;
	}

	void Start()
	{
		createLayout(m_UnitLayoutPrefab, UnitEditCommonDefine.LayoutType.Unit);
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
	/// Opens the confirmation window of the given message under the screen; okAction or
	/// cancelAction gets userData back.
	/// </summary>
	public static void OpenOkCancelWindow(UnitEditCommonDefine.MessageType messageType, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction)
	{
		OpenOkCancelWindow(messageType, okAction, cancelAction, null, null);
	}

	public static void OpenOkCancelWindow(UnitEditCommonDefine.MessageType messageType, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction, UnitEditCommonDefine.UserData userData)
	{
		OpenOkCancelWindow(messageType, okAction, cancelAction, userData, null);
	}

	public static void OpenOkCancelWindow(UnitEditCommonDefine.MessageType messageType, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction, UnitEditCommonDefine.UserData userData, UnitEditCommonDefine.Wildcard wildcard)
	{
		GameObject window = new GameObject("UnitEditOkCancelWindow");
		if (s_Instance != null)
		{
			window.transform.parent = s_Instance.transform;
			window.transform.position = s_Instance.transform.position;
		}
		window.AddComponent<UnitEditOkCancelWindowScript>().OpenWindow(messageType, okAction, cancelAction, userData, wildcard);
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
