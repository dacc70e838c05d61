/*
 * Search dialog for reports that exposes its toggles and text fields as typed properties for the
 * caller. A toggle reads as on when its state number equals the state named "ON", and coordinates
 * are parsed and clamped to ±99999. Start picks the labels from Mode and syncs the player and
 * location groups. Tapping search checks the player fields, then either goes on through TapOK or
 * shows the error dialog, which TapErrorDialog hides again.
 */
using System;
using UnityEngine;





	[AddComponentMenu("")]
	public class ReportSearchWindowScript : PoleGenericWindowScript
	{
	    public SpriteText m_TxtPlayerEnable;
	    public UIStateToggleBtn m_BtnPlayerEnable;
	    public UIStateToggleBtn m_BtnAttack;
	    public UIStateToggleBtn m_BtnDefense;
	    public SystemTextFieldScript m_PlayerName;
	    public UIButton m_BtnPlayerCollision;
	    public SpriteText m_TxtLocationEnable;
	    public UIStateToggleBtn m_BtnLocationEnable;
	    public UITextField m_LocationX;
	    public UITextField m_LocationY;
	    public UIButton m_BtnLocationCollision;
	    public SpriteText m_TxtTitle;
	    public SpriteText m_TxtAttack;
	    public SpriteText m_TxtDefense;
	    [SerializeField]
	    protected NinePartsWindow m_ErrorDialog;
	    [SerializeField]
	    protected SpriteText m_ErrorText;


	    /// <summary>
	    /// Needs to be set before Start runs, because Start chooses the title and side labels from
	    /// it.
	    /// </summary>
	    public ReportNS.CNetUserListRequest.MODE Mode
	    {
	        get; set;
	    }
	    public bool EnablePlayer
	    {
	        get {
	            // State indexes are looked up by name on every access, so the getter does not
	            // depend on the toggle's state order.
	            return (m_BtnPlayerEnable.StateNum==m_BtnPlayerEnable.GetStateIndex("ON"));
	        }
	        set {
	            m_BtnPlayerEnable.SetToggleState( value ? m_BtnPlayerEnable.GetStateIndex("ON") 
				                                                 : m_BtnPlayerEnable.GetStateIndex("OFF") );
	        }
	    }
	    public bool EnableLocation
	    {
	        get {
	            return (m_BtnLocationEnable.StateNum==m_BtnLocationEnable.GetStateIndex("ON"));
	        }
	        set {
	            m_BtnLocationEnable.SetToggleState( value ? m_BtnLocationEnable.GetStateIndex("ON") 
	                                                                : m_BtnLocationEnable.GetStateIndex("OFF") );
	        }
	    }
	    public bool Attack
	    {
	        get {
	            return (m_BtnAttack.StateNum==m_BtnAttack.GetStateIndex("ON"));
	        }
	        set {
	            m_BtnAttack.SetToggleState( value ? m_BtnAttack.GetStateIndex("ON") 
	                                                          : m_BtnAttack.GetStateIndex("OFF") );
	        }
	    }
	    public bool Defense
	    {
	        get {
	            return (m_BtnDefense.StateNum==m_BtnDefense.GetStateIndex("ON"));
	        }
	        set {
	            m_BtnDefense.SetToggleState( value ? m_BtnDefense.GetStateIndex("ON") 
	                                                           : m_BtnDefense.GetStateIndex("OFF") );
	        }
	    }
	    public string PlayerName
	    {
	        get {
	            return m_PlayerName.Text;
	        }
	        set {
	            m_PlayerName.Text = value;
	        }
	    }
	    public int LocationX
	    {
	        get {
	            return GetCoord(m_LocationX);
	        }
	        set {
	            m_LocationX.Text = value.ToString();
	        }
	    }
	    public int LocationY
	    {
	        get {
	            return GetCoord(m_LocationY);
	        }
	        set {
	            m_LocationY.Text = value.ToString();
	        }
	    }

	    /// <summary>
	    /// Non-numeric or empty text counts as 0, and the value is clamped to ±99999. For example
	    /// "123456" gives 99999, "-200000" gives -99999 and "abc" gives 0.
	    /// </summary>
	    private int GetCoord( UITextField textfield )
	    {
	        // 取得値のクランプ
	        var coord_str = textfield.Text;
	        int coord;
	        if (int.TryParse(coord_str, out coord) == false) {
	            coord = 0;
	        }
	        coord = Math.Min(99999, coord);
	        coord = Math.Max(-99999, coord);
	        return coord;
	    }
	    
	    private void EZKeyboardCommitDelegateX( IKeyFocusable control )
	    {
	        // テキストエディットの取得値クランプ処理は、やはりOpen/Closeで実行するしかないか..
	        var coord = GetCoord(m_LocationX);
	        m_LocationX.Text = string.Empty;
	        m_LocationX.Text = coord.ToString();
	    }
	    private void EZKeyboardCommitDelegateY( IKeyFocusable control )
	    {
	        // テキストエディットの取得値クランプ処理は、やはりOpen/Closeで実行するしかないか..
	        var coord = GetCoord(m_LocationY);
	        m_LocationY.Text = string.Empty;
	        m_LocationY.Text = coord.ToString();
	    }

		private void Start()
		{
	        // 名前入力制限をユーザー名用にする
	        m_PlayerName.m_UserName = true;
	        // Each commit delegate keeps the displayed coordinate inside the clamped range.
	        m_LocationX.SetCommitDelegate( EZKeyboardCommitDelegateX );
	        m_LocationY.SetCommitDelegate( EZKeyboardCommitDelegateY );
	        
	        if( Mode == ReportNS.CNetUserListRequest.MODE.ALLIANCE ){
	            m_TxtTitle.Text = MLTable.GetString( 2215 );
	            m_TxtAttack.Text = MLTable.GetString( 2218 );
	            m_TxtDefense.Text = MLTable.GetString( 2217 );
	        }else{
	            m_TxtTitle.Text = MLTable.GetString( 2216 );
	            m_TxtAttack.Text = MLTable.GetString( 2220 );
	            m_TxtDefense.Text = MLTable.GetString( 2219 );
	        }

	        UpdatePlayerEnable();
	        UpdateLocationEnable();
	    }
	    
	    /// <summary>
	    /// プレイヤー編集有効/無効状態の反映
	    /// </summary>
	    private void UpdatePlayerEnable()
	    {
	        bool enable = EnablePlayer;
	        // The collision button is active only while the player group is switched off.
	        m_BtnPlayerCollision.gameObject.SetActive( enable==false );
	        
	        var strid = (ushort)(enable ? 1264 : 1265);
	        m_TxtPlayerEnable.Text = MLTable.GetString( strid );
	    }
	    /// <summary>
	    /// 地点編集有効/無効状態の反映
	    /// </summary>
	    private void UpdateLocationEnable()
	    {
	        bool enable = EnableLocation;
	        m_BtnLocationCollision.gameObject.SetActive( enable==false );
	        
	        // String 1266 is shown when location search is on and 1267 when it is off.
	        var strid = (ushort)(enable ? 1266 : 1267);
	        m_TxtLocationEnable.Text = MLTable.GetString( strid );
	    }

	    /// <summary>
	    /// Both tap handlers only re-sync the label and collision button with the toggle's current
	    /// state.
	    /// </summary>
	    private void TapPlayerEnable()
	    {
	        UpdatePlayerEnable();
	    }
	    private void TapLocationEnable()
	    {
	        UpdateLocationEnable();
	    }
	    private void TapSearch()
	    {
	        // ★入力チェック
	        if( EnablePlayer ){
	            if( this.PlayerName == string.Empty ){
	                if( Attack == false && Defense == false ){
	                    m_ErrorText.Text = MLTable.GetString( 633 );
	                }else{
	                    m_ErrorText.Text = MLTable.GetString( 632 );
	                }
	                m_ErrorDialog.gameObject.SetActive( true );
	            }else if( Attack==false
	                && Defense==false ){
	                m_ErrorText.Text = MLTable.GetString( 631 );
	                m_ErrorDialog.gameObject.SetActive( true );
	            }
	        }
	        
	        // The dialog's active flag serves as the check result. An error dialog still open from
	        // an earlier tap also blocks the search until TapErrorDialog hides it.
	        if( m_ErrorDialog.gameObject.activeSelf==false ){
	            TapOK();
	        }else{
	            if( m_ErrorDialog.IsCreated ){
	                m_ErrorDialog.CreateWindow();
	            }
	        }
	    }
	    private void TapErrorDialog()
	    {
	        m_ErrorDialog.gameObject.SetActive( false );
	    }

	    private void OnDestroy()
	    {
	        // Focus is cleared only if it still points at one of the coordinate fields, so
	        // UIManager no longer refers to the destroyed fields.
	        m_PlayerName.Close();
	        if (UIManager.instance != null) {
	            if (UIManager.instance.FocusObject == m_LocationX) {
	                UIManager.instance.FocusObject = null;
	            }
	            if (UIManager.instance.FocusObject == m_LocationY) {
	                UIManager.instance.FocusObject = null;
	            }
	        }
	    }
	}
