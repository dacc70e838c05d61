/*
 * Scene controller for one history-book page. CoStart either waits for a running prefetch and
 * takes its result from CProfileHistoryPrefetch, or requests the detail itself for the world and
 * season in ProfileContextScript. On error it sends the city-button message. Otherwise it fills
 * the window, shows the next and previous buttons for positive ids, fades in and then unlocks
 * input. Navigation taps write the target ids to ProfileContextScript, ask for a prefetch of the
 * next scene, fade out and load it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[AddComponentMenu("")]
public class ProfileHistoryApplicationScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
		
		EM_MAX,
	}
	protected EXEC_MODE			m_Mode;
	public ProfileNetAccessScript	m_NetAccess;

	public UIManager			m_uiManager;

	public ProfileHistoryWindowItemScript		m_TextScript;
	public UIButton				m_BtnNext;
	public UIButton				m_BtnPrev;

	bool	m_StartFlow;

	protected ProfileNS.CNetHistoryBookDetailRequest m_NetHistoryBookDetailRequest = new ProfileNS.CNetHistoryBookDetailRequest();

	IEnumerator WaitPrefetch(){
		// Waits frame by frame until the shared prefetch is no longer BUSY, then replaces the
		// request object with the prefetched one and resets CommonPrefetch.
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY){
			yield return null;
		}
		//データ引継ぎ
		m_NetHistoryBookDetailRequest = CProfileHistoryPrefetch.s_Result;
		CommonPrefetch.Reset ();
		yield break;
	}

	void Awake()
	{
		// Both buttons stay hidden until the data shows which neighbouring entries exist.
		m_BtnNext.gameObject.SetActive( false );
		m_BtnPrev.gameObject.SetActive( false );
	}	

	IEnumerator CoStart()
	{
		FadeManager.SetBlack();
		//プリフェッチせず来ていたら無理やり通信
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE) {
			yield return StartCoroutine( WaitPrefetch() );
        }else if( m_NetAccess ){
			m_NetHistoryBookDetailRequest.Init( ProfileContextScript.s_WorldID, ProfileContextScript.s_SeasonID );
			yield return StartCoroutine( m_NetAccess.Access( m_NetHistoryBookDetailRequest ) );
        }
		
		// On error the screen is shown at once and left through the city button, skipping the rest
		// of the setup.
		if( m_NetHistoryBookDetailRequest.IsError() ){
			FadeManager.BlackIn(0);
			TapCity();
			yield break;
		}
		if( m_uiManager ){
			// Input stays locked while the page is filled and during the 0.2 second fade-in.
			m_uiManager.LockInput();
		}
		// An id above 0 means a neighbouring entry exists; 0 or less hides that button.
		m_BtnNext.gameObject.SetActive( m_NetHistoryBookDetailRequest.ResponseData.data.next_world_id > 0);
		m_BtnPrev.gameObject.SetActive( m_NetHistoryBookDetailRequest.ResponseData.data.prev_world_id > 0);
		m_TextScript.Set( m_NetHistoryBookDetailRequest.ResponseData.data );

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds( 0.2f );
		if( m_uiManager ){	
			m_uiManager.UnlockInput();
		}
	}
	
	void	Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		// The back slot pushed and registered here is unregistered and popped in OnDestroy, in
		// reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapReturn );

		StartCoroutine( CoStart() );
	}

	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( TapReturn );
		QuitManager.PopBackDelegate();
	}

	void	TapMenu()
	{
		UICommon uicommon = GetComponent<UICommon>();
		if( uicommon ){
			uicommon.SendMessage( "PushOtherButton" );
		}
	}

	void	TapCity()
	{
		UICommon uicommon = GetComponent<UICommon>();
		if( uicommon ){
			uicommon.SendMessage( "PushCityButton" );
		}
	}

	void TapEpilogue()
	{
		AppGlobal.EpilogueSeqOrigin = AppGlobal.EPILOGUE_SEQ_ORIGIN.HISTORY;
		AppGlobal.EpilogueWorldId = m_NetHistoryBookDetailRequest.ResponseData.data.history_book.world_id;
		AppGlobal.EpilogueSeasonId = m_NetHistoryBookDetailRequest.ResponseData.data.history_book.season_id;
		
		StartCoroutine( WaitFadeOut( "Ending" ) );
	}

	IEnumerator OtherHisotry( int world_id, int season_id )
	{
		// m_StartFlow blocks a second navigation while one is running, so repeated taps start only
		// one transition.
		if( m_StartFlow ){ yield break; }
		m_StartFlow = true;
		
		// The ids are written to the shared context before the same scene is reloaded, and CoStart
		// reads them there.
		ProfileContextScript.s_WorldID = world_id;
		ProfileContextScript.s_SeasonID = season_id;
		
		yield return StartCoroutine( WaitFadeOut( "ProfileHistory" ) );
		m_StartFlow = false;
		yield break;
	}

	void TapNext()
	{
		StartCoroutine( OtherHisotry( m_NetHistoryBookDetailRequest.ResponseData.data.next_world_id, m_NetHistoryBookDetailRequest.ResponseData.data.next_season_id ) );
	}

	void TapPrevious()
	{
		StartCoroutine( OtherHisotry( m_NetHistoryBookDetailRequest.ResponseData.data.prev_world_id, m_NetHistoryBookDetailRequest.ResponseData.data.prev_season_id ) );
	}

	void TapReturn()
	{
		StartCoroutine( WaitFadeOut( "ProfileTop" ) );
	}


	
	IEnumerator WaitFadeOut( string next_scene )
	{
		// The prefetch is requested before the fade-out; when the target is ProfileHistory, its
		// CoStart waits for the prefetch if it is still busy.
		CNetworkPrefetch.instance.Prefetch( next_scene );
		if( m_uiManager ){	
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
}
