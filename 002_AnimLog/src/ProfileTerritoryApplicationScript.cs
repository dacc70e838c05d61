using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The territory screen of a profile: whose territories are shown, one row each, and the window
/// that a territory row's change button opens for the territory chosen (view it on the map, or
/// move to that town).
/// </summary>
[AddComponentMenu("")]
public class ProfileTerritoryApplicationScript : MonoBehaviour {

	/// <summary>
	/// The territories of the profile's player: field id, kind, name and resources.
	/// </summary>
	public class CNetTerritoryRequest : Profile.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected int m_UserID;
		public List<SIM_ProfileTerriory.SIM_ProfileTerrioryField> m_Fields = new List<SIM_ProfileTerriory.SIM_ProfileTerrioryField>();

		public void Init(int user_id) { m_UserID = user_id; }

		public override CIResponse GetCIResponse() { return m_Response; }

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimProfileTerritory.callDelegate(true, dlgt, m_UserID);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Fields.Clear();
			object list;
			if (!dict.TryGetValue("territories", out list) || !(list is List<object>)) return;
			foreach (object item in (List<object>)list)
			{
				Dictionary<string, object> src = item as Dictionary<string, object>;
				if (src == null) continue;
				SIM_ProfileTerriory.SIM_ProfileTerrioryField field = new SIM_ProfileTerriory.SIM_ProfileTerrioryField();
				field.id	= ServerUtility.ToInt32(src, "id", 0);
				field.type	= ServerUtility.ToInt32(src, "type", 0);
				field.name	= ServerUtility.ToString(src, "name", string.Empty);
				field.wood	= ServerUtility.ToString(src, "wood", string.Empty);
				field.stone	= ServerUtility.ToString(src, "stone", string.Empty);
				field.iron	= ServerUtility.ToString(src, "iron", string.Empty);
				m_Fields.Add(field);
			}
		}
	}

	// 表示しているプロフィールのユーザーID
	public int m_UserID = -1;

	public ProfileNetAccessScript	m_NetAccess;
	public UIScrollList				m_ScrollList;
	public GameObject				m_ListItem;		// 領地の行 (ProfileTerritoryResourseList)

	protected CNetTerritoryRequest	m_NetTerritoryRequest = new CNetTerritoryRequest();

	// 選択した領地
	protected int		m_TerritoryId;
	protected string	m_TerritoryName = string.Empty;

	void Awake()
	{
		// Handed over by the profile screen through AppGlobal before the scene change.
		AppGlobal.RecvUserIDForProfile(ref m_UserID);
	}

	private IEnumerator Start()
	{
		m_NetTerritoryRequest.Init(m_UserID);
		yield return StartCoroutine(m_NetAccess.Access(m_NetTerritoryRequest));
		if (m_NetTerritoryRequest.IsError())
		{
			yield break;
		}
		foreach (SIM_ProfileTerriory.SIM_ProfileTerrioryField field in m_NetTerritoryRequest.m_Fields)
		{
			GameObject item = Instantiate(m_ListItem) as GameObject;
			item.SetActive(true);
			ProfileTerritoryResourseList row = item.GetComponent<ProfileTerritoryResourseList>();
			row.Set(field, TapTerritory);
			row.SetButton(field.type);
			m_ScrollList.AddItem(item);
		}
	}

	// A row's change button: that territory's window.
	private void TapTerritory(SIM_ProfileTerriory.SIM_ProfileTerrioryField field)
	{
		SetId(field.id);
		SetText(field.name);
		OpenWindow();
	}

	public void SetId(int id)
	{
		m_TerritoryId = id;
	}

	public void SetText(string text)
	{
		m_TerritoryName = text;
	}

	public void OpenWindow()
	{
		StartCoroutine(CoSelectWindow());
	}

	// 領地選択ウィンドウ: the chosen territory's name above the window's question.
	private IEnumerator CoSelectWindow()
	{
		GameObject window = Instantiate(ResourceManager.Load("SIM/Profile/ProfileTerritorySelectWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
		window.transform.position = new Vector3(0, 0, -3.0f);

		GenericWindow gwnd = window.GetComponentInChildren<GenericWindow>();
		gwnd.m_Text = m_TerritoryName + "\n" + gwnd.m_Text;

		ProfileTerritorySelectWindowScript script = window.GetComponent<ProfileTerritorySelectWindowScript>();

		// Waits until view or move is tapped or the window stops showing; closing leaves NONE and
		// nothing happens.
		while (script.Status == PoleGenericWindowScript.GenericWindowStatus.SHOWING
		       && script.SelectStatus == ProfileTerritorySelectWindowScript.SELECT_STATUS.NONE)
		{
			yield return null;
		}
		ProfileTerritorySelectWindowScript.SELECT_STATUS select = script.SelectStatus;
		Destroy(window);

		switch (select) {
		case ProfileTerritorySelectWindowScript.SELECT_STATUS.VIEW:
			// The map opens centred on the territory.
			AppGlobal.fieldJumpID = m_TerritoryId;
			StartCoroutine(WaitFadeOut("Map"));
			break;
		case ProfileTerritorySelectWindowScript.SELECT_STATUS.MOVE:
			// The town screen opens on the territory's town.
			AppGlobal.fieldID = m_TerritoryId;
			StartCoroutine(WaitFadeOut("City"));
			break;
		}
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}
}
