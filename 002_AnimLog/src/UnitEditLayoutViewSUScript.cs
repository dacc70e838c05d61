using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The skill up layout. A monster card dropped on the drop target becomes the base (SkillUpList.do),
/// the cards dropped there after it its materials, shown on the material places; a base or a
/// material dragged back onto the list is taken back. The DP (or CP) button asks which of the
/// base's skills to raise and, once confirmed, raises it with the materials (SkillUpExec.do), which
/// the server uses up, through the synthesis effect, then tells the result. The list holds the
/// monsters that can still be put: every one before the base, then those waiting in no unit. Its
/// tab of the commanders goes to their awakening, as the awakening's tab of the monsters comes back
/// here.
/// </summary>
public class UnitEditLayoutViewSUScript : UnitEditLayoutBase
{
	[SerializeField] Transform transListMonster;
	[SerializeField] SpriteText textListPage;
	[SerializeField] PackedSprite spriteDropTarget;
	[SerializeField] Transform[] transAddCard;
	[SerializeField] GameObject linkCpButton;
	[SerializeField] GameObject linkDpButton;
	[SerializeField] GameObject m_SkillSelectorPrefab;

	UIScrollList listMonster;
	UnityEngine.Object prefabScrollList;
	UnityEngine.Object m_GaugeEffectResource;
	bool m_Dirty;
	// A synthesis is being asked for or carried out.
	protected bool m_Lock;

	/// <summary>
	/// The synthesis of the layout, under which the data keeps its materials.
	/// </summary>
	protected virtual UnitEditCommonDefine.NetworkType Kind
	{
		get { return UnitEditCommonDefine.NetworkType.SkillUp; }
	}

	void Awake()
	{
		prefabScrollList = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab");
		m_GaugeEffectResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab");
		createCpButton(linkCpButton, true, "TapButtonCp");
		createCpButton(linkDpButton, false, "TapButtonDp");
	}

	/// <summary>
	/// The cards are built again at the next frame, once the drop that changed the base or the
	/// materials is over.
	/// </summary>
	public override void Setup(UnitEditDataBaseScript dataBaseScript)
	{
		m_Dirty = true;
	}

	void Update()
	{
		if (m_Dirty)
		{
			m_Dirty = false;
			build(UnitEditApplicationScript.DataBase);
		}
	}

	void build(UnitEditDataBaseScript db)
	{
		List<SIM_MonsterUnit> units = db.GetSimMonsterUnit();
		UnitEditCommonDefine.UnitEditUniqId baseId = db.GetBaseMonsterUniqId();
		List<UnitEditCommonDefine.UnitEditUniqId> adds = db.GetSynthesisList(Kind);
		SIM_Monster baseMonster = db.GetMonsterData(baseId);
		UnitEditTargetCard.SetBaseCard(baseMonster, spriteDropTarget.transform, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, setCardOptionPut, units);
		UnitEditTargetCard.SetAddCards(db.GetMonsterDataList(adds.ToArray()), transAddCard, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, setCardOptionPut, units);

		List<UnitEditCommonDefine.CardData> file = db.GetMonsterList().FindAll(_card => _card.GetUniqId() != baseId && !adds.Contains(_card.GetUniqId())
			&& (baseMonster == null || _card.MonsterData.GetState() == UnitEditCommonDefine.MonsterState.Wait));
		listMonster = InitScrollList(transListMonster, prefabScrollList);
		int pageNum = 0;
		int page = 0;
		int start = 0;
		int num = 0;
		UnitEditCardsFile.CalcPageInfo(ref pageNum, ref page, ref start, ref num, file, 0, true);
		UnitEditCardsFile.SetScrollListMonsterShort(listMonster, file, (_prefab, _data) => null, UnitEditInstantiateCard.InstantiateCardButtonOfCardsFileSkill, setCardOptionList, start, num);
		textListPage.Text = (page + 1).ToString() + "/" + pageNum.ToString();

		setupCpButton(linkCpButton, db.GetUserCp(), db.GetSynthesisCp());
		setupCpButton(linkDpButton, db.GetUserDp(), db.GetSynthesisDp());
	}

