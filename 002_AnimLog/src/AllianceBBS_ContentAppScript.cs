/*
 * Shows one page of messages from a bulletin-board thread and serves three board kinds, chosen by
 * AppGlobal.GetBBSTransition(): the join board, the world board and, for any other value, the
 * alliance board. Each kind keeps its own thread-fetch, delete-thread and delete-message request
 * objects and its own stored thread ID, and the handlers repeat the same three-way branch to pick
 * the matching set. InitItems loads a page through NetAccess, which either takes a prefetched
 * result or sends a request, then passes the thread to the matching Init overload to fill the
 * scroll list. Item callbacks open detail and confirmation windows as coroutines, and paging goes
 * through LoadPage. Before moving to the battle log, ToLogShow saves the message and page in
 * static context so that Start and Init can restore the view on return.
 */
using System;
using System.Collections;
using UnityEngine;

// メッセージ表示シーンスクリプト
[AddComponentMenu("")]
public class AllianceBBS_ContentAppScript : AllianceAppBaseScript
{
    /// <summary>
    /// Thread ID of the page shown last, one field per board kind. Each is set in its Init overload
    /// and read by TapJoinList and by the detail windows. Each starts at 0 until an Init runs.
    /// </summary>
    protected int m_ThreadID;
    protected int m_ThreadID_join;
    protected int m_ThreadID_world;

    public SystemText_Active2Script m_Title;
    public SpriteText m_Restriction;
    public SpriteText m_PageNum;
    public UIButton m_BtnDelete;
    public UIButton m_BtnJoinList;

    public UIScrollList m_ScrollList;
    public ArrowSliderScript m_ArrowSlider;

    public GameObject m_BBSMessageItem;
    public GameObject m_BBSMessageItem_alliance;

    public GameObject m_WindowTextAll;

    //コンテンツ初期化データリクエスト
    protected AllianceBBS.CNetBBSThreadRequest m_ThreadRequest = new AllianceBBS.CNetBBSThreadRequest();
    //スレッド削除リクエスト
    protected AllianceBBS.CNetBBSDeleteThreadRequest m_DeleteThreadRequest = new AllianceBBS.CNetBBSDeleteThreadRequest();
    //メッセージ削除リクエスト
    protected AllianceBBS.CNetBBSDeleteMessageRequest m_DeleteMessageRequest = new AllianceBBS.CNetBBSDeleteMessageRequest();

    //コンテンツ初期化データリクエスト
    protected AllianceJoinBBS.CNetBBSThreadRequest m_ThreadRequest_join = new AllianceJoinBBS.CNetBBSThreadRequest();
    //スレッド削除リクエスト
    protected AllianceJoinBBS.CNetBBSDeleteThreadRequest m_DeleteThreadRequest_join = new AllianceJoinBBS.CNetBBSDeleteThreadRequest();
    //メッセージ削除リクエスト
    protected AllianceJoinBBS.CNetBBSDeleteMessageRequest m_DeleteMessageRequest_join = new AllianceJoinBBS.CNetBBSDeleteMessageRequest();

    //コンテンツ初期化データリクエスト
    protected AllianceWorldBBS.CNetBBSThreadRequest m_ThreadRequest_world = new AllianceWorldBBS.CNetBBSThreadRequest();
    //スレッド削除リクエスト
    protected AllianceWorldBBS.CNetBBSDeleteThreadRequest m_DeleteThreadRequest_world = new AllianceWorldBBS.CNetBBSDeleteThreadRequest();
    //メッセージ削除リクエスト
    protected AllianceWorldBBS.CNetBBSDeleteMessageRequest m_DeleteMessageRequest_world = new AllianceWorldBBS.CNetBBSDeleteMessageRequest();

    // 同盟掲示板参加希望者用
    protected AllianceBBSSharingList.CNetAllianceBBSSharingListRequest m_NetSharingListRequest = new AllianceBBSSharingList.CNetAllianceBBSSharingListRequest();

    /// <summary>
    /// Set in Start when the scene opens on a return from the battle log.
    /// Init(SIM_AllianceBbsThread) reads it on the first load and then clears it, so later page
    /// changes do not scroll again.
    /// </summary>
    public bool m_FromRet = false;
    public bool m_ShowDetail = false;

