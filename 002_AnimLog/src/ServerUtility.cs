/*
 * Turns parsed server replies into game data and reads single values from them. CheckResultCode
 * and the To* readers take the Dictionary that ServerSimpleJSON.parse returns and give defaults
 * for missing or null keys. Each Parse_* method either passes its value straight to fill or first
 * picks one key of the reply. fill calls convert, which recurses through arrays, lists,
 * dictionaries and class fields. convert uses createInstance to build objects and findValue to
 * match each field to a reply key. The field-map helpers convert between grid coordinates and
 * field ids.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Helpers shared by the request classes: result codes, error text, typed reads from a parsed
/// reply, field-map coordinates, and the Parse_* readers that fill the SIM_* data classes.
/// The Parse_* readers fill each public field from the reply key of the same name (also tried:
/// the name without "m_" and the snake_case form). An array reply fills a class field by field
/// in declaration order, e.g. [12, 3, 5] into id, count, count_max.
/// </summary>
public class ServerUtility
{
	//================================================ 結果コード

	/// <summary>
	/// Reads res_code. When it is not 0 the code and the prepared error_msg are copied into resp.
	/// A missing res_code counts as the unknown error code.
	/// </summary>
	public static int CheckResultCode(Dictionary<string, object> dict, CIResponse resp)
	{
		// Starting from the unknown code means a null reply or a missing or null res_code is
		// reported as an error, not as success.
		int code = ServerConst.GetUnknownErrorCode();
		if (dict != null && dict.ContainsKey("res_code") && dict["res_code"] != null) {
			// Convert accepts the int, long or double the parser produces, and also numeric text.
			code = Convert.ToInt32(dict["res_code"], CultureInfo.InvariantCulture);
		}
		// On success resp is left untouched, so only failures overwrite its res_code and error.
		if (code != ServerConst.COMPLETE_CODE) {
			// A present but null error_msg turns into an empty string, which PrepareErrorMessage
			// then replaces with the unknown-error text.
			string msg = (dict != null && dict.ContainsKey("error_msg")) ? Convert.ToString(dict["error_msg"], CultureInfo.InvariantCulture) : null;
			resp.res_code = code;
			resp.error = PrepareErrorMessage(msg);
		}
		return code;
	}

	/// <summary>
	/// Error text for the dialog: the server text with "\n" sequences turned into line breaks, or
	/// the unknown-error text when there is none.
	/// </summary>
	public static string PrepareErrorMessage(string msg)
	{
		if (string.IsNullOrEmpty(msg)) {
			return ServerConst.GetUnknownErrorMessage();
		}
		// The parser has already turned a JSON \n escape into a line break. This replace handles
		// the two characters backslash and n, which come from "\\n" in the JSON text.
		return msg.Replace("\\n", "\n");
	}

	//================================================ 値の取り出し(無いときは既定値)

	public static int ToInt32(Dictionary<string, object> dict, string key, int defaultValue)
	{
		object v;
		// A null dict, a missing key or a JSON null each return the default.
		if (dict == null || !dict.TryGetValue(key, out v) || v == null) {
			return defaultValue;
		}
		// Text such as "12" converts to 12. Text such as "abc", or a long beyond the int range,
		// throws, and the catch turns that into the default.
		try {
			return Convert.ToInt32(v, CultureInfo.InvariantCulture);
		}
		catch (Exception) {
			return defaultValue;
		}
	}

	public static long ToInt64(Dictionary<string, object> dict, string key, long defaultValue)
	{
		object v;
		if (dict == null || !dict.TryGetValue(key, out v) || v == null) {
			return defaultValue;
		}
		try {
			return Convert.ToInt64(v, CultureInfo.InvariantCulture);
		}
		catch (Exception) {
			return defaultValue;
		}
	}

	public static string ToString(Dictionary<string, object> dict, string key, string defaultValue)
	{
		object v;
		if (dict == null || !dict.TryGetValue(key, out v) || v == null) {
			return defaultValue;
		}
		// The invariant culture makes a double such as 1.5 read "1.5" whatever the device locale.
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	//================================================ フィールドマップ座標
	// ID は 1 から。 (XMIN, YMIN) が 1、x が 1 増えると 1、y が 1 増えると FIELDMAP_WIDTH 増える。0 は無効。

	public static int GetMapFieldId(int x, int y)
	{
		// Worked example with FIELDMAP_WIDTH 10, XMIN 0 and YMIN 0: (3, 2) gives 2*10 + 3 + 1 =
		// 24. MapFieldId2Lx gives (24-1)%10 = 3 and MapFieldId2Ly gives (24-1)/10 = 2. An x
		// outside XMIN to XMIN+WIDTH-1 lands on a neighbouring row's id.
		return (y - GameDef.FIELDMAP_YMIN) * GameDef.FIELDMAP_WIDTH + (x - GameDef.FIELDMAP_XMIN) + 1;
	}

	public static int MapFieldId2Lx(int field_id)
	{
		// Undoes GetMapFieldId only for ids of 1 or more. For 0, C# remainder and division
		// truncate toward zero and return XMIN, YMIN, the same cell as id 1.
		return (field_id - 1) % GameDef.FIELDMAP_WIDTH + GameDef.FIELDMAP_XMIN;
	}

	public static int MapFieldId2Ly(int field_id)
	{
		return (field_id - 1) / GameDef.FIELDMAP_WIDTH + GameDef.FIELDMAP_YMIN;
	}

	//================================================ 個別データ(渡された値そのもの)

	public static void Parse_SIM_Monster<T>(object src, out T data)				{ data = fill<T>(src); }
	/// <summary>
	/// Each of these passes src unchanged to fill. The type argument T alone decides what is built,
	/// and nothing checks it against the method name.
	/// </summary>
	public static void Parse_SIM_Commander<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_MonsterUnit<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_ResourceData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_QuestData<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_SupportData<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_SkitData<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_News<T>(object src, out T data)				{ data = fill<T>(src); }
	public static void Parse_SIM_TilesData<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_TaskBuildData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_TaskDestroyData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_TaskCreateData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_TaskSortieData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_TaskReturnData<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_OtherCityTask<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_WorkersHouseBoost<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_SIM_MonsterView<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_SIM_MonsterViewMini<T>(object src, out T data)		{ data = fill<T>(src); }

	// マスタデータ(辞書のキーがそのままフィールド)
	public static void Parse_MonsterDataBase<T>(object src, out T data)				{ data = fill<T>(src); }
	/// <summary>
	/// Master rows are dictionaries, so convert fills each field from the key found by findValue.
	/// </summary>
	public static void Parse_CommanderDataBase<T>(object src, out T data)			{ data = fill<T>(src); }
	public static void Parse_OfficerDataBase<T>(object src, out T data)				{ data = fill<T>(src); }
	public static void Parse_MonsterSkillDataBase<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_CommanderCommandDataBase<T>(object src, out T data)	{ data = fill<T>(src); }
	public static void Parse_OfficerEffectDataBase<T>(object src, out T data)		{ data = fill<T>(src); }
	public static void Parse_NationDataBase<T>(object src, out T data)				{ data = fill<T>(src); }

	//================================================ 応答全体から一つのキーを読むもの

	public static void Parse_SIM_Monsters<T>(object src, out T data)			{ data = fill<T>(pick(src, "monsters")); }
	/// <summary>
	/// When the reply is not a dictionary or lacks the key, pick gives null. fill then returns a
	/// new empty object for a class T and null for an array or list T.
	/// </summary>
	public static void Parse_SIM_MonsterUnits<T>(object src, out T data)		{ data = fill<T>(pick(src, "units")); }
	public static void Parse_SIM_Bookmarks<T>(object src, out T data)			{ data = fill<T>(pick(src, "bookmarks")); }
	public static void Parse_SIM_TelopData<T>(object src, out T data)			{ data = fill<T>(pick(src, "telop")); }
	public static void Parse_SIM_CityRoad<T>(object src, out T data)			{ data = fill<T>(pick(src, "road")); }
	public static void Parse_TileLevelDataBase<T>(object src, out T data)		{ data = fill<T>(pick(src, "tile_level")); }
	public static void Parse_TileTypeDataBase<T>(object src, out T data)		{ data = fill<T>(pick(src, "tile_type")); }
	public static void Parse_CityLeaveGetItem<T>(object src, out T data)		{ data = fill<T>(pick(src, "city_leave_get_item")); }
	public static void Parse_CityArea<T>(object src, out T data)				{ data = fill<T>(pick(src, "city_area")); }
	public static void Parse_SIM_SpTicketInfo<T>(object src, out T data)		{ data = fill<T>(pick(src, "sp_ticket_info")); }
	public static void Parse_SIM_TreasureData<T>(object src, out T data)		{ data = fill<T>(pick(src, "treasure")); }
	public static void Parse_ShopItemPrice<T>(object src, out T data)			{ data = fill<T>(pick(src, "shop_item_price")); }
	public static void Parse_BBSTemplate<T>(object src, out T data)				{ data = fill<T>(pick(src, "bbs_template")); }
	public static void Parse_SIM_ItemLists<T>(object src, out T data)			{ data = fill<T>(pick(src, "items")); }
	public static void Parse_SIM_ItemListBase<T>(object src, out T data)		{ data = fill<T>(pick(src, "base")); }

	//================================================ 変換本体

	// 辞書ならキーの値(無ければnull)、それ以外はnull
	protected static object pick(object src, string key)
	{
		// IDictionary covers both the parser's Dictionary<string,object> and a Hashtable.
		IDictionary dict = src as IDictionary;
		if (dict == null || !dict.Contains(key)) {
			return null;
		}
		return dict[key];
	}

	protected static T fill<T>(object src)
	{
		object value = convert(src, typeof(T));
		// default(T) is null for reference types and zero for value types.
		return (value == null) ? default(T) : (T)value;
	}

	/// <summary>
	/// Converts one parsed JSON value (dictionary, list, string, number, bool or null) to type t.
	/// null gives null for arrays, lists and strings, a new empty object for other classes and the
	/// default for value types.
	/// </summary>
	protected static object convert(object v, Type t)
	{
		// An object target keeps the parsed value as it is, including raw dictionaries and lists.
		if (t == typeof(object)) {
			return v;
		}
		if (v == null) {
			// Containers and strings stay null. Any other class gets a fresh instance with its
			// field initializers, and a value type gets its default. Activator gives null for a
			// Nullable type.
			if (t == typeof(string) || t.IsArray || t.IsInterface || t.IsAbstract || isGenericOf(t, typeof(List<>)) || isGenericOf(t, typeof(Dictionary<,>))) {
				return null;
			}
			return createInstance(t);
		}
		// A value already of the right type is returned as is. Lists and dictionaries are excluded
		// so their elements are still converted below.
		if (t.IsAssignableFrom(v.GetType()) && !(v is IList) && !(v is IDictionary)) {
			return v;
		}
		if (t == typeof(string)) {
			// Numbers become text here, e.g. 12 gives "12".
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
		if (t == typeof(bool)) {
			if (v is bool) return v;
			if (v is string) {
				bool b;
				if (bool.TryParse((string)v, out b)) return b;
			}
			return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0.0;
		}
		if (t.IsEnum) {
			if (v is string) {
				// Names match case-insensitively. A number becomes the enum value even when no
				// member has it.
				return Enum.Parse(t, (string)v, true);
			}
			return Enum.ToObject(t, Convert.ToInt64(v, CultureInfo.InvariantCulture));
		}
		Type nullable = Nullable.GetUnderlyingType(t);
		if (nullable != null) {
			return convert(v, nullable);
		}
		// Convert.ChangeType narrows and rounds: long 5 to int gives 5, double 2.7 to int gives 3.
		// An out-of-range value throws OverflowException to the caller.
		if (t.IsPrimitive || t == typeof(decimal)) {
			if (v is bool) {
				v = ((bool)v) ? 1 : 0;
			}
			return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}
		if (t.IsArray) {
			IList list = v as IList;
			if (list == null) {
				// A non-list value for an array or List field gives null, not an empty collection.
				return null;
			}
			Type et = t.GetElementType();
			Array arr = Array.CreateInstance(et, list.Count);
			for (int i = 0; i < list.Count; ++i) {
				arr.SetValue(convert(list[i], et), i);
			}
			return arr;
		}
		if (isGenericOf(t, typeof(List<>))) {
			IList list = v as IList;
			if (list == null) {
				return null;
			}
			Type et = t.GetGenericArguments()[0];
			IList ret = (IList)Activator.CreateInstance(t);
			foreach (object o in list) {
				ret.Add(convert(o, et));
			}
			return ret;
		}
		if (isGenericOf(t, typeof(Dictionary<,>))) {
			IDictionary dict = v as IDictionary;
			if (dict == null) {
				return null;
			}
			Type[] args = t.GetGenericArguments();
			IDictionary ret = (IDictionary)Activator.CreateInstance(t);
			foreach (DictionaryEntry e in dict) {
				// Keys are converted as well. The JSON keys "1" and "2" for a
				// Dictionary<int,string> become the ints 1 and 2.
				ret[convert(e.Key, args[0])] = convert(e.Value, args[1]);
			}
			return ret;
		}
		// クラス・構造体
		object obj = createInstance(t);
		// A class without a parameterless constructor comes back null.
		if (obj == null) {
			return null;
		}
		// Only public instance fields are filled, so properties and private fields keep their
		// initial values.
		FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance);
		if (v is IDictionary) {
			IDictionary dict = (IDictionary)v;
			foreach (FieldInfo f in fields) {
				// Readonly and const fields are skipped. A field whose key is not found keeps its
				// initializer value.
				if (f.IsInitOnly || f.IsLiteral) continue;
				object value;
				if (findValue(dict, f.Name, out value)) {
					// For a struct, obj is a boxed copy, so SetValue changes that box, which is
					// what gets returned.
					f.SetValue(obj, convert(value, f.FieldType));
				}
			}
		}
		else if (v is IList) {
			IList list = (IList)v;
			int n = 0;
			foreach (FieldInfo f in fields) {
				if (f.IsInitOnly || f.IsLiteral) continue;
				// Extra list items are ignored. [12, 3] into id, count, count_max leaves count_max
				// at its initial value, and a skipped readonly field does not consume an item.
				if (n >= list.Count) break;
				f.SetValue(obj, convert(list[n++], f.FieldType));
			}
		}
		return obj;
	}

	protected static bool isGenericOf(Type t, Type generic)
	{
		// Only List<> and Dictionary<,> themselves match. Subclasses and other collections take
		// the class path.
		return t.IsGenericType && t.GetGenericTypeDefinition() == generic;
	}

	protected static object createInstance(Type t)
	{
		if (t.IsValueType) {
			return Activator.CreateInstance(t);
		}
		// Non-public constructors count too, so classes with a private parameterless constructor
		// can still be built.
		ConstructorInfo ctor = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
		if (ctor == null) {
			return null;
		}
		return ctor.Invoke(null);
	}

	// フィールド名、m_ を除いた名前、snake_case の順に探す
	protected static bool findValue(IDictionary dict, string name, out object value)
	{
		value = null;
		if (dict.Contains(name)) {
			value = dict[name];
			return true;
		}
		// Example: m_unitId tries "m_unitId", then "unitId", then "unit_id". The first key present
		// wins, even when its value is null.
		string bare = name.StartsWith("m_") ? name.Substring(2) : name;
		if (dict.Contains(bare)) {
			value = dict[bare];
			return true;
		}
		string snake = toSnakeCase(bare);
		if (dict.Contains(snake)) {
			value = dict[snake];
			return true;
		}
		return false;
	}

	// uniqData → uniq_data
	protected static string toSnakeCase(string name)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < name.Length; ++i) {
			char c = name[i];
			if (char.IsUpper(c)) {
				// No underscore is added at the start or after an existing one. Each capital gets
				// its own underscore, so "Max_HP" gives "max_h_p".
				if (i > 0 && name[i - 1] != '_') {
					sb.Append('_');
				}
				sb.Append(char.ToLowerInvariant(c));
			}
			else {
				sb.Append(c);
			}
		}
		return sb.ToString();
	}
}
