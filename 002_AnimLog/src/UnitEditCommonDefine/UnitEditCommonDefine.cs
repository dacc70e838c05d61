/*
 * Shared unit-edit data types: form slot descriptions, drop payloads and CardData. CardData wraps
 * one monster entry or one commander entry, and CardData.Create rebuilds a card from whichever
 * data-holder component a GameObject carries.
 */
using UnityEngine;

namespace UnitEditCommonDefine
{
	public class UnitFormData
	{
		public int fieldId;
		public int unitIndex;
		public int position;
		public bool isMonster;
		public bool dropCheck = true;	// ドロップチェックOK
		public CardData[] cardDataArray;
		public CardData cardDataSub;
		public UnitEditUniqId baseMonsterUniqId;
		public UnitEditUniqId[] addMonsterUniqIdArray;
		public bool isBase;
		public NetworkType networkType;
		public int page;
	}

	public class UserData
	{
		public IUIObject droppedObject;
		public CardData cardData;
		public UnitFormData unitFormData;
	}

	public class CardData
	{
		public CardData(UnitEditMonsterData monsterData)
		{
			MonsterData = monsterData;
		}

		public CardData(UnitEditCommanderData commanderData)
		{
			CommanderData = commanderData;
		}

		/// <summary>
		/// Checks for the monster holder first and then the commander holder. Returns null if the
		/// object has neither.
		/// </summary>
		public static CardData Create(GameObject gameObject)
		{
			var cardData = CreateMonster(gameObject);
			if(cardData == null)
			{
				cardData = CreateCommander(gameObject);
			}

			return cardData;
		}

		public static CardData CreateMonster(GameObject gameObject)
		{
			var monsterDataHolder = gameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterDataHolder != null)
			{
				return new CardData(monsterDataHolder.Data);
			}
			return null;
		}

		public static CardData CreateCommander(GameObject gameObject)
		{
			var commanderDataHolder = gameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			if (commanderDataHolder != null)
			{
				return new CardData(commanderDataHolder.Data);
			}

			return null;
		}

		public UnitEditMonsterData MonsterData { get; private set; }
		public UnitEditCommanderData CommanderData { get; private set; }

		public int GetCardIndex()
		{
			if (MonsterData != null)
			{
				return MonsterData.GetCardIndex();
			}
			else if (CommanderData != null)
			{
				return CommanderData.GetCardIndex();
			}

			// A card with neither entry reports card index 1 here and a uniq id of 1 below.
			return 1; // default
		}

		public UnitEditUniqId GetUniqId()
		{
			if (MonsterData != null)
			{
				return MonsterData.GetUniqId();
			}
			else if (CommanderData != null)
			{
				// A commander id sets only u_id and leaves present_id at -1, so it is compared by
				// u_id.
				return new UnitEditUniqId(CommanderData.GetUniqId());
			}

			return new UnitEditUniqId(1); // default
		}
	}
}
