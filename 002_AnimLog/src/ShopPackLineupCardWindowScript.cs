/*
 * Shows a monster detail window as a child of this object. When a page manager is given, the
 * before and next buttons step through the lineup by swapping the data in the existing window.
 * When the detail window calls back through Action, DlgtOnClose runs, then this object is
 * destroyed and unused assets are unloaded.
 */
using UnityEngine;
using Shop;

public class ShopPackLineupCardWindowScript : MonoBehaviour
{
    //! 閉じたときに呼ばれるデリゲート
    public delegate void Callback();

    public Callback DlgtOnClose;
    public GameObject m_PrefabMonsterWindow;
    protected GameObject m_WindowInstance;
    public UIButton m_BtnBefore;
    public UIButton m_BtnNext;

    protected CPackLineupMonsterPageManager m_PageManager;

    void Start()
    {
    }

    public void Action()
    {
        // The reference is dropped so that Finish does not destroy the detail window that just
        // called back.
        m_WindowInstance = null;
        TapClose();
    }

    //! 通常表示用
    public void SetInitData(SIM_Monster mns)
    {
        ClearMonster();
        if (m_PageManager == null)
        {
            // Opened without a page manager, the window has nothing to page through, so both
            // paging buttons are hidden.
            m_BtnBefore.gameObject.SetActive(false);
            m_BtnNext.gameObject.SetActive(false);
        }
        // モンスターウィンドウ生成
        m_WindowInstance = Instantiate(m_PrefabMonsterWindow) as GameObject;
        m_WindowInstance.transform.parent = this.gameObject.transform;
        Vector3 pos = m_WindowInstance.transform.position;
        // The x and y of the world position are reused as the local position, with z forced to 0.
        pos.z = 0;
        m_WindowInstance.transform.localPosition = pos;

        // データを反映させる
        MonsterCardWindowScript script = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
        script.OpenWindow(mns, Action);
    }

    //! ページ切り替え対応表示用
    public void SetInitData(SIM_Monster mns, CPackLineupMonsterPageManager PageManager)
    {
        m_PageManager = PageManager;
        // The manager is stored first, so the paging buttons stay visible.
        SetInitData(mns);
    }

    public void ChangeData(SIM_Monster mns)
    {
        if (!(m_WindowInstance == null))
        {
            // データを反映させる
            MonsterCardWindowScript script = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
            script.ChangeMonster(mns);
        }
    }

    private void ClearMonster()
    {
        // 破棄
        if (!(m_WindowInstance == null))
        {
            Destroy(m_WindowInstance);
            m_WindowInstance = null;
        }
    }

    // インスタンス自体破棄
    private void Finish()
    {
        ClearMonster();
        Destroy(gameObject);
        //  [#8712] シリアル改善：カード画像が残ってメモリを消費し続ける不具合の修正
        AppGlobal.UnloadUnusedAssets();
    }

    private void TapClose()
    {
        if (DlgtOnClose != null)
        {
            // Listeners are notified before the object is destroyed.
            DlgtOnClose();
        }
        Finish();
    }

    private void TapBefore()
    {
        if (m_PageManager == null)
        {
            return;
        }
        // The manager wraps across pages; only the monster data changes and no new window is
        // created.
        m_PageManager.Before();
        ChangeData(m_PageManager.GetCurrentMonster().monster);
    }

    private void TapNext()
    {
        if (m_PageManager == null)
        {
            return;
        }
        m_PageManager.Next();
        ChangeData(m_PageManager.GetCurrentMonster().monster);
    }
}
