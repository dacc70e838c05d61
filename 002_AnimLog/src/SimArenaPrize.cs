/*
 * Sends an arena prize request for one index and defines the title, description and message it
 * returns.
 */
using UnityEngine;
using Shop;

  
public class SimArenaPrize
{
    public SimArenaPrize()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int idx)
  {
  string url = ServerComWork.stBaseURL + "ArenaPrize.do";
  WWWForm form = new WWWForm();
  // idx is posted unchanged, and this builder adds no other field.
  form.AddField("idx", idx);

  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimArenaPrize,
    isTerminator);

  return handle;
  }

}

  
/// <summary>
/// Filled by SimArenaPrizeResponse.Parse with three strings.
/// </summary>
public class SIM_ArenaPrize
{
    public string title;
    public string desc;
    public string msg;

    public SIM_ArenaPrize()
    {
    }
}
