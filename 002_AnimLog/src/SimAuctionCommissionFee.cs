/*
 * Requests the commission fee for a given auction price and defines the holder for the returned
 * fee.
 */
using UnityEngine;
using Shop;

  
public class SimAuctionCommissionFee
{
    public SimAuctionCommissionFee()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int price)
    {
        string url = ServerComWork.stBaseURL + "AuctionCommissionFee.do";
        WWWForm form = new WWWForm();
        // The price is posted unchanged as the only field.
        form.AddField("price", price);
        
        ServerWebRequest handle = new ServerWebRequest(
            url,
            form,
            ServerComWork.hsHeader,
            dlgt,
            ServerConst.RESPONSE_TYPE.SimAuctionCommissionFee,
            isTerminator);
        
        return handle;
    }

}

  
/// <summary>
/// Holds the single fee value returned for the posted price.
/// </summary>
public class SIM_AuctionCommissionFee
{
    public int fee;
    public SIM_AuctionCommissionFee()
    {
    }
}
