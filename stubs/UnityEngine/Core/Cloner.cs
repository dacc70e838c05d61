// Stand-in for the Unity engine: Instantiate's copy of an object with its children, components and fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static GameObject CloneHierarchy(GameObject original)
		{
			return CloneHierarchy(original, new Dictionary<Object, Object>());
		}

		// Copies the objects first, then their fields, so that references inside the copied hierarchy
		// point at the copies, as the engine does.
		internal static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
		{
			Engine.BeginBuild();
			try
			{
				var root = CopyObjects(original, null, map);
				root.name = original.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
				return root;
			}
			finally { Engine.EndBuild(); }
		}

		static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.m_isClone = true;
			go.m_activeSelf = src.m_activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = copy;
				go.Attach(copy);
			}
			foreach (var child in src.transform.m_children) CopyObjects(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				// Every instance field is copied, private ones without SerializeField included,
				// unlike Unity, whose Instantiate copies only serialized fields.
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly && f.Name.StartsWith("m_")) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			if (src is MonoBehaviour) { ((MonoBehaviour)dst).m_awoken = false; ((MonoBehaviour)dst).m_started = false; }
			Engine.ComponentAdded(dst);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// A value array, or one of several dimensions (a table of rects or texts, not of objects): copied as it is.
			if (value is Array prim) return prim.Clone();
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Dictionaries and other collections that are not List<T> stay shared with the
			// original here, while Unity leaves unserialized fields as the new object's
			// initializers set them.
			return value;
		}
	}
}
