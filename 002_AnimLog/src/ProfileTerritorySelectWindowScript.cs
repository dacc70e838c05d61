/*
 * A pop-up window whose view and move buttons set SelectStatus to VIEW or MOVE for the caller to
 * read; it starts as NONE, and Awake sets the window's initial text from the string table before
 * the base Awake runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileTerritorySelectWindowScript : PoleGenericWindowScript {
    public enum SELECT_STATUS {
        NONE,
        VIEW,
        MOVE
    }

    protected SELECT_STATUS m_SelectStatus;
    public SELECT_STATUS SelectStatus { get { return m_SelectStatus; } set { m_SelectStatus = value; } }

    //ボタンCallback.
    private void TapView()
    {
        m_SelectStatus = SELECT_STATUS.VIEW;
    }

    private void TapMove()
    {
        m_SelectStatus = SELECT_STATUS.MOVE;
    }

    public override void Awake()
    {
        m_InitialText = MLTable.GetString(ML.GenericWindow.crossmap_popup_text);
        base.Awake();
    }
}