    /// <summary>
    /// Undoes the back-key registration made in Start, in reverse order: unregister first, then
    /// pop. This keeps the back-delegate stack balanced when the scene is destroyed.
    /// </summary>
    void OnDestroy(){
        QuitManager.UnregisterBackDelegate(TapReturn);
        QuitManager.PopBackDelegate ();
        ReportContextScript.OnSceneChange();
    }
    // スクリプト開始
    override public void Start(){
        // Pushes a new back-delegate level and binds the back key to TapReturn. OnDestroy must
        // undo both calls.
        QuitManager.PushBackDelegate ();
        QuitManager.RegisterBackDelegate(TapReturn);

        // Tells the report context it may be destroyed. ToLogShow sets this back to false before
        // it moves to the battle log scene.
        ReportContextScript.SetDestroyFlg(true);

        // Counts as a return only when the add-report transition flag was set and the previous
        // screen was not the writing screen. For example, after ToLogShow sets s_From to Content,
        // this is true. Coming back from writing, it is false.
        m_FromRet = AllianceBBSContextScript.RecvTansitionAddReport() && (AllianceBBSContextScript.s_From != AllianceBBSContextScript.Transition.Writing);

        // Reopening the detail window needs both a return and the s_Detail flag that ToLogShow
        // saved. A return from a list item's log button gives a scroll with no window.
        if( m_FromRet && AllianceBBSContextScript.s_Detail ){
            m_ShowDetail = true;
        }else{
            m_ShowDetail = false;
        }

        // The base Start runs only after both flags are set, so any loading it starts already sees
        // them.
        base.Start();
    }
    /// <summary>
    /// Alliance-board version. It also saves the current page in s_Page, so that InitItems can
    /// reload the same page when the scene opens again.
    /// </summary>
    protected IEnumerator Init(SIM_AllianceBbsThread thread){
        //スレッドID（投稿、削除等で必要）
        AllianceBBSContextScript.s_Page = thread.page_current;
        m_ThreadID = thread.thread_id;
        //メッセージ初期化
        m_Title.Text = thread.subject;
        m_PageNum.Text = string.Format("{0}/{1}",thread.page_current,thread.page_max);

        // Empties the list before each page is built, so a reload replaces the rows instead of
        // adding to them.
        m_ScrollList.ClearList(true);

        SIM_AllianceBbsThread.Message detailMsg = null;
        int detailIndex = -1;
        for( int i = 0 ; i < thread.messages.Length ; ++i ){
            SIM_AllianceBbsThread.Message message = thread.messages[i];

            // On a return, finds the row whose msg_idt equals the saved s_ShowId. If several rows
            // match, the last one wins, because later iterations overwrite detailIndex and
            // detailMsg.
            if( m_FromRet ){
                if( message.msg_idt == AllianceBBSContextScript.s_ShowId ){
                    detailIndex = i;
                    detailMsg = message;
                }
            }

            GameObject instance = UnityEngine.Object.Instantiate(m_BBSMessageItem) as GameObject;
            // If the clone fails, the coroutine ends here. The list is left partly filled, and the
            // slider and flags below are not touched.
            if (instance == null)
                yield break;
            instance.SetActive(true);
            AllianceBBS_ContentItemScript script = instance.GetComponentInChildren<AllianceBBS_ContentItemScript>();
            // Each row gets handlers for the player, delete, detail and log buttons. Only this
            // board kind passes a log handler.
            script.Init(message
                        , TapItemPlayer
                        , TapItemDelete
                        , TapItemDetail
                        , TapLogShow
                        );

            m_ScrollList.AddItem(instance);
        }

        // Runs after all rows are added, so the arrow slider matches the final list length.
        m_ArrowSlider.AdjustSlider();

        // Example: if s_ShowId matches the fourth message, detailIndex is 3. The list scrolls to
        // that row, and the detail window opens only when m_ShowDetail is set.
        if( detailMsg != null ){
            m_ScrollList.ScrollToItem(detailIndex, 0.0f);

            if( m_ShowDetail ){
                TapItemDetail( detailMsg );
            }
        }

        // Cleared so that LoadPage calls later in this scene do not scroll or open the detail
        // window again.
        m_FromRet=false;
        m_ShowDetail=false;
    }
    /// <summary>
    /// Join-board version. It uses the alliance row prefab and passes TapItemAlliance as an extra
    /// handler. It does not touch s_Page or the return flags.
    /// </summary>
    protected IEnumerator Init(SIM_AllianceJoinBbsThread thread){
        //スレッドID（投稿、削除等で必要）
        m_ThreadID_join = thread.thread_id;
        //メッセージ初期化
        m_Title.Text = thread.subject;
        m_PageNum.Text = string.Format("{0}/{1}",thread.page_current,thread.page_max);

        m_ScrollList.ClearList(true);

        for( int i = 0 ; i < thread.messages.Length ; ++i ){
            SIM_AllianceJoinBbsThread.Message message = thread.messages[i];

            GameObject instance = UnityEngine.Object.Instantiate(m_BBSMessageItem_alliance) as GameObject;
            if (instance == null)
                yield break;
            instance.SetActive(true);
            AllianceBBS_ContentItemScript script = instance.GetComponentInChildren<AllianceBBS_ContentItemScript>();
            script.Init(message
                        , TapItemPlayer
                        , TapItemDelete
                        , TapItemDetail
                        , TapItemAlliance
                        );

            m_ScrollList.AddItem(instance);
        }

        m_ArrowSlider.AdjustSlider();
    }
    /// <summary>
    /// World-board version. It uses the standard row prefab with only player, delete and detail
    /// handlers, and no log or alliance button.
    /// </summary>
    protected IEnumerator Init(SIM_AllianceWorldBbsThread thread){
        //スレッドID（投稿、削除等で必要）
        m_ThreadID_world = thread.thread_id;
        //メッセージ初期化
        m_Title.Text = thread.subject;
        m_PageNum.Text = string.Format("{0}/{1}",thread.page_current,thread.page_max);

        m_ScrollList.ClearList(true);

        for( int i = 0 ; i < thread.messages.Length ; ++i ){
            SIM_AllianceWorldBbsThread.Message message = thread.messages[i];

            GameObject instance = UnityEngine.Object.Instantiate(m_BBSMessageItem) as GameObject;
            if (instance == null)
                yield break;
            instance.SetActive(true);
            AllianceBBS_ContentItemScript script = instance.GetComponentInChildren<AllianceBBS_ContentItemScript>();
            script.Init(message
                        , TapItemPlayer
                        , TapItemDelete
                        , TapItemDetail
                        );

            m_ScrollList.AddItem(instance);
        }

        m_ArrowSlider.AdjustSlider();
    }

