// Stand-in for the Unity engine: JsonUtility, which reads an object's serialized fields from JSON as the engine keeps them (the
// public fields and those marked SerializeField, serializable classes inside, arrays and lists; an enum as its number). A field
// the JSON does not name keeps its value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			var o = (T)Activator.CreateInstance(typeof(T), true);
			FromJsonOverwrite(json, o);
			return o;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				Fill(objectToOverwrite, doc.RootElement);
		}

		static void Fill(object target, JsonElement e)
		{
			for (var t = target.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly && e.TryGetProperty(f.Name, out var v))
						f.SetValue(target, Read(f.FieldType, v, f.GetValue(target)));
		}

		static object Read(Type t, JsonElement v, object current)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (var x in v.EnumerateArray()) list.Add(Read(item, x, null));
				if (!t.IsArray) return list;
				var array = Array.CreateInstance(item, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			var o = current ?? Activator.CreateInstance(t, true);
			Fill(o, v);
			return o;
		}
	}
}
