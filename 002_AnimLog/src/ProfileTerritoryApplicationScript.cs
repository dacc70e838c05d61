using UnityEngine;
using System.Collections;

/// <summary>
/// The territory screen of a profile: whose territories are shown, and the window that a
/// territory row's change button opens for the territory chosen (view it on the map, or move to
/// that town).
/// </summary>
[AddComponentMenu("")]
public class ProfileTerritoryApplicationScript : MonoBehaviour {

	// 表示しているプロフィールのユーザーID
	public int m_UserID = -1;

	// 選択した領地
	protected int		m_TerritoryId;
	protected string	m_TerritoryName = string.Empty;

	void Awake()
	{
		// Handed over by the profile screen through AppGlobal before the scene change.
		AppGlobal.RecvUserIDForProfile(ref m_UserID);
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
