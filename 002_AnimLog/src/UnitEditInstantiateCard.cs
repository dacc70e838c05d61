/*
 * Builds and decorates card GameObjects for the unit-edit screens. Each public Instantiate* method
 * clones a source card through the private instantiate, which copies the prefab the source points
 * to, carries over drag-drop delegates and commander or monster data, and rebuilds the card
 * sprite. The matching Initialize* method then uses the card's state and field to pass the card
 * script either a callback (onCounterZero_CardsFile or onCounterZero_Units) or null; both
 * callbacks spawn a dragged copy of the card. SetState, SetStateAwake and SetLevelUp add, reuse or
 * remove overlay children looked up by fixed names. Everywhere, a commander holder is checked
 * before a monster holder.
 */
using UnityEngine;

public class UnitEditInstantiateCard
{
	/// <summary>
	/// カード一覧で全画面表示での生成.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFileFullScreen(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject instance = instantiate(srcGameObject, cardData);
		InitializeCardButtonOfCardsFileFullScreen(instance);
		return instance;
	}
	/// <summary>
	/// Gives the card script a null callback whatever the state, so full-screen cards never spawn a
	/// dragged copy; an object with neither data holder is left uninitialized.
	/// </summary>
	public static void InitializeCardButtonOfCardsFileFullScreen(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{// コマンダー

			cardScript.Initialize(null, commanderDataHolder.Data );
		}
		else
		{// モンスター
			UnitEditMonsterDataHolderScript monsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				cardScript.Initialize(null, monsterDataHolder.Data );
			}
		}
	}

	/// <summary>
	/// カード一覧で生成.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFile(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject instance = instantiate(srcGameObject, cardData);
		InitializeCardButtonOfCardsFile(instance);
		return instance;
	}
	/// <summary>
	/// Only cards that are free or placed on this field get the callback. Example: with FieldId 5,
	/// a monster in state Unit on field 7 gets null, while one on field 0 or 5 gets
	/// onCounterZero_CardsFile; any state other than Wait or Unit always gets null.
	/// </summary>
	public static void InitializeCardButtonOfCardsFile(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{// コマンダー
			switch(commanderDataHolder.Data.GetState())
			{
			case UnitEditCommonDefine.CommanderState.Wait:
				{
					cardScript.Initialize(onCounterZero_CardsFile, commanderDataHolder.Data );
					//  チュートリアル:遷移イベント：魔界の書カード、リーダー
					if( UnitEditApplicationScript.TutorialInfo.Mode == 3 )
					{
						// In tutorial mode 3 the waiting commander card also gets an arrow;
						// instantiate strips any arrow copied from the source, so the clone only
						// has arrows added by these Initialize methods.
						UnitEditApplicationScript.AddTutorialArrow( newGameObject, UnitEditCommonDefine.ArrowLayer.CommanderCard );
					}
					break;
				}
			case UnitEditCommonDefine.CommanderState.Unit:
				{
					int fieldId = commanderDataHolder.Data.GetFieldId();
					// A field ID of 0 counts as matching every field, so such a card gets the
					// callback whatever field is being edited.
					if(fieldId == 0 || fieldId == UnitEditApplicationScript.FieldId)
					{// 全フィールドorそのフィールド
						cardScript.Initialize(onCounterZero_CardsFile, commanderDataHolder.Data);

					}
					else
					{// 異なるフィールド上にいる
						cardScript.Initialize(null, commanderDataHolder.Data);
					}
					break;
				}
			default:
				{
					cardScript.Initialize(null, commanderDataHolder.Data );
					break;
				}
			}
		}
		else
		{// モンスター
			UnitEditMonsterDataHolderScript monsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				switch(monsterDataHolder.Data.GetState())
				{
				case UnitEditCommonDefine.MonsterState.Wait:
					{
						cardScript.Initialize(onCounterZero_CardsFile, monsterDataHolder.Data );
						//  チュートリアル:遷移イベント：魔界の書カード、モンスター
						if( UnitEditApplicationScript.TutorialInfo.Mode == 3 )
						{
							// Same tutorial rule as for commanders, using the monster arrow layer.
							UnitEditApplicationScript.AddTutorialArrow( newGameObject, UnitEditCommonDefine.ArrowLayer.MonsterCard );
						}
						break;
					}
				case UnitEditCommonDefine.MonsterState.Unit:
					{
						int fieldId = monsterDataHolder.Data.GetFieldId();
						if(fieldId == 0 || fieldId == UnitEditApplicationScript.FieldId)
						{
							cardScript.Initialize(onCounterZero_CardsFile, monsterDataHolder.Data);

						}
						else
						{// 異なるフィールド上にいる
							cardScript.Initialize(null, monsterDataHolder.Data);
						}
						break;
					}
				default:
					{
						cardScript.Initialize(null, monsterDataHolder.Data );
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// カード一覧（スキル付け替え用）で生成.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFileSkill(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject instance = instantiate(srcGameObject, cardData);
		InitializeCardButtonOfCardsFileSkill(instance);
		return instance;
	}
	/// <summary>
	/// Unlike the card-list variant, the field ID is not checked here: commanders in Wait or Unit
	/// and monsters in Wait, Unit or Create get the callback, and the tutorial arrow appears only
	/// in mode 8 and only on monster cards.
	/// </summary>
	public static void InitializeCardButtonOfCardsFileSkill(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{// コマンダー
			switch(commanderDataHolder.Data.GetState())
			{
			case UnitEditCommonDefine.CommanderState.Wait:
			case UnitEditCommonDefine.CommanderState.Unit:
				{
					cardScript.Initialize(onCounterZero_CardsFile, commanderDataHolder.Data );
					break;
				}
			default:
				{
					cardScript.Initialize(null, commanderDataHolder.Data );
					break;
				}
			}
		}
		else
		{// モンスター
			UnitEditMonsterDataHolderScript monsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				switch(monsterDataHolder.Data.GetState())
				{
				case UnitEditCommonDefine.MonsterState.Wait:
				case UnitEditCommonDefine.MonsterState.Unit:
				case UnitEditCommonDefine.MonsterState.Create:
					{
						cardScript.Initialize(onCounterZero_CardsFile, monsterDataHolder.Data );
						//  チュートリアル:遷移イベント：スキル付け替え
						if( UnitEditApplicationScript.TutorialInfo.Mode == 8 )
						{
							UnitEditApplicationScript.AddTutorialArrow( newGameObject, UnitEditCommonDefine.ArrowLayer.SynthesisCard );
						}
						break;
					}
				default:
					{
						cardScript.Initialize(null, monsterDataHolder.Data );
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// ユニットリスト用で生成.
	/// </summary>
	public static GameObject InstantiateCardButtonOfUnits(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		// isUnit true only matters for commander cards, where instantiate passes !isUnit, that is
		// false, to the sprite initializer; monster sprites ignore it.
		GameObject instance = instantiate(srcGameObject, cardData, true);
		InitializeCardButtonOfUnits(instance);
		return instance;
	}
	/// <summary>
	/// Only cards in state Unit, plus monsters in Create, get onCounterZero_Units, which hands the
	/// pointer over to the copy; every other state gets null.
	/// </summary>
	public static void InitializeCardButtonOfUnits(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{// コマンダー
			switch(commanderDataHolder.Data.GetState())
			{
			case UnitEditCommonDefine.CommanderState.Unit:
			{
					cardScript.Initialize( onCounterZero_Units, commanderDataHolder.Data );
					break;
				}
			default:
				{
					cardScript.Initialize( null, commanderDataHolder.Data );
					break;
				}
			}
		}
		else
		{// モンスター
			UnitEditMonsterDataHolderScript monsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				switch(monsterDataHolder.Data.GetState())
				{
				case UnitEditCommonDefine.MonsterState.Unit:
				case UnitEditCommonDefine.MonsterState.Create:
					{
						cardScript.Initialize(onCounterZero_Units, monsterDataHolder.Data);
						break;
						
					}
				default:
					{
						cardScript.Initialize(null, monsterDataHolder.Data );
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// ヘルプのサンプルカード生成.
	/// </summary>
	public static GameObject InstantiateCardButtonOfTargetCard(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject instance = instantiate(srcGameObject, cardData);
		InitializeCardButtonOfTargetCard(instance);
		return instance;
	}
	/// <summary>
	/// Help sample cards always get the card-list callback, with no state, field or tutorial
	/// checks.
	/// </summary>
	public static void InitializeCardButtonOfTargetCard(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{// コマンダー
			cardScript.Initialize(onCounterZero_CardsFile, commanderDataHolder.Data );
		}
		else
		{// モンスター
			UnitEditMonsterDataHolderScript monsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				cardScript.Initialize(onCounterZero_CardsFile, monsterDataHolder.Data );
			}
		}
	}


	/// <summary>
	/// ドラッグアンドドロップ用カード生成.
	/// </summary>
	private static GameObject instantiateCardButtonOfDragDrop(GameObject srcGameObject, bool isUnitCard)
	{
		// Passing null card data makes instantiate reuse the data already held by the source card,
		// so the copy carries the same data. The dragged script is given the shared drop handler,
		// the source object and isUnitCard.
		GameObject instance = instantiate(srcGameObject, null);

		UnitEditCardDraggedScript script = instance.GetComponent<UnitEditCardDraggedScript>();
		script.Initialize(UnitEditCardDragDropDelegate.OnDroppedDelegate, srcGameObject, isUnitCard);

		return instance;
	}
	/// <summary>
	/// Callback for card-list cards: the copy sits at the source's x and y with z forced to 0, is
	/// scaled to 1.2, and is moved with all its children to the Character layer. If the UI manager
	/// is a UnitEditUIManagerScript and a pointer is on the source button, that pointer is
	/// detargeted and the manager is reupdated; any other manager type is left alone.
	/// </summary>
	private static void onCounterZero_CardsFile(GameObject srcGameObject)
	{
		GameObject copy = instantiateCardButtonOfDragDrop(srcGameObject, false);
		copy.transform.position = new Vector3(srcGameObject.transform.position.x, srcGameObject.transform.position.y, 0.0f);
		copy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		int newLayer = LayerMask.NameToLayer("Character");
		GameObjectUtility.SetLayerRecursively(copy.transform, newLayer);

		if(UIManager.Exists())
		{
			UnitEditUIButtonScript buttonScript = srcGameObject.GetComponent<UnitEditUIButtonScript>();
			POINTER_INFO info = new POINTER_INFO();
			// The manager is only touched when GetPointer returns true for the source button.
			if(UIManager.instance.GetPointer(buttonScript, ref info))
			{
				UnitEditUIManagerScript instance = UIManager.instance as UnitEditUIManagerScript;
				if(instance != null)
				{
					instance.DetargetDeactivatePointer(info.id);
					instance.Reupdate();
				}
			}
		}
	}
	/// <summary>
	/// Places and scales the copy the same way as the card-list callback, but leaves its layer
	/// unchanged; instead of detargeting, the UI manager retargets the source button's pointer to
	/// the copy's button.
	/// </summary>
	private static void onCounterZero_Units(GameObject srcGameObject)
	{
		GameObject copy = instantiateCardButtonOfDragDrop(srcGameObject, true);
		copy.transform.position = new Vector3(srcGameObject.transform.position.x, srcGameObject.transform.position.y, 0.0f);
		copy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

		if(UIManager.Exists())
		{
			UnitEditUIButtonScript srcButtonScript = srcGameObject.GetComponent<UnitEditUIButtonScript>();
			UnitEditUIButtonScript cpyButtonScript = copy.GetComponent<UnitEditUIButtonScript>();
			UIManager.instance.Retarget(srcButtonScript, cpyButtonScript);
		}
	}

	/// <summary>
	/// copy from srcGameObject.
	/// </summary>
	private static GameObject instantiate(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData, bool isUnit = false)
	{
		// The source must carry UnitEditThisPrefabScript; the clone is made from the object that
		// script references rather than from srcGameObject itself.
		UnitEditThisPrefabScript srcThisObj = srcGameObject.GetComponent<UnitEditThisPrefabScript>();
		GameObject newGameObject = Object.Instantiate(srcThisObj.This) as GameObject;		// カード生成

		UnitEditCardDragDropDelegateHolderScript srcDelegateHolder = srcGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		UnitEditCardDragDropDelegateHolderScript newDelegateHolder = newGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		// Create on the new holder receives the source holder, so the clone's drag-drop delegates
		// come from the card it was copied from.
		newDelegateHolder.Create(srcDelegateHolder);

		UnitEditCommanderDataHolderScript srcCommanderDataHolder = srcGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(srcCommanderDataHolder != null)
		{//-------------------------------------------------------------------------
			// コマンダーデータ
			UnitEditCommanderData data = (cardData != null) ? cardData.CommanderData : srcCommanderDataHolder.Data;

			// Card data, when given, overrides the source's commander data; the drag-drop path
			// passes null and so keeps the source's data.
			UnitEditCommanderDataHolderScript newCommanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			newCommanderDataHolder.Data = data;

			// Any commander sprite already under the clone is destroyed before a fresh one is
			// built from the shared prefab and the chosen data.
			Transform cardObjectTransform = newGameObject.transform.FindChild("CommanderCardPrefab(Clone)");
			if(cardObjectTransform != null)
			{
				Object.Destroy(cardObjectTransform.gameObject);
			}

			// 中身生成
			GameObject card = Object.Instantiate(UnitEditApplicationScript.CommanderCardSpritePrefab) as GameObject;
			CardCommanderInitializeScript cardScpt = card.GetComponent<CardCommanderInitializeScript>();
			// !isUnit is false for unit-list cards and true for every other path.
			cardScpt.Initialize(data.GetSimCommander(), !isUnit);
			card.transform.parent = newGameObject.transform;
			card.transform.position = newGameObject.transform.position;
			// After taking the card's position, the sprite is moved one unit along its own local z
			// axis, which separates it from the button in depth.
			card.transform.Translate(0.0f, 0.0f, 1.0f);
		}
		else
		{
			UnitEditMonsterDataHolderScript srcMonsterDataHolder = srcGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(srcMonsterDataHolder != null)
			{//-------------------------------------------------------------------------
				// モンスターデータ
				UnitEditMonsterData data = (cardData != null) ? cardData.MonsterData : srcMonsterDataHolder.Data;

				UnitEditMonsterDataHolderScript newMonsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
				newMonsterDataHolder.Data = data;

				Transform cardObjectTransform = newGameObject.transform.FindChild("MonsterCardPrefab(Clone)");
				if(cardObjectTransform != null)
				{
					Object.Destroy(cardObjectTransform.gameObject);
				}

				// 中身生成
				GameObject card = Object.Instantiate(UnitEditApplicationScript.MonsterCardSpritePrefab) as GameObject;
				CardMonsterInitializeScript cardScpt = card.GetComponent<CardMonsterInitializeScript>();
				CardMonsterInitializeScript.Display display;
				// Display mode follows the screen layout: Skill maps to Skills, Awake to Awake,
				// and any other layout to HeadCount.
				switch(UnitEditApplicationScript.LayoutType)
				{
				default:
					display = CardMonsterInitializeScript.Display.HeadCount;
					break;
				case UnitEditCommonDefine.LayoutType.Skill:
					display = CardMonsterInitializeScript.Display.Skills;
					break;
				case UnitEditCommonDefine.LayoutType.Awake:
					display = CardMonsterInitializeScript.Display.Awake;
					break;
				}
				cardScpt.Initialize(data.GetSimMonster(), display );
				card.transform.parent = newGameObject.transform;
				card.transform.position = newGameObject.transform.position;
				card.transform.Translate(0.0f, 0.0f, 1.0f);
			}
		}

		Transform cardParamTransform = newGameObject.transform.FindChild("UnitEditCardParam");
		if(cardParamTransform != null)
		{
			// Detaching before Destroy matters because Unity destroys objects at the end of the
			// frame: once unparented, the child no longer shows up in FindChild lookups or in the
			// recursive layer pass below during this frame.
			cardParamTransform.parent = null;
			Object.Destroy(cardParamTransform.gameObject);
		}
		//  チュートリアル:遷移イベント：魔界の書カード、リーダー、モンスター
		Transform arrowTransform = newGameObject.transform.FindChild("TutorialArrow");
		if( arrowTransform != null )
		{
			// Arrows copied from the source are removed the same way; the Initialize* methods add
			// a new one when the tutorial mode calls for it.
			arrowTransform.parent = null;
			Object.Destroy(arrowTransform.gameObject);
		}

		// Pushes the clone's own layer down to every child, including the freshly built sprite,
		// which comes from a separate prefab.
		GameObjectUtility.SetLayerRecursively(newGameObject.transform, newGameObject.layer);
		return newGameObject;
	}
	/// <summary>
	/// Commander cards never get a level-up marker. A monster whose IsLevelUp is true gets one,
	/// reused if already present; in every other case an existing UnitEditCardLevelUp child is
	/// detached and destroyed.
	/// </summary>
	public static void SetLevelUp(GameObject cardGameObject)
	{
		bool bRemove = true;

		UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{
		}
		else
		{
			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{
				UnitEditMonsterData data = monsterDataHolder.Data;
				if (data.IsLevelUp() == true)
				{
					instantiateCardLevelUp(cardGameObject);

					bRemove = false;
				}
			}
		}

		if(bRemove)
		{
			Transform levelUpTransform = cardGameObject.transform.FindChild("UnitEditCardLevelUp");
			if(levelUpTransform != null)
			{
				levelUpTransform.parent = null;
				Object.Destroy(levelUpTransform.gameObject);
			}
		}
	}
	private static void instantiateCardLevelUp(GameObject cardGameObject)
	{
		GameObject levelUp = null;
		// Looking up the child by name first means repeated calls keep a single marker instead of
		// stacking new ones.
		Transform levelUpTransform = cardGameObject.transform.FindChild("UnitEditCardLevelUp");
		if(levelUpTransform != null)
		{
			levelUp = levelUpTransform.gameObject;
		}
		if(levelUp == null)
		{
			// The new marker is named UnitEditCardLevelUp so that the lookup above and the removal
			// in SetLevelUp can find it later.
			levelUp = Object.Instantiate(UnitEditApplicationScript.CardLevelUpResource) as GameObject;
			levelUp.name = "UnitEditCardLevelUp";
			levelUp.transform.parent = cardGameObject.transform;
			levelUp.transform.position = cardGameObject.transform.position;

			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterDataHolder != null)
			{
				if (monsterDataHolder.Data.IsSizeL())
				{
					// Local y is -31 for size-L monsters and -12 otherwise; x and z keep the
					// values that result from placing the marker at the card's position.
					levelUp.transform.localPosition = new Vector3(levelUp.transform.localPosition.x, -31.0f, levelUp.transform.localPosition.z);
				}
				else
				{
					levelUp.transform.localPosition = new Vector3(levelUp.transform.localPosition.x, -12.0f, levelUp.transform.localPosition.z);
				}
			}
		}
	}




	/// <summary>
	/// Builds the overlay text from the card's state and field; empty text means no overlay, and
	/// any existing UnitEditCardState child is then removed. displayUnit decides whether a
	/// same-field card in state Unit gets any text, and unitNumberCheck selects between the variant
	/// texts.
	/// </summary>
	public static void SetState(GameObject cardGameObject, bool displayUnit, bool unitNumberCheck, bool _view_bonus)
	{
		bool bRemove = true;

		UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{//-------------------------------------------------------------------------
		 // コマンダーデータ
			UnitEditCommanderData data = commanderDataHolder.Data;

			string overwrapText = string.Empty;
			int fieldId = data.GetFieldId();
			// A commander placed on another field shows string 3293 when unitNumberCheck is set
			// and 3292 otherwise, whatever its state.
			if (fieldId != 0 && fieldId != UnitEditApplicationScript.FieldId)
			{// 異なるフィールドに配置されているときは、フィールド配置済とする。
				if(unitNumberCheck)
				{
					overwrapText = MLTable.GetString(3293);
				}
				else
				{
					overwrapText = MLTable.GetString(3292);
				}

			}
			else
			{
				switch(data.GetState())
				{
				case UnitEditCommonDefine.CommanderState.Wait: //-------------------------待機中
					{
						break;
					}
				case UnitEditCommonDefine.CommanderState.Unit:	//--------編成中
					{
						if(displayUnit)
						{
							if(unitNumberCheck)
							{
								// Appends the 1-based unit number: GetUnitIndex 0 gives string
								// 3292 followed by 1.
								overwrapText = MLTable.GetString(3292)+ (data.GetUnitIndex() + 1);
							}
							else
							{
								overwrapText = MLTable.GetString(3292);
							}
						}
						break;
					}
				case UnitEditCommonDefine.CommanderState.BattleSortie:	//---出撃中
					{
						overwrapText = MLTable.GetString(3295);
						break;
					}
				case UnitEditCommonDefine.CommanderState.BattleReturn:	//---帰還中
					{
						overwrapText = MLTable.GetString(3296);
						break;
					}
				case UnitEditCommonDefine.CommanderState.BattleReinforcement: //-------援軍用意
					{
						overwrapText = MLTable.GetString(3297);
						break;
					}
				default:
					{
						// Any unlisted state shows the word state followed by the enum value as
						// text.
						overwrapText = "state" + data.GetState();
						break;
					}
				}
			}

			if(overwrapText != string.Empty)
			{
				instantiateCardState(cardGameObject, overwrapText);
				bRemove = false;
			}
		}
		else
		{
			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if(monsterDataHolder != null)
			{//-------------------------------------------------------------------------
				// モンスターデータ
				UnitEditMonsterData data = monsterDataHolder.Data;
				string overwrapText = string.Empty;

				int fieldId = data.GetFieldId();
				// For a monster on another field, unitNumberCheck gives 3293 outright. Otherwise
				// the state switch mostly mirrors the same-field one, except that Unit shows 3292
				// without consulting displayUnit and unlisted states fall back to 3292 rather than
				// to state text.
				if (fieldId != 0 && fieldId != UnitEditApplicationScript.FieldId)
				{
					if(unitNumberCheck)
					{
						overwrapText = MLTable.GetString(3293);
					}
					else
					{
						switch(data.GetState())
						{
						case UnitEditCommonDefine.MonsterState.Wait:		//---待機中
							{
								break;
							}
						case UnitEditCommonDefine.MonsterState.Unit:	//--------編成中
							{
								overwrapText = MLTable.GetString(3292);
								break;
							}
						case UnitEditCommonDefine.MonsterState.BattleSortie:	//--出撃中
							{
								overwrapText = MLTable.GetString(3295);
								break;
							}
						case UnitEditCommonDefine.MonsterState.BattleReturn:	//--帰還中
							{
								overwrapText = MLTable.GetString(3296);
								break;
							}
						case UnitEditCommonDefine.MonsterState.Auction:		//--売却中
						{
								overwrapText = MLTable.GetString(3298);
								break;
							}
						case UnitEditCommonDefine.MonsterState.BattleReinforcement: //-------援軍用意
							{
								overwrapText = MLTable.GetString(3297);
								break;
							}
						case UnitEditCommonDefine.MonsterState.Create:	//--------使い中
							{
								overwrapText = MLTable.GetString(3299);
								break;
							}
						case UnitEditCommonDefine.MonsterState.Weapon:	//--------武器装備中
							{
								overwrapText = MLTable.GetString(3300);
								break;
							}
						default:
							{
								overwrapText = MLTable.GetString(3292);
								break;
							}
						}
					}
				}
				else
				{
					switch(data.GetState())
					{
					case UnitEditCommonDefine.MonsterState.Wait:		//---待機中
						{
							break;
						}
					case UnitEditCommonDefine.MonsterState.Unit:	//--------編成中
						{
							if(displayUnit)
							{
								if(unitNumberCheck)
								{
									overwrapText = MLTable.GetString(3292)+ (data.GetUnitIndex() + 1);
								}
								else
								{
									overwrapText = MLTable.GetString(3292);
								}
							}
							break;
						}
					case UnitEditCommonDefine.MonsterState.BattleSortie:	//--出撃中
						{
							overwrapText = MLTable.GetString(3295);
							break;
						}
					case UnitEditCommonDefine.MonsterState.BattleReturn:	//--帰還中
						{
							overwrapText = MLTable.GetString(3296);
							break;
						}
					case UnitEditCommonDefine.MonsterState.Auction:		//--売却中
						{
							overwrapText = MLTable.GetString(3298);
							break;
						}
					case UnitEditCommonDefine.MonsterState.BattleReinforcement: //-------援軍用意
						{
							overwrapText = MLTable.GetString(3297);
							break;
						}
					case UnitEditCommonDefine.MonsterState.Create:	//--------使い中
						{
							overwrapText = MLTable.GetString(3299);
							break;
						}
					case UnitEditCommonDefine.MonsterState.Weapon:	//--------武器装備中
						{
							overwrapText = MLTable.GetString(3300);
							break;
						}
					default:
						{
							overwrapText = "state" + data.GetState();
							break;
						}
					}
				}

				if(overwrapText != string.Empty)
				{
					instantiateCardState(cardGameObject, overwrapText);
					bRemove = false;
				}



				// あれば、初期値をアイコンで表示してみる、それだけだべさ
				if( _view_bonus )
				{
					// The bonus overlay is independent of the state text: it is added when
					// _view_bonus is set and the monster has a statusPoint, using its _init value,
					// and nothing in this method removes an existing one.
					SIM_Monster.StatusPoint _status_point = data.GetSimMonster().statusPoint;
					if(_status_point != null )
					{
						instantiateInitBonusList( cardGameObject, _status_point._init );
					}
				}
			}
		}

		// Only the UnitEditCardState child is removed here.
		if(bRemove)
		{
			Transform stateTransform = cardGameObject.transform.FindChild("UnitEditCardState");
			if(stateTransform != null)
			{
				stateTransform.parent = null;
				Object.Destroy(stateTransform.gameObject);
			}
		}
	}




	/// <summary>
	/// Awake-layout variant: commander cards show text for every state except Wait, with no field
	/// or displayUnit check, and Unit always shows plain 3292. Monster cards match no branch, so
	/// bRemove stays true and any state overlay on them is removed.
	/// </summary>
	public static void SetStateAwake(GameObject cardGameObject)
	{
		bool bRemove = true;

		UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if(commanderDataHolder != null)
		{//-------------------------------------------------------------------------
		 // コマンダーデータ
			UnitEditCommanderData data = commanderDataHolder.Data;

			string overwrapText = string.Empty;

			switch(data.GetState())
			{
			case UnitEditCommonDefine.CommanderState.Wait: //-------------------------待機中
				{
					break;
				}
			case UnitEditCommonDefine.CommanderState.Unit:	//--------編成中
				{
					overwrapText = MLTable.GetString(3292);
					break;
				}
			case UnitEditCommonDefine.CommanderState.BattleSortie:	//---出撃中
				{
					overwrapText = MLTable.GetString(3295);
					break;
				}
			case UnitEditCommonDefine.CommanderState.BattleReturn:	//---帰還中
				{
					overwrapText = MLTable.GetString(3296);
					break;
				}
			case UnitEditCommonDefine.CommanderState.BattleReinforcement: //-------援軍用意
				{
					overwrapText = MLTable.GetString(3297);
					break;
				}
			default:
				{
					overwrapText = "state" + data.GetState();
					break;
				}
			}

			if(overwrapText != string.Empty)
			{
				instantiateCardState(cardGameObject, overwrapText);
				bRemove = false;
			}
		}

		if(bRemove)
		{
			Transform stateTransform = cardGameObject.transform.FindChild("UnitEditCardState");
			if(stateTransform != null)
			{
				stateTransform.parent = null;
				Object.Destroy(stateTransform.gameObject);
			}
		}
	}



	/// <summary>
	/// Creates the UnitEditInitBonus child only when none exists; an existing one is left
	/// untouched, so the value shown is the one passed when it was first created.
	/// </summary>
	private static void instantiateInitBonusList( GameObject cardGameObject, int _status_point )
	{
		// 威力 ,耐久

		GameObject bonus = null;
		Transform bonusTransform = cardGameObject.transform.FindChild("UnitEditInitBonus");
		if(bonusTransform != null)
		{
			bonus = bonusTransform.gameObject;
		}
		if(bonus == null)
		{
			// The clone is explicitly activated, whatever the active state of the source resource.
			bonus = Object.Instantiate(UnitEditApplicationScript.InitBonusList) as GameObject;
			bonus.gameObject.SetActive( true );
			bonus.name = "UnitEditInitBonus";
			bonus.transform.parent = cardGameObject.transform;

			// 場所作り
			Transform spriteTransfom = cardGameObject.GetComponentInChildren<CardMonsterInitializeScript>().transform;
			// The overlay sits at the card's position plus the local offset of the
			// CardMonsterInitializeScript child that instantiate added, so the card must already
			// have its sprite.
			bonus.transform.position = cardGameObject.transform.position + spriteTransfom.localPosition;

			// サイズ毎にオブジェクト品作り
			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if( monsterDataHolder != null )
			{
				MonsterCardInitBonusViewScript ViewScript = bonus.GetComponent<MonsterCardInitBonusViewScript>();
				if( ViewScript != null )
				{
					ViewScript.UpdateViewStatusPoint( _status_point );
					// AdjustIcon gets true for cards that are not size L.
					ViewScript.AdjustIcon( !monsterDataHolder.Data.IsSizeL() );
				}// if( ViewScript != null )
			}// if( monsterDataHolder != null )
		}// if(bonus == null)
	}



	/// <summary>
	/// Reuses or creates the UnitEditCardState child; the text is written on every call, while
	/// placement is set only on creation. A new overlay moves one unit along negative local z, the
	/// opposite of the sprite's +1 in instantiate, and its local y is -31 for size-L monsters and
	/// -12 for other monsters and for commanders.
	/// </summary>
	private static void instantiateCardState(GameObject cardGameObject, string stateText)
	{
		GameObject cardState = null;
		Transform stateTransform = cardGameObject.transform.FindChild("UnitEditCardState");
		if (stateTransform != null)
		{
			cardState = stateTransform.gameObject;
		}
		if(cardState == null)
		{
			cardState = Object.Instantiate(UnitEditApplicationScript.CardStateResource) as GameObject;
			cardState.name = "UnitEditCardState";
			cardState.transform.parent = cardGameObject.transform;
			cardState.transform.position = cardGameObject.transform.position;
			cardState.transform.Translate(0.0f, 0.0f, -1.0f);

			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterDataHolder != null)
			{
				if (monsterDataHolder.Data.IsSizeL())
				{
					cardState.transform.localPosition = new Vector3(cardState.transform.localPosition.x, -31.0f, cardState.transform.localPosition.z);
				}
				else
				{
					cardState.transform.localPosition = new Vector3(cardState.transform.localPosition.x, -12.0f, cardState.transform.localPosition.z);
				}
			}

			UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			if (commanderDataHolder != null)
			{
				cardState.transform.localPosition = new Vector3(cardState.transform.localPosition.x, -12.0f, cardState.transform.localPosition.z);
			}
		}

		// The state prefab must contain a child named Text that carries a SpriteText component.
		SpriteText spriteText = cardState.transform.FindChild("Text").GetComponent<SpriteText>();
		spriteText.Text = stateText;
	}


}
