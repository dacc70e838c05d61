/*
 * Sets up a card in the current-info area as a transparent, non-draggable input button sized to
 * its child card sprite, and handles its pointer events. Pressing an active card starts a
 * countdown on the card's counter, which calls the zero-count callback with the card. Releasing
 * cancels the countdown. A drag that actually moves cancels it and marks a restart, and the next
 * no-change event restarts it if the card is still active. A tap cancels the countdown and opens
 * the window for whichever data was given to Initialize.
 */
using System;
using UnityEngine;

/// <summary>
///  上部の現在の情報カードエリアにアタッチしているスクリプト
/// </summary>
public class UnitEditCardOnListScript : MonoBehaviour {
    public Material m_Material;
    /// <summary>
    /// Set when a moving drag cancels a running countdown, so that the next NO_CHANGE event
    /// restarts the count instead of dropping the long press. It is cleared on release.
    /// </summary>
    bool m_Restart = false;
    private Action<GameObject> m_CountZeroDelegate;
    private UnitEditMonsterData m_MonsterData;
    private UnitEditCommanderData m_CommanderData;

    public void Initialize(Action<GameObject> countZeroDelegate, UnitEditMonsterData monsterData) {
        m_MonsterData = monsterData;
        initialize(countZeroDelegate);
    }

    public void Initialize(Action<GameObject> countZeroDelegate, UnitEditCommanderData commanderData) {
        m_CommanderData = commanderData;
        initialize(countZeroDelegate);
    }

    /// <summary>
    /// Shared by both Initialize overloads. It reuses an existing button component or adds one. The
    /// object needs a CardSpriteSizeScript among its children and a MeshRenderer and
    /// UnitEditCardLinkScript on itself, because these are used without null checks.
    /// </summary>
    private void initialize(Action<GameObject> countZeroDelegate) {
        m_CountZeroDelegate = countZeroDelegate;
        UnitEditUIButtonScript spriteControl = GetComponent<UnitEditUIButtonScript>();
        if(spriteControl == null) {
            spriteControl = gameObject.AddComponent<UnitEditUIButtonScript>();
        }
        CardSpriteSizeScript cardSizeScript = transform.GetComponentInChildren<CardSpriteSizeScript>();
        spriteControl.width = cardSizeScript.Width;
        spriteControl.height = cardSizeScript.Height;
        spriteControl.autoResize = true;
        spriteControl.SetDragDropDelegate(null);
        spriteControl.SetInputDelegate(OnEZInputDelegate);
        spriteControl.IsDraggable = false;
        spriteControl.SetColor(Color.clear);
        MeshRenderer mesh = GetComponent<MeshRenderer>();
        mesh.material = m_Material;
        UnitEditCardLinkScript linkScript = GetComponent<UnitEditCardLinkScript>();
        // Link changes now go through UnitEditCardStateScript.SetActive. Linking passes false,
        // which greys the target out as inactive, and reverting passes true, which makes it active
        // again.
        linkScript.SetChangeDelegate(UnitEditCardStateScript.SetActive);
    }

    private void OnEZInputDelegate(ref POINTER_INFO ptr)
    {
        switch(ptr.evt) {
        case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
            if(m_Restart) {
                m_Restart = false;
                UnitEditCardStateScript state = ptr.targetObj.gameObject.GetComponent<UnitEditCardStateScript>();
                if(state.Active) {
                    UnitEditCounterScript counter = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
                    counter.StartCountDown(UnitEditApplicationScript.DragDropModeChangeCount, m_CountZeroDelegate, ptr.targetObj.gameObject);
                }
            }
            break;
        case POINTER_INFO.INPUT_EVENT.PRESS:
            UnitEditCardStateScript state1 = ptr.targetObj.gameObject.GetComponent<UnitEditCardStateScript>();
            if(state1.Active) {
                UnitEditCounterScript counter = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
                counter.StartCountDown(UnitEditApplicationScript.DragDropModeChangeCount, m_CountZeroDelegate, ptr.targetObj.gameObject);
            }
            break;
        case POINTER_INFO.INPUT_EVENT.RELEASE:
        case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            m_Restart = false;
            UnitEditCounterScript counter1 = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
            if(!counter1.IsCountEnd()) {
                if(counter1.CancelCountDown()) {
                }
            }
            break;
        case POINTER_INFO.INPUT_EVENT.DRAG:
            //移動してない場合は何もしない
            if(ptr.inputDelta.x == 0 && ptr.inputDelta.y == 0) {
                break;
            }
            UnitEditCounterScript counter2 = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
            if(!counter2.IsCountEnd()) {
                if(counter2.CancelCountDown()) {
                    m_Restart = true;
                }
            }
            break;
        case POINTER_INFO.INPUT_EVENT.TAP:
        {
            UnitEditCounterScript counter = ptr.targetObj.gameObject.GetComponent<UnitEditCounterScript>();
            if(!counter.IsCountEnd()) {
                if(counter.CancelCountDown()) {
                }
            }
            // Monster data is checked first, so the monster window wins if both overloads were
            // called. With neither set, a tap only cancels the countdown.
            if(m_MonsterData != null) {
                UnitEditApplicationScript.OpenMonsterCardWindow(m_MonsterData);
            } else if(m_CommanderData != null) {
                UnitEditApplicationScript.OpenCommanderCardWindow(m_CommanderData);
            }
        }
            break;
        default:
            break;
        }
    }
}
