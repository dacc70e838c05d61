/*
 * Alliance variant of CNetUserLookRequest: it builds its server request through
 * SimReportAllianceReportLook from the inherited report id, type and page. LoadResponseFile
 * instead returns the text of a copied bundled UserReportLook asset, then unloads unused assets.
 */
using UnityEngine;

namespace ReportNS
{
	public class CNetAllianceLookRequest : CNetUserLookRequest
	{
		public CNetAllianceLookRequest()
		{
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimReportAllianceReportLook.callDelegate(true, dlgt, m_report_id, m_type, m_page);
		}

		public override string LoadResponseFile()
		{
			var text = UnityEngine.Object.Instantiate(ResourceManager.Load("lormenia_response/UserReportLook", typeof(TextAsset))) as TextAsset;
			var ret = text.text;
			text = null;
			Resources.UnloadUnusedAssets();
			return ret;
		}
	}
}
