/*
 * Builds the history book detail request: posts world_id and season_id as integer form fields to
 * HistoryBookDetail.do and tags it RESPONSE_TYPE.SimHistoryBookDetail so the reply reaches the
 * caller's delegate.
 */
using UnityEngine;

// 歴史書詳細情報取得API
public class SimHistoryBookDetail
{
    public SimHistoryBookDetail()
    {
    }

    // delegate版(CS_Connect_Commonの継承を使用せずに通信)
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int world_id, int season_id)
    {
        string url2 = ServerComWork.stBaseURL + "HistoryBookDetail.do";

        WWWForm wwwform = new WWWForm();
        // These AddField calls take the ints directly, unlike the other requests that pass
        // ToString values.
        wwwform.AddField("world_id", world_id);
        wwwform.AddField("season_id", season_id);

        ServerWebRequest req = new ServerWebRequest(
                url2,
                wwwform,
                ServerComWork.hsHeader,
                dlgt,
                ServerConst.RESPONSE_TYPE.SimHistoryBookDetail,
                isTerminator);

        return req;
    }
}
