using UnityEngine;

public class SimActplayItemCombineMenu
{
	/// <summary>
	/// Asks for the combine (strengthen) menu of the base item with the picked material items.
	/// Every slot of the material array is sent as one material_id field, unused slots (0)
	/// included; a null array sends none.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int base_uniq_id, int[] material_ids)
	{
		string req_url = ServerComWork.stBaseURL + "ActplayItemCombineMenu.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("base_uniq_id", base_uniq_id);
		if (material_ids != null)
		{
			for (int i = 0; i < material_ids.Length; i++)
			{
				form.AddField("material_id", material_ids[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineMenu, isTerminator);
	}
}
