/*
 * Shows one territory row with its name and its wood, stone and iron amounts, and keeps the id,
 * name and type for GetId and GetName. Set must come first. SetButton then hides the change button
 * for non-town territories and also whenever the viewed user is not the local player. Tap hands
 * the stored fields to the callback that was given to Set.
 */
using UnityEngine;

public class ProfileTerritoryResourseList : MonoBehaviour {

	public delegate void Callback(SIM_ProfileTerriory.SIM_ProfileTerrioryField fields);
	protected Callback m_TapCallback;

    protected SIM_ProfileTerriory.SIM_ProfileTerrioryField m_fields;
    public int m_ProfileTerritoryId;
    public int m_ProfileTerritoryType;
    public string m_ProfileTerritoryNameStr;

    public SystemText_Active2Script territoyName;

    public SystemText_Active2Script stone;
    public SystemText_Active2Script iron;
    public SystemText_Active2Script wood;

	public GameObject changeButtonObj;
	public ProfileTerritoryApplicationScript m_ProfileTerritoryApplicationScript;

    public void Set( SIM_ProfileTerriory.SIM_ProfileTerrioryField fields, Callback dlgt )
    {
        // A null record leaves the row, its stored values and its callback as they were.
        if (fields == null)
        {
            return;
        }

        m_fields = fields;

		m_TapCallback = dlgt;

        m_ProfileTerritoryId = m_fields.id;
        m_ProfileTerritoryNameStr = m_fields.name;

        m_ProfileTerritoryType = m_fields.type;

        territoyName.Text = m_fields.name;

        wood.Text = m_fields.wood;
        stone.Text = m_fields.stone;
        iron.Text = m_fields.iron;
    }
		
    public void SetButton(int type )
	{

		if (type == (int)TerritoryData.Type.TOWN ||
            type == (int)TerritoryData.Type.TOWN_MAIN ||
            type == (int)TerritoryData.Type.TOWN_SMALL)
		{
		}
		else
		{
            // Besides hiding the button, its z is set to the PROFILE_OBSERVER priority value; the
            // ownership check below does the same, so either condition alone hides it.
            changeButtonObj.transform.localPosition = new Vector3(changeButtonObj.transform.localPosition.x, changeButtonObj.transform.localPosition.y, (float)PriorityManagerScript.PriorityKey.PROFILE_OBSERVER);
            changeButtonObj.SetActive (false);
		}


		if( m_ProfileTerritoryApplicationScript.m_UserID != ServerComWork.userID)
		{
            changeButtonObj.transform.localPosition = new Vector3(changeButtonObj.transform.localPosition.x, changeButtonObj.transform.localPosition.y, (float)PriorityManagerScript.PriorityKey.PROFILE_OBSERVER);
			changeButtonObj.SetActive( false );
		}
	}
		

	void Update () {
	}

	public int GetId(){
		return m_ProfileTerritoryId;
	}

	public string GetName(){
		return m_ProfileTerritoryNameStr;
	}

	void Tap()
	{
		if (m_TapCallback != null) {
			m_TapCallback (m_fields);
		}
	}


}
