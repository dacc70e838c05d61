/*
 * Defers building a list row's body until the second Update after the proxy is enabled, and
 * removes the body when the proxy is disabled. Init stores the row type, request and callbacks.
 * OnEnable starts a frame counter, Update advances it into a create flag, and LateUpdate consumes
 * the create and destroy flags. CreateBody instantiates the prefab under this transform, passes
 * the stored data to the row script, builds its window, rescans the list container and reapplies
 * clipping.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemAllianceProxyScript : MonoBehaviour
{
	private AllianceManageItemAllianceScript.Callback	m_CallbackYes;
	private AllianceManageItemAllianceScript.Callback	m_CallbackNo;
	private AllianceManageItemAllianceScript.Callback	m_CallbackProf;
	private SIM_AllianceManage.Request		m_Request;
	private AllianceManageItemAllianceScript.Type				m_Type;
	
	// Member
	public GameObject		m_PrefabBody;
	private GameObject		m_InstanceBody;

	private bool			m_bCreate;
	private bool			m_bDestroy;
	
	// Method

	protected int			m_EnableCt = -1;
	
	//--------------------------------------------------------------
	
	/// <summary>
	/// Init
	/// </summary>
	public void
	Init(AllianceManageItemAllianceScript.Type type,
		SIM_AllianceManage.Request request,
		AllianceManageItemAllianceScript.Callback cb_yes,
		AllianceManageItemAllianceScript.Callback cb_no,
		AllianceManageItemAllianceScript.Callback cb_prof)
	{
		m_Type			= type;
		m_Request		= request;
		m_CallbackYes	= cb_yes;
		m_CallbackNo	= cb_no;
		m_CallbackProf	= cb_prof;
	}


	public void OnEnable()
	{
		//有効
		m_EnableCt = 1;
	}
	
	//** OnDisable - カウントを無効
	public void OnDisable()
	{
		//無効
		m_EnableCt = -1;
		
		m_bDestroy = true;
	}
	
	private void Update()
	{
		if( m_EnableCt <= 0 ){
			return;
		}
		
		
		//カウント追加
		m_EnableCt++;
		
		
		// OnEnable sets 1, the first Update makes it 2, and the second makes it 3, which passes
		// this test. The body is therefore requested on the second Update after enabling, and the
		// counter returns to -1 so counting stops.
		if( m_EnableCt > 2 )
		{
			m_EnableCt = -1;
			
			//作る
			m_bCreate = true;
		}
	}
	
	//**追生成系はLateUpdateじゃないと、物理計算の関係上うまく行かない場合が多かった。
	private void LateUpdate()
	{
		if( m_bCreate )
		{
			m_bCreate = false;
			
			CreateBody();
		}
		
		if( m_bDestroy )
		{
			m_bDestroy = false;
			
			DestroyBody();
		}
	}
	
	public void CreateBody()
	{
		// Guards against a repeated create flag stacking a second body.
		if( m_InstanceBody != null){
			return;
		}
		
		//表示物Object
		m_InstanceBody =
			Instantiate(m_PrefabBody) as GameObject;
		
		//有効化
		m_InstanceBody.SetActive(  true );
		m_InstanceBody.transform.parent = transform;
		m_InstanceBody.transform.localPosition = Vector3.zero;
		
		AllianceManageItemAllianceScript script =
			m_InstanceBody.GetComponentInChildren<AllianceManageItemAllianceScript>();
		script.Init(m_Type, m_Request, m_CallbackYes, m_CallbackNo, m_CallbackProf );
		
		
		//表示用スクリプト
		NinePartsWindow npw = m_InstanceBody.GetComponentInChildren<NinePartsWindow>();
		npw.CreateWindow();
		
		ContainerScanChildren();
		
		//一覧システムを元に戻す
		RetryClipping();
	}
	
	// リストに張られているProxyの子を走査または再走査する。
	private void
	ContainerScanChildren()
	{
		if( !UIManager.Exists() )
		{
			return;
		}
		
		UIListItemContainer  container = GetComponent<UIListItemContainer>();
		
		if( container != null)
		{
			container.ScanChildren();
		}
		
	}
	private void
	RetryClipping()
	{
		UIListItemContainer  container	= GetComponent<UIListItemContainer>();
		if( container.Clipped) {
			container.ClippingRect = container.ClippingRect;
		}
	}
	
	//** DestroyBody
	public void
	DestroyBody()
	{
		
		if( m_InstanceBody == null)
		{
			return;
		}
		
		// The body is unparented before Destroy, which Unity defers to the end of the frame, so
		// the rescan below already runs without it as a child.
		m_InstanceBody.transform.parent = null;
		
		//破棄
		Destroy( m_InstanceBody);
		
		m_InstanceBody = null;
		
		ContainerScanChildren();
	}
}
