/*
 * Creates a short-lived helper object for notification setup and tears it down through a small
 * state machine. Create parents a persistent object under the global script object. Start sets the
 * state to NEXT, so the first Update logs and destroys the object. When
 * pushNotificationUpdate_dlgt handles a server reply, it records any error and also sets NEXT,
 * which leads to destruction on the next Update.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class NotificationSetupiOS : MonoBehaviour
{
    protected NotificationSetupiOS.State m_state;
    protected float m_timeout;

    /// <summary>
    /// If GlobalLoader returns no global object, no helper object or component is created.
    /// </summary>
    public static void Create()
    {
        GameObject globalScript = GlobalLoader.GetGlobalScript();
        if (globalScript != null)
        {
            GameObject gameObject = new GameObject("NotificationSetupiOS");
            gameObject.transform.parent = globalScript.transform;
            gameObject.AddComponent<NotificationSetupiOS>();
        }
    }

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
    }

    private void Start()
    {
        this.m_state = NotificationSetupiOS.State.NEXT;
    }

    private void Update()
    {
        switch (this.m_state)
        {
        case NotificationSetupiOS.State.INIT:
            break;
        // REGIST_WAIT is handled the same way as NEXT, while INIT and UPLOAD_WAIT wait for the
        // state to change.
        case NotificationSetupiOS.State.REGIST_WAIT:
            this.goNext();
            break;
        case NotificationSetupiOS.State.UPLOAD_WAIT:
            break;
        case NotificationSetupiOS.State.NEXT:
            this.goNext();
            break;
        }
    }

    protected void goNext()
    {
        BundleInfo.Log("NotificationSetupiOS:Destroy");
        UnityEngine.Object.Destroy(base.gameObject);
    }

    protected CIResponse pushNotificationUpdate_dlgt(ServerWebRequest req)
    {
        PushNotificationUpdate.Response response = new PushNotificationUpdate.Response();
        try
        {
            // Parsing and the result-code check share one try block, so a failure in either is
            // stored in response.error rather than thrown.
            ServerSimpleJSON serverSimpleJSON = new ServerSimpleJSON(req.stReturn, true);
            Dictionary<string, object> dict = serverSimpleJSON.parse();
            ServerUtility.CheckResultCode(dict, response);
        }
        catch (Exception ex)
        {
            if (ex != null)
            {
                response.error = ex.Message;
            }
            else
            {
                response.error = null;
            }
        }
        // This is set after both success and failure, so the next Update always destroys the
        // object.
        this.m_state = NotificationSetupiOS.State.NEXT;
        return response;
    }

    protected enum State : int
    {
        INIT,
        REGIST_WAIT,
        UPLOAD_WAIT,
        NEXT,
        MAX
    }
}
