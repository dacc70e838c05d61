/*
 * Loads one page of the viewed alliance's subordinates and rebuilds the scroll list from scratch,
 * both when the panel is enabled and on each page turn. CoRestart clears the list and requests
 * page m_Page. It then takes the page number the reply gives, adds one row per subordinate with
 * CallbackJump as the tap handler, and sets m_Mode to EM_NORMAL. TapPrev and TapNext act only in
 * that mode.
 */
using System.Collections;
using AllianceNS;
using UnityEngine;

// AllianceRequestPanelSlaveScript
/// <summary>
/// Lists the subordinate alliances of the alliance being viewed, a page at a time; a tap on a row
/// opens that alliance. The list is loaded each time the panel is shown.
/// </summary>
[AddComponentMenu("")]
public class AllianceRequestPanelSlaveScript : AllianceRequestPanelBaseScript
{
  //-- <Member/Table>--
  public UIScrollList       m_ScrollList;
  public ArrowSliderScript  m_Slider;
  public GameObject         m_PrefabItem;
  public SpriteText         m_TextPage;
  //--
  public SIM_AllianceManageSlave m_SimData;
  protected CNetManageSlave m_NetManageSlave = new CNetManageSlave();
  protected int m_Page = 1;

  //-- <Function>--
  void OnEnable(){
    Restart();
  }

  public void Restart(){
    StartCoroutine( CoRestart() );
  }

  private IEnumerator CoRestart(){
    m_Mode = EXEC_MODE.EM_INIT;
    // The list is cleared before the request, so a failed load leaves it empty instead of showing
    // the old page.
    m_ScrollList.ClearList(true);

    m_NetManageSlave.Init( AllianceContextScript.s_SIMAlliance.alliance_id, m_Page );
    yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageSlave ) );
    if( m_NetManageSlave.IsError() ){
      m_Mode = EXEC_MODE.EM_ERROR;
      yield break;
    }
    m_SimData = m_NetManageSlave.ResponseData.data;
    // Taking the page from the reply makes TapPrev and TapNext step from the page actually shown.
    m_Page = m_SimData.page;

    for( int c = 0; c < m_SimData.slaves.Length; c++ ){
      GameObject item = GameObject.Instantiate( m_PrefabItem ) as GameObject;
      item.SetActive( true );
      item.GetComponentInChildren<AllianceRequestItemSlaveScript>().Init( m_SimData.slaves[c], CallbackJump );
      m_ScrollList.AddItem( item );
    }
    if( m_TextPage != null ){
      m_TextPage.Text = string.Format( "{0}/{1}", m_SimData.page, m_SimData.page_max );
    }
    m_Slider.AdjustSlider();

    m_Mode = EXEC_MODE.EM_NORMAL;
  }

  // private
  private void CallbackJump( SIM_AllianceManageSlave.Slave data ){
    m_AppScript.ToSlave( data.alliance_id );
  }

  private void TapPrev(){
    // Example: on page 1 of 3, TapPrev does nothing and TapNext loads page 2. While a load runs,
    // m_Mode is EM_INIT, so both taps are ignored.
    if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page <= 1 ) return;
    m_Page--;
    Restart();
  }

  private void TapNext(){
    if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page >= m_SimData.page_max ) return;
    m_Page++;
    Restart();
  }
}
