/*
 * Builds and parses the network request that sells the items chosen on the warehouse screen.
 * CreateRequest reads the selection from the StatusWareApplicationScript on the object named
 * Application. The response is parsed into m_Response, which ResponseData exposes.
 */
using System;
using System.Collections.Generic;
using Status;

namespace StatusNS {
    // 店売り通信
    public class CNetActplayItemSellRequest : Status.INetAccessRequest
    {
        protected SimActplayItemSellResponse m_Response = new SimActplayItemSellResponse();
        public SimActplayItemSellResponse ResponseData { get { return m_Response; }}
        
        public override CIResponse GetCIResponse()
        {
            return m_Response;
        }

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            int i = 0;
            // Fixed room for 99 ids; slots past the selection stay 0, and more than 99 selected
            // items would overflow the array.
            int[] cList = new int[ 99 ];
            StatusWareApplicationScript wareScript = UnityEngine.GameObject.Find( "Application" ).GetComponent< StatusWareApplicationScript >();
            foreach( SIM_ItemList selectList in wareScript.m_SelectItemDic.Values ){
                cList[i] = selectList.uniq_id;
                ++i;
            }

            return SimActplayItemSell.callDelegate(true, dlgt, cList);
        }

        public override void Parse(Dictionary<string, object> dict)
        {
            m_Response.Parse(dict);
        }

        public override string LoadResponseFile()
        {
            // A copy of the ItemSell text asset is read and its reference dropped, then unused
            // assets are unloaded to free it.
            UnityEngine.TextAsset ta = UnityEngine.Object.Instantiate(ResourceManager.Load("ItemSell", typeof(UnityEngine.TextAsset))) as UnityEngine.TextAsset;
            string file_content = ta.text;
            ta = null;
            UnityEngine.Resources.UnloadUnusedAssets();
            return file_content;
        }
    }
}
