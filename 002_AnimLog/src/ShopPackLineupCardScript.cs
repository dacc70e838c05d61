/*
 * Builds one lineup card. It creates m_PrefabCard as a child, fills it with monster data, and
 * stretches its own button to cover the card; a tap passes this component back through the stored
 * callback. Every public Init overload ends in the SIM_Monster overload. The gacha-list overload
 * greys out cards that have not been obtained. Only InitWithUniqID shows the initial bonus view.
 * Clear destroys the card that was created.
 */
using UnityEngine;
using Shop;

public class ShopPackLineupCardScript : MonoBehaviour
{
    //! タップされたときに呼ばれるデリゲート
    public delegate void Callback(ShopPackLineupCardScript card);

    /// <summary>
    /// This stays -1 unless it is set by Init(index, …) or InitIgnoreObtain.
    /// </summary>
    public int m_Index = -1;

    public int m_UniqID;

    //! 使用するカードの実体を形成するためのデータ
    public SIM_Monster m_MonsterData;

    //! 生成するためのプレハブ
    public GameObject m_PrefabCard;

    //! 初期連携ボーナス
    public MonsterCardInitBonusViewScript m_InitBonus;

    //! 生成したカードの形成体
    protected GameObject m_InstancedPrefab;

    //! タップされたときに反応するコールバック
    protected Callback m_Callback;

    //! m_UniqID指定で初期化
    public void InitWithUniqID(SIM_Monster mns, Callback callback, int uniqID)
    {
        m_UniqID = uniqID;
        Init(mns, callback, true);
    }

    //! 外部から使う初期化を行う
    public void Init(int index, SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback)
    {
        m_Index = index;
        Init(mns, callback);
    }

    //! 入手済み？未入手？カードの入手状況を無視して表示
    public void InitIgnoreObtain(int index, SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback)
    {
        m_Index = index;
        Init(mns.monster, callback, false);
    }

    //! 提供されたデータから初期化を行う
    public void Init(SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback)
    {
        Init(mns.monster, callback, false);

        // Every SpriteRoot, including inactive ones, is tinted gray with its own alpha kept, so an
        // unobtained card looks dimmed but keeps its transparency.
        if (mns.obtained == 0)
        {
            SpriteRoot[] srlist = m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>(true);
            for (int ii = 0; ii < srlist.Length; ++ii)
            {
                Color col = Color.gray;
                col.a = srlist[ii].Color.a;
                srlist[ii].Color = col;
            }
        }
    }

    //! 提供されたデータから初期化を行う
    public void Init(SIM_Monster mns, Callback callback, bool is_valid_bonus)
    {
        m_Callback = callback;
        m_MonsterData = mns;

        // プレハブは必須
        if (m_PrefabCard == null)
        {
            // The early returns still leave the callback and monster data stored, so taps work
            // even if no card is drawn.
            return;
        }

        // プレハブを生成
        m_InstancedPrefab = Instantiate(m_PrefabCard) as GameObject;
        if (m_InstancedPrefab == null)
        {
            return;
        }

        // カード生成クラスが存在するか
        CardMonsterInitializeScript card_script = m_InstancedPrefab.GetComponent<CardMonsterInitializeScript>();
        if (card_script == null)
        {
            return;
        }

        card_script.Initialize(mns, CardMonsterInitializeScript.Display.Shop);
        card_script.m_StatusSpriteText.Text = string.Empty;

        // 自分の子供にする
        m_InstancedPrefab.transform.parent = this.transform;
        m_InstancedPrefab.transform.localPosition = Vector3.zero;

        // 自分のサイズをprefabのサイズに合わせておく
        float prefab_width = 0.0f;
        float prefab_height = 0.0f;
        SpriteRoot[] srs = m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>();
        for (int i = 0; i < srs.Length; ++i)
        {
            // The size is the largest width and the largest height across the sprites. For
            // example, sprites of 100×140 and 120×30 give 120×140.
            prefab_width = System.Math.Max(prefab_width, srs[i].width);
            prefab_height = System.Math.Max(prefab_height, srs[i].height);
        }

        // 自分のサイズをprefabのサイズに合わせておく
        UIButton selfUIButton = this.GetComponentInChildren<UIButton>();
        if (selfUIButton != null)
        {
            prefab_width = System.Math.Max(prefab_width, selfUIButton.width);
            prefab_height = System.Math.Max(prefab_height, selfUIButton.height);
            // The button only ever grows. An existing 150×100 button combined with a 120×140 card
            // becomes 150×140.
            selfUIButton.width = prefab_width;
            selfUIButton.height = prefab_height;
        }

        m_InitBonus.gameObject.SetActive(is_valid_bonus);
        if (is_valid_bonus)
        {
            m_InitBonus.UpdateView(mns);
            m_InitBonus.AdjustIcon(card_script.IsSizeS());
        }
    }

    //! カードの表示を破棄する
    public void Clear()
    {
        if (m_InstancedPrefab != null)
        {
            Destroy(m_InstancedPrefab);
            m_InstancedPrefab = null;
        }
    }

    //! カードがタップされたときに呼ばれるメソッド
    private void Tap()
    {
        // Without a callback the tap is ignored.
        if (m_Callback != null)
        {
            m_Callback(this);
        }
    }
}
