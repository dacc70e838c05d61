/*
 * Shows two unit rows side by side, left and right, each with its own info plate and drag checker.
 * Awake builds the plates, unit slots and a shared text font. Setup then fills both rows from the
 * same database list and shows index 0 on both plates, passing them the font made in Awake. Each
 * Update polls the two drag checkers, refreshes the plate of a row whose index moved, and bars the
 * other row from that index through SkipIndex. If both rows still land on one index, the unmoved
 * row is nudged up or down. Cards in either row accept drops only onto the two rows, and each
 * plate's auto-set button sends a server request guarded by m_Lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEditLayoutViewUUScript : UnitEditLayoutBase
{
	// ================================================================

	public Transform				m_RootTransform;
	public Transform				m_InfoRootLTransform;
	public Transform				m_InfoRootRTransform;
	public Transform				m_UnitRootLTransform;
	public Transform				m_UnitRootRTransform;
	public UnitEditUnitDragCheckScript				m_UnitLDragCheckScript;
	public UnitEditUnitDragCheckScript				m_UnitRDragCheckScript;
	public GameObject				m_SharedSystemFont2Prefab;			// Shared System Font 2 Prefab
	public TextWriterScript			m_TextWriter;

	// ============================------------------------------------

	SharedSystemFont2Script			m_SharedSystemFont = null;			// Shared System Font 2 Instance
	/// <summary>
	/// Last index read from the left drag checker. It is -1 after Setup, so the next Update treats
	/// any checker index other than -1 as a change.
	/// </summary>
	int								m_UnitLIndex = -1;
	int								m_UnitRIndex = -1;
	/// <summary>
	/// Set while an auto-set dialog or its server request is pending. Every exit of that dialog and
	/// request clears it again.
	/// </summary>
	bool							m_Lock;

	// ================================================================
	//
	// public
	//
	// ================================================================

	//
	// Awake
	//
	void Awake()
	{
		// ボタン初期化。
		System.Action unitLAutoSet = delegate()
		{
			// The delegate reads m_UnitLIndex when the button is pressed, not when Awake runs, so
			// it passes the index shown at that moment.
			setUnitAuto( m_UnitRootLTransform, m_UnitLIndex );
		};
		
		System.Action unitRAutoSet = delegate()
		{
			setUnitAuto( m_UnitRootRTransform, m_UnitRIndex );
		};

		// 情報プレート生成。
		UnitEditUnits.InstantiateInfoPlate( m_InfoRootLTransform, unitLAutoSet, !UnitEditApplicationScript.IsCitySortie() );
		UnitEditUnits.InstantiateInfoPlate( m_InfoRootRTransform, unitRAutoSet, !UnitEditApplicationScript.IsCitySortie() );

		// ユニット生成。
		UnitEditUnits.InstantiateUnit( m_UnitRootLTransform, false );	// false拡張しない(L)
		UnitEditUnits.InstantiateUnit( m_UnitRootRTransform, true );	// true拡張する(R)
		
		// サークル削除。
		UnitEditUnits.ClearUnitLayout( m_UnitRootLTransform );
		UnitEditUnits.ClearUnitLayout( m_UnitRootRTransform );
		
		// ドラッグ確認スクリプトセットアップ。
		m_UnitLDragCheckScript.Setup();
		m_UnitRDragCheckScript.Setup();

		// 共有テキスト作成。
		m_SharedSystemFont = createSharedSystemFont( 256, 64, new Vector2( 256, 32 ) );
	}
		
	//
	// Start
	//
	void Start()
	{
		// ルート移動。
		float standardOrthographicSize = AppGlobal.GetStandardOrthographicSize();
		// Only y changes. It is set to the positive standard orthographic size, while the menu bar
		// places its root at the negative of the same value.
		m_RootTransform.position = new Vector3( m_RootTransform.position.x, standardOrthographicSize, m_RootTransform.position.z );
	}

	//
	// Update
	//
	void Update()
	{
		// Previous indexes are kept so the swap step below can tell which row moved and in which
		// direction.
		int backUnitLIndex = m_UnitLIndex;
		int backUnitRIndex = m_UnitRIndex;
		// Gathers changes from both rows so that WriteText runs at most once per frame.
		bool textDirtyFlag = false;
		
		if( m_UnitLIndex != m_UnitLDragCheckScript.UnitIndex )
		{
			m_UnitLIndex = m_UnitLDragCheckScript.UnitIndex;
			UnitEditUnits.ChangeInfoPlate( m_InfoRootLTransform, m_UnitRootLTransform, m_UnitLIndex, m_SharedSystemFont, m_TextWriter );
			
			m_UnitRDragCheckScript.SkipIndex = m_UnitLIndex;	// 同一ユニット無効。
			textDirtyFlag = true;
		}
		
		if( m_UnitRIndex != m_UnitRDragCheckScript.UnitIndex )
		{
			m_UnitRIndex = m_UnitRDragCheckScript.UnitIndex;
			UnitEditUnits.ChangeInfoPlate( m_InfoRootRTransform, m_UnitRootRTransform, m_UnitRIndex, m_SharedSystemFont, m_TextWriter );
			
			m_UnitLDragCheckScript.SkipIndex = m_UnitRIndex;	// 同一ユニット無効。
			textDirtyFlag = true;
		}
		
		if( textDirtyFlag )
		{
			m_TextWriter.WriteText();
		}
		
		// 位置入れ替え。
		if( m_UnitLIndex == m_UnitRIndex )
		{
			if( backUnitLIndex != m_UnitLIndex )
			{
				if( backUnitLIndex > m_UnitLIndex )
				{
					if( !m_UnitRDragCheckScript.MoveUpRequest() )
					{
						m_UnitRDragCheckScript.MoveDownRequest();
					}
				}
				else
				{
					if( !m_UnitRDragCheckScript.MoveDownRequest() )
					{
						m_UnitRDragCheckScript.MoveUpRequest();
					}
				}
			}
			else
			if( backUnitRIndex > m_UnitRIndex )
			{
				if( !m_UnitLDragCheckScript.MoveUpRequest() )
				{
					m_UnitLDragCheckScript.MoveDownRequest();
				}
			}
			else
			{
				if( !m_UnitLDragCheckScript.MoveDownRequest() )
				{
					m_UnitLDragCheckScript.MoveUpRequest();
				}
			}
		}
	}

	//
	// 自動設定ボタン。
	//
	void setUnitAuto( Transform unitTransform, int unit )
	{
		// A press while a dialog or request is still open is ignored.
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;
		
		System.Action<UnitEditCommonDefine.UserData> executeParam = delegate( UnitEditCommonDefine.UserData _userData )
		{
			// The slot is found by its child name, "Unit " followed by the index the button passed
			// in.
			GameObject cardGameObject = unitTransform.FindChild( "Unit " + unit ).gameObject;
			UnitEditUnitDataHolderScript holder = cardGameObject.GetComponent<UnitEditUnitDataHolderScript>();

			// 現在の編成を取得。
			int fieldId		= 0;
			int unitIndex	= 0;
			// A slot with no data sends field id 0 and unit index 0.
			if( holder.Data != null )
			{
				fieldId		= holder.Data.GetFieldId();
				unitIndex	= holder.Data.GetUnitIndex();
			}
			
			System.Action callbackSucceed = delegate()
			{
				m_Lock = false;
			};
			
			System.Action callbackCanceled = delegate()
			{
				m_Lock = false;
			};

			ServerWebRequest.ErrorDelegate callbackError = delegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
			{
				m_Lock = false;
			};

			// Constructing the updater is the only step taken here. Each of its three callbacks
			// clears m_Lock.
			UnitEditUpdater.MonsterUnitAutoSet updater = new UnitEditUpdater.MonsterUnitAutoSet( callbackError, callbackSucceed, callbackCanceled, fieldId, unitIndex );
		};
		
		// Cancelling the dialog also releases the lock, so the button can be used again.
		System.Action<UnitEditCommonDefine.UserData> cancelParam = delegate( UnitEditCommonDefine.UserData _userData )
		{
			m_Lock = false;
		};
		
		UnitEditApplicationScript.OpenOkCancelWindow( UnitEditCommonDefine.MessageType.UnitAutoSet, executeParam, cancelParam );
	}

	//
	// 共有テキスト作成。
	//
	SharedSystemFont2Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize )
	{
		// The instance is sized through Create first, then parented under this view and moved to
		// its position.
		GameObject go = Instantiate( m_SharedSystemFont2Prefab ) as GameObject;
		SharedSystemFont2Script script = go.GetComponent<SharedSystemFont2Script>();
		
		script.Create( textAreaSizeX, textAreaSizeY, spriteSize );
		go.transform.parent		= transform;	// 子へ。
		go.transform.position	= transform.position;
		
		return script;
	}

	// ================================================================

	public override void Setup( UnitEditDataBaseScript dataBaseScript )
	{
		// Resetting to -1 makes the next Update see a change against each drag checker and rebuild
		// both plates.
		m_UnitLIndex = -1;
		m_UnitRIndex = -1;
		initUnits( dataBaseScript );
		initInfoButton();
	}

	void initUnits( UnitEditDataBaseScript dataBaseScript )
	{
		// Both rows get the same unit list and field data for the current FieldId; only the card
		// option callback differs.
		List<UnitEditUnitData> unitDataList = dataBaseScript.GetUnitList( UnitEditApplicationScript.FieldId );
		UnitEditFieldData fieldData = dataBaseScript.GetFieldData( UnitEditApplicationScript.FieldId );

		// ユニット生成。
		UnitEditUnits.SetUnitLayout( m_UnitRootLTransform, unitDataList, fieldData, UnitEditInstantiateCard.InstantiateCardButtonOfUnits, SetCardOptionL );
		UnitEditUnits.SetUnitLayout( m_UnitRootRTransform, unitDataList, fieldData, UnitEditInstantiateCard.InstantiateCardButtonOfUnits, SetCardOptionR );
	}

	void initInfoButton()
	{
		// Both plates start at index 0 regardless of the drag checkers. Update replaces them once
		// it reads a checker index that differs.
		UnitEditUnits.ChangeInfoPlate( m_InfoRootLTransform, m_UnitRootLTransform, 0, m_SharedSystemFont, m_TextWriter );
		UnitEditUnits.ChangeInfoPlate( m_InfoRootRTransform, m_UnitRootRTransform, 0, m_SharedSystemFont, m_TextWriter );
	}
	
	// ================================================================
	//
	// private
	//
	// ================================================================

	void SetCardOptionL( GameObject cardGameObject )
	{
		// レベルアップ有効。
		UnitEditInstantiateCard.SetLevelUp( cardGameObject );
		
		// ニューマークは出さない。
		UnitEditInstantiateCard.SetState( cardGameObject, false, true, false );
		
		// ドラッグ。
		UnitEditCardDragDropDelegateHolderScript holder = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		
		// Emptying the card-file list and refilling the unit list leaves the two rows as the only
		// drop targets.
		holder.cardsFileFuncSetList.Clear();	// カード置き場には行けない。
		holder.unitsFuncSetList.Clear();

		//  左右共に入れ替え。
		holder.unitsFuncSetList.Add(
			new UnitEditCardDragDropDelegateHolderScript.FuncSet(
				CalcDropTargetPositionOfUnitsR,
				GetDroppedFormDataOfUnitsR
			)
		);
		
		// The card's own row is added after the opposite row. Right-row cards use the reverse
		// order.
		holder.unitsFuncSetList.Add(
			new UnitEditCardDragDropDelegateHolderScript.FuncSet(
				CalcDropTargetPositionOfUnitsL,
				GetDroppedFormDataOfUnitsL
			)
		);

		// スキル・攻撃クエストには行けない。
		holder.targetCardFuncSetList.Clear();
		
		// The card and all its children move to the Character layer.
		int layer = LayerMask.NameToLayer( "Character" );
		GameObjectUtility.SetLayerRecursively( cardGameObject.transform, layer );
	}

	void SetCardOptionR( GameObject cardGameObject )
	{
		// レベルアップ有効。
		UnitEditInstantiateCard.SetLevelUp( cardGameObject );

		// ニューマークは出さない。
		UnitEditInstantiateCard.SetState( cardGameObject, false, true, false );

		// ドラッグ。
		UnitEditCardDragDropDelegateHolderScript holder = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		
		holder.cardsFileFuncSetList.Clear();	// カード置き場には行けない。
		holder.unitsFuncSetList.Clear();
		
		//  左右共に入れ替え。
		holder.unitsFuncSetList.Add(
			new UnitEditCardDragDropDelegateHolderScript.FuncSet(
				CalcDropTargetPositionOfUnitsL,
				GetDroppedFormDataOfUnitsL
			)
		);
		
		holder.unitsFuncSetList.Add(
			new UnitEditCardDragDropDelegateHolderScript.FuncSet(
				CalcDropTargetPositionOfUnitsR,
				GetDroppedFormDataOfUnitsR
			)
		);

		// スキル・攻撃クエストには行けない。
		holder.targetCardFuncSetList.Clear();
		
		int layer = LayerMask.NameToLayer( "Character" );
		GameObjectUtility.SetLayerRecursively( cardGameObject.transform, layer );
	}

	Vector3[] CalcDropTargetPositionOfUnitsL()
	{
		// Uses the checker's live UnitIndex rather than m_UnitLIndex, which only catches up in the
		// next Update.
		return UnitEditUnits.CalcDropTargetPosition( m_UnitRootLTransform, m_UnitLDragCheckScript.UnitIndex );
	}

	Vector3[] CalcDropTargetPositionOfUnitsR()
	{
		return UnitEditUnits.CalcDropTargetPosition( m_UnitRootRTransform, m_UnitRDragCheckScript.UnitIndex );
	}

	UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfUnitsL( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
	{
		// まずは自分の列を確認。
		UnitEditCommonDefine.UnitFormData formData = UnitEditUnits.GetDroppedFormData( cardPosition, screenPositionArray, m_UnitRootLTransform, m_UnitLDragCheckScript.UnitIndex, cardData );

		// ドロップしました。
		// 交換時に返却リクエスト出さないように。
		if( formData != null )
		{
			// A null result is returned as is. Only a found slot gets dropCheck cleared.
			formData.dropCheck = false;
		}
		
		return formData;
	}

	UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfUnitsR( Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData )
	{
		// まずは自分の列を確認。
		UnitEditCommonDefine.UnitFormData formData = UnitEditUnits.GetDroppedFormData( cardPosition, screenPositionArray, m_UnitRootRTransform, m_UnitRDragCheckScript.UnitIndex, cardData );
		
		// ドロップしました。
		// 交換時に返却リクエスト出さないように。
		if( formData != null )
		{
			formData.dropCheck = false;
		}

		return formData;
	}
}
