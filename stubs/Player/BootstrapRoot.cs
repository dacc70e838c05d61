// The root of the "bootstrap" scene, which is not in the repo: it creates the global objects that the
// code uses as singletons (kept across scene loads by KeepGlobalObject) and sets up the sound effects that they
// keep, then loads AppGlobal.firstScene (or the scene the player was asked to open).
using UnityEngine;

namespace Player
{
	public class BootstrapRoot : MonoBehaviour
	{
		/// <summary>The scene to load instead of AppGlobal.firstScene (the player's --scene).</summary>
		public static string NextScene;

		private void Awake()
		{
			var global = new GameObject("Global");
			for (int i = 0; i < Scenes.Globals.GetLength(0); i++)
			{
				var type = GamePlayer.FindGameType(Scenes.Globals[i, 1]);
				if (type == null) continue;
				var child = new GameObject(Scenes.Globals[i, 0]);
				child.transform.parent = global.transform;
				GamePlayer.FillFields(child.AddComponent(type));
			}
			global.AddComponent<KeepGlobalObject>();
			// The sound effects kept across scenes, at the volumes the player set.
			SEManager.Setup();
			SEManager.LoadStaticResources();
		}

		private void Start()
		{
			Application.LoadLevel(string.IsNullOrEmpty(NextScene) ? AppGlobal.firstScene : NextScene);
		}
	}
}
