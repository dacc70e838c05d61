using UnityEngine;

// 部隊編成の開始
public class SimUnitEditStarter
{
	/// <summary>
	/// Asks for the monsters, commanders and units to edit (MonsterView.do, the full form of
	/// MonsterViewMini.do). The target field is sent only when above zero; reinforcement and
	/// monster-lair marches add their flags.
	/// </summary>
	public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
	                                            int field_id, bool isReinforce, bool isMonsterLair)
	{
		string url = ServerComWork.stBaseURL + "MonsterView.do";
		WWWForm form = new WWWForm();
		if (field_id > 0) form.AddField("to_field_id", field_id.ToString());
		if (isReinforce) form.AddField("reinforcement", "1");
		if (isMonsterLair) form.AddField("monster_lair", "1");

		return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditStarter, isTerminator, errDlgt);
	}
}
