/*
 * Reads scene names from m_StageList, one per line with blank lines skipped, or uses three
 * built-in scenes when no list is assigned. It then draws a title label and a column of buttons,
 * each passing its scene name to SceneManager.LoadLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActBootMenuScript : MonoBehaviour {

	class Scene
	{
		public string name;
		public string comment;

		public Scene(string name, string comment)
		{
			this.name = name;
			this.comment = comment;
		}
	}
	private List<Scene> m_Scenes;
	public TextAsset m_StageList;

	void OnGUI () {
		Vector2 position = new Vector2(0.0f, 0.0f);

		GUI.Label(new Rect(position.x, position.y, 150.0f, 40.0f), "Dungeon Select");

		position += new Vector2(0.0f, 50.0f);

		Vector2 org = position;
		foreach (var s in m_Scenes)
		{
			if (GUI.Button(new Rect(position.x + 50.0f, position.y, 150.0f, 50.0f), s.name))
			{
			    SceneManager.LoadLevel(s.name);
			}
			position += new Vector2(0.0f, 60.0f);

			// When the next button's top reaches within 40 pixels of the screen bottom, layout
			// moves 200 pixels right and back up to the first button's y.
			if (position.y >= Screen.height - 40)
			{
				position = new Vector2(position.x + 200.0f, org.y);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
		m_Scenes = new List<Scene>();

		if (m_StageList)
		{
			char[] delimiterChars = { '\r', '\n'};
			// Splitting on both '\r' and '\n' leaves an empty string between them on CRLF lines,
			// which the length check skips.
			string[] s = m_StageList.text.Split(delimiterChars);
			foreach (var g in s)
			{
				if (g.Length == 0) continue;

				m_Scenes.Add(new Scene(g, string.Empty));
			}
		}
		else
		{
			m_Scenes.Add(new Scene("ActStg0001", "1st-ROM Stage"));
			m_Scenes.Add(new Scene("ActStg0101", "Dungeon1 Level 1"));
			m_Scenes.Add(new Scene("ActStg0201", "Dungeon2 Level 1"));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
