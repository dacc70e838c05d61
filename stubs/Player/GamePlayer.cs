// The start: plays the Unity player's part. It builds each scene from the scene list, runs frames and
// carries out the steps given on the command line (tap, text, frames, dump).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class GamePlayer
	{
		static readonly Assembly s_game = typeof(AppGlobal).Assembly;
		static readonly List<GameObject> s_sceneRoots = new List<GameObject>();
		// How deep placeholders get placeholders of their own (a scene's objects nest a few levels).
		const int MaxDepth = 6;
		// The root components of the scene being built: a field of their type refers to them, as in the scene.
		static readonly List<Component> s_rootParts = new List<Component>();

		/// <summary>Finds a class of the game (or of the player, or the engine's) by name; null when it is not in the build.</summary>
		public static Type FindGameType(string name)
		{
			return s_game.GetType(name, false) ?? typeof(GamePlayer).Assembly.GetType(name, false) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name, false);
		}

		/// <summary>
		/// Resets the engine and hooks the scene builder; the scene is loaded at the first frame. A scene
		/// other than preboot and bootstrap is opened through bootstrap, so that the global objects are there.
		/// </summary>
		public static void Start(string scene)
		{
			Engine.Reset();
			s_sceneRoots.Clear();
			Engine.SceneBuilder = Build;
			Engine.AssetBuilder = BuildPrefab;
			Engine.SceneLoaded = (name, additive) => Debug.Log("[scene] loaded " + name + (additive ? " (additive)" : ""));
			bool direct = scene == "preboot" || scene == "bootstrap";
			BootstrapRoot.NextScene = direct ? null : scene;
			Application.LoadLevel(direct ? scene : "bootstrap");
		}

		/// <summary>
		/// Points the client at a server (host:port, e.g. the server stand-in on 127.0.0.1) through its
		/// setting: the ServerPreferences entry that ServerComWork uses.
		/// </summary>
		public static void UseServer(string hostPort)
		{
			ServerComWork.Preferences.OverwriteSetting(ServerComWork.ServerType, "http://", "http://", hostPort);
		}

		/// <summary>Builds a scene's roots from the scene list; false when the list has no root for it.</summary>
		public static bool Build(string scene)
		{
			if (!Scenes.Roots.TryGetValue(scene, out var roots)) return false;
			// "A+B>Name:C,Name:D": a root object with the components A and B, and children under it.
			var objects = roots.Select(r => r.Split('>')).Select(r => new { types = r[0].Split('+').Select(FindGameType).Where(t => t != null).ToList(),
				children = r.Length > 1 ? r[1].Split(',') : new string[0] }).Where(o => o.types.Count > 0).ToList();
			if (objects.Count == 0) return false;
			Engine.BeginBuild();
			try
			{
				s_rootParts.Clear();
				var parts = new List<Component>();
				foreach (var o in objects)
				{
					var go = new GameObject(o.types[0].Name);
					s_rootParts.AddRange(o.types.Select(t => Add(go, t)));
					foreach (var child in o.children)
					{
						var holder = new GameObject(ObjectName(child));
						holder.transform.parent = go.transform;
						parts.AddRange(ComponentNames(child).Select(FindGameType).Where(t => t != null).Select(t => Add(holder, t)));
					}
					s_sceneRoots.Add(go);
				}
				foreach (var c in s_rootParts.ToList().Concat(parts)) FillFields(c);
			}
			finally { Engine.EndBuild(); s_rootParts.Clear(); }
			return true;
		}

		/// <summary>Builds a prefab from the prefab list: its object's components, then one child a further entry; null when the list has no such prefab.</summary>
		public static GameObject BuildPrefab(string path)
		{
			if (!Scenes.Prefabs.TryGetValue(path, out var parts)) return null;
			Engine.BeginBuild();
			try
			{
				var go = Engine.CreateAsset(System.IO.Path.GetFileName(path));
				var added = new List<Component>();
				for (int i = 0; i < parts.Length; i++)
				{
					var holder = i == 0 ? go : new GameObject(ObjectName(parts[i]));
					if (i > 0) holder.transform.parent = go.transform;
					foreach (var t in ComponentNames(parts[i]).Select(FindGameType).Where(t => t != null)) added.Add(Add(holder, t));
				}
				foreach (var c in added) FillFields(c);
				return go;
			}
			finally { Engine.EndBuild(); }
		}

		// Adds a component after the ones that its object always carries with it (Scenes.Companions).
		static Component Add(GameObject go, Type type)
		{
			if (Scenes.Companions.TryGetValue(type.Name, out var with))
				foreach (var t in with.Split('+').Select(FindGameType).Where(t => t != null && go.GetComponent(t) == null)) go.AddComponent(t);
			var c = go.AddComponent(type);
			// A sprite's art is not here: it stands as a blank 16 x 16 placeholder.
			if (c is SpriteRoot sprite && sprite.width == 0 && sprite.height == 0) { sprite.width = 16; sprite.height = 16; }
			// A button's label is a text object under it.
			if (c is UIButton && go.GetComponentInChildren<SpriteText>(true) == null)
				new GameObject("Text").AddComponent<SpriteText>().transform.parent = go.transform;
			return c;
		}

		// A part "Name:A+B" is an object named Name carrying the components A and B; without a name, the first component names it.
		static string ObjectName(string part) { int at = part.IndexOf(':'); return at >= 0 ? part.Substring(0, at) : part.Split('+')[0]; }
		static string[] ComponentNames(string part) { return part.Substring(part.IndexOf(':') + 1).Split('+'); }

		// The fields a scene would have filled get blank placeholders: a child GameObject carrying the field's component.
		internal static void FillFields(Component owner, int depth = 0) { FillFields(owner, owner, depth); }

		// The fields of a component, or of a serializable class inside one (its placeholders go under the component).
		static void FillFields(object target, Component owner, int depth)
		{
			for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					var cur = f.GetValue(target);
					// The entry for the object (by its name in the scene list), then its own class, then the class that declares the field.
					if (!Scenes.FieldParts.TryGetValue(owner.name + "." + f.Name, out var part) && !Scenes.FieldParts.TryGetValue(target.GetType().Name + "." + f.Name, out part))
						Scenes.FieldParts.TryGetValue(t.Name + "." + f.Name, out part);
					var ft = f.FieldType;
					if (f.IsInitOnly) continue;
					// "part>Method": the control, when used, sends Method to the field's owner.
					string invoke = null;
					if (part != null && part.Contains('>')) { invoke = part.Substring(part.IndexOf('>') + 1); part = part.Substring(0, part.IndexOf('>')); }
					if (ft == typeof(GameObject[]) && part != null)
					{
						// One object a named component, in the order the scene list gives.
						f.SetValue(target, part.Split(',').Select(p => p.StartsWith("@") ? BuildPrefab(p.Substring(1)) : Placeholder(owner, ObjectName(p), ComponentNames(p), depth).gameObject).ToArray());
						continue;
					}
					if (ft.IsArray && typeof(Component).IsAssignableFrom(ft.GetElementType()) && part != null)
					{
						// One object a component, in the order the scene list gives.
						var items = part.Split(',').Select(p => Placeholder(owner, ObjectName(p), ComponentNames(p), depth)).ToArray();
						var array = Array.CreateInstance(ft.GetElementType(), items.Length);
						for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
						f.SetValue(target, array);
						continue;
					}
					// A serializable class inside is filled in the same way.
					if (ft.IsClass && ft.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft != typeof(string) && !ft.IsArray && !ft.IsGenericType)
					{
						var inner = cur ?? (ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null);
						if (inner != null) { f.SetValue(target, inner); if (depth < MaxDepth) FillFields(inner, owner, depth + 1); }
						continue;
					}
					if (cur is UnityEngine.Object uo ? (bool)uo : cur != null) continue;
					// The scene's serialized strings, arrays and lists are never null: empty ones.
					if (ft == typeof(string)) { f.SetValue(target, string.Empty); continue; }
					if (ft.IsArray) { f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(target, Activator.CreateInstance(ft)); continue; }
					if (ft == typeof(GameObject))
					{
						// A field named for a prefab holds an asset that the code instantiates, not a part of the scene.
						// "@." is the object itself (a prefab that keeps a reference to itself).
						if (part == "@.") { f.SetValue(target, owner.gameObject); continue; }
						if (part != null && part.StartsWith("@")) { f.SetValue(target, BuildPrefab(part.Substring(1))); continue; }
						bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
						var child = prefab ? Engine.CreateAsset(f.Name) : new GameObject(part != null ? ObjectName(part) : f.Name);
						if (!prefab) child.transform.parent = owner.transform;
						var named = part != null ? ComponentNames(part).Select(FindGameType).Where(x => x != null).ToArray() : prefab ? PrefabClass(f.Name) : new Type[0];
						foreach (var pt in named) FillFields(Add(child, pt), depth + 1);
						f.SetValue(target, child);
					}
					else if (ft == typeof(Transform)) f.SetValue(target, Placeholder(owner, f.Name, new Type[0], depth));
					else if (part == null && s_rootParts.FirstOrDefault(ft.IsInstanceOfType) is Component root) f.SetValue(target, root);
					// A part refers to the object above it that carries that component, as in the scene.
					else if (part == null && typeof(Component).IsAssignableFrom(ft) && owner.transform.parent != null
						&& owner.transform.parent.GetComponentInParent(ft) is Component above) f.SetValue(target, above);
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						var names = part != null ? ComponentNames(part) : new string[0];
						var type = names.Length > 0 && FindGameType(names[0]) != null ? FindGameType(names[0]) : ft;
						if (type.IsAbstract) continue;
						var made = Placeholder(owner, part != null ? ObjectName(part) : f.Name, new[] { type }.Concat(names.Skip(1).Select(FindGameType)).ToArray(), depth);
						if (invoke != null && made is AutoSpriteControlBase control) { control.scriptWithMethodToInvoke = (MonoBehaviour)owner; control.methodToInvoke = invoke; }
						f.SetValue(target, made);
					}
				}
			}
		}

		// The class a prefab field is named for: m_ArrowSliderPrefab holds an ArrowSliderScript (or an ArrowSlider).
		static Type[] PrefabClass(string field)
		{
			var name = field.Replace("m_", "").Replace("Prefab", "").Replace("prefab", "");
			var t = FindGameType(name + "Script") ?? FindGameType(name);
			return t != null && typeof(Component).IsAssignableFrom(t) ? new[] { t } : new Type[0];
		}

		static Component Placeholder(Component owner, string name, string[] types, int depth)
		{
			return Placeholder(owner, name, types.Select(FindGameType).ToArray(), depth);
		}

		// A child object carrying components of those types (the first is answered), their own fields filled a few levels deep.
		static Component Placeholder(Component owner, string name, Type[] types, int depth)
		{
			var child = new GameObject(name);
			child.transform.parent = owner.transform;
			var parts = types.Where(t => t != null).Select(t => Add(child, t)).ToList();
			if (depth < MaxDepth) foreach (var c in parts) FillFields(c, depth + 1);
			return types.Length > 0 && types[0] != null ? parts[0] : child.transform;
		}

		/// <summary>The root objects of the scenes loaded so far that still exist.</summary>
		public static IEnumerable<GameObject> SceneRoots { get { return s_sceneRoots.Where(g => g); } }

		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

		/// <summary>
		/// Calls a method by name on the scene's roots, as a button would; else taps the button of that name; else
		/// calls it on the first shown component in the scene that has it.
		/// </summary>
		public static bool Tap(string method)
		{
			bool any = false;
			foreach (var go in SceneRoots.ToList())
				foreach (var c in go.GetComponents<MonoBehaviour>())
					if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
					{
						var r = Engine.CallMethod(c, method);
						if (r is System.Collections.IEnumerator e) c.StartCoroutine(e);
						any = true;
					}
			if (!any) any = Press(method);
			if (!any)
			{
				// A menu's own handler (e.g. the footer menu's PushMailButton), as its button would call it.
				var c = AllComponents().OfType<MonoBehaviour>().FirstOrDefault(m => m.isActiveAndEnabled
					&& m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
				if (c != null && Engine.CallMethod(c, method) is System.Collections.IEnumerator e) c.StartCoroutine(e);
				any = c != null;
			}
			if (!any) Debug.Log("tap: no method " + method + " in the scene, and no button of that name");
			return any;
		}

		/// <summary>Taps the shown control (a UI-toolkit button, toggle ...) whose object has that name, the topmost if several.</summary>
		static bool Press(string name)
		{
			// The last made is the one on top (a dialog opens over its scene).
			var control = AllComponents().OfType<AutoSpriteControlBase>().Where(c => c.name == name && c.gameObject.activeInHierarchy)
				.OrderBy(c => c.gameObject.GetInstanceID()).LastOrDefault();
			if (control == null) return false;
			var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
			control.OnInput(ref ptr);
			return true;
		}

		static IEnumerable<KeyValuePair<string, PropertyInfo>> TextHolders(Component c)
		{
			var p = c.GetType().GetProperty("Text", BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.PropertyType == typeof(string)) yield return new KeyValuePair<string, PropertyInfo>(c.name, p);
		}

		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>Types text into the text field (or text) of the object with that name.</summary>
		public static bool Text(string field, string value)
		{
			foreach (var c in AllComponents())
				foreach (var h in TextHolders(c))
					if (c.name == field && h.Value.CanWrite) { h.Value.SetValue(c, value); return true; }
			Debug.Log("text: no field " + field);
			return false;
		}

		/// <summary>The texts of every shown text component in the scene, one "path: text" a line.</summary>
		public static List<string> Dump()
		{
			var lines = new List<string>();
			foreach (var c in AllComponents().Where(c => c.gameObject.activeInHierarchy))
				foreach (var h in TextHolders(c))
					lines.Add(PathOf(c.transform) + ": " + h.Value.GetValue(c));
			return lines;
		}

		static IEnumerable<Component> AllComponents()
		{
			return Engine.RootObjects().SelectMany(r => r.GetComponentsInChildren<Component>(true));
		}

		/// <summary>Runs the steps: tap NAME, text FIELD VALUE, frames N, dump.</summary>
		public static void Run(IList<string> steps)
		{
			for (int i = 0; i < steps.Count; i++)
			{
				switch (steps[i])
				{
					case "tap": Tap(steps[++i]); Frames(1); break;
					case "text": Text(steps[i + 1], steps[i + 2]); i += 2; break;
					case "frames": Frames(int.Parse(steps[++i])); break;
					case "dump": foreach (var l in Dump()) Console.WriteLine(l); break;
					default: Console.WriteLine("unknown step " + steps[i]); break;
				}
			}
		}
	}

	public static class Program
	{
		public const int DefaultFrames = 300;
		/// <summary>Where the client looks for the server unless told otherwise: the server stand-in's usual port here.</summary>
		public const string DefaultServer = "127.0.0.1:18555";

		public static int Main(string[] args)
		{
			var steps = new List<string>(args);
			string scene = "preboot";
			int at = steps.IndexOf("--scene");
			if (at >= 0) { scene = steps[at + 1]; steps.RemoveRange(at, 2); }
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? DefaultServer;
			at = steps.IndexOf("--server");
			if (at >= 0) { server = steps[at + 1]; steps.RemoveRange(at, 2); }
			GamePlayer.Start(scene);
			GamePlayer.UseServer(server);
			GamePlayer.Frames(steps.Count == 0 ? DefaultFrames : 30);
			GamePlayer.Run(steps);
			return 0;
		}
	}
}
