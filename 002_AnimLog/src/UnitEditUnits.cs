using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The unit columns of the unit layout. A column holds one object per unit of the town ("Unit
/// 0" ...), each with a commander place ("Commander") and the six monster positions ("Position
/// 0" ... "Position 5": front row 0-2, back row 3-5); only the unit the column shows is active.
/// Its info plate shows that unit's number and head count, with the auto-set button.
/// </summary>
public static class UnitEditUnits
{
	private const float CELL_WIDTH = 108.0f;		// 位置の幅
	private const float CELL_HEIGHT = 128.0f;		// 位置の高さ
	private const int COLUMN_NUM = 3;				// 1列の位置数
	private const int ROW_NUM = 2;					// 前列と後列

	// ================================================================ 生成

	/// <summary>
	/// Makes the info plate under root: the unit name, the head count and the auto-set button,
	/// which runs autoSetAction and is shown only when isAutoSet.
	/// </summary>
	public static void InstantiateInfoPlate(Transform root, Action autoSetAction, bool isAutoSet)
	{
		GameObject plate = createChild("InfoPlate", root, Vector3.zero);
		createChild("UnitName", plate.transform, Vector3.zero).AddComponent<UnitEditTextWriterContentHolderScript>();
		createChild("Headcount", plate.transform, new Vector3(0.0f, -32.0f, 0.0f)).AddComponent<UnitEditTextWriterContentHolderScript>();

		GameObject buttonObject = createChild("AutoSetButton", plate.transform, new Vector3(0.0f, -64.0f, 0.0f));
		UIButton button = buttonObject.AddComponent<UIButton>();
		button.SetValueChangedDelegate(delegate(IUIObject _obj) {
			if (autoSetAction != null)
			{
				autoSetAction();
			}
		});
		buttonObject.SetActive(isAutoSet);
	}

	/// <summary>
	/// Makes the town's unit objects under root. With isExtend the positions open to the right
	/// (the right column), otherwise to the left.
	/// </summary>
	public static void InstantiateUnit(Transform root, bool isExtend)
	{
		float direction = isExtend ? 1.0f : -1.0f;
		for (int unitIndex = 0; unitIndex < GameDef.TOWN_DECK_MAX; unitIndex++)
		{
			GameObject unit = createChild("Unit " + unitIndex, root, Vector3.zero);
			unit.AddComponent<UnitEditUnitDataHolderScript>();
			createChild("Commander", unit.transform, new Vector3(0.0f, CELL_HEIGHT, 0.0f));
			for (int position = 0; position < GameDef.DECK_POSITION_MAX; position++)
			{
				int column = position % COLUMN_NUM;
				int row = position / COLUMN_NUM;
				createChild("Position " + position, unit.transform, new Vector3(direction * column * CELL_WIDTH, -row * CELL_HEIGHT, 0.0f));
			}
			unit.SetActive(unitIndex == 0);
		}
	}

	/// <summary>
	/// Takes every card off the units of root.
	/// </summary>
	public static void ClearUnitLayout(Transform root)
	{
		for (int unitIndex = 0; unitIndex < GameDef.TOWN_DECK_MAX; unitIndex++)
		{
			Transform unit = root.FindChild("Unit " + unitIndex);
			if (unit == null)
			{
				continue;
			}
			foreach (Transform place in unit)
			{
				foreach (Transform card in place)
				{
					UnityEngine.Object.Destroy(card.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Puts the cards of the units (of the field) on the unit objects of root: the commander on
	/// its place and each monster on the first position it stands on. instantiateFunc makes a
	/// card button, setCardOptionAction sets it up.
	/// </summary>
	public static void SetUnitLayout(Transform root, List<UnitEditUnitData> unitDataList, UnitEditFieldData fieldData,
	                                 Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateFunc, Action<GameObject> setCardOptionAction)
	{
		ClearUnitLayout(root);
		for (int unitIndex = 0; unitIndex < GameDef.TOWN_DECK_MAX; unitIndex++)
		{
			Transform unit = root.FindChild("Unit " + unitIndex);
			if (unit == null)
			{
				continue;
			}
			UnitEditUnitData unitData = unitDataList.Find(_data => _data.GetUnitIndex() == unitIndex);
			UnitEditUnitDataHolderScript holder = unit.GetComponent<UnitEditUnitDataHolderScript>();
			holder.Data = unitData;
			holder.FieldData = fieldData;
			if (unitData == null)
			{
				continue;
			}

			UnitEditCommonDefine.CardData commander = unitData.GetCommanderCardData();
			if (commander != null)
			{
				putCard(unit.FindChild("Commander"), instantiateFunc(UnitEditApplicationScript.CommanderCardPrefab, commander), setCardOptionAction);
			}
			List<UnitEditCommonDefine.UnitEditUniqId> placed = new List<UnitEditCommonDefine.UnitEditUniqId>();
			for (int position = 0; position < GameDef.DECK_POSITION_MAX; position++)
			{
				foreach (UnitEditCommonDefine.CardData monster in unitData.GetMonsterCardDataArray(position))
				{
					// A monster on two positions (a large one) is put once.
					if (placed.Contains(monster.GetUniqId()))
					{
						continue;
					}
					placed.Add(monster.GetUniqId());
					putCard(unit.FindChild("Position " + position), instantiateFunc(UnitEditApplicationScript.MonsterCardPrefab, monster), setCardOptionAction);
				}
			}
		}
	}

	// ================================================================ 表示

	/// <summary>
	/// Shows the unit of that index on root (the others are hidden) and writes its number and
	/// head count on the info plate through the shared font.
	/// </summary>
	public static void ChangeInfoPlate(Transform infoRoot, Transform root, int unitIndex, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter)
	{
		UnitEditUnitDataHolderScript holder = null;
		for (int index = 0; index < GameDef.TOWN_DECK_MAX; index++)
		{
			Transform unit = root.FindChild("Unit " + index);
			if (unit == null)
			{
				continue;
			}
			unit.gameObject.SetActive(index == unitIndex);
			if (index == unitIndex)
			{
				holder = unit.GetComponent<UnitEditUnitDataHolderScript>();
			}
		}

		Transform plate = infoRoot.FindChild("InfoPlate");
		if (plate == null)
		{
			return;
		}
		int headcount = (holder != null && holder.Data != null) ? holder.Data.GetHeadcount() : 0;
		string headcountText = headcount.ToString();
		if (holder != null && holder.FieldData != null)
		{
			headcountText += " (" + holder.FieldData.GetHeadcountNow() + "/" + holder.FieldData.GetHeadcountMax() + ")";
		}
		UnitEditCreateSystemFont.Create("Text", MLTable.GetString(3292) + (unitIndex + 1), FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,
			plate.FindChild("UnitName").gameObject, sharedSystemFont, textWriter);
		UnitEditCreateSystemFont.Create("Text", headcountText, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,
			plate.FindChild("Headcount").gameObject, sharedSystemFont, textWriter);
	}

	// ================================================================ ドロップ

	/// <summary>
	/// The corners (lower left, upper right) of the area of the unit of that index: its
	/// commander place and its two rows of positions.
	/// </summary>
	public static Vector3[] CalcDropTargetPosition(Transform root, int unitIndex)
	{
		Transform unit = root.FindChild("Unit " + unitIndex);
		Vector3 min = unit.FindChild("Position " + (GameDef.DECK_POSITION_MAX - 1)).position;
		Vector3 max = unit.FindChild("Commander").position;
		Vector3 left = unit.FindChild("Position 0").position;
		Vector3 right = unit.FindChild("Position " + (COLUMN_NUM - 1)).position;
		float x0 = Mathf.Min(left.x, right.x) - CELL_WIDTH * 0.5f;
		float x1 = Mathf.Max(left.x, right.x) + CELL_WIDTH * 0.5f;
		return new Vector3[] {
			new Vector3(x0, min.y - CELL_HEIGHT * 0.5f, min.z),
			new Vector3(x1, max.y + CELL_HEIGHT * 0.5f, max.z),
		};
	}

	/// <summary>
	/// Where a card dropped at cardPosition (on the screen) lands in the unit of that index,
	/// whose area is screenPositionArray (lower left, upper right, on the screen): a commander
	/// leads the unit, a monster takes the position under it. null when the unit is not the
	/// player's or a monster falls on the commander's row.
	/// </summary>
	public static UnitEditCommonDefine.UnitFormData GetDroppedFormData(Vector3 cardPosition, Vector3[] screenPositionArray, Transform root, int unitIndex, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditUnitDataHolderScript holder = root.FindChild("Unit " + unitIndex).GetComponent<UnitEditUnitDataHolderScript>();
		if (holder.Data == null || cardData == null)
		{
			return null;
		}

		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.fieldId = holder.Data.GetFieldId();
		formData.unitIndex = unitIndex;
		formData.networkType = UnitEditCommonDefine.NetworkType.Unit;
		formData.isMonster = (cardData.MonsterData != null);

		UnitEditCommonDefine.CardData commander = holder.Data.GetCommanderCardData();
		if (!formData.isMonster)
		{
			formData.position = 0;
			formData.cardDataArray = (commander != null) ? new UnitEditCommonDefine.CardData[] { commander } : new UnitEditCommonDefine.CardData[0];
			formData.cardDataSub = commander;
			return formData;
		}

		// The area is the commander's row over the two rows of positions.
		float width = screenPositionArray[1].x - screenPositionArray[0].x;
		float height = screenPositionArray[1].y - screenPositionArray[0].y;
		int rowFromTop = (int)((screenPositionArray[1].y - cardPosition.y) / (height / (ROW_NUM + 1)));
		if (rowFromTop < 1)
		{
			return null;
		}
		int row = Mathf.Min(rowFromTop - 1, ROW_NUM - 1);
		int column = Mathf.Min((int)((cardPosition.x - screenPositionArray[0].x) / (width / COLUMN_NUM)), COLUMN_NUM - 1);
		// The left column opens to the left: its first position is on the right.
		Transform unit = root.FindChild("Unit " + unitIndex);
		if (unit.FindChild("Position 1").position.x < unit.FindChild("Position 0").position.x)
		{
			column = COLUMN_NUM - 1 - column;
		}
		formData.position = row * COLUMN_NUM + column;
		formData.cardDataArray = holder.Data.GetMonsterCardDataArray(formData.position);
		formData.cardDataSub = commander;
		return formData;
	}

	// ================================================================

	private static GameObject createChild(string name, Transform parent, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.layer = parent.gameObject.layer;
		child.transform.parent = parent;
		child.transform.position = parent.position;
		child.transform.Translate(localPosition);
		return child;
	}

	private static void putCard(Transform place, GameObject card, Action<GameObject> setCardOptionAction)
	{
		card.transform.parent = place;
		card.transform.position = place.position;
		if (setCardOptionAction != null)
		{
			setCardOptionAction(card);
		}
	}
}
