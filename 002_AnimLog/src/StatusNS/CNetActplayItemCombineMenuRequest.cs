/*
 * A request to combine selected items into a base item. CreateRequest reads the selection and the
 * base id from the StatusEquipStrengthApplicartionScript on the object named "Application", then
 * sends them. The server reply is parsed into m_Response, which both ResponseData and
 * GetCIResponse expose. LoadResponseFile returns a bundled text response instead.
 */
using System;
using System.Collections.Generic;


namespace StatusNS
{
    public class CNetActplayItemCombineMenuRequest : Status.INetAccessRequest
    {
        protected SimActplayItemCombineMenuResponse m_Response = new SimActplayItemCombineMenuResponse();

        public SimActplayItemCombineMenuResponse ResponseData
        {
            get { return m_Response; }
        }

        public override CIResponse GetCIResponse()
        {
            return this.m_Response;
        }

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            int count = 0;
            // The array is always sent at its full length of 99. Slots past the number of selected
            // items keep the default value of 0.
            int[] array = new int[99];
            StatusEquipStrengthApplicartionScript application = UnityEngine.GameObject.Find("Application").GetComponent<StatusEquipStrengthApplicartionScript>();
            foreach (SIM_ItemList data in application.m_SelectItemDic.Values)
            {
                // The ids follow the dictionary's value enumeration order.
                array[count] = data.uniq_id;
                count++;
            }
            return SimActplayItemCombineMenu.callDelegate(true, dlgt, application.m_BaseUniqeID, array);
        }

        public override void Parse(Dictionary<string, object> dict)
        {
            m_Response.Parse(dict);
        }

        public override string LoadResponseFile()
        {
            UnityEngine.TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("ActplayItemEquipSet", typeof(UnityEngine.TextAsset))) as UnityEngine.TextAsset;
            string loadResponseFile = textAsset.text;
            textAsset = null;
            UnityEngine.Resources.UnloadUnusedAssets();
            return loadResponseFile;
        }

    }
}