	// A card of the list is put on the drop target.
	void setCardOptionList(GameObject card)
	{
		UnitEditCardDragDropDelegateHolderScript holder = card.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		holder.cardsFileFuncSetList.Clear();
		holder.unitsFuncSetList.Clear();
		holder.targetCardFuncSetList.Clear();
		holder.targetCardFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(calcDropTarget, getDroppedOnTarget));
	}

	// The base and the materials go back onto the list.
	void setCardOptionPut(GameObject card)
	{
		UnitEditCardDragDropDelegateHolderScript holder = card.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		holder.cardsFileFuncSetList.Clear();
		holder.unitsFuncSetList.Clear();
		holder.targetCardFuncSetList.Clear();
		holder.cardsFileFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(calcList, getDroppedOnList));
	}

	Vector3[] calcDropTarget()
	{
		Vector3 center = spriteDropTarget.transform.position;
		return new Vector3[] {
			new Vector3(center.x - 0.5f * spriteDropTarget.width, center.y - 0.5f * spriteDropTarget.height, center.z),
			new Vector3(center.x + 0.5f * spriteDropTarget.width, center.y + 0.5f * spriteDropTarget.height, center.z),
		};
	}

	Vector3[] calcList()
	{
		Vector3 center = listMonster.transform.position;
		return new Vector3[] {
			new Vector3(center.x - 0.5f * listMonster.viewableArea.x, center.y - 0.5f * listMonster.viewableArea.y, center.z),
			new Vector3(center.x + 0.5f * listMonster.viewableArea.x, center.y + 0.5f * listMonster.viewableArea.y, center.z),
		};
	}

	// The first card dropped is the base; the next are materials, as many as there are places.
	UnitEditCommonDefine.UnitFormData getDroppedOnTarget(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditDataBaseScript db = UnitEditApplicationScript.DataBase;
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.networkType = Kind;
		formData.isMonster = true;
		formData.isBase = (db.GetBaseMonsterUniqId() == null);
		if (m_Lock || (!formData.isBase && db.GetSynthesisList(Kind).Count >= transAddCard.Length))
		{
			return null;
		}
		return formData;
	}

	UnitEditCommonDefine.UnitFormData getDroppedOnList(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.networkType = Kind;
		formData.isMonster = true;
		formData.isBase = (cardData.GetUniqId() == UnitEditApplicationScript.DataBase.GetBaseMonsterUniqId());
		return m_Lock ? null : formData;
	}

	void TapTabCommander()
	{
		UnitEditLayoutViewCAScript.RequestChangeLayout();
	}

	void TapButtonCp()
	{
		tapExecute(true);
	}

	void TapButtonDp()
	{
		tapExecute(false);
	}

	// Without a base and a material there is nothing to put together: the tap does nothing.
	void tapExecute(bool isCp)
	{
		UnitEditDataBaseScript db = UnitEditApplicationScript.DataBase;
		SIM_Monster baseMonster = db.GetMonsterData(db.GetBaseMonsterUniqId());
		List<SIM_Monster> materials = db.GetMonsterDataList(db.GetSynthesisList(Kind).ToArray());
		if (m_Lock || baseMonster == null || materials.Count == 0)
		{
			return;
		}
		m_Lock = true;
		confirm(isCp, baseMonster, materials.ToArray());
	}

	/// <summary>
	/// Asks which skill of the base to raise, then whether to raise it for the price.
	/// </summary>
	protected virtual void confirm(bool isCp, SIM_Monster baseMonster, SIM_Monster[] materials)
	{
		GameObject selector = Instantiate(m_SkillSelectorPrefab) as GameObject;
		selector.transform.parent = transform;
		selector.transform.position = transform.position;
		selector.GetComponent<UnitEditSkillSelectorScript>().OpenWindow(baseMonster, _index => {
			UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
			wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(baseMonster);
			wildcard.skillName1 = AppGlobal.GetMonsterSkill(baseMonster.skills[_index].id).name;
			wildcard.value1 = price(isCp).ToString("N0");
			wildcard.cardNum = materials.Length.ToString();
			UnitEditApplicationScript.OpenOkCancelWindow(isCp ? UnitEditCommonDefine.MessageType.SkillUpCP : UnitEditCommonDefine.MessageType.SkillUpDP,
				_userData => new UnitEditUpdater.SkillUpExec(unlock, _dict => skillUp(_dict, baseMonster, materials, _index), _dict => m_Lock = false,
					baseMonster.uniqData.u_id, Array.ConvertAll(materials, _monster => _monster.uniqData.u_id), _index, isCp),
				_userData => m_Lock = false, null, wildcard);
		}, () => m_Lock = false);
	}

	// The skill is raised: the effect, then the result (great success, level up).
	void skillUp(Dictionary<string, object> dict, SIM_Monster baseMonster, SIM_Monster[] materials, int index)
	{
		int oldLevel = baseMonster.skills[index].lv;
		useUp(dict, baseMonster, materials);
		bool great = (ServerUtility.ToInt32(dict, "result", 0) == GameDef.MONSTER_SYNTHESIS_RESULT_GREAT_SUCCESS);
		bool levelUp = (baseMonster.skills[index].lv > oldLevel);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(baseMonster);
		wildcard.skillName1 = AppGlobal.GetMonsterSkill(baseMonster.skills[index].id).name;
		wildcard.value1 = ServerUtility.ToInt32(dict, "add_exp", 0).ToString();
		wildcard.value2 = oldLevel.ToString();
		wildcard.value3 = baseMonster.skills[index].lv.ToString();
		UnitEditCommonDefine.MessageType result = great
			? (levelUp ? UnitEditCommonDefine.MessageType.SkillUpGreatSuccessLvUp : UnitEditCommonDefine.MessageType.SkillUpGreatSuccess)
			: (levelUp ? UnitEditCommonDefine.MessageType.SkillUpSccessLvUp : UnitEditCommonDefine.MessageType.SkillUpSccess);
		playEffect((_script, _begin, _end) => _script.SetupSkillUp(_begin, _end), baseMonster, materials, great, levelUp, result, wildcard);
	}

	/// <summary>
	/// The reply is taken over (the base, CP, DP, the telop) and the materials, used up, leave
	/// the player's monsters; the base stays.
	/// </summary>
	protected void useUp(Dictionary<string, object> dict, SIM_Monster baseMonster, SIM_Monster[] materials)
	{
		UnitEditDataBaseScript db = UnitEditApplicationScript.DataBase;
		db.updateFromReply(dict);
		foreach (SIM_Monster material in materials)
		{
			db.DeleteMonster(new UnitEditCommonDefine.UnitEditUniqId(material));
		}
		db.SetBaseMonster(Kind, new UnitEditCommonDefine.UnitEditUniqId(baseMonster));
		AppGlobal.resource.cp = db.GetUserCp();
		AppGlobal.resource.dp = db.GetUserDp();
		InformationBarGlobalScript.pushTelop(db.GetSimTelop());
	}

	/// <summary>
	/// Plays the synthesis effect (the scene compose over the screen); afterwards the layout is
	/// built again and the result told.
	/// </summary>
	protected void playEffect(Action<UnitEditCardSynthesisEffectScript, UnitEditCardSynthesisEffectScript.BeginAction, Action> setup,
		SIM_Monster baseMonster, SIM_Monster[] materials, bool success, bool levelUp,
		UnitEditCommonDefine.MessageType result, UnitEditCommonDefine.Wildcard wildcard)
	{
		GameObject effect = Instantiate(m_GaugeEffectResource) as GameObject;
		SceneManager.AppendSceneRoot(effect);
		UnitEditCardSynthesisEffectScript.BeginAction begin = delegate(out SIM_Monster _base, out SIM_Commander _commander, out SIM_Monster[] _adds, out bool _success, out bool _levelUp)
		{
			_base = baseMonster;
			_commander = null;
			_adds = materials;
			_success = success;
			_levelUp = levelUp;
		};
		setup(effect.GetComponent<UnitEditCardSynthesisEffectScript>(), begin, () => {
			m_Lock = false;
			UnitEditApplicationScript.RefreshLayout();
			UnitEditApplicationScript.OpenOkWindow(result, null, wildcard);
		});
	}

	protected int price(bool isCp)
	{
		UnitEditDataBaseScript db = UnitEditApplicationScript.DataBase;
		return isCp ? db.GetSynthesisCp() : db.GetSynthesisDp();
	}

	// A request that could not be carried out lets the layout take taps again.
	protected void unlock(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_Lock = false;
	}

	void createCpButton(GameObject link, bool isCp, string tapMethodName)
	{
		GameObject button = Instantiate(ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCpButtonBig")) as GameObject;
		button.transform.parent = link.transform;
		button.transform.localPosition = Vector3.zero;
		button.GetComponent<UnitEditCpButtonBig>().SetupProgress(this, tapMethodName, isCp);
	}

	// The player's CP or DP, and the price of the synthesis in it.
	void setupCpButton(GameObject link, int user, int need)
	{
		UnitEditCpButtonBig button = link.GetComponentInChildren<UnitEditCpButtonBig>();
		button.SetupView(user);
		button.SetupView(100, need);
	}
}
