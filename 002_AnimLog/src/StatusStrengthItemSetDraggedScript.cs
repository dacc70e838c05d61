/*
 * Lets a list row be dragged only after a long press, toward the power-up list. A press stores the
 * time in m_fPressTime. Update scales the row up after 0.25 s, and DRAG events allow dragging and
 * show m_icon once the same 0.25 s has passed. When the drag is cancelled, a drop over the
 * power-up list makes the row's item the base item, and the row snaps back and shrinks.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusStrengthItemSetDraggedScript : MonoBehaviour
{
    public GameObject m_button;
    public GameObject m_icon;
    public GameObject m_Container;

    /// <summary>
    /// Time.time of the current press, or 0 when no press is pending; Update, the DRAG case and the
    /// reset cases all key off this value.
    /// </summary>
    private float m_fPressTime = 0.0f;

    // ------------------------------------------------------------
    // Startメソッド
    // ------------------------------------------------------------
    void Start()
    {
        if (m_icon != null)
        {
            m_icon.SetActive(false);
        }

        if (m_button != null)
        {
            UIButton butn = m_button.GetComponent<UIButton>();

            if (butn != null)
            {
                butn.SetDragDropDelegate(OnEZDragDropDelegate);
                butn.SetInputDelegate(OnEZInputDelegate);
                // The shared select sound becomes the click sound only if that SE instance exists.
                GameObject selectSE = SEManager.GetSEInstance("SE_00_SELECT");
                if (selectSE != null)
                {
                    butn.soundOnClick = selectSE.GetComponent<AudioSource>();
                }
            }
        }
    }

    public void UpdateCheckFlag()
    {
        if (m_button != null)
        {
            UIButton butn = m_button.GetComponent<UIButton>();
            if (butn != null)
            {
            }
        }
    }

    //復帰用コード
    void OnEnable()
    {
        // Binds the same delegates as Start each time the component is enabled again.
        if (m_button != null)
        {
            UIButton butn = m_button.GetComponent<UIButton>();
            if (butn != null)
            {
                butn.SetDragDropDelegate(OnEZDragDropDelegate);
                butn.SetInputDelegate(OnEZInputDelegate);
            }
        }
    }

    void Update()
    {
        if (m_fPressTime != 0)
        {
            // Fires once per press: after the tween starts, m_fPressTime is cleared so later
            // frames skip this block.
            if (Time.time - m_fPressTime > 0.25f)
            {
				iTween.ScaleTo(gameObject,
					iTween.Hash("x", 1.2f, "y", 1.2f, "easeType", "easeInOutQuart", "time", 0.25f, "delay", 0));
                m_fPressTime = 0;
            }
        }
    }

    private void OnEZInputDelegate(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                m_fPressTime = Time.time;
                break;

            case POINTER_INFO.INPUT_EVENT.DRAG:
                {
                    if (m_icon != null && m_button != null)
                    {
                        UIListItemContainer controller = m_Container.GetComponent<UIListItemContainer>();
                        if (controller != null)
                        {
                            ShopUIScrollList scroll_list = controller.GetScrollList() as ShopUIScrollList;
                            // While the list is scrolling, the press time is pushed forward, which
                            // restarts the 0.25 s wait; e.g. press at 3.0 s and scrolling at 3.2 s
                            // means that at 3.3 s only 0.1 s counts.
                            if (scroll_list != null && scroll_list.IsScrolling && m_fPressTime != 0.0f)
                            {
                                m_fPressTime = Time.time;
                            }
                        }

                        UIButton button = m_button.GetComponent<UIButton>();
                        if (button != null)
                        {
                            // Draggability is decided again on every DRAG event; e.g. with a press
                            // at 3.0 s, 0.1 s at 3.1 s is not enough, while 0.3 s at 3.3 s enables
                            // it and shows the icon.
                            button.IsDraggable = ((Time.time - m_fPressTime) > 0.25f);
                            if (button.IsDraggable)
                            {
                                m_icon.SetActive(true);
                            }
                        }
                    }
                }
                break;

            case POINTER_INFO.INPUT_EVENT.TAP:
                // A tap hides the icon and restores scale and timer, but only when m_icon is set.
                if (m_icon != null)
                {
                    m_icon.SetActive(false);
                    transform.localScale = Vector3.one;
                    m_fPressTime = 0;
                }

                if (m_button != null)
                {
                }
                break;

            case POINTER_INFO.INPUT_EVENT.RELEASE:
                // A release on or off the button both restore normal scale and clear the pending
                // press.
                transform.localScale = Vector3.one;
                m_fPressTime = 0;
                break;

            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                transform.localScale = Vector3.one;
                m_fPressTime = 0;
                break;

            default:
                break;
        }
    }

    private void OnEZDragDropDelegate(EZDragDropParams parms)
    {
        switch (parms.evt)
        {
            case EZDragDropEvent.Begin:
                break;
            case EZDragDropEvent.CancelDone:
                // dragObj's world position is tested against the power-up list's box; a hit makes
                // this row's item the base item and refreshes the power-up display.
                if(m_Container.GetComponent<StrengthListScripts>().isHitCheck(parms.dragObj.transform.position) == true){
                    m_Container.GetComponent<StrengthListScripts>().SetPowerupObj(true);
                }
                // The button returns to the icon's local position, the row's resting spot, whether
                // or not the drop hit.
                m_button.transform.localPosition = m_icon.transform.localPosition;
                m_icon.SetActive(false);
                m_fPressTime = 0;
				iTween.ScaleTo(gameObject,
					iTween.Hash("x", 1f, "y", 1f, "easeType", "easeInOutQuart", "time", 0.25f, "delay", 0));
                break;
            default:
                break;
        }
    }
}
