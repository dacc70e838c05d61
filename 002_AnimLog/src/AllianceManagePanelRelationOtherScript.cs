/*
 * Shows the relation tabs for another alliance together with a list of explanatory lines, and
 * sends a relation change when a tab is tapped. Start takes one of two paths. When no frame window
 * exists yet, it builds the frame, stores the ids and builds the explanation rows. Otherwise it
 * only selects the tab that matches the stored relation. The tap methods map none, friendship,
 * inviolable and opposition to 0, 1, 2 and 3. is_changing allows only one change request in
 * flight, and a failed request reselects the stored tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AllianceNS;

public class AllianceManagePanelRelationOtherScript : UIPanel
{
	[SerializeField] protected BoxCollider2D boxInfoFrame;						// 外枠ウィンドウのパーツ

	[SerializeField] protected UIPanelTab[] listTypeTabs;						// 各種Tab
	
	[SerializeField] protected UIScrollList listComment;						// リストビュー
	[SerializeField] protected ArrowSliderScript listCommentSlider;				// リストビューのスライダー
	[SerializeField] protected GameObject objectCommentLine;					// 解説の各行
	
	[SerializeField] protected AllianceAppBaseScript m_AppScript;
	
	/// <summary>
	/// The relation last accepted by the server. A tap with the same value sends nothing.
	/// </summary>
	protected int request_relation_type;										// 現在の状態
	/// <summary>
	/// True while a change request is in flight. Further taps are ignored until it clears.
	/// </summary>
	protected bool is_changing;													// 切り替え中

	// ネットクラス
	protected CNetRelationAccept netRelationAccept = new CNetRelationAccept();	// 切り替え用クライアント

	//-------------------------------------------------------

	public override void Start()
	{
		base.Start();

		// While the object is inactive in the hierarchy, Start does nothing.
		if( gameObject.activeInHierarchy == true )
		{
			NinePartsWindow leftWindow = boxInfoFrame.GetComponentInChildren<NinePartsWindow>();
			// The absence of a frame window is what selects the first-time setup path.
			if( leftWindow == null )
			{
				// 外枠の初期化。
				NinePartsWindow.LoadPrefabWindow(UIPanel.FrameWindow, boxInfoFrame, 0.1f, false);

				// 基本データの初期化。
				netRelationAccept.alliance_id = AllianceContextScript.s_AllianceID;
				// The starting value comes from the alliance context, so a tap matching the
				// current relation is skipped.
				request_relation_type = AllianceContextScript.s_SIMAlliance.relation_type;
				is_changing = false;

				// listCommentの準備。
				objectCommentLine.gameObject.SetActive(true);

				// The explanation text is split on newlines into one row per line. An empty line
				// gets placeholder text with its text object hidden, so the row stays as a blank
				// gap.
				string[] commentStrs = MLTable.GetString(2263).Split('\n');			// @MLL 交渉解説
				foreach( string ilst in commentStrs )
				{
					// The template is active only while it is being cloned, so the clones start
					// active and the template ends hidden.
					GameObject addObject = GameObject.Instantiate( objectCommentLine ) as GameObject;
					SpriteText spriteText = addObject.GetComponentInChildren<SpriteText>();
					if (ilst != string.Empty)
					{
						spriteText.Text = ilst;
					}
					else
					{
						spriteText.Text = "8";
						spriteText.gameObject.SetActive(false);
					}

					listComment.AddItem(addObject);
				}
				objectCommentLine.gameObject.SetActive(false);
				// The slider is adjusted after every row has been added.
				listCommentSlider.AdjustSlider();
			}
			else
			{
				// On the later path, selects the tab at index relation_type from the context.
				listTypeTabs[AllianceContextScript.s_SIMAlliance.relation_type].Value = true;
			}
		}
		else
		{
			// 処理なし。
		}
	}

	/// <summary>
	/// Releases the frame window and clears the explanation list when this object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		// 外枠の解放。
		NinePartsWindow.UnloadPrefabWindow(boxInfoFrame.GetComponentInChildren<NinePartsWindow>());
		// listCommentの解放。
		listComment.ClearList(true);
	}

	// 関係値変更の試行。
	protected void TryRelationTypeChange(int _request_relation_type)
	{
		// Example: when the stored value is 1, tapping friendship sends nothing. Tapping
		// opposition with no request in flight sends 3.
		if( request_relation_type != _request_relation_type && is_changing == false )
		{
			is_changing = true;
			StartCoroutine( CoTryRelationTypeChange( _request_relation_type ) );
		}
	}

	// 関係値を変更する。
	protected IEnumerator CoTryRelationTypeChange(int _request_relation_type)
	{
		// 通信開始
		netRelationAccept.relation_type = _request_relation_type;
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( netRelationAccept ) );
		// 通信終了
		if( netRelationAccept.IsError() == false )
		{
			// On success both the shared context and the local value take the new relation.
			AllianceContextScript.s_SIMAlliance.relation_type = _request_relation_type;
			request_relation_type = _request_relation_type;
		}
		else
		{
			// On failure the tab for the unchanged context relation is selected again, so the tabs
			// match the server state.
			listTypeTabs[AllianceContextScript.s_SIMAlliance.relation_type].Value = true;
		}

		// 切り替え完了。
		is_changing = false;

		// is_changing has already been cleared before this final one-frame wait.
		yield return null;
	}

	// ボタンTap。
	private void TapFriendship()
	{
		TryRelationTypeChange( 1 );
	}

	private void TapInviolable()
	{
		TryRelationTypeChange( 2 );
	}

	private void TapOpposition()
	{
		TryRelationTypeChange( 3 );
	}

	private void TapNone()
	{
		TryRelationTypeChange( 0 );
	}
}
