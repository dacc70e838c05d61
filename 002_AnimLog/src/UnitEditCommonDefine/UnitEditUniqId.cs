/*
 * Identifies a unit-edit entry by a positive u_id or, failing that, a positive present_id; -1
 * means unset. ==, != and the Equals override all call the static Equals, so lists can be searched
 * by id value instead of by reference.
 */
namespace UnitEditCommonDefine
{
	public class UnitEditUniqId
	{
		public long u_id = -1;
		public long present_id = -1;

		public UnitEditUniqId(long uniq_id)
		{
			u_id = uniq_id;
		}
		public UnitEditUniqId(SIM_Monster monster)
		{
			if (monster == null)
			{
				return;
			}

			if (monster.uniqData != null)
			{
				u_id = monster.uniqData.u_id;
			}

			if (monster.present != null)
			{
				present_id = monster.present.present_id;
			}
		}

		/// <summary>
		/// The field to compare is chosen from a alone: a positive a.u_id compares u_ids, else a
		/// positive a.present_id compares present_ids, else the result is false. So two unset ids
		/// are unequal unless they are the same object, and two ids with u_id 5 are equal whatever
		/// their present_ids.
		/// </summary>
		public static bool Equals(UnitEditUniqId a, UnitEditUniqId b)
		{
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}

			// The casts to object force a reference comparison; the overloaded == would call back
			// into this method.
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			if (a.u_id > 0)
			{
				return (a.u_id == b.u_id);
			}
			if (a.present_id > 0)
			{
				return (a.present_id == b.present_id);
			}

			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			var p = (UnitEditUniqId)obj;
			return Equals(this, p);
		}

		public override int GetHashCode()
		{
			// Adds both ids and truncates to int; for example, u_id 5 and present_id -1 give 4.
			return (int)(u_id + present_id);
		}

		public static bool operator ==(UnitEditUniqId a, UnitEditUniqId b)
		{
			return Equals(a, b);
		}

		public static bool operator !=(UnitEditUniqId a, UnitEditUniqId b)
		{
			return !Equals(a, b);
		}
	}

	public class UnitDisplayInfo
	{
		static readonly public int UnitDisplayNum;

		static UnitDisplayInfo()
		{
			if (ServerComWork.UserPrefs.IsLowMemory())
			{
				UnitDisplayNum = 1;
			}
			else
			{
				UnitDisplayNum = 1;
			}
		}
	}

	public class SortInfo
	{
		public SortKey Key;
		public SortOrder Order = SortOrder.Lower;

		public SortInfo(SortKey key, SortOrder order)
		{
			Key = key;
			Order = order;
		}
	}

	public class TutorialInfo
	{
		public int Mode;
		public int SVal;
		public TutorialValue Value;
	}

	public class MonsterCreateInfo
	{
		public long Time;
		public int Num;

		public MonsterCreateInfo()
		{
		}

		public MonsterCreateInfo(long time, int num)
		{
			Time = time;
			Num = num;
		}
	}

	public class Wildcard
	{
		public string monsterName1 = string.Empty;
		public string monsterName2 = string.Empty;
		public string skillName1 = string.Empty;
		public string skillName2 = string.Empty;
		public string cardNum = string.Empty;
		public string value1 = string.Empty;
		public string value2 = string.Empty;
		public string value3 = string.Empty;
		public string value4 = string.Empty;
		public string value5 = string.Empty;
		public string time = string.Empty;

		public bool retry = false;
		public bool is_warning_init = false;	// 警告の初回表示
	}
}
