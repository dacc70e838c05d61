/*
 * Sends a stored Playbit tid to the server once and then removes itself. Create parents a
 * persistent object under the global script object. Start enters UPLOAD_WAIT and launches CoStart,
 * which waits until the web access layer reports ready and then issues the request with
 * playbit_send_dlgt as its callback. The callback records any parse or result-code error, clears
 * the stored code, and sets NEXT so the following Update destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PlaybitSend : MonoBehaviour
{
    protected PlaybitSend.State m_state;

    public static void Create()
    {
        GameObject globalScript = GlobalLoader.GetGlobalScript();
        if (globalScript != null)
        {
            GameObject gameObject = new GameObject("PlaybitSend");
            gameObject.transform.parent = globalScript.transform;
            gameObject.AddComponent<PlaybitSend>();
        }
    }

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
    }

    private IEnumerator CoStart()
    {
        // Polls once per frame until Wakeup returns true, while Update idles in UPLOAD_WAIT.
        while (!ServerWebAccessMain.Wakeup())
        {
            yield return null;
        }
        string tid = NativeService.GetPlaybitParamTid();
        ServerWebRequest req = SimPlaybit.callDelegate(false, new ServerWebRequest.ResponseDelegate(this.playbit_send_dlgt), tid);
        ServerWebAccessMain.Request(req);
        yield break;
    }

    private void Start()
    {
        this.m_state = PlaybitSend.State.UPLOAD_WAIT;
        base.StartCoroutine(this.CoStart());
    }

    private void Update()
    {
        switch (this.m_state)
        {
        case PlaybitSend.State.INIT:
            break;
        case PlaybitSend.State.UPLOAD_WAIT:
            break;
        case PlaybitSend.State.NEXT:
            this.goNext();
            break;
        }
    }

    protected void goNext()
    {
        BundleInfo.Log("PlaybitSend:Destroy");
        UnityEngine.Object.Destroy(base.gameObject);
    }

    protected CIResponse playbit_send_dlgt(ServerWebRequest req)
    {
        SimPlaybitResponse simPlaybitResponse = new SimPlaybitResponse();
        try
        {
            ServerSimpleJSON serverSimpleJSON = new ServerSimpleJSON(req.stReturn, true);
            Dictionary<string, object> dict = serverSimpleJSON.parse();
            ServerUtility.CheckResultCode(dict, simPlaybitResponse);
        }
        catch (Exception ex)
        {
            if (ex != null)
            {
                simPlaybitResponse.error = ex.Message;
            }
            else
            {
                simPlaybitResponse.error = null;
            }
        }
        // This runs whether or not the reply parsed, so the stored code is cleared even after an
        // error.
        NativeService.ClearPlaybitCode();
        // Leaving UPLOAD_WAIT is what allows Update to call goNext.
        this.m_state = PlaybitSend.State.NEXT;
        return simPlaybitResponse;
    }

    protected enum State : int
    {
        INIT,
        UPLOAD_WAIT,
        NEXT,
        MAX
    }
}
