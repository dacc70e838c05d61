/*
 * Lists the alliances this alliance has relations with, grouped by type and fetched from the
 * server, showing one type at a time by tab. Each row has a name plate that opens that alliance
 * and, for players with authority, a delete button. After a confirm dialog the delete button sends
 * relation type 0 for that alliance. A deletion does not fetch again: matching cached entries get
 * index -1 and the list is rebuilt, and CreateList skips negative indexes. While is_connecting is
 * true, CreateList shows no rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AllianceNS;

public class AllianceManagePanelRelationScript : UIPanel
{
	[SerializeField] protected BoxCollider2D listTop;					// 一覧の外枠
	[SerializeField] protected UIScrollList listBase;					// 一覧
	[SerializeField] protected ArrowSliderScript listSlider;			// 一覧のスライダー

	/// <summary>
	/// Stays inactive except while CreateList clones it.
	/// </summary>
	[SerializeField] protected GameObject listItemBase;					// 一覧に出力される対象の予め用意されたクローン

	/// <summary>
	/// The confirm dialog is sized to this box, and the cancel handler finds the dialog as its
	/// child.
	/// </summary>
	[SerializeField] protected BoxCollider2D boxConfirmDialog;			// これは同盟トップからロードされる
	
	[SerializeField] protected AllianceManageAppScript m_AppScript;
	
	/// <summary>
	/// 1 means friendship, 2 inviolable and 3 opposition in CreateList. Any other value shows an
	/// empty list.
	/// </summary>
	protected int relation_type;										// 現在表示されている値
	/// <summary>
	/// True during a fetch or delete, and CreateList builds no rows meanwhile.
	/// </summary>
	protected bool is_connecting;										// 通信中
	
	// ネットクラス
	protected CNetManageRelation netRelationList = new CNetManageRelation();		// 一覧取得用クライアント
	/// <summary>
	/// alliance_id is set when a delete button is tapped, and relation_type is forced to 0 when the
	/// request is sent.
	/// </summary>
	protected CNetRelationAccept netRelationAccept = new CNetRelationAccept();	// 削除用クライアント

	//-------------------------------------------------------

	public override void Start()
	{
		base.Start();

		if( gameObject.activeInHierarchy == true )
		{
			NinePartsWindow leftWindow = listTop.GetComponentInChildren<NinePartsWindow>();
			// Start takes one of two paths. The first run, with no frame yet, builds the frame and
			// hides the template. A later run fetches the list.
			if( leftWindow == null )
			{
				// 外枠を作成。
				NinePartsWindow.LoadPrefabWindow(UIPanel.FrameWindow, listTop, 0.1f, false);

				// ダミーオブジェクトを非表示。
				listItemBase.SetActive( false );
			}
			else
			{
				// Opposition is the tab shown first. is_connecting is set before the fetch starts,
				// so a tab tap during the fetch shows an empty list.
				relation_type = 3;
				is_connecting = true;
				StartCoroutine( CoTryRelationGetList( AllianceContextScript.s_SIMAlliance.alliance_id ) );
			}
		}
		else
		{
			// 処理なし。
		}
	}

	private void OnDestroy()
	{
		// listの解放。
		DestroyList();
		// 外枠の解放。
		NinePartsWindow.UnloadPrefabWindow(listTop.GetComponentInChildren<NinePartsWindow>());
	}

	// List全削除。
	protected void DestroyList()
	{
		listBase.ClearList(true);
	}

	// 関係値一覧取得の試行。
	protected IEnumerator CoTryRelationGetList(int _alliance_id)
	{
		// 通信開始
		netRelationList.alliance_id = _alliance_id;
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( netRelationList ) );
		// 通信終了
		is_connecting = false;
		// On error no list is built, and the cached response stays as it was.
		if( netRelationList.IsError() == false )
		{
			// リスト生成。
			CreateList();
		}
		
		yield return null;
	}

	// 関係値削除の試行。
	protected IEnumerator CoTryRelationDeleteList()
	{
		// 通信開始
		netRelationAccept.relation_type = 0;
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( netRelationAccept ) );
		// 通信終了
		is_connecting = false;
		if( netRelationAccept.IsError() == false )
		{
			// Marks the deleted alliance in all three cached lists rather than fetching again,
			// then rebuilds the current tab from the cache.
			EasyDeleteList( netRelationList.ResponseData.opposition_list, netRelationAccept.alliance_id );
			EasyDeleteList( netRelationList.ResponseData.friendship_list, netRelationAccept.alliance_id );
			EasyDeleteList( netRelationList.ResponseData.inviolable_list, netRelationAccept.alliance_id );
			
			// リスト生成。
			CreateList();
		}

		yield return null;
	}

	// 指定Listの指定IDを-1に仮設定。
	protected void EasyDeleteList( SimAllianceManageRelationResponse.AllianceDetail[] _list, int _alliance_id )
	{
		// A null list is ignored. Every entry whose id matches gets index -1, which CreateList
		// treats as removed.
		if( _list != null )
		{
			foreach( SimAllianceManageRelationResponse.AllianceDetail list in _list )
			{
				if( list.alliance_id == _alliance_id )
				{
					list.index = -1;
				}
			}
		}
	}

	// リストビューを作る。
	protected void CreateList()
	{
		// 一旦削除
		DestroyList();
		
		// The list stays null while connecting or for an unknown relation_type. In that case the
		// rows are only cleared and the slider adjusted.
		SimAllianceManageRelationResponse.AllianceDetail[] list = null;
		// 指定リスト
		if( is_connecting == false )
		{
			if( relation_type == 3 )
			{
				list = netRelationList.ResponseData.opposition_list;
			}
			else if( relation_type == 1 )
			{
				list = netRelationList.ResponseData.friendship_list;
			}
			else if( relation_type == 2 )
			{
				list = netRelationList.ResponseData.inviolable_list;
			}
		}

		// リスト生成。
		if( list != null )
		{
			// ダミーオブジェクト表示。
			listItemBase.SetActive( true );
			
			// Entries with a negative index were removed locally and get no row.
			foreach( SimAllianceManageRelationResponse.AllianceDetail ilst in list )
			{
				// インデックスが-1は仮設定なので無視。
				if( ilst.index >= 0 )
				{
					// ダミーをクローンして中身を書き込み。
					GameObject addObject = GameObject.Instantiate( listItemBase ) as GameObject;

					// ItemBaseに枠を付加。
					BoxCollider2D itemBase = addObject.GetComponent<BoxCollider2D>();
					if( itemBase != null )
					{
						NinePartsWindow.LoadPrefabWindow(3, itemBase, 0.1f, false);
					}

					// 順位書き込み。
					SpriteText indexText = addObject.transform.FindChild("IndexText").
						GetComponent<SpriteText>();
					// Each label is a text table string, a space and the value. Example: index 5
					// gives the rank label followed by " 5".
					indexText.Text = MLTable.GetString( 1531 ) + " " + ilst.index.ToString();
					// レベル書き込み。
					SpriteText levelText = addObject.transform.FindChild("LevelText").
						GetComponent<SpriteText>();
					levelText.Text = MLTable.GetString( 1530 ) + " " + ilst.level.ToString();
					// 人数書き込み。
					SpriteText memberNumText = addObject.transform.FindChild("MemberNumText").
						GetComponent<SpriteText>();
					memberNumText.Text = MLTable.GetString( 1532 ) + " " + ilst.member_num.ToString();
					// 座標書き込み。
					SpriteText positionText = addObject.transform.FindChild("PositionText").
						GetComponent<SpriteText>();
					// Example: field_x 12 and field_y 34 give "(12,34)".
					positionText.Text = "(" + ilst.field_x.ToString() +
						"," + ilst.field_y.ToString() + ")";

					// 同盟名プレート。
					CommonObjectDelegateInt namePlate = addObject.transform.FindChild("NamePlate").
						GetComponent<CommonObjectDelegateInt>();
					// The plate passes the alliance id back to DelegateNamePlate through
					// unique_num.
					namePlate.unique_delegate = DelegateNamePlate;
					namePlate.unique_num = ilst.alliance_id;
					// 名前。
					SystemText_Active2Script allianceName = namePlate.GetComponentInChildren<SystemText_Active2Script>();
					allianceName.Text = ilst.name;
					// 無効な同盟は名前プレートを押せなくする。
					if( ilst.is_valid == false )
					{
						CommonButton namePlateButton = namePlate.gameObject.GetComponent<CommonButton>();
						// Invalid alliances keep their name plate but it cannot be pressed.
						namePlateButton.controlIsEnabled = false;
					}

					// 削除ボタン。
					CommonObjectDelegateInt deleteButton = addObject.transform.FindChild("DeleteButton").
						GetComponent<CommonObjectDelegateInt>();
					// 権限を持つものはボタンを機能させる。
					if( m_AppScript.is_relation_authority == true )
					{
						// Only with relation authority does the delete button get its handler and
						// id. Otherwise it is hidden.
						deleteButton.unique_delegate = DelegateDeleteButton;
						deleteButton.unique_num = ilst.alliance_id;
					}
					// 権限を持たないものは削除を出来なくする処理。
					else
					{
						deleteButton.gameObject.SetActive(false);
					}
					
					// 国旗。
					NationalFlag nationalFlag = addObject.transform.FindChild("NationalFlagL").GetComponent<NationalFlag>();
					nationalFlag.Initialize( ilst.nation_id, true );

					// オブジェクトをリストに追加。
					listBase.AddItem( addObject );
				}
			}
			// ダミーオブジェクト非表示。
			listItemBase.SetActive( false );
		}

		// スライダー調整。
		listSlider.AdjustSlider();
	}

	// 該当のAllianceIDの構造体が居たら以降の処理を止める。
	protected SimAllianceManageRelationResponse.AllianceDetail GetAllianceDetail( int _alliance_id )
	{
		// まだ取得が完了していなかったら取得情報が無いからnullを返す。
		if( netRelationList.ResponseData != null )
		{
			// Searches opposition, then friendship, then inviolable, and returns the first match.
			SimAllianceManageRelationResponse.AllianceDetail result;
			// 敵対していたら面識状態なので根本的に同盟情報は取得できるという前提。
			result = GetAllianceDetail( netRelationList.ResponseData.opposition_list, _alliance_id );
			if( result != null )
			{
				return result;
			}
			result = GetAllianceDetail( netRelationList.ResponseData.friendship_list, _alliance_id );
			if( result != null )
			{
				return result;
			}
			result = GetAllianceDetail( netRelationList.ResponseData.inviolable_list, _alliance_id );
			return result;
		}

		// 取得情報自体がnull。
		return null;
	}
	
	// 指定AllianceIDが有ったら指定構造体で中断。
	protected SimAllianceManageRelationResponse.AllianceDetail GetAllianceDetail(SimAllianceManageRelationResponse.AllianceDetail[] _alliance_list, int _alliance_id)
	{
		// Linear scan that returns the first entry with the id. It returns null for a null list or
		// when nothing matches.
		if( _alliance_list != null )
		{
			foreach( SimAllianceManageRelationResponse.AllianceDetail ilst in _alliance_list )
			{
				if( ilst.alliance_id == _alliance_id )
				{
					return ilst;
				}
			}
		}
		return null;
	}
	
	// 指定していない場合は空文字が返る。
	protected string GetAllianceName( int _alliance_id )
	{
		// Returns an empty string when no response has arrived yet or the id is in none of the
		// lists.
		SimAllianceManageRelationResponse.AllianceDetail detail = GetAllianceDetail( _alliance_id );
		if( detail != null )
		{
			return detail.name;
		}
		return string.Empty;
	}

	// 同盟名プレート。
	private void DelegateNamePlate(int _unique_num)
	{
		// Stores the tapped alliance id together with the screen to return to, then requests the
		// alliance boot scene.
		AppGlobal.SetAllianceID( _unique_num, "AllianceManage" );
		m_AppScript.RequestChangeScene( "AllianceBoot" );
	}

	// 解消ボタンが押されるメソッド。判定用のダイアログをリソースから拝借。
	private void DelegateDeleteButton(int _unique_num)
	{
		// netRelationAcceptに渡す値を保存。
		netRelationAccept.alliance_id = _unique_num;
		
		// ダイアログを作りつつ入力値に合わせた設定にする。
		GenericWindow dialog = GenericWindow.LoadPrefab();
		// ×ボタンは無し。
		dialog.m_IsCloseButton = false;
		// 背景に黒く塗るのをやる。
		dialog.m_IsBgPlate = true;
		// OK,Cancel有効。
		dialog.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		// ウィンドウのサイズ。
		dialog.LinkBoxCollider(boxConfirmDialog, 0f);
		// 解消確認のメッセージ。
		dialog.m_Text = MLTable.GetString(655).Replace("[ALLIANCE_01]", GetAllianceName(_unique_num));
		// OKボタンが押された時に呼ぶメソッド。
		UIButton okButton = dialog.m_OkButton.GetComponent<UIButton>();
		// The id is stored before the dialog opens, so OK deletes the alliance tapped last. The
		// message has the alliance's name put in place of the placeholder. Both buttons invoke
		// their handlers on this object by method name.
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "DelegateDeleteButtonDecide";
		// Cancelボタンが押された時に呼ぶメソッド。
		UIButton cancelButton = dialog.m_CancelButton.GetComponent<UIButton>();
		cancelButton.scriptWithMethodToInvoke = this;
		cancelButton.methodToInvoke = "DelegateDeleteButtonCancel";
	}

	// 解消中止。
	private void DelegateDeleteButtonCancel()
	{
		// ダイアログを取得。
		GenericWindow dialog = boxConfirmDialog.GetComponentInChildren<GenericWindow>();
		// ダイアログを消去。
		UnityEngine.Object.Destroy( dialog.gameObject );
	}

	// 解消決定。
	private void DelegateDeleteButtonDecide()
	{
		// ダイアログを消去する。
		DelegateDeleteButtonCancel();

		// その後は通信をするぞ。
		is_connecting = true;
		// The dialog is removed first. is_connecting is then set so the list shows no rows until
		// the delete request finishes.
		StartCoroutine( CoTryRelationDeleteList() );
	}

	// 以下はタブの選択によって引かれるので"同期関数型"。
	private void TapFriendship()
	{
		// Switching tabs only changes relation_type and rebuilds the list from the cached
		// response, with no network request.
		relation_type = 1;
		CreateList();
	}

	private void TapInviolable()
	{
		relation_type = 2;
		CreateList();
	}

	private void TapOpposition()
	{
		relation_type = 3;
		CreateList();
	}
}
