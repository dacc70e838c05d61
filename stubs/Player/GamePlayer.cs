// The start: plays the Unity player's part. It builds each scene from the scene list, runs frames and
// carries out the steps given on the command line (tap, text, type, touch, drag, back, key, frames, dump): the
// input that the device and the UI toolkit would give.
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
		// The newest object of the last scene built: a window made after it is on top of the scene.
		static int s_sceneMark;

		/// <summary>Finds a class of the game (or of the player, or the engine's) by name; null when it is not in the build.</summary>
		public static Type FindGameType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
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

		/// <summary>Builds a scene's roots from the scene list; false (saying why) when the list has no root for it.</summary>
		public static bool Build(string scene)
		{
			if (!Scenes.Roots.TryGetValue(scene, out var roots))
			{
				if (Scenes.Unlisted.TryGetValue(scene, out var root))
					Debug.Log("Scene '" + scene + "' is not in the scene list (its root, " + root + ", is in the repo); it stays empty");
				else Debug.Log("Scene '" + scene + "' has no root in the repo; it stays empty");
				return false;
			}
			// "A+B>Name:C,Name:D": a root object with the components A and B, and children under it ("Name:A+B" names it).
			var objects = roots.Select(r => r.Split('>')).Select(r => new { name = r[0].Contains(':') ? ObjectName(r[0]) : null, types = ComponentNames(r[0]).Select(FindGameType).Where(t => t != null).ToList(),
				children = r.Length > 1 ? r[1].Split(',') : new string[0] }).Where(o => o.types.Count > 0).ToList();
			if (objects.Count == 0) { Debug.Log("Scene '" + scene + "': its root classes are not in the build; it stays empty"); return false; }
			Engine.BeginBuild();
			int first = s_sceneRoots.Count;
			try
			{
				s_rootParts.Clear();
				var parts = new List<Component>();
				foreach (var o in objects)
				{
					var go = new GameObject(o.name ?? o.types[0].Name);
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
				foreach (var t in s_sceneRoots.Skip(first).SelectMany(g => g.GetComponentsInChildren<Transform>(true)).ToList()) Place(t);
			}
			finally { Engine.EndBuild(); s_rootParts.Clear(); }
			s_sceneMark = AllComponents().Max(c => c.gameObject.GetInstanceID());
			return true;
		}

		/// <summary>Builds a prefab from the prefab list: its object's components, then one child a further entry; null when the list has no such prefab.</summary>
		public static GameObject BuildPrefab(string path)
		{
			// A path of its own, else its folder's entry ("DIR/*"), for every prefab of that folder.
			if (!Scenes.Prefabs.TryGetValue(path, out var parts) && !Scenes.Prefabs.TryGetValue(path.Substring(0, path.LastIndexOf('/') + 1) + "*", out parts)) return null;
			Engine.BeginBuild();
			try
			{
				var go = Engine.CreateAsset(System.IO.Path.GetFileName(path));
				var added = new List<Component>();
				for (int i = 0; i < parts.Length; i++)
				{
					// "Name:A+B>Method": the control sends Method to the prefab's own behaviour that has it.
					var part = parts[i].Split('>');
					var holder = i == 0 ? go : new GameObject(ObjectName(part[0]));
					if (i > 0) holder.transform.parent = go.transform;
					foreach (var t in ComponentNames(part[0]).Select(FindGameType).Where(t => t != null)) added.Add(Add(holder, t));
					if (part.Length > 1) Wire(holder.transform, go.GetComponents<MonoBehaviour>().FirstOrDefault(m => HasMethod(m, part[1])), part[1]);
					// An animation's clip is not here either: a blank one-second clip stands for it.
					foreach (var a in holder.GetComponents<Animation>()) if (a.clip == null) a.clip = new AnimationClip { name = "Blank", length = 1f };
				}
				// A sound's clip is not here either: it is a blank (silent) one named for its prefab.
				foreach (var source in added.OfType<AudioSource>().Where(a => a.clip == null)) source.clip = AudioClip.Create(go.name, 0, 2, 44100, false);
				foreach (var c in added) FillFields(c);
				// Its objects stand where the prefab places them, as a scene's do.
				foreach (var t in go.GetComponentsInChildren<Transform>(true)) Place(t);
				return go;
			}
			finally { Engine.EndBuild(); }
		}

		// Where the scene places an object of that name (Scenes.Placed): its local position, rotation and tag.
		static void Place(Transform t)
		{
			if (!Scenes.Placed.TryGetValue(t.name, out var place)) return;
			var parts = place.Split('/');
			Func<string, Vector3> v = s => { var n = s.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); return new Vector3(n[0], n[1], n[2]); };
			t.localPosition = v(parts[0]);
			if (parts.Length > 1) t.localRotation = Quaternion.Euler(v(parts[1]));
			if (parts.Length > 2) t.gameObject.tag = parts[2];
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
					// "-": the scene leaves the field empty (a prefab's reference to an object of the scene it is made in); "=VALUE": the value the scene gives it.
					if (f.IsInitOnly || part == "-") continue;
					if (part != null && part.StartsWith("=") && (ft.IsPrimitive || ft == typeof(string))) { f.SetValue(target, Convert.ChangeType(part.Substring(1), ft, System.Globalization.CultureInfo.InvariantCulture)); continue; }
					// "part>Method": the control, when used, sends Method to the field's owner.
					string invoke = null;
					if (part != null && !ft.IsArray && part.Contains('>')) { invoke = part.Substring(part.IndexOf('>') + 1); part = part.Substring(0, part.IndexOf('>')); }
					// "!part": the scene keeps the object hidden (a dialog that the code shows when it opens it).
					bool hidden = part != null && part.StartsWith("!");
					if (hidden) part = part.Substring(1);
					// A text asset the scene refers to: the text of that path in Resources.
					if (ft == typeof(TextAsset) && part != null) { f.SetValue(target, Resources.Load<TextAsset>(part)); continue; }
					if (ft == typeof(GameObject[]) && part != null)
					{
						// One object a named component, in the order the scene list gives ("=Name": the object of that name made already under the owner).
						f.SetValue(target, part.Split(',').Select(p => p.StartsWith("@") ? BuildPrefab(p.Substring(1)) : p.StartsWith("=")
							? owner.GetComponentsInChildren<Transform>(true).First(x => x.name == p.Substring(1)).gameObject : Placeholder(owner, ObjectName(p), ComponentNames(p), depth).gameObject).ToArray());
						continue;
					}
					if (ft.IsArray && typeof(Component).IsAssignableFrom(ft.GetElementType()) && part != null)
					{
						// One object a component, in the order the scene list gives; "...>Method" wires each control as above.
						var items = part.Split(',').Select(p => p.Split('>')).Select(p => Wire(Placeholder(owner, ObjectName(p[0]), ComponentNames(p[0]), depth), owner, p.Length > 1 ? p[1] : null)).ToArray();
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
						if (part == "@..") { f.SetValue(target, owner.transform.parent.gameObject); continue; }
						if (part != null && part.StartsWith("@")) { f.SetValue(target, BuildPrefab(part.Substring(1))); continue; }
						bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
						var child = prefab ? Engine.CreateAsset(f.Name) : new GameObject(part != null ? ObjectName(part) : f.Name);
						if (!prefab) child.transform.parent = owner.transform;
						if (hidden) child.SetActive(false);
						var named = part != null ? ComponentNames(part).Select(FindGameType).Where(x => x != null).ToArray() : prefab ? PrefabClass(f.Name) : new Type[0];
						foreach (var pt in named) FillFields(Add(child, pt), depth + 1);
						Wire(child.GetComponent<AutoSpriteControlBase>(), owner, invoke);
						f.SetValue(target, child);
					}
					else if (ft == typeof(Transform)) f.SetValue(target, Placeholder(owner, f.Name, new Type[0], depth));
					else if (part == null && s_rootParts.FirstOrDefault(ft.IsInstanceOfType) is Component root) f.SetValue(target, root);
					// "=Name": the object of that name made already under the owner, where the scene gives two fields one object.
					else if (part != null && part.StartsWith("=") && owner.GetComponentsInChildren(ft, true).FirstOrDefault(x => x.name == part.Substring(1)) is Component same) f.SetValue(target, same);
					// A part refers to the object above it that carries that component, as in the scene.
					else if (part == null && typeof(Component).IsAssignableFrom(ft) && owner.transform.parent != null
						&& owner.transform.parent.GetComponentInParent(ft) is Component above) f.SetValue(target, above);
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						var names = part != null ? ComponentNames(part) : new string[0];
						var type = names.Length > 0 && FindGameType(names[0]) != null ? FindGameType(names[0]) : ft;
						if (type.IsAbstract) continue;
						var made = Placeholder(owner, part != null ? ObjectName(part) : f.Name, new[] { type }.Concat(names.Skip(1).Select(FindGameType)).ToArray(), depth);
						if (hidden) made.gameObject.SetActive(false);
						f.SetValue(target, Wire(made, owner, invoke));
					}
				}
			}
		}

		// A control (its object's) or a list that sends Method to the field's owner when used, as the scene wires it (no method: left as it is).
		static Component Wire(Component made, Component owner, string method)
		{
			if (method != null && made.GetComponent<AutoSpriteControlBase>() is AutoSpriteControlBase control) { control.scriptWithMethodToInvoke = (MonoBehaviour)owner; control.methodToInvoke = method; }
			if (method != null && made is UIScrollList list) { list.scriptWithMethodToInvoke = (MonoBehaviour)owner; list.methodToInvoke = method; }
			if (method != null && made is UITextField field) { field.scriptWithMethodToInvoke = (MonoBehaviour)owner; field.methodToInvoke = method; }
			return made;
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
			var made = Placeholder(owner, name, types.Select(t => FindGameType(t.TrimStart('~'))).ToArray(), depth);
			// "~A": the scene keeps that script switched off until the code turns it on.
			foreach (var t in types.Where(t => t.StartsWith("~")))
				if (made.GetComponent(FindGameType(t.Substring(1))) is Behaviour off) off.enabled = false;
			return made;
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

		// ---- what is shown, and what is on top ----
		static IEnumerable<Component> AllComponents()
		{
			return Engine.RootObjects().SelectMany(r => r.GetComponentsInChildren<Component>(true));
		}

		// Shown: active, and not a template that the code copies its rows from.
		static bool Shown(GameObject go) { return go.activeInHierarchy && !Engine.IsTemplate(go); }
		// A window, dialog or selector (a window's frame, NinePartsWindow, is a part of one, not one).
		static bool IsWindow(Component c) { var n = c.GetType().Name; return !(c is NinePartsWindow) && (n.Contains("Window") || n.Contains("Dialog") || n.Contains("Selector")); }

		/// <summary>
		/// The window shown on top, or null: the newest shown object made after the scene that carries a window or
		/// dialog and shows a control (the outermost such object above it). It takes the taps before what is under it.
		/// </summary>
		static GameObject TopWindow()
		{
			// A window that shows no control (one whose frame is hidden) is not there to tap.
			var top = AllComponents().Where(c => c is MonoBehaviour && IsWindow(c) && c.gameObject.GetInstanceID() > s_sceneMark && Shown(c.gameObject)
				&& Under<AutoSpriteControlBase>(c.gameObject).Any()).Select(c => c.gameObject).OrderBy(g => g.GetInstanceID()).LastOrDefault();
			for (var t = top?.transform.parent; t != null; t = t.parent)
				if (t.GetComponents<Component>().Any(IsWindow)) top = t.gameObject;
			return top;
		}

		// The shown controls and behaviours under a scope (the whole scene when null), the newest last.
		static IEnumerable<T> Under<T>(GameObject scope) where T : Component
		{
			var all = scope != null ? scope.GetComponentsInChildren<T>(true) : AllComponents().OfType<T>();
			return all.Where(c => Shown(c.gameObject)).OrderBy(c => c.gameObject.GetInstanceID());
		}

		// Its own or a base class's (a private one too, as a message finds it).
		static bool HasMethod(Component c, string method)
		{
			for (var t = c.GetType(); t != null; t = t.BaseType)
				if (t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null) return true;
			return false;
		}

		static void Call(MonoBehaviour c, string method)
		{
			if (Engine.CallMethod(c, method) is System.Collections.IEnumerator e) c.StartCoroutine(e);
		}

		// A finger's press and tap on a control, as the toolkit gives them.
		static void PressAndTap(AutoSpriteControlBase control)
		{
			Send(control, POINTER_INFO.INPUT_EVENT.PRESS, Vector3.zero);
			Send(control, POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero);
		}

		static void Send(AutoSpriteControlBase control, POINTER_INFO.INPUT_EVENT evt, Vector3 delta)
		{
			var ptr = new POINTER_INFO { evt = evt, inputDelta = delta };
			// As the engine does with an input handler's exception: logged, and the frame goes on.
			try { control.OnInput(ref ptr); }
			catch (Exception e) { Engine.Exceptions.Add(e); Debug.LogException(e); }
		}

		// Uses NAME in a scope: taps the shown control of that name (the topmost), else calls the method of that name on
		// the first shown behaviour that has it, as its button would.
		static bool Use(GameObject scope, string name)
		{
			var control = Under<AutoSpriteControlBase>(scope).LastOrDefault(c => c.name == name);
			if (control != null) { PressAndTap(control); return true; }
			// The scene's own objects before the global ones kept across scenes (a closed error dialog keeps its handlers).
			var behaviour = Under<MonoBehaviour>(scope).OrderBy(c => Engine.IsKept(c.gameObject)).FirstOrDefault(c => c.isActiveAndEnabled && HasMethod(c, name));
			if (behaviour != null) Call(behaviour, name);
			return behaviour != null;
		}

		// ---- tap ----
		/// <summary>
		/// Taps NAME. A shown window on top takes the tap: its control or handler of that name, or nothing. Else a method of that
		/// name on the scene's roots, as a button would call it; else the shown control of that name, the topmost; else the method on
		/// the first shown object that has it; else the immediate-mode button of that label. "ROW/NAME" taps in one row of a list.
		/// </summary>
		public static bool Tap(string name)
		{
			// The device's own dialog is over the game: the tap is on it.
			var dialog = DeviceDialog.Shown;
			if (dialog != null)
			{
				if (dialog.Press(name)) return true;
				Debug.Log("tap: no button " + name + " on the device's dialog, which is shown on top");
				return false;
			}
			if (name.Contains('/'))
			{
				// A path to a control (its last names), else a row's.
				var at = ByPath(name)?.GetComponent<AutoSpriteControlBase>();
				if (at != null) { PressAndTap(at); return true; }
				return TapRow(name.Substring(0, name.LastIndexOf('/')), name.Substring(name.LastIndexOf('/') + 1));
			}
			var window = TopWindow();
			if (window != null)
			{
				if (Use(window, name)) return true;
				Debug.Log("tap: no " + name + " in the window " + window.name + ", which is shown on top");
				return false;
			}
			bool any = false;
			foreach (var go in SceneRoots.ToList())
				foreach (var c in go.GetComponents<MonoBehaviour>())
					if (c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) { Call(c, name); any = true; }
			if (!any) any = Use(null, name) || GUI.Press(name);
			if (!any) Debug.Log("tap: no method " + name + " in the scene, and no button of that name");
			return any;
		}

		/// <summary>
		/// The row of a shown list (the window's on top, if one is): "N" is the Nth row (from 1) of the first list that has
		/// one with NAME in it, other text the first row that shows that text. Lists made last are looked at first.
		/// </summary>
		static GameObject FindRow(string which, string name)
		{
			var lists = Under<UIScrollList>(TopWindow()).Reverse().ToList();
			bool byPlace = int.TryParse(which, out int place);
			foreach (var list in lists)
			{
				for (int i = 0; i < list.Count; i++)
				{
					var item = list.GetItem(i) as Component;
					if (item == null || !Shown(item.gameObject) || (byPlace ? i != place - 1 : !Texts(item.gameObject).Any(t => t.Contains(which)))) continue;
					if (name.Length == 0 || Under<Component>(item.gameObject).Any(c => c.name == name || HasMethod(c, name))) return item.gameObject;
				}
			}
			Debug.Log("row: no row " + which + (name.Length > 0 ? " with " + name : "") + " in the lists shown");
			return null;
		}

		/// <summary>Taps NAME in a row (see FindRow); without a NAME, the row's own control.</summary>
		static bool TapRow(string which, string name)
		{
			var row = FindRow(which, name);
			if (row == null) return false;
			if (name.Length > 0) return Use(row, name);
			var control = Under<AutoSpriteControlBase>(row).FirstOrDefault();
			if (control != null) PressAndTap(control);
			return control != null;
		}

		// The shown object whose path ends with these names ("Position 0/MonsterCard(Clone)"), the window's on top first, the newest.
		static GameObject ByPath(string path)
		{
			var window = TopWindow();
			Func<Transform, bool> fits = t => t.name == path || PathOf(t).EndsWith("/" + path);
			return (window != null ? Under<Transform>(window).LastOrDefault(fits) : null)?.gameObject ?? Under<Transform>(null).LastOrDefault(fits)?.gameObject;
		}

		/// <summary>
		/// The object a step names: the shown object of that name, or whose path ends with it (the window's on top first, the
		/// newest); else "ROW/NAME" is NAME in a row, "ROW/" the row.
		/// </summary>
		static GameObject FindObject(string spec)
		{
			var named = ByPath(spec);
			if (named != null) return named;
			if (spec.Contains('/'))
			{
				string which = spec.Substring(0, spec.LastIndexOf('/')), name = spec.Substring(spec.LastIndexOf('/') + 1);
				var row = FindRow(which, name);
				return row == null || name.Length == 0 ? row : Under<Transform>(row).Select(t => t.gameObject).LastOrDefault(g => g.name == name);
			}
			return null;
		}

		// ---- touch, drag, keys ----
		/// <summary>
		/// A finger on the world for one frame and off it the next (a single tap), at a screen point "X Y" or on the object of
		/// that name, where the main camera (else the first camera) sees it.
		/// </summary>
		public static bool Touch(string x, string y)
		{
			Vector2 at;
			if (y != null) at = new Vector2(float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture));
			else
			{
				var target = FindObject(x);
				var camera = Camera.main ?? Camera.allCameras.FirstOrDefault();
				if (target == null || camera == null) { Debug.Log("touch: no object " + x + (camera == null ? " or no camera" : "")); return false; }
				var p = camera.WorldToScreenPoint(target.transform.position);
				at = new Vector2(p.x, p.y);
			}
			Input.Touch(at, TouchPhase.Began);
			Frames(1);
			Input.Touch(at, TouchPhase.Ended);
			Frames(1);
			return true;
		}

		/// <summary>
		/// Drags one control onto an object, as a finger would: it presses the control and holds it (up to 3 s) until the
		/// control it is on can be dragged (the code may hand the finger to a copy it made, or make one under it), moves it
		/// onto the object, keeps it under the finger there (the code may move or scale it as the drag begins) and lets it go.
		/// </summary>
		public static bool Drag(string from, string to)
		{
			var control = FindObject(from)?.GetComponent<AutoSpriteControlBase>();
			var target = FindObject(to);
			var list = control == null ? FindObject(from)?.GetComponentInParent<UIScrollList>() : null;
			if (list != null && target != null)
			{
				// A finger on a list's row moves the list with it, and lets it go where TO is.
				var by = target.transform.position - FindObject(from).transform.position;
				list.ListDragged(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS });
				list.ListDragged(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, inputDelta = new Vector3(by.x, by.y, 0f) });
				Frames(1);
				list.ListDragged(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE });
				Frames(1);
				return true;
			}
			if (control == null || target == null) { Debug.Log("drag: no " + (control == null ? "control " + from : "object " + to)); return false; }
			var ui = UIManager.instance;
			int pressed = AllComponents().Max(c => c.gameObject.GetInstanceID());
			ui.PointerTarget = control;
			Send(control, POINTER_INFO.INPUT_EVENT.PRESS, Vector3.zero);
			UIButton held = null;
			for (int i = 0; i < 90 && held == null; i++)
			{
				Frames(1);
				var on = ui.PointerTarget as AutoSpriteControlBase;
				// A copy made under the finger takes it when the pointer is looked at again.
				held = on is UIButton b && b.IsDraggable ? b : Under<UIButton>(null).LastOrDefault(c => c.IsDraggable && c.gameObject.GetInstanceID() > pressed);
				if (held == null && on != null) Send(on, POINTER_INFO.INPUT_EVENT.DRAG, Vector3.zero);
			}
			if (held == null)
			{
				if (ui.PointerTarget is AutoSpriteControlBase on) Send(on, POINTER_INFO.INPUT_EVENT.RELEASE, Vector3.zero);
				ui.PointerTarget = null;
				Debug.Log("drag: " + from + " can't be dragged");
				return false;
			}
			ui.PointerTarget = held;
			var move = target.transform.position - held.transform.position;
			Send(held, POINTER_INFO.INPUT_EVENT.DRAG, new Vector3(move.x, move.y, 0f));
			Frames(1);
			// The finger is still on TO: the control stays under it, however the code moved or scaled it meanwhile.
			move = target.transform.position - held.transform.position;
			Send(held, POINTER_INFO.INPUT_EVENT.DRAG, new Vector3(move.x, move.y, 0f));
			Send(held, POINTER_INFO.INPUT_EVENT.RELEASE, Vector3.zero);
			ui.PointerTarget = null;
			Frames(1);
			return true;
		}

		/// <summary>The device's back key, pressed for one frame; the device's own dialog, if one is shown, takes it and closes.</summary>
		public static void Back()
		{
			if (DeviceDialog.Shown != null) DeviceDialog.Shown.Cancel();
			else Input.PressKey(KeyCode.Escape);
			Frames(1);
		}

		/// <summary>A key of the keyboard (a KeyCode's name, e.g. UpArrow) held down for that many frames.</summary>
		public static bool Key(string name, int frames)
		{
			if (!Enum.TryParse(name, true, out KeyCode key)) { Debug.Log("key: no key " + name); return false; }
			Input.HoldKey(key, frames);
			Frames(frames);
			return true;
		}

		// ---- text ----
		// The texts a component shows (text property, a system-font sprite's drawn canvas, a system-font part's text), with a setter where typing can set it.
		static IEnumerable<KeyValuePair<Func<string>, Action<string>>> TextHolders(Component c)
		{
			var p = c.GetType().GetProperty("Text", BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.PropertyType == typeof(string))
				yield return new KeyValuePair<Func<string>, Action<string>>(() => (string)p.GetValue(c), p.CanWrite ? v => p.SetValue(c, v) : null);
			else if (c is SimpleSpriteSystemFont font)
			{
				// What the device drew on the font's texture.
				var area = typeof(SimpleSpriteSystemFont).GetField("m_TextArea", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(font);
				var canvas = area?.GetType().GetField("m_javaobj", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(area) as AndroidJavaObject;
				yield return new KeyValuePair<Func<string>, Action<string>>(() => canvas?.ShownText ?? string.Empty, null);
			}
			else if (c is SimpleSpriteSystemFontUV uv)
				yield return new KeyValuePair<Func<string>, Action<string>>(() => uv.m_Text ?? string.Empty, null);
		}

		static IEnumerable<string> Texts(GameObject scope) { return Under<Component>(scope).SelectMany(TextHolders).Select(h => h.Key()); }

		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>Types text into the text field (or text) of the object with that name; a text field's keyboard then closes with Done (its commit).</summary>
		public static bool Text(string field, string value)
		{
			foreach (var c in AllComponents())
				foreach (var h in TextHolders(c))
					if (c.name == field && h.Value != null) { h.Value(value); (c as UITextField)?.Commit(); return true; }
			Debug.Log("text: no field " + field);
			return false;
		}

		/// <summary>Types text on the on-screen keyboard opened last and closes it with Done.</summary>
		public static bool TypeOnKeyboard(string value)
		{
			if (TouchScreenKeyboard.Type(value)) return true;
			Debug.Log("type: no keyboard is open");
			return false;
		}

		/// <summary>The texts of every shown text component in the scene (templates aside), one "path: text" a line; then the device's dialog, if one is shown.</summary>
		public static List<string> Dump()
		{
			var lines = new List<string>();
			foreach (var c in AllComponents().Where(c => Shown(c.gameObject)))
				foreach (var h in TextHolders(c))
					lines.Add(PathOf(c.transform) + ": " + h.Key());
			var dialog = DeviceDialog.Shown;
			if (dialog != null) lines.Add("(device dialog): " + dialog.Message + " [" + string.Join("] [", dialog.Buttons) + "]");
			return lines;
		}

		/// <summary>Runs the steps: tap NAME, text FIELD VALUE, type VALUE, touch X Y / touch NAME, drag FROM TO, back, key NAME N, scene NAME, frames N, dump.</summary>
		public static void Run(IList<string> steps)
		{
			for (int i = 0; i < steps.Count; i++)
			{
				switch (steps[i])
				{
					case "tap": Tap(steps[++i]); Frames(1); break;
					case "text": Text(steps[i + 1], steps[i + 2]); i += 2; break;
					case "type": TypeOnKeyboard(steps[++i]); Frames(1); break;
					case "touch":
						bool point = i + 2 < steps.Count && float.TryParse(steps[i + 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _);
						Touch(steps[i + 1], point ? steps[i + 2] : null); i += point ? 2 : 1; break;
					case "drag": Drag(steps[i + 1], steps[i + 2]); i += 2; break;
					case "back": Back(); break;
					case "key": Key(steps[i + 1], int.Parse(steps[i + 2])); i += 2; break;
					// A scene opened from where the player is, as the screen would that opens it (one not in the repo, or none: the replay viewer).
					case "scene": Application.LoadLevel(steps[++i]); Frames(1); break;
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