    /// <summary>
    /// Waits one frame at a time while a prefetch is busy. It then copies the prefetched result for
    /// the current board kind into the request field that the rest of the class reads. The whole
    /// object is replaced, so ResponseData and IsError come from the prefetch.
    /// </summary>
    private IEnumerator WaitPrefetch(){
        // Prefetch 進行中なら待つ
        while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ){
            yield return null;
        }
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            m_ThreadRequest_join = CAllianceBBS_ContentPrefetch.s_Result_join;
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            m_ThreadRequest_world = CAllianceBBS_ContentPrefetch.s_Result_world;
        }else {
            m_ThreadRequest = CAllianceBBS_ContentPrefetch.s_Result;
        }
        // prefetch結果の吸出し完了
        CommonPrefetch.Reset();
    }


    // Postデータ取得

	protected IEnumerator NetAccess(int PageNo) {
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE ){
                yield return StartCoroutine( WaitPrefetch() );
            }else{
                // The thread ID comes from the context script, not from m_ThreadID_join. The first
                // fetch works before any Init has run.
                m_ThreadRequest_join.Init(AllianceJoinBBSContextScript.s_Thread.thread_id, PageNo);
                yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest_join));
            }

            if (m_ThreadRequest_join.IsError()) { //エラー時は強制遷移
                TapReturn();
                yield break;
            }

            // Init runs as a nested coroutine, so callers that yield on NetAccess wait until the
            // list is built.
            yield return StartCoroutine( Init(m_ThreadRequest_join.ResponseData.data) );
        }else if(bbs_type == AppGlobal.BBSTransition.WorldBBS){
            if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE ){
                yield return StartCoroutine( WaitPrefetch() );
            }else{
                m_ThreadRequest_world.Init(AllianceWorldBBSContextScript.s_Thread.thread_id, PageNo);
                yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest_world));
            }

            if (m_ThreadRequest_world.IsError()) { //エラー時は強制遷移
                TapReturn();
                yield break;
            }

            yield return StartCoroutine( Init(m_ThreadRequest_world.ResponseData.data) );
        }else{
            if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE ){
                yield return StartCoroutine( WaitPrefetch() );
            }else{
                m_ThreadRequest.Init(AllianceBBSContextScript.s_Thread.thread_id, PageNo);
                yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest));
            }

            if (m_ThreadRequest.IsError()) { //エラー時は強制遷移
                TapReturn();
                yield break;
            }

            yield return StartCoroutine( Init(m_ThreadRequest.ResponseData.data) );
        }
	}

    //作成コールバック
    void TapWrite(){
        // Resets the saved page and the return state, so that leaving from here and coming back
        // later opens page 1 without scrolling.
        AllianceBBSContextScript.s_Page = 1;
        AllianceBBSContextScript.s_Detail = false;
        AllianceBBSContextScript.s_ShowId = -1;
        NextScene("AllianceBBS_Writing");
    }
    //戻るコールバック
    void TapReturn(){
        NextScene("AllianceBBS_TOP");
    }


    /// <summary>
    /// Clamps the requested page to 1..page_max and skips the fetch when the page is already shown,
    /// unless force is true. Example: on page 3 of 3, TapNext asks for 4. Min gives 3, which equals
    /// page_current, so nothing loads. On page 1, TapBefore asks for 0. Max gives 1, so again
    /// nothing loads.
    /// </summary>
    void LoadPage(int page, bool force=false){
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            page = Math.Max(1, page);
            // Reads the last response for this board kind, so a page must already have loaded
            // successfully before LoadPage is called.
            page = Math.Min(page, m_ThreadRequest_join.ResponseData.data.page_max);
            if(force == false &&
               page == m_ThreadRequest_join.ResponseData.data.page_current) {
                return;
            }
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            page = Math.Max(1, page);
            page = Math.Min(page, m_ThreadRequest_world.ResponseData.data.page_max);
            if(force == false &&
               page == m_ThreadRequest_world.ResponseData.data.page_current) {
                return;
            }
        }else {
            page = Math.Max(1, page);
            page = Math.Min(page, m_ThreadRequest.ResponseData.data.page_max);
            if(force == false &&
               page == m_ThreadRequest.ResponseData.data.page_current) {
                return;
            }
        }

        // The fetch runs as a separate coroutine, so LoadPage returns at once.
        StartCoroutine(NetAccess(page));
    }
    /// <summary>
    /// The paging handlers compute a target from the last response and leave all bounds checks to
    /// LoadPage.
    /// </summary>
    void TapFirst(){
        LoadPage(1);
    }
    void TapNext(){
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            LoadPage(m_ThreadRequest_join.ResponseData.data.page_current+1);
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            LoadPage(m_ThreadRequest_world.ResponseData.data.page_current+1);
        }else {
            LoadPage(m_ThreadRequest.ResponseData.data.page_current+1);
        }
    }
    void TapBefore(){
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            LoadPage(m_ThreadRequest_join.ResponseData.data.page_current-1);
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            LoadPage(m_ThreadRequest_world.ResponseData.data.page_current-1);
        }else {
            LoadPage(m_ThreadRequest.ResponseData.data.page_current-1);
        }
    }
    void TapLast(){
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            LoadPage(m_ThreadRequest_join.ResponseData.data.page_max);
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            LoadPage(m_ThreadRequest_world.ResponseData.data.page_max);
        }else {
            LoadPage(m_ThreadRequest.ResponseData.data.page_max);
        }
    }

    /// <summary>
    /// Opens a confirmation window and waits frame by frame until its status leaves NONE. It
    /// destroys the window and goes on only when the status is OK. It then deletes the thread whose
    /// ID is in the context script for the current board kind. After a successful delete the screen
    /// returns to the board top. On an error it stays on this screen.
    /// </summary>
    IEnumerator CoDeleteThread(){
        GameObject instance = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationThread")) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        AllianceWindowBaseScript script = instance.GetComponentInChildren<AllianceWindowBaseScript>();

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        // The status is saved before Destroy, so the choice can still be checked after the window
        // is gone.
        AllianceWindowBaseScript.STATUS ret = script.Status;
        UnityEngine.Object.Destroy(instance);

        if (ret != AllianceWindowBaseScript.STATUS.OK)
            yield break;

        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            //スレッド削除リクエスト
            m_DeleteThreadRequest_join.Init(AllianceJoinBBSContextScript.s_Thread.thread_id);
            yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest_join));

            if (m_DeleteThreadRequest_join.IsError())
            {
                yield break;
            }
        }else
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            //スレッド削除リクエスト
            m_DeleteThreadRequest_world.Init(AllianceWorldBBSContextScript.s_Thread.thread_id);
            yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest_world));

            if (m_DeleteThreadRequest_world.IsError())
            {
                yield break;
            }
        }else {
            //スレッド削除リクエスト
            m_DeleteThreadRequest.Init(AllianceBBSContextScript.s_Thread.thread_id);
            yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest));

            if (m_DeleteThreadRequest.IsError())
            {
                yield break;
            }
        }

        TapReturn();
    }

    //削除コールバック
    void TapDelete(){
        StartCoroutine(CoDeleteThread());
    }

    /// <summary>
    /// Completion callback for the join-list request. When the request failed, no window is made.
    /// Otherwise a new window is cloned into m_OuterUI, and the response is passed in if the
    /// window's script is found.
    /// </summary>
    protected void CreateSharingListWindow(){
        if( m_NetSharingListRequest.IsError() ){ return; }

        m_OuterUI = UnityEngine.Object.Instantiate( ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/AllianceBBSSharingListWindow") ) as GameObject;
        if( m_OuterUI == null ){ return; }

        // 同盟掲示板参加希望者リストのセット
        AllianceBBSSharingListWindowScript _script = m_OuterUI.GetComponent<AllianceBBSSharingListWindowScript>();
        if( _script != null ){
            _script.SetInitData( m_NetSharingListRequest.ResponseData );
        }
    }

    // 参加希望者一覧取得
    public void CallSharingListWindow(int thread_id){
        if( m_OuterUI != null ){
            m_OuterUI = null;
        }
        // API実行
        m_NetSharingListRequest.Init( thread_id );
        m_NetAccess.ProcessNetAccess( m_NetSharingListRequest , CreateSharingListWindow );
    }

    // 参加希望者リスト表示
    void TapJoinList(){

        // メッセージ一覧用のスレッドIDを確認
        int _thread_id = -1;
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            _thread_id = m_ThreadID_join;
        }else 
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            _thread_id = m_ThreadID_world;
        }else {
            _thread_id = m_ThreadID;
        }

        // スレッドIDが取得できない場合は実行しない
        if( _thread_id > -1 ){ CallSharingListWindow( _thread_id ); }
    }
    
    //プレイヤーボタンコールバック
    void TapItemPlayer(SIM_AllianceBbsThread.Message message){
        // Saves the poster's user ID for the profile scene to read, then leaves this screen.
        AppGlobal.SetUserIDForProfile(message.create_user_id);
        NextScene("ProfileTop"); //プロフィールへ移動
    }
    void TapItemPlayer(SIM_AllianceJoinBbsThread.Message message){
        AppGlobal.SetUserIDForProfile(message.create_user_id);
        NextScene("ProfileTop"); //プロフィールへ移動
    }
    void TapItemPlayer(SIM_AllianceWorldBbsThread.Message message){
        AppGlobal.SetUserIDForProfile(message.create_user_id);
        NextScene("ProfileTop"); //プロフィールへ移動
    }
    void TapItemAlliance( SIM_AllianceJoinBbsThread.Message message ){
        // The second argument names the scene that the alliance detail screen returns to.
        AppGlobal.SetAllianceID( message.create_alliance_id , "AllianceBBS_Top" );
        NextScene("AllianceBoot"); //同盟詳細へ移動
    }

    //フィールド座標ボタンコールバック
    void TapItemLocation(int x, int y){
        // Converts map coordinates to a field ID and saves it as the jump target that the map
        // scene reads on load.
        int fieldId = ServerUtility.GetMapFieldId(x, y);
        AppGlobal.fieldJumpID = fieldId; // map.jump.idの更新
        NextScene("Map"); //マップへ移動
    }

    /// <summary>
    /// Opens the full-text window for one message and waits until its status leaves NONE, then
    /// destroys it. This alliance-board version also passes TapLogShowDetail, so a log opened from
    /// the window can reopen the window when the scene returns.
    /// </summary>
    IEnumerator CoDetailWindow( SIM_AllianceBbsThread.Message message ){
        GameObject instance = UnityEngine.Object.Instantiate(m_WindowTextAll) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        instance.SetActive(true);
        AllianceBBS_ResWindowScript script = instance.GetComponentInChildren<AllianceBBS_ResWindowScript>();
        script.Init( m_ThreadID , message
                     , TapItemPlayer
                     , TapItemLocation
                     , TapLogShowDetail
                     );

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        UnityEngine.Object.Destroy(instance);
    }
    IEnumerator CoDetailWindow( SIM_AllianceJoinBbsThread.Message message ){
        GameObject instance = UnityEngine.Object.Instantiate(m_WindowTextAll) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        instance.SetActive(true);
        AllianceBBS_ResWindowScript script = instance.GetComponentInChildren<AllianceBBS_ResWindowScript>();
        // The join and world versions pass no log handler, so their detail windows offer no route
        // to the battle log.
        script.Init( m_ThreadID_join , message
                     , TapItemPlayer
                     , TapItemLocation
                     );

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        UnityEngine.Object.Destroy(instance);
    }
    IEnumerator CoDetailWindow( SIM_AllianceWorldBbsThread.Message message ){
        GameObject instance = UnityEngine.Object.Instantiate(m_WindowTextAll) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        instance.SetActive(true);
        AllianceBBS_ResWindowScript script = instance.GetComponentInChildren<AllianceBBS_ResWindowScript>();
        script.Init( m_ThreadID_world , message
                     , TapItemPlayer
                     , TapItemLocation
                     );

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        UnityEngine.Object.Destroy(instance);
    }

    void TapItemDetail(SIM_AllianceBbsThread.Message message){
        StartCoroutine(CoDetailWindow(message));
    }
    void TapItemDetail(SIM_AllianceJoinBbsThread.Message message){
        StartCoroutine(CoDetailWindow(message));
    }
    void TapItemDetail(SIM_AllianceWorldBbsThread.Message message){
        StartCoroutine(CoDetailWindow(message));
    }


    //削除ボタンコールバック
    IEnumerator CoDeleteMessage(SIM_AllianceBbsThread.Message message){
        GameObject instance = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        AllianceWindowBaseScript script = instance.GetComponentInChildren<AllianceWindowBaseScript>();

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        AllianceWindowBaseScript.STATUS ret = script.Status;
        UnityEngine.Object.Destroy(instance);

        if (ret != AllianceWindowBaseScript.STATUS.OK)
            yield break;

        //削除処理
        m_DeleteMessageRequest.Init(message.msg_idt);
        yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest));

        if (m_DeleteMessageRequest.IsError())
        {
            yield break;
        }

        // Without force, LoadPage would return early whenever page 1 was already shown, and the
        // deleted row would stay visible.
        LoadPage(1, true);
    }
    IEnumerator CoDeleteMessage(SIM_AllianceJoinBbsThread.Message message){
        GameObject instance = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        AllianceWindowBaseScript script = instance.GetComponentInChildren<AllianceWindowBaseScript>();

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        AllianceWindowBaseScript.STATUS ret = script.Status;
        UnityEngine.Object.Destroy(instance);

        if (ret != AllianceWindowBaseScript.STATUS.OK)
            yield break;

        //削除処理
        m_DeleteMessageRequest_join.Init(message.msg_id);
        yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest_join));

        if (m_DeleteMessageRequest_join.IsError())
        {
            yield break;
        }

        LoadPage(1, true);
    }
    IEnumerator CoDeleteMessage(SIM_AllianceWorldBbsThread.Message message){
        GameObject instance = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
        if (instance == null)
            yield break;

        SceneManager.AppendSceneRoot(instance);
        AllianceWindowBaseScript script = instance.GetComponentInChildren<AllianceWindowBaseScript>();

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
            yield return null;

        AllianceWindowBaseScript.STATUS ret = script.Status;
        UnityEngine.Object.Destroy(instance);

        if (ret != AllianceWindowBaseScript.STATUS.OK)
            yield break;

        //削除処理
        m_DeleteMessageRequest_world.Init(message.msg_idt);
        yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest_world));

        if (m_DeleteMessageRequest_world.IsError())
        {
            yield break;
        }

        LoadPage(1, true);
    }

    void TapItemDelete(SIM_AllianceBbsThread.Message message){
        StartCoroutine(CoDeleteMessage(message));
    }
    void TapItemDelete(SIM_AllianceJoinBbsThread.Message message){
        StartCoroutine(CoDeleteMessage(message));
    }
    void TapItemDelete(SIM_AllianceWorldBbsThread.Message message){
        StartCoroutine(CoDeleteMessage(message));
    }

    // アイテム類の初期化
    protected override IEnumerator InitItems(){
        AppGlobal.BBSTransition bbs_type = AppGlobal.GetBBSTransition();
        if(bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS) {
            yield return StartCoroutine( NetAccess(1) );

            m_BtnDelete.controlIsEnabled = (m_ThreadRequest_join.ResponseData.data.del_enable_flg > 0);

            // Shifts the delete button 84 units left to make room for the join-list button, which
            // is shown only on the join board.
            m_BtnDelete.gameObject.transform.localPosition += new Vector3( -84.0f , 0.0f , 0.0f );
            m_BtnJoinList.gameObject.SetActive(true);
            m_BtnJoinList.controlIsEnabled = true;
        }else
        if(bbs_type == AppGlobal.BBSTransition.WorldBBS) {
            yield return StartCoroutine( NetAccess(1) );

            m_BtnDelete.controlIsEnabled = (m_ThreadRequest_world.ResponseData.data.del_enable_flg > 0);

            m_BtnJoinList.gameObject.SetActive(false);
        }else {

            yield return StartCoroutine( NetAccess(AllianceBBSContextScript.s_Page) );

            m_BtnDelete.controlIsEnabled = (m_ThreadRequest.ResponseData.data.del_enable_flg > 0);

            m_BtnJoinList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The list-row log button reopens only the scroll position on return. The detail window's log
    /// button also reopens the detail window.
    /// </summary>
    void TapLogShow( SIM_AllianceBbsThread.Message message ){
        ToLogShow( message, false );
    }
    void TapLogShowDetail( SIM_AllianceBbsThread.Message message ){
        ToLogShow( message, true );
    }

    // バトルログ表示へ遷移
    void ToLogShow( SIM_AllianceBbsThread.Message message , bool detail ){
        ReportContextScript.Type = 3;
        ReportContextScript.Page = 1;
        
        ReportContextScript.Current = null;
        ReportContextScript.ReportID = message.report_id;

        ReportContextScript.SetAllianceMode(true);
        // Turns off the destroy flag that Start turned on, so the report context is kept while the
        // battle log scene opens.
        ReportContextScript.SetDestroyFlg(false);

        AllianceBBSContextScript.SetTansitionAddReport();
        AllianceBBSContextScript.s_ShowMode = true;
        AllianceBBSContextScript.s_From = AllianceBBSContextScript.Transition.Content;
        AllianceBBSContextScript.s_Detail = detail;
        AllianceBBSContextScript.s_ShowId = message.msg_idt;

        NextScene("ReportBattle");
    }
}
