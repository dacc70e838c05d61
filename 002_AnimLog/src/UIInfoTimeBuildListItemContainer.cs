/*
 * One row of the construction-time list, built by UIInfoTimeFacility.AddFacilityData. Its cancel
 * button opens a confirmation window. OK sends a build-cancel request with the batch and field
 * ids, and the reply either reloads the city or shows the City error dialog. The row closes the
 * shared window only if it opened it, including when the row is destroyed.
 */
using UnityEngine;


public class UIInfoTimeBuildListItemContainer : UIListItemContainer
{
    private SimUI m_SimUI = null;

	CityTileDataBase.Type	m_TileType;
	int						m_FieldId;
	long					m_BatchId;
	
	/// <summary>
	/// True only while a confirmation opened by this row is showing, so CloseSimWindow never closes
	/// a window that another caller opened.
	/// </summary>
	bool					m_SimWindowOpenSelf = false;

	private void CloseSimWindow()
	{
		if (!m_SimWindowOpenSelf) return;
        m_SimUI.m_SimWindow.Close();
		m_SimWindowOpenSelf = false;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		// A row destroyed while the window is open closes it only if this row opened it.
		if( m_SimUI.m_SimWindow.IsOpen() ) {
			// ウインドウ開放責任を持っている場合のみ閉じる
			CloseSimWindow();
		}
	}

	public void SetParameter(CityTileDataBase.Type tile_type, int field_id, long batch_id)
	{
        // SetParameter must run before any button press or OnDestroy, because this is where
        // m_SimUI is found.
        m_SimUI = GameObject.FindObjectOfType(typeof(SimUI)) as SimUI;
        
        m_TileType = tile_type;
        m_FieldId = field_id;
        m_BatchId = batch_id;
	}

	private void PushBuildCancelButton()
	{
		string msg = MLTable.GetString(38);
		msg = msg.Replace("[SHISETSU_01]", m_TileType.name);
		
		m_SimUI.m_SimWindow.Open ( msg, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke ( this, "PushBuildCancelConfirmOkButton" );
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke ( this, "PushBuildCancelConfirmCancelButton" );
		
		m_SimWindowOpenSelf = true;
	}
	
	private void PushBuildCancelConfirmOkButton()
	{
		// The busy indicator starts, then the cancel request is sent with the batch and field ids;
		// TileBuildCancel_dlgt handles the reply.
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
        ServerWebRequest request = SimCityTileBuildCancel.callDelegate(
			true, TileBuildCancel_dlgt, m_BatchId, m_FieldId );
		ServerWebAccessMain.Request( request );
	}
	
	private CIResponse TileBuildCancel_dlgt( ServerWebRequest req )
	{
        SimCityTileBuildCancel.Response response = new SimCityTileBuildCancel.Response();
        response.Parse(req.stReturn);
		if( response.res_code == 0 ) {
			// The town reloads: its tasks, and this list with them, come back without the cancelled build.
			City.Reload();
		} else {
			// On failure the City component shows its error dialog for the response.
			GameObject go = GameObject.Find("City");
			City city = go.GetComponentInChildren<City>();
			city.DisplayErrorDialog(response, false, City.EXEC_MODE.TILE_BUILD_IMMEDIATE_SHIMIN);
		}
		// The window is closed after success or failure alike.
		CloseSimWindow();
		return response;
	}

	private void PushBuildCancelConfirmCancelButton()
	{
		CloseSimWindow();
	}

}
