/*
 * Drives the item-sell screen. On Start it blacks out the screen and sends the sell request
 * through m_NetAccess. On success it fades in while input is locked; on error it fades out and
 * loads StatusTop instead. WaitFadeOut and TapCity both lock input and leave it locked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Status;
using StatusNS;

[AddComponentMenu("")]
public class StatusItemSellApplicationScript : MonoBehaviour
{
    // 外部UI
    public UIManager m_uiManager = null;
    protected GameObject m_OuterUI = null;

    // 通信管理スクリプト
    public StatusNetAccessScript m_NetAccess = null;
    protected CNetActplayItemSellRequest m_StatusItemSellRequest = new CNetActplayItemSellRequest();

    //-----------------------------------------------
    // CoStart
    //-----------------------------------------------
    IEnumerator CoStart()
    {
        FadeManager.SetBlack();
        if (m_NetAccess)
        {
            yield return StartCoroutine(m_NetAccess.Access(m_StatusItemSellRequest));
        }

        // An error skips the fade-in and leaves this scene for StatusTop.
        if (m_StatusItemSellRequest.IsError())
        {
            StartCoroutine(WaitFadeOut("StatusTop"));
            yield break;
        }


        if (m_uiManager)
        {
            // Input stays locked for the 0.5 s fade-in and is released only after the wait.
            m_uiManager.LockInput();
        }

        FadeManager.BlackIn( 0.5f );
        yield return new WaitForSeconds(0.5f);

        if (m_uiManager)
        {
            m_uiManager.UnlockInput();
        }
    }

    IEnumerator WaitFadeOut( string next_scene )
    {
        if (m_uiManager)
        {
            m_uiManager.LockInput();
        }

        FadeManager.BlackOut( 0.5f ); 
        yield return new WaitForSeconds(0.5f);       
        SceneTransitionScript.LoadLevel(next_scene);
    }


    // ------------------------------------------------------------
    // Startメソッド
    // ------------------------------------------------------------
    void Start()
    {
        StartCoroutine(CoStart());
    }

    private void TapCity()
    {
        UICommon comm = GetComponent<UICommon>();
        if( comm ){
            if (m_uiManager)
            {
                m_uiManager.LockInput();
            }

            // SendMessage on the component reaches every script on this GameObject that has a
            // PushCityButton method.
            comm.SendMessage("PushCityButton");
        }
    }
}
