/*
 * Two report-list requests built on CNetUserListRequest. They pass its m_type and m_page to
 * different server calls. The alliance variant can also read a bundled text response from
 * resources instead of the server.
 */
using System;

using Status;


namespace ReportNS
{
    public class CNetAllianceListRequest : CNetUserListRequest
    {

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            return SimReportAllianceReportList.callDelegate(true, dlgt, m_type, m_page);
        }

        public override string LoadResponseFile()
        {
            // The loaded asset is instantiated as a copy and its text is read.
            UnityEngine.TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("lormenia_response/AllianceReportList", typeof(UnityEngine.TextAsset))) as UnityEngine.TextAsset;
            string loadResponseFile = textAsset.text;
            textAsset = null;
            // The reference is dropped first so that unloading unused assets can free the copy.
            UnityEngine.Resources.UnloadUnusedAssets();
            return loadResponseFile;
        }
    }



    public class CNetArenaListRequest : CNetUserListRequest
    {

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            return SimReportArenaReportList.callDelegate(true, dlgt, m_type, m_page);
        }
    }
}
