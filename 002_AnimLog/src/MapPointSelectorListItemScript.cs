/*
 * One bookmark row in the map point list. It shows the bookmark's name, level and coordinate, and
 * when tapped it passes the coordinate text, such as "(12,34)", to the callback.
 */
using System;
using UnityEngine;

public class MapPointSelectorListItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_NameTextSprite;

	public SpriteText m_LevelText;

	public SpriteText m_CoordinateText;

	private string m_Coordinate = string.Empty;

	private Action<string> m_DecideAction;

	public void Initialize(SIM_Bookmark bookmark, Action<string> decideAction)
	{
		this.m_Coordinate = string.Format("({0},{1})", bookmark.x, bookmark.y);
		this.m_LevelText.Text = MLTable.GetString(3409) + bookmark.level;
		this.m_CoordinateText.Text = this.m_Coordinate;
		// A bookmark with an empty name shows its coordinate instead.
		string text = (!(bookmark.name != string.Empty)) ? this.m_Coordinate : bookmark.name;
		this.m_DecideAction = decideAction;
		this.m_NameTextSprite.Text = text;
	}

	private void TapDecide()
	{
		if (this.m_DecideAction != null)
		{
			this.m_DecideAction(this.m_Coordinate);
		}
	}
}
