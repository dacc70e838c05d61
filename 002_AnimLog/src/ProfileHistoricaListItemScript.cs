/*
 * One row of the past-season list: Init stores a history record and a tap callback and labels the
 * button with the world and season joined by a space; Tap passes that same record back, and does
 * nothing when no callback was given.
 */
using UnityEngine;
using System;

public class ProfileHistoricaListItemScript : MonoBehaviour
{
    // ワールド名・シーズン名を表示するスプライト
	public SpriteText				m_TextButton;
    // 過去の戦歴
    protected SIM_UserProfile.SIM_History m_History;
    // 選択されたときのデリゲート
    protected Action<SIM_UserProfile.SIM_History> m_Tapped;

    public void Init(SIM_UserProfile.SIM_History history, Action<SIM_UserProfile.SIM_History> tapped)
    {
        m_History = history;
        m_Tapped = tapped;
        m_TextButton.Text = m_History.world + " " + m_History.season;
    }

    //! ボタンをタップしたとき.
    public void Tap()
    {
        if (m_Tapped != null) {
            m_Tapped(m_History);
        }
    }

}
