/*
 * Sends the arena duel entry request and defines the data it returns.
 */
using UnityEngine;
using Shop;

  
public class SimArenaDuelEntry
{
    public SimArenaDuelEntry()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int regulation_id)
  {
  string url = ServerComWork.stBaseURL + "ArenaDuelEntry.do";
  WWWForm form = new WWWForm();
  // regulation_id is posted as given; this builder adds no other field.
  form.AddField("regulation_id", regulation_id);

  // Uses the six-argument constructor, unlike the list builders, which pass a trailing null.
  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimArenaDuelEntry,
    isTerminator);

  return handle;
  }

}

  
/// <summary>
/// Plain holder filled by SimArenaDuelEntryResponse.Parse. Each array stays null when the response
/// has no entries for it.
/// </summary>
public class SIM_ArenaDuelEntry
{
    public int win_max;
    public int field_id;
    public string regulation;
    public string play_code;
    public SIM_Monster[] monsters;
    public SIM_Commander[] commanders;
    public SIM_MonsterUnit[] units;
    public SIM_ArenaDuelEntry()
    {
    }
}
