/*
 * Sends an arena unit entry request with a field, a unit number and a regulation. It also provides
 * the response type, which carries only the base result code and error.
 */
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimArenaUnitEntry
{
    public SimArenaUnitEntry()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, int unit_no, int regulation_id)
  {
  string url = ServerComWork.stBaseURL + "ArenaUnitEntry.do";
  WWWForm form = new WWWForm();
  // All three values are posted as given: field_id, unit_no, then regulation_id.
  form.AddField("field_id", field_id);
  form.AddField("unit_no",unit_no);
  form.AddField("regulation_id", regulation_id);

  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimArenaUnitEntry,
    isTerminator);

  return handle;
  }

}

  
public class SimArenaUnitEntryResponse : CIResponse
{
    public SimArenaUnitEntryResponse()
    {
        // res_code starts at 0 and error starts empty.
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        // A null argument returns at once, and no keys are read from a non-null one, so the
        // response keeps its constructor values.
        if (dict == null)
        {
            return;
        }
    }
}
