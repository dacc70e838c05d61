/*
 * Shows the result of a gacha run against a boss. SetInitData fills the counters, the boss
 * illustration and one card per result entry, and may start an attack-mode sequence behind an
 * input blocker. A caller polls Status. Each tap handler sets it only from NONE, and each ignores
 * input while m_AttackMode is set or a card flow is running. Tapping a card runs a coroutine
 * chain: a detail window, then an optional sell confirmation, a server delete request and a result
 * message. Each step waits by polling its window's status every frame. m_StartCardFlow and
 * m_AttackMode are the flags that gate all of this input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shop;

[AddComponentMenu("")]
public class ShopPackInterceptorWindowScript : MonoBehaviour
{
    //! UI参照用
    public SpriteText m_TextCards;          //!< 残りカード
    public SpriteText m_TextCP;             //!< 持ち金
    public SpriteText m_TextHP;             //!< ボスHP
    public SpriteText m_TextHPMAX;          //!< ボス最大HP
    public UIButton m_ButtonOK;             //!< OK
    public UIButton m_ButtonRepeat;         //!< もう一度
    public UIScrollList m_ScrollList;       //!< カードスクロールリスト
    public SimpleSprite m_BossIllust;       //!< ボスイラスト
    public GameObject m_CardPrefab;         //!< カードプレハブ
    public GameObject m_ArrowLeft;          //!< 矢印（左）
    public GameObject m_ArrowRight;         //!< 矢印（右）
    public SpriteText m_TextRemainTime;     //!< アタックモード残り時間
    //! 状態
    public enum STATUS
    {
        NONE,   //!< 状態なし
        OK,     //!< OKで終了
        REPEAT, //!< もう一度ガチャ
        RANKING,//!< ランキングモードへ遷移
    }
    //! アタックモード終了時刻
    protected long m_ModeTM;
    //! アタックモード残り時間
    protected long m_RemainTM;
    //! 現在の状態
    protected STATUS m_Status;                                                          
    //! 状態のゲッター
    public STATUS Status { get { return m_Status; } }
    //! アタックモード？
    protected bool m_AttackMode;

    //! ネットアクセス用
    protected CNetDeleteRequest NetRequestDelete = new CNetDeleteRequest();
    /// <summary>
    /// CardFlow uses this to send the delete request, so it must be assigned before a card can be
    /// sold.
    /// </summary>
    public ShopNetAccessScript m_NetAccess = null;

    //! スクローリング中かどうか
    private bool m_StartCardFlow;
    //! 入力ブロッカー
    private UIButton m_BlockInput;

    //! ボスイラスト初期化
    private void InitBossTexture(SIM_ShopPackGachaExec GachaData)
    {
        Object texObject = null;

        int cardId = 0;
        // A positive t_id takes priority over m_id. For example, t_id 0 and m_id 120 give the path
        // Cards/B/Textures/m120.
        if (GachaData.boss.t_id <= 0)
        {
            cardId = GachaData.boss.m_id;
        }
        else
        {
            cardId = GachaData.boss.t_id;
        }
        
        // ボスのテクスチャを取得
        string path = string.Format(@"Cards/B/Textures/m{0}", cardId.ToString());
		texObject = ResourceManager.Load(path, typeof(Texture2D));

        // If no texture is found, the illustration is left unchanged and is not activated.
        if(texObject == null)
        {
            return;
        }

        // 適用
        if (texObject != null)
        {
            Texture2D tex2D = texObject as Texture2D;
            // The whole texture is mapped onto a sprite of fixed size 704×256, whatever the
            // texture's own pixel size.
            m_BossIllust.SetSize(704, 256);
            m_BossIllust.SetPixelToUV(tex2D.width, tex2D.height);
            m_BossIllust.SetLowerLeftPixel(0, tex2D.height);
            m_BossIllust.SetPixelDimensions(tex2D.width, tex2D.height);
            m_BossIllust.SetTexture(tex2D);
            m_BossIllust.UpdateUVs();

            m_BossIllust.gameObject.SetActive(true);
        }
    }

    //! カードを初期化
    private GameObject InitCard(SIM_ShopPackGachaExec GachaData, SIM_ShopPackGachaExec.Array data)
    {
        // カード生成
        GameObject prefab = Instantiate(m_CardPrefab) as GameObject;
        // スクリプト取得
        ShopPackInterceptorCardScript script = prefab.GetComponent<ShopPackInterceptorCardScript>();
        // 初期化
        script.Init(GachaData, data, CardTapped);

        return prefab;
    }

    //! 残り時間を表示
    private void SetRemainTime(long second)
    {
        string msg = MLTable.GetString(2237);
        msg = msg.Replace("[TIME_COUNT]", "[#ff0000ff]" + ServerWebAccessMain.GetStringFromSecond(second));
        m_TextRemainTime.Text = msg;
    }

    //! 初期状態をセットする
    public void SetInitData(SIM_ShopPackGachaExec GachaData, bool Repeatable)
    {
        // UIの初期化
        m_TextCards.Text = string.Format("{0}/{1}", GachaData.monster_now, GachaData.monster_max);
        m_TextCP.Text = GachaData.resource.cp.ToString();
        m_TextHP.Text = GachaData.boss.hp.ToString();
        m_TextHPMAX.Text = GachaData.boss.hp_max.ToString();

        // もう一度ガチャが出来るかどうか
        // 出来ないならくすませる 
        // 倒した or カードが手に入る or 手に入るカードがマイデータに存在するなら出来ない 
        if (GachaData.boss.hp <= 0 || GachaData.boss.hp_max <= GachaData.boss.hp)
        {
            m_ButtonRepeat.gameObject.SetActive(false);
        }
        else if(!Repeatable)
        {
            m_ButtonRepeat.controlIsEnabled = false;
        }
        
        // ボス画像生成
        InitBossTexture(GachaData);

        // カード生成
        for (int ii = 0; ii < GachaData.array.Length; ++ii )
        {
            // Cards are added in array order, so the scroll list matches the order the server sent
            // them in.
            GameObject prefab = InitCard(GachaData, GachaData.array[ii]);
            m_ScrollList.AddItem(prefab);
        }

        // アタックモード設定
        if (GachaData.boss.mode_result == 1)
        {
            // mode_result 1 starts a countdown to mode_tm_c. Any other value stores -1, which
            // makes Update skip the timer, and hides the text.
            m_ModeTM = GachaData.boss.mode_tm_c;
            m_RemainTM = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
            SetRemainTime(m_RemainTM);
        }
        else
        {
            m_ModeTM = -1L;
            m_RemainTM = -1L;
            m_TextRemainTime.gameObject.SetActive(false);
        }

        // アタックモード開始？
        if (GachaData.boss.is_change != 0)
        {
            // The blocker is created and shown before the coroutine starts, so nothing under it
            // can be tapped during the 1.5 s lead-in. m_AttackMode also makes every tap handler
            // return early.
            m_AttackMode = true;

            // 入力ブロック
            CreateBlockCollision();
            Lock();

            // アタックモード化
            StartCoroutine(FlowAttackMode(GachaData, Repeatable));
        }
        else
        {
            m_AttackMode = false;
        }
    }

    //! 有効化コールバック
    private void Awake()
    {
        m_Status = STATUS.NONE;

        // QuitManagerでの登録
        QuitManager.PushBackDelegate();
        // The back key is routed to TapOK while this window exists. OnDestroy unregisters it and
        // then pops the delegate frame, in the reverse of this order.
        QuitManager.RegisterBackDelegate(TapOK);
    }

    //! 破棄コールバック
    private void OnDestroy()
    {
        // QuitManagerでの登録解除
        QuitManager.UnregisterBackDelegate(TapOK);
        QuitManager.PopBackDelegate();
    }

    //! 更新
    private void Update()
    {
        // The arrows are only updated when content overflows the view. ScrollPosition runs from 0
        // to 1, so the left arrow is hidden at the start and the right arrow at the end.
        if (m_ScrollList.UnviewableArea > 0f)
        {
            m_ArrowLeft.gameObject.SetActive((m_ScrollList.ScrollPosition > 0f));
            m_ArrowRight.gameObject.SetActive((m_ScrollList.ScrollPosition < 1f));
        }

        // アタックモード時間更新
        if (m_ModeTM > 0)
        {
            long remainSeconds = ServerWebAccessMain.GetSecondsRemaining(m_ModeTM);
            // The label is rebuilt only when the whole-second count changes, not on every frame.
            if(remainSeconds != m_RemainTM)
            {
                m_RemainTM = remainSeconds;
                SetRemainTime(remainSeconds);
            }
        }
    }

    //! OKをタップした時
    private void TapOK()
    {
        // アタックモード？
        if (m_AttackMode)
        {
            return;
        }

        // 他の状態？
        if (m_Status != STATUS.NONE)
        {
            // Only the first choice made from NONE takes effect, so a later tap cannot overwrite a
            // status the caller may already be handling.
            return;
        }

        // スクロール中？
        if (m_StartCardFlow)
        {
            return;
        }

        // 状態を変更
        m_Status = STATUS.OK;
    }

    //! もう一度をタップした時
    private void TapRepeat()
    {
        // アタックモード？
        if(m_AttackMode)
        {
            return;
        }

        // 他の状態？
        if(m_Status != STATUS.NONE)
        {
            return;
        }

        // スクロール中？
        if(m_StartCardFlow)
        {
            return;
        }

        // 状態を変更
        m_Status = STATUS.REPEAT;
    }

    //! ランキングをタップした時
    private void TapRanking()
    {
        // アタックモード？
        if (m_AttackMode)
        {
            return;
        }

        // 他の状態？
        if (m_Status != STATUS.NONE)
        {
            return;
        }

        // スクロール中？
        if (m_StartCardFlow)
        {
            return;
        }

        // 状態を変更
        m_Status = STATUS.RANKING;
    }

    //! チュートリアル時矢印設定
    public void SetTutorialArrow()
    {
        GameObject prefab = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
        prefab.transform.parent = m_ButtonOK.transform;
        Vector3 pos = new Vector3();
        // The arrow sits on the OK button's top edge, half the height up from its centre, and 0.1
        // in front on z.
        pos.y = m_ButtonOK.height / 2f;
        pos.z = -0.1f;
        prefab.transform.localPosition = pos;
    }

    //! カードをタップした時
    private void CardTapped(ShopPackInterceptorCardScript card)
    {
        // アタックモード？
        if (m_AttackMode)
        {
            return;
        }

        // 他の状態？
        if (m_Status != STATUS.NONE)
        {
            return;
        }

        // スクロール中？
        if (m_StartCardFlow)
        {
            return;
        }

        // スクロール中
        StartCoroutine(CardFlowMng(card));
    }

    //! カードタップで分岐するフロー管理
    private IEnumerator CardFlowMng(ShopPackInterceptorCardScript card)
    {
        // スクロール中？
        if(m_StartCardFlow)
        {
            yield break;
        }

        // 他の状態？
        if (m_Status != STATUS.NONE)
        {
            yield break;
        }

        // The flag is cleared only after CardFlow finishes, including its early yield breaks, so a
        // second card tap is ignored for the whole chain.
        m_StartCardFlow = true;
        yield return StartCoroutine(CardFlow(card));
        m_StartCardFlow = false;
    }

    //! カードポップアップ、捨てるフロー
    private IEnumerator CardFlow(ShopPackInterceptorCardScript card)
    {
        // カードウィンドウを生成
        GameObject windowPrefab = Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackCardWindow")) as GameObject;
        SceneManager.AppendSceneRoot(windowPrefab);
        // This popup is placed one unit below this window on z. The confirmation and message
        // popups use the same offset.
        windowPrefab.transform.position = new Vector3(0, 0, this.transform.position.z - 1.0f);
        ShopPackCardWindowScript windowScript = windowPrefab.GetComponent<ShopPackCardWindowScript>();
        // 持っているカードなら捨てるボタンを有効にする
        ShopPackCardWindowScript.ButtonState sellState = (card.m_Data.add_u_id != 0)
            ? ShopPackCardWindowScript.ButtonState.ENABLE : ShopPackCardWindowScript.ButtonState.DISABLE;
        // Only the sell button is configurable here; the other two buttons are hidden.
        windowScript.SetInitData(card.m_Data.monster, ShopPackCardWindowScript.ButtonState.HIDE
            , sellState, ShopPackCardWindowScript.ButtonState.HIDE);

        // ボタンが押されるまで待機
        while (windowScript.Status == ShopPackCardWindowScript.STATUS.NONE)
        {
            yield return null;
        }

        // The status is read before Close and Destroy, because the window script is gone after
        // that.
        ShopPackCardWindowScript.STATUS status = windowScript.Status;

        // カードウィンドウを終了
        windowScript.Close();
        Destroy(windowPrefab);
        windowScript = null;
        windowPrefab = null;

        // 捨てる以外ならもう終了
        if (status != ShopPackCardWindowScript.STATUS.SELL)
        {
            yield break;
        }

        // カード捨てるか確認
        string name = Report.GetMonsterName(card.m_Data.monster);
        string msg = MLTable.GetString(160);
        msg = msg.Replace("[MONSTER_01]", name);
        msg = msg.Replace("[VALUE_01]", 10.ToString());   // [#9696]
        GameObject confirmWindowPrefab = Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPoleConfirmWindow")) as GameObject;
        SceneManager.AppendSceneRoot(confirmWindowPrefab);
        confirmWindowPrefab.transform.position = new Vector3(0, 0, this.transform.position.z - 1.0f);
        confirmWindowPrefab.GetComponentInChildren<GenericWindow>().m_Text = msg;
        PoleGenericWindowScript confirmScript = confirmWindowPrefab.GetComponent<PoleGenericWindowScript>();

        while (confirmScript.Status == PoleGenericWindowScript.STATUS.NONE)
        {
            yield return null;
        }

        PoleGenericWindowScript.STATUS confirmStatus = confirmScript.Status;
        Destroy(confirmWindowPrefab);
        confirmScript = null;
        confirmWindowPrefab = null;

        // カードを捨てずに終了
        if (confirmStatus != PoleGenericWindowScript.STATUS.OK)
        {
            yield break;
        }

        // カード捨てるサーバーアクセス
        NetRequestDelete.Init(card.m_Data.add_u_id);
        // The coroutine waits for the request to complete. On error it leaves the card in the list
        // and shows no message.
        yield return StartCoroutine(m_NetAccess.Access(NetRequestDelete));

        // カードを捨てたか
        if (NetRequestDelete.IsError())
        {
            yield break;
        }

        // スクロールリストからカードを破棄する
        m_ScrollList.RemoveItem(card.GetComponent<UIListItemContainer>(), true);

        // カード捨てたメッセージ
        name = Report.GetMonsterName(card.m_Data.monster);
        msg = MLTable.GetString(369);
        msg = msg.Replace("[MONSTER_01]", name);
        msg = msg.Replace("[VALUE_01]", 10.ToString());   // [#9696]
        GameObject messageWindowPrefab = Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPoleMessageWindow")) as GameObject;
        SceneManager.AppendSceneRoot(messageWindowPrefab);
        messageWindowPrefab.transform.position = new Vector3(0, 0, this.transform.position.z - 1.0f);
        messageWindowPrefab.GetComponentInChildren<GenericWindow>().m_Text = msg;
        PoleGenericWindowScript messageScript = messageWindowPrefab.GetComponent<PoleGenericWindowScript>();

        while (messageScript.Status == PoleGenericWindowScript.STATUS.NONE)
        {
            yield return null;
        }

        // ウィンドウ削除
        Destroy(messageWindowPrefab);
        messageScript = null;
        messageWindowPrefab = null;
    }

    //! 入力を受け付けないようにする
    //! [#9751] カードタップしたらアタックモードに入るので処理を再利用します
    private void CreateBlockCollision()
    {
        // キャンセルコライダーを作る
        GameObject block_input = new GameObject("Block Input");
        // An invisible 4096×4096 button on the GUI layer, 0.1 in front of this window, swallows
        // taps. It is parented here, so it is destroyed together with the window.
        block_input.layer = LayerMask.NameToLayer("GUI");
        block_input.transform.position = Vector3.zero;
        block_input.transform.Translate(0.0f, 0.0f, transform.position.z - 0.1f);
        block_input.transform.parent = transform;

        m_BlockInput = block_input.AddComponent<UIButton>();
        m_BlockInput.width = 4096;
        m_BlockInput.height = 4096;
        m_BlockInput.autoResize = true;
        m_BlockInput.SetColor(Color.clear);

        MeshRenderer meshRenderer = block_input.GetComponent<MeshRenderer>();
        meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");

        // 面倒なのでデフォ非表示
        block_input.SetActive(false);
    }

    //! 入力を受け付けないようにする
    private void Lock()
    {
        m_BlockInput.gameObject.SetActive(true);
    }

    //! 入力を受け付けないようにするのを解除する
    private void UnLock()
    {
        m_BlockInput.gameObject.SetActive(false);
    }

    //! アタックモードフロー管理
    private IEnumerator FlowAttackMode(SIM_ShopPackGachaExec GachaData, bool Repeatable)
    {
        //モード発動演出
        yield return new WaitForSeconds(1.5f);

        // アタックモードウィンドウを生成
        GameObject windowPrefab = Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackInterceptorAttackWindow")) as GameObject;
        windowPrefab.transform.position = new Vector3(0, 0, this.transform.position.z - 1.0f);
        // The attack window becomes a child of this one and is destroyed with it unless it is
        // destroyed earlier below.
        windowPrefab.transform.parent = this.transform;

        // 入力ブロックを解除
        UnLock();

        // データ初期設定
        ShopPackInterceptorAttackWindowScript windowScript = windowPrefab.GetComponent<ShopPackInterceptorAttackWindowScript>();
        windowScript.SetInitData(GachaData, Repeatable);

        // ボタンが押されるまで待機
        while (windowScript.Status == ShopPackInterceptorAttackWindowScript.STATUS.NONE
            && windowScript.SelectStatus == ShopPackInterceptorAttackWindowScript.SELECT_STATUS.NONE) 
        {
            // The wait ends as soon as either Status or SelectStatus leaves NONE.
            yield return null;
        }

        ShopPackInterceptorAttackWindowScript.SELECT_STATUS select_status = windowScript.SelectStatus;

        if (select_status == ShopPackInterceptorAttackWindowScript.SELECT_STATUS.REPEAT)
        {
            // A REPEAT choice is passed on through this window's Status, and the attack window is
            // left in place. Any other outcome destroys it.
            m_Status = STATUS.REPEAT;
        }
        else
        {
            Destroy(windowPrefab);
            windowScript = null;
            windowPrefab = null;
        }

        // Clearing the flag lets the normal tap handlers respond again.
        m_AttackMode = false;
    }
}
