/*
 * Shows the alliance's towers one page at a time. CoRestart clears the list, requests m_Page
 * through CNetManageDungeon, adds one row per tower bound to CallbackTower, and sets m_Mode to
 * EM_NORMAL, or to EM_ERROR when the request fails. Every row uses the same prefab. Whether a tap
 * releases the tower or jumps to it is decided at tap time from the last loaded page's
 * release_enable flag. A confirmed release sends CNetManageDungeonRelease and then reloads the
 * page.
 */
using System.Collections;
using System.Collections.Generic;
using AllianceNS;
using UnityEngine;

[AddComponentMenu("")]

/// <summary>
/// Tab panel listing the towers the alliance holds, a page at a time. A tap on a tower gives it up
/// (after a confirmation) when the viewer may release towers, and otherwise jumps to it on the map.
/// </summary>
public class AllianceManagePanelTowerScript : AllianceManagePanelSelectBaseScript
{
	private static readonly string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	public SIM_AllianceManageDungeon m_SimData;

	public UIScrollList			m_ScrollList;
	public ArrowSliderScript	m_Slider;
	public GameObject			m_PrefabItem;
	public SpriteText			m_TextPage;

	protected CNetManageDungeon			m_NetManageDungeon = new CNetManageDungeon();
	protected CNetManageDungeonRelease	m_NetDungeonRelease = new CNetManageDungeonRelease();

	// 表示中のページ（1から）
	protected int m_Page = 1;
	//===============================================
	//関数郡
	//===============================================
	public void Restart()
	{
		StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
	private IEnumerator CoRestart()
	{
		// Marks a load as in progress so the paging taps refuse to start a second one.
		m_Mode = EXEC_MODE.EM_INIT;
		m_ScrollList.ClearList(true);

		// The viewer's own alliance: no id is sent.
		m_NetManageDungeon.Init( -1, m_Page );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageDungeon ) );
		if( m_NetManageDungeon.IsError() ){
			m_Mode = EXEC_MODE.EM_ERROR;
			yield break;
		}
		m_SimData = m_NetManageDungeon.ResponseData.data;
		// Keeps the page number the server answered with rather than the one asked for.
		m_Page = m_SimData.page;

		for( int c = 0; c<m_SimData.dungeons.Length; c++ ){
			GameObject item = GameObject.Instantiate( m_PrefabItem ) as GameObject;
			item.SetActive( true );
			item.GetComponentInChildren<AllianceManageItemDungeonScript>().Init( m_SimData.dungeons[c], CallbackTower );
			m_ScrollList.AddItem( item );
		}
		if( m_TextPage != null ){
			// For page 1 of 4 this reads 1/4.
			m_TextPage.Text = string.Format( "{0}/{1}", m_SimData.page, m_SimData.page_max );
		}
		m_Slider.AdjustSlider();

		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	//--------------------------------------------------------------------
	private void CallbackTower( SIM_AllianceManageDungeon.Dungeon data )
	{
		// A nonzero release_enable puts every row into release mode; zero passes the tower's lx
		// and ly to ToField instead.
		if( m_SimData.release_enable != 0 ){
			StartCoroutine( CoReleaseFlow( data ) );
		}
		else{
			m_AppScript.ToField( data.lx, data.ly );
		}
	}
	//--------------------------------------------------------------------
	private IEnumerator CoReleaseFlow( SIM_AllianceManageDungeon.Dungeon data )
	{
		GameObject window = GameObject.Instantiate( ResourceManager.Load( PrefabPath + "AlcWindow_ReleaseTower" ) ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );

		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if( script == null ){
			yield break;
		}
		// The dialog sets Status once a button is chosen; until then this checks again each frame.
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			yield return null;
		}
		// Copied out before Destroy so the decision survives the window's removal.
		AllianceWindowBaseScript.STATUS status = script.Status;
		GameObject.Destroy( window );
		if( status != AllianceWindowBaseScript.STATUS.OK ){
			yield break;
		}

		// Reached only after OK; the tower is named by dungeon_id, not by its map position.
		m_NetDungeonRelease.Init( data.dungeon_id );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetDungeonRelease ) );
		// Reloads either way so the list shows the server's state.
		yield return StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
	private void TapPrev()
	{
		// Page 1 is the floor, so a tap there is ignored, as is any tap while loading or after an
		// error.
		if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page <= 1 ){
			return;
		}
		m_Page--;
		Restart();
	}
	//--------------------------------------------------------------------
	private void TapNext()
	{
		if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page >= m_SimData.page_max ){
			return;
		}
		m_Page++;
		Restart();
	}
	//--------------------------------------------------------------------
	private void TapTower()
	{
		Tap();
		// Selecting the tab always restarts at page 1.
		m_Page = 1;
		Restart();
	}
}
