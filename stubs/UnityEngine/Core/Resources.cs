// Stand-in for the Unity engine: Resources.Load reads the game's Resources folder; TextAsset.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Resolves a path under a Resources root that is found once and cached, loads a file whose
	/// name without extension matches as a TextAsset, and otherwise builds an asset or a blank
	/// object of the asked type.
	/// </summary>
	public static class Resources
	{
		static string s_root;

		/// <summary>The Resources folder: GAME_RESOURCES, else "Resources" beside the program, else 002_AnimLog/Resources above it.</summary>
		public static string Root
		{
			get
			{
				if (s_root != null) return s_root;
				var env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return s_root = env;
				var here = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(here)) return s_root = here;
				for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				{
					var p = Path.Combine(d.FullName, "002_AnimLog", "Resources");
					if (Directory.Exists(p)) return s_root = p;
				}
				return s_root = here;
			}
			set { s_root = value; }
		}

		static string FindFile(string path)
		{
			var dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			var name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A file becomes a TextAsset; a prefab comes from the player's list; anything else that isn't there is a blank placeholder of the asked type.
		public static Object Load(string path, Type type)
		{
			var file = FindFile(path);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			if (type == typeof(TextAsset)) return null;
			// A missing asset gives a built or blank object here, where Unity returns null.
			if (type == typeof(Object) || type == typeof(GameObject)) return Engine.AssetBuilder?.Invoke(path) ?? Engine.CreateAsset(Path.GetFileName(path));
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) return null;
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileName(path);
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
		public static void UnloadAsset(Object asset) { }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
	}
}
