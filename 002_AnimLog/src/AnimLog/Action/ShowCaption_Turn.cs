/*
 * Writes the turn number into the turn text if it exists, then creates the turn caption.
 * base.Start comes after Instantiate so that the playback rate is applied to the new caption.
 */
using UnityEngine;

namespace AnimLog.Action
{
/// <summary>
/// ターン開始のキャプション：ターン表示を更新してからキャプションを出す。
/// </summary>
public class ShowCaption_Turn : ShowCaption_Base
{
	public int m_Turn;

	public ShowCaption_Turn() {
	}

	public override void Start()
	{
		if(m_Components.m_TextTurn != null) {
			m_Components.m_TextTurn.Text = m_Turn.ToString();
		}

		m_Instance = Object.Instantiate(m_Components.m_Properties.Captions.m_PrefabTurn) as GameObject;
		SceneManager.AppendSceneRoot(m_Instance);

		base.Start();
	}
}

} // end namespace AnimLog.Action
