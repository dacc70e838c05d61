using UnityEngine;

/// <summary>
/// The root of "WorldSelect": asks for the world list and shows one button a world (World1, World2 ...);
/// a tap chooses that world, saves it in the settings and goes back to where the select was opened from.
/// </summary>
public class WorldSelect : MonoBehaviour
{
	private void Start()
	{
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(StartSequenceReq.callDelegate_WorldList(true, Delegate_WorldList, null));
	}

	private CIResponse Delegate_WorldList(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		foreach (SEQ_World world in StartSequenceReq.Parse_WorldList(req.stReturn, resp))
		{
			GameObject go = new GameObject("World" + world.world_id);
			go.transform.parent = transform;
			UIButton button = go.AddComponent<UIButton>();
			button.Text = world.name;
			int id = world.world_id;
			button.SetValueChangedDelegate(obj => Select(id));
		}
		IndicatorView.Stop();
		return resp;
	}

	private void Select(int world_id)
	{
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(StartSequenceReq.callDelegate_WorldSelect(true, ServerComWork.UserPrefs.GetKCID(),
			ServerComWork.UserPrefs.GetPassword(), world_id, Delegate_WorldSelect, null));
	}

	private CIResponse Delegate_WorldSelect(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		SEQ_World world = new SEQ_World();
		StartSequenceReq.Parse_WorldSelect(req.stReturn, resp, world);
		IndicatorView.Stop();
		if (resp.res_code != 0)
		{
			return resp;
		}
		ServerComWork.UserPrefs.SetWorld(world.world_id, world.name);
		ServerComWork.UserPrefs.Save();
		SceneManager.LoadLevel(AppGlobal.worldSelectOrigin == AppGlobal.WorldSelectOrigin.OPTION ? "Option" : "title");
		return resp;
	}
}
