/*
 * Turns a card copy into a temporary draggable button and manages its life. Initialize adds or
 * reuses a UnitEditUIButtonScript sized to the card sprite, wires the input and drag/drop
 * delegates, and hides the original card through UnitEditCardLinkScript. A drag Begin sets drag
 * mode; Dropped forwards the button and m_IsUnitCard to the stored action; CancelDone, RELEASE,
 * TAP, or RELEASE_OFF outside a drag call releaseCardButton, which shows the original again and
 * destroys this object. Update also reverts and destroys it after more than a second with no
 * pointer on the button outside a drag.
 */
using UnityEngine;
using System;

public class UnitEditCardDraggedScript : MonoBehaviour
{
    public Material m_Material;

	private Action<IUIObject, bool> m_DroppedAction;
	private bool  m_IsUnitCard;
	private bool  m_DragMode;
	private bool  m_Release;
    private UIButton m_Button;
    /// <summary>
    /// Seconds without pointer input while not dragging. Both delegates reset it to 0 on any event.
    /// </summary>
    private float m_NoInputCounter;

    void Awake()
    {
        m_NoInputCounter = 0.0f;
    }

    void Start( )
    {
        m_NoInputCounter = 0.0f;
    }

    void Update()
    {
        POINTER_INFO pi = new POINTER_INFO( );
        // This only runs while the UI manager exists, GetPointer reports no pointer for the
        // button, and no drag has begun. Once m_DragMode is set it is never cleared, so after a
        // drag has started the timeout no longer applies.
        if( UIManager.Exists() && ! UIManager.instance.GetPointer(m_Button, ref pi) && ! m_DragMode )
        {
            m_NoInputCounter += Time.deltaTime;
            // For example, at 60 frames per second about 61 frames with no input pass the
            // one-second limit. The original card is then shown again and this object destroyed,
            // without going through releaseCardButton.
            if( m_NoInputCounter > 1.0f )
            {
                UnitEditCardLinkScript linkScript = gameObject.GetComponent<UnitEditCardLinkScript>();
                linkScript.Revert();
                GameObject.Destroy( gameObject );
            }
        }
    }
    
    //--------------------------------------.
	public void Initialize( Action<IUIObject, bool> droppedAction, GameObject targetGameObject, bool isUnitCard )
    {
        m_DroppedAction = droppedAction;
        m_IsUnitCard    = isUnitCard;

        //----------------------------------.
        // ボタンの設定.
        UnitEditUIButtonScript buttonScript  = gameObject.GetComponent<UnitEditUIButtonScript>();
        // Reuses a button already on the object, or adds one, so Initialize works either way.
        if( buttonScript == null )
            buttonScript = gameObject.AddComponent<UnitEditUIButtonScript>();
        m_Button = buttonScript;
        CardSpriteSizeScript cardSprite = transform.GetComponentInChildren<CardSpriteSizeScript>();
        buttonScript.width  = cardSprite.Width;
        buttonScript.height = cardSprite.Height;
        buttonScript.autoResize = true;

        buttonScript.SetDragDropDelegate( OnEZDragDropDelegate );
        buttonScript.SetInputDelegate( OnEZInputDelegate );
        buttonScript.IsDraggable = true;
        // The button's own colour is cleared, so what shows comes from the material and child
        // sprite rather than the button tint.
        buttonScript.SetColor( Color.clear );

        // マテリアルの設定.
        MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
        meshRenderer.material = m_Material;

        // マウスがドラッグできるようにコリジョンの大きさを大きくする.
        BoxCollider collider = gameObject.GetComponent<BoxCollider>();
        collider.center = new Vector3(0f, 0f, (0f));    
        // The collider matches the button's width and height with zero depth, so the whole card
        // area can be grabbed.
        collider.size = new Vector3(buttonScript.width, buttonScript.height, (0f));

        // 元のカードを非表示にする.
        UnitEditCardLinkScript linkScript = gameObject.GetComponent<UnitEditCardLinkScript>();
        // The link is made with SetActive as its change delegate; Revert in releaseCardButton or
        // the Update timeout undoes it.
        linkScript.SetChangeDelegate( UnitEditCardStateScript.SetActive );
        linkScript.Link( targetGameObject, false );

        m_NoInputCounter = 0.0f;
	}

    //--------------------------------------.
    private void releaseCardButton( IUIObject obj )
    {
        // m_Release makes the release run once, since both an input RELEASE or TAP and a
        // CancelDone can arrive for the same card.
        if( m_Release ) return;
        m_Release = true;

        // Clears the TouchMask that the Dropped event set, then undoes the link, destroys the
        // button and leaves drag mode.
        UnitEditApplicationScript.TouchMask = false;
        // 元のカードを表示.
        UnitEditCardLinkScript linkScript = obj.gameObject.GetComponent<UnitEditCardLinkScript>();
        linkScript.Revert();
        deleteDragDropCardButton( obj );
        UnitEditApplicationScript.DragMode = false;
        UnitEditApplicationScript.UpdateTutorial( false );
    }

    //--------------------------------------.
    private void deleteDragDropCardButton( IUIObject obj )
    {
        UnitEditUIButtonScript buttonScript  = obj as UnitEditUIButtonScript;
        buttonScript.IsDraggable = false;
        GameObject.Destroy( obj.gameObject );
    }

    //--------------------------------------.
    private void OnEZInputDelegate( ref POINTER_INFO ptr )
    {
        m_NoInputCounter = 0.0f;

        switch( ptr.evt )
        {
        //----------------------------------
        case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            // While a drag is running, RELEASE_OFF is ignored and the drag/drop events decide how
            // it ends.
            if( ! m_DragMode )
            {
                releaseCardButton( ptr.targetObj );
            }
            break;

        //----------------------------------
        // EZDragDropDelegateにイベントが来ずに、
        // InputDelegateにRELEASEやTAPが来たら、ドラッグアンドドロップは終了.
        case POINTER_INFO.INPUT_EVENT.RELEASE:
        case POINTER_INFO.INPUT_EVENT.TAP:
            releaseCardButton( ptr.targetObj );
            break;

        //----------------------------------
        default:
            break;
        }
    }

    //--------------------------------------.
    private void OnEZDragDropDelegate( EZDragDropParams parms )
    {
        m_NoInputCounter = 0.0f;

        switch( parms.evt )
        {
        //----------------------------------
        // ドラッグ開始.
        case EZDragDropEvent.Begin:
            m_DragMode = true;
            UnitEditApplicationScript.DragMode = true;
            UnitEditApplicationScript.UpdateTutorial( true );
            break;

        //----------------------------------
        // ドロップされた時.
        case EZDragDropEvent.Dropped:
            // TouchMask is set before the drop action runs and is cleared again in
            // releaseCardButton.
            UnitEditApplicationScript.TouchMask = true;
            if( m_DroppedAction != null )
            {
                // The action gets the dragged button and whether it is a unit card. If none was
                // given, the drop does nothing here.
                m_DroppedAction( parms.dragObj, m_IsUnitCard );
            }
            break;

        //----------------------------------
        // ドラッグ終了.
        case EZDragDropEvent.CancelDone:
            releaseCardButton( parms.dragObj );
            break;

        //----------------------------------
        default:
            break;
        }
    }
}
