/*
 * Loads one language's text table from a serialized resource and looks up strings by row number or
 * by symbol name. LoadTable must run first: it fills the row list and a key-to-value dictionary,
 * then hands the dictionary to MLTableForSprite. Until then, and after Clear, every lookup returns
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class MLTable
{
	/// <summary>
	/// Row numbers of labels that the card and executive lists read by name. Their rows come after
	/// the ones in MLSymbol; a table without them gives an empty string (see GetString).
	/// </summary>
	public enum ID : ushort
	{
		COMMON_RARITY_A = 851,
		COMMON_RARITY_B,
		COMMON_RARITY_C,
		COMMON_RARITY_D,
		COMMON_SLOT_LABEL,
		COMMANDER_LEVEL_LABEL,
		COMMANDER_NEED_LEVEL_LABEL,
		COMMANDER_COMMAND_ENABLE_LABEL,
		COMMANDER_AWAKE_ENABLE_LABEL,
		COMMANDER_AWAKE_NEED_POINT_LABEL,
		EXECUTIVE_NONE_SLOT,
		EXECUTIVE_STATE_CONTRACT,
		EXECUTIVE_STATE_STANDBY,
		EXECUTIVE_UNTIL_EMPLOY,
		EXECUTIVE_RECRUIT_POSSIBLE,
		EXECUTIVE_RECRUIT_SHORTAGE_RARE_COIN,
	}

	public enum Language
	{
		None = -1,
		Japanese,
		English,
		Chinese,
		Taiwan,
		Korean,
		French,
		Deustch,
		Spanish,
		Portugal,
		MAX
	}

	/// <summary>
	/// Limits what the formatter may build. Returning null leaves strings, string arrays and
	/// List&lt;string[]&gt; to the default type lookup, and any other type name stops
	/// deserialization with a SerializationException.
	/// </summary>
	private sealed class RowListBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == "System.String" || typeName == "System.String[]" || typeName == "System.String[][]" || typeName.StartsWith("System.Collections.Generic.List`1[[System.String[],", StringComparison.Ordinal))
			{
				return null;
			}
			throw new SerializationException("Unexpected type in table data: " + typeName);
		}
	}

	public const int LANGUAGE_NUM = 9;

	private static MLTable.Language m_Language;

	private static string[] Postfix = new string[]
	{
		"JA",
		"EN",
		"ZH",
		"TW",
		"KO",
		"FR",
		"DE",
		"ES",
		"PT"
	};

	private static Dictionary<string, string> m_Dictionary;

	private const string InputDataPath = "MultiLanguageTable/MultiLanguageTable_{0}";

	private static List<string[]> m_RowList;

	public static void OnDestroy()
	{
		MLTable.Clear();
		MLFont.OnDestroy();
		MLTableForSprite.OnDestroy();
	}

	/// <summary>
	/// Lang must be one of the nine real languages because it indexes Postfix; None or MAX fall
	/// outside that array. If the resource is missing, the row list stays null, the dictionary
	/// stays empty and MLTableForSprite is not given it.
	/// </summary>
	public static void LoadTable(MLTable.Language Lang)
	{
		MLTable.m_Language = Lang;
		MLTable.m_Dictionary = new Dictionary<string, string>();
		MLTable.m_RowList = new List<string[]>();
		MLTable.m_RowList = (MLTable.LoadFromBinaryFile(string.Format("MultiLanguageTable/MultiLanguageTable_{0}", MLTable.Postfix[(int)MLTable.m_Language])) as List<string[]>);
		if (MLTable.m_RowList == null)
		{
			return;
		}
		for (int i = 0; i < MLTable.m_RowList.Count; i++)
		{
			string[] array = MLTable.m_RowList[i];
			// Rows with fewer than two cells are skipped, and a repeated key keeps the value from
			// its last row.
			if (array.Length >= 2)
			{
				string key = array[0];
				string value = array[1];
				MLTable.m_Dictionary[key] = value;
			}
		}
		MLTableForSprite.SetDictionary(MLTable.m_Dictionary);
	}

	public static string GetString(ushort symbol)
	{
		if (MLTable.m_RowList == null)
		{
			return string.Empty;
		}
		// The symbol is used directly as a row index and column 1 holds the text, so symbols past
		// the last row give an empty string.
		if ((int)symbol >= MLTable.m_RowList.Count)
		{
			return string.Empty;
		}
		string[] array = MLTable.m_RowList[(int)symbol];
		return array[1];
	}

	public static string GetString(string _symbol_name)
	{
		if (_symbol_name != string.Empty)
		{
			Type typeFromHandle = typeof(MLSymbol);
			FieldInfo[] fields = typeFromHandle.GetFields();
			// Scans the public fields of MLSymbol for a ushort field with exactly this name and
			// uses its value as the row number; an unknown name gives an empty string.
			foreach (FieldInfo fieldInfo in fields)
			{
				if (fieldInfo.FieldType == typeof(ushort) && fieldInfo.Name == _symbol_name)
				{
					return MLTable.GetString((ushort)fieldInfo.GetValue(fieldInfo.Name));
				}
			}
		}
		return string.Empty;
	}

	private static object LoadFromBinaryFile(string path)
	{
		UnityEngine.Object @object = ResourceManager.Load(path, typeof(TextAsset));
		if (@object == null)
		{
			return null;
		}
		TextAsset textAsset = @object as TextAsset;
		if (textAsset == null)
		{
			return null;
		}
		Stream serializationStream = new MemoryStream(textAsset.bytes);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		binaryFormatter.Binder = new RowListBinder();
		object result = binaryFormatter.Deserialize(serializationStream);
		serializationStream.Close();
		// The asset is unloaded after deserialization, and only the returned object is kept.
		Resources.UnloadAsset(textAsset);
		textAsset = null;
		return result;
	}

	public static MLTable.Language GetLanguage()
	{
		return MLTable.m_Language;
	}

	public static void Clear()
	{
		MLTable.m_Dictionary = null;
		MLTable.m_RowList = null;
		MLTableForSprite.ClearTable();
	}
}
