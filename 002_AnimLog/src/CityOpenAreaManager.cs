using UnityEngine;

/// <summary>
/// Opens an expandable area of the town: the one the player selected (City.ExtendAreaNo) or, when
/// a unit was sent here from the unit screen, the one its march names. On success the town is
/// reloaded; the manager removes itself when the reply is in.
/// </summary>
public class CityOpenAreaManager : MonoBehaviour
{
	private City	m_City;
	private int		m_AreaNo = -1;


	public void StartProc(AppGlobal.UnitToFieldMarchInfo info)
	{
		m_City = FindObjectOfType(typeof(City)) as City;
		m_AreaNo = (info != null) ? info.type : (m_City != null ? m_City.ExtendAreaNo : -1);
		if (m_AreaNo < 0)
		{
			Destroy(gameObject);
			return;
		}
		if (m_City != null)
		{
			m_City.Mode = City.EXEC_MODE.EM_OPEN_AREA_MENU;
		}

		WWWForm form = new WWWForm();
		form.AddField("field_id", AppGlobal.fieldID.ToString());
		form.AddField("area", m_AreaNo.ToString());
		if (info != null)
		{
			form.AddField("from_field_id", info.from_field_id.ToString());
			form.AddField("unit_idx", info.unit_idx.ToString());
		}
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = new ServerWebRequest(ServerComWork.stBaseURL + "CityAreaOpen.do", form, ServerComWork.hsHeader,
			AreaOpen_dlgt, ServerConst.RESPONSE_TYPE.SimCityAreaOpen, true);
		ServerWebAccessMain.Request(req);
	}

	private CIResponse AreaOpen_dlgt(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		if (req.isDone && req.error == null)
		{
			try
			{
				ServerSimpleJSON json = new ServerSimpleJSON(req.stReturn, true);
				ServerUtility.CheckResultCode(json.parse(), resp);
			}
			catch (System.Exception e)
			{
				resp.res_code = ServerConst.GetUnknownErrorCode();
				resp.error = e.Message;
			}
		}
		else
		{
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = req.error;
		}
		SimIndicator.Stop();

		if (m_City != null)
		{
			m_City.ExtendAreaNo = -1;
			if (resp.res_code == 0)
			{
				m_City.Mode = City.EXEC_MODE.EM_NORMAL;
				City.Reload();
			}
			else
			{
				m_City.DisplayErrorDialog(resp, true, City.EXEC_MODE.EM_NORMAL);
			}
		}
		Destroy(gameObject);
		return resp;
	}
}
