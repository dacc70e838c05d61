/*
 * Lists unit entries for one map field, paged and optionally split into three tabs. CoStart reads
 * the field from AppGlobal.fieldJumpID, sets up the tabs and sends FieldUnitTaskView.do.
 * SetServerMessage adds the field id to the form. GetServerMessage picks the array for the active
 * tab, slices out the current page and builds one DispatchListItem per entry. Each tab and page
 * action only changes numNowPageIndex and resends the same request, so paging is applied here to
 * the returned arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
[UnityEngine.AddComponentMenu("Scripts/SIM/Map/DispatchDetail")]
public class DispatchDetail : CommonMenuBase
{
   /*==========================================================================*/
   /*  ENUM                                                                    */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /*  CONST                                                                   */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /* VARIABLE                                                                 */
   /*==========================================================================*/
   // public static
   // (none)
   
   // protected static
   // (none)
   
   // public
   // (none)
   
   // private static
   // (none)
   
   // private
   [SerializeField] private SystemText_Active2Script[]	field_name_text = null;
   
   [SerializeField] private UnityEngine.BoxCollider2D	list_window_link = null;
   [SerializeField] private float						list_window_offset_z = 0.0f;
   
   [SerializeField] private UIScrollList			list_base = null;
   [SerializeField] private ArrowSliderScript		list_slider = null;
   /// <summary>
   /// Template row. It is hidden in Awake and cloned once per entry by CreateListItem.
   /// </summary>
   [SerializeField] private DispatchListItem		list_item = null;
   [SerializeField] private UIPanelTab[]			list_tabs = null;
   
   [SerializeField] private SpriteText				text_page_num = null;
   
   /// <summary>
   /// Rows per page, and also the divisor in the page count.
   /// </summary>
   [SerializeField] private int					num_list_item_max;
   [SerializeField] private PresentInputPageWindowScript dialogInputPage   = null; // ページ数入力ダイアログ
   
   /// <summary>
   /// The field shown by this screen, read from AppGlobal.fieldJumpID. It is sent with each request
   /// and used as side B of every row.
   /// </summary>
   private int									numFieldID;
   
   private int									numNowTabIndex = 0;
   /// <summary>
   /// Zero-based page. TapLast or the page dialog may set it past the end; it is clamped against
   /// numMaxPageIndex when the response arrives.
   /// </summary>
   private int									numNowPageIndex = 0;
   private int									numMaxPageIndex = 0;
   
   // property
   // (none)
   
   /*==========================================================================*/
   /*  FUNCTION                                                                */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   // private
   private void Awake()
{
   // Both templates stay hidden; only their clones are shown.
   list_item.gameObject.SetActive(false);
   dialogInputPage.gameObject.SetActive(false);
}
   /*--------------------------------------------------------------------------*/
   /*! Start関数の代わり
   */
   // override
   // public
   public override IEnumerator CoStart()
{
   numFieldID = AppGlobal.fieldJumpID;
   
   numNowTabIndex = 0;
   numNowPageIndex = 0;
   numMaxPageIndex = 0;
   
	NinePartsWindow new_window = NinePartsWindow.LoadPrefabWindow(NinePartsWindow.WindowStyle.MailList);
   // The loaded window is attached to list_window_link here and removed again in
   // OnDestoryCommonMenuBase.
   if(new_window != null) new_window.LinkBoxCollider(list_window_link, list_window_offset_z);
   
  // A positive fieldAttritube gives three tabs and selects tab fieldAttritube - 1, so values 1 to
  // 3 map to tabs 0 to 2. Zero or less keeps only tab 0 and hides the others, which
  // GetServerMessage detects because list_tabs[1] is then inactive.
  if (AppGlobal.fieldAttritube > 0) {
		SetTabName(list_tabs[0], 2253);
		SetTabName(list_tabs[1], 2254);
		SetTabName(list_tabs[2], 2255);
		numNowTabIndex = AppGlobal.fieldAttritube - 1;
	} else {
		SetTabName(list_tabs[0], 2252);
		
		list_tabs[1].gameObject.SetActive(false);
		list_tabs[2].gameObject.SetActive(false);
	}
	
	// Marks only the selected tab as shown at start. GetActiveTabIndex falls back to this flag
	// when no tab has Value set.
	int tab_index = list_tabs.Length - 1;
	while(0 <= tab_index) {
		list_tabs[tab_index].panelShowingAtStart = (tab_index == numNowTabIndex);
		tab_index--;
	}
   
   SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
   
   yield return null;
}
   /*--------------------------------------------------------------------------*/
   // override
   // public
   public override void SetServerMessage(string _request_url, UnityEngine.WWWForm _request_form, int _supplement_flag)
   {
      // Locks the screen until GetServerMessage calls LoadingUnlock, and clears the old rows
      // before the new response arrives.
      LoadingLock();
      
      list_base.ClearList(true);
      
      // field_id is the only value this code adds to the request.
      _request_form.AddField("field_id", numFieldID);
   }
   /*--------------------------------------------------------------------------*/
   // override
   // public
   public override void CreateDummyGetMessage(string _request_url, Dictionary<string, object> _json_dictionary, UnityEngine.WWWForm _request_form)
   {
      return;
   }
   /*--------------------------------------------------------------------------*/
   // override
   // public
   public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
   {
      // リクエスト情報を解析
		string field_name = System.Convert.ToString(_json_dictionary["field_name"]);
		
		// Puts the field name into the text template, then fills one text object per line. The
		// count is the smaller of text objects and lines; for example, 2 objects and 3 lines set
		// 2.
		string field_name_multi = MLTable.GetString(2251).Replace("[LAND_NAME]", field_name);
		string[] field_name_array = field_name_multi.Split('\n');
		for(int i = 0, j = field_name_text.Length <= field_name_array.Length ? field_name_text.Length : field_name_array.Length; i < j; ++i) {
			field_name_text[i].Text = field_name_array[i];
		}
	
		List<object> sortie_array = null;
		
		// Reads the tab selected now, so the response fills the tab the user picked rather than
		// the one chosen in CoStart.
		numNowTabIndex = GetActiveTabIndex();
		
		// Tab 1 is active only in three-tab mode. Each tab name then gets its own array's count,
		// and the active tab's array is listed.
		if (list_tabs[1].gameObject.activeSelf) {
			List<object>[] array = {
				_json_dictionary["reinforcement_sortie_array"] as List<object>,
				_json_dictionary["reinforcement_array"] as List<object>,
				_json_dictionary["enemy_array"] as List<object>
			};
		
			SetTabName(list_tabs[0], 2253, array[0].Count);
			SetTabName(list_tabs[1], 2254, array[1].Count);
			SetTabName(list_tabs[2], 2255, array[2].Count);
			sortie_array = array[numNowTabIndex];
		} else {
			sortie_array = _json_dictionary["sortie_array"] as List<object>;
			SetTabName(list_tabs[0], 2252, sortie_array.Count);
		}
   
   // リストを初期化
   list_base.ClearList(true);
   
   // ページの最大数を計算
   numMaxPageIndex = (sortie_array.Count - 1) / (num_list_item_max) + 1;
	// Pulls an over-large page index back to the last page. This is how TapLast's int.MaxValue and
	// a large dialog entry are resolved.
	if(numNowPageIndex >= numMaxPageIndex)
	{
		numNowPageIndex = numMaxPageIndex - 1;
	}
	
   // ページ内の項目を決める
   int loop_end_num = numNowPageIndex * num_list_item_max;
   int loop_start_num = loop_end_num + num_list_item_max - 1;
   if(loop_start_num >= sortie_array.Count)
   {
      loop_start_num = sortie_array.Count - 1;
   }
   
   // リストを生成
   for(; loop_end_num <= loop_start_num; ++loop_end_num)
   {
      var new_element = sortie_array[loop_end_num] as Dictionary<string, object>;
      list_base.AddItem(CreateListItem(field_name, new_element));
   }
   list_slider.AdjustSlider();
   
   // その他コンポーネントを適用
   text_page_num.Text = (numNowPageIndex + 1).ToString() + "/" + numMaxPageIndex.ToString();
   
   // ローディングを解除
   LoadingUnlock();
   
   // Set only at the end of a response that was processed in full.
   isStarted = true;
}
   /*--------------------------------------------------------------------------*/
   /*! リストアイテムを生成
    */
   // private
   private GameObject CreateListItem(string _field_b_name, Dictionary<string, object> _json_dictionary)
{
	DispatchListItem.SetupInfo setup_info;
	setup_info = new DispatchListItem.SetupInfo();
	// Side A comes from the entry's own field, and side B is this screen's field.
	setup_info.field_id_a = System.Convert.ToInt32(_json_dictionary["field_id"]);
	setup_info.field_id_b = numFieldID;
	setup_info.field_name_a = System.Convert.ToString(_json_dictionary["field_name"]);
	setup_info.field_name_b = _field_b_name;
	setup_info.user_id = System.Convert.ToInt32(_json_dictionary["user_id"]);
	setup_info.player_name = System.Convert.ToString(_json_dictionary["user_name"]);
	setup_info.alliance_name = System.Convert.ToString(_json_dictionary["al_name"]);

	// A missing time is read as -1. Only a time later than ServerWebAccessMain.CurrentTime is
	// formatted; otherwise the empty string makes DispatchListItem show its other title.
	long arrival_time = ServerUtility.ToInt64(_json_dictionary, "time", -1);
	
	if (arrival_time > ServerWebAccessMain.CurrentTime) {
		setup_info.arrival_time = BundleInfo.GetSystemDateTime(ServerWebAccessMain.GetSecondsFromCurrent(arrival_time), BundleInfo.DateStyle.MEDIUM);
	} else {
		setup_info.arrival_time = string.Empty;
	}
   
   // Clones the hidden template, activates it and wires its buttons to this screen's JumpProfile
   // and JumpMap.
   UnityEngine.GameObject new_element = Instantiate(list_item.gameObject) as UnityEngine.GameObject;
   DispatchListItem script = new_element.GetComponent<DispatchListItem>();
   new_element.SetActive(true);
   script.Setup(JumpProfile, JumpMap, setup_info);
   
   return new_element;
}
   /*--------------------------------------------------------------------------*/
   /*! Server Message Error
    */
   // override
   // public
   public override void GetServerMessageError(string _request_url, int _error_code)
{
   // Any request error leaves for the map at the same field.
   ReturnMap();
}
   /*--------------------------------------------------------------------------*/
   /*! Application.Quit時に実行する関数
    */
   // public
   public override void ExitFatalError(bool _is_fatal_error_application)
{
   ReturnMap();
}
   /*--------------------------------------------------------------------------*/
   /*! このオブジェクトをDestroyするときに呼ばれる
    */
   // override
   // public
   public override void OnDestoryCommonMenuBase(string _next_scene_name)
{
   list_base.ClearList(true);
   
   // Detaches the window before Destroy, because Destroy takes effect later in the frame and the
   // window would otherwise stay a child until then.
   NinePartsWindow new_window = list_window_link.GetComponentInChildren<NinePartsWindow>();
   if(new_window != null)
   {
      new_window.transform.parent = null;
      Destroy(new_window.gameObject);
   }
}

	/// <summary>
	/// Returns the highest-index tab whose Value is true. If there is none, it returns the
	/// highest-index tab with panelShowingAtStart; if neither exists, it returns -1.
	/// </summary>
	private int GetActiveTabIndex() {
		int i = list_tabs.Length - 1;
		for(; 0 <= i; i--) {
			if (list_tabs[i].Value) {
				break;
			}
		}
		
		if (0 > i) {
			i = list_tabs.Length - 1;
			for(; 0 <= i; i--) {
				if (list_tabs[i].panelShowingAtStart) {
					break;
				}
			}
		}
		return i;
	}

	/*==========================================================================*/
   /*  UI EVENT                                                                */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   /*! タブをタップしたとき
    */
   // private
private void TapTab()
{
	// A tab change restarts at the first page.
	numNowPageIndex = 0;
   SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
}
   /*--------------------------------------------------------------------------*/
   /*! 最初のタップ
    */
   // private
   private void TapFirst()
{
	numNowPageIndex = 0;
   SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
}
   /*--------------------------------------------------------------------------*/
   /*! 前へタップ
    */
   // private
   private void TapBefore()
{
   numNowPageIndex--;
   // Stops at the first page instead of going negative.
   if(numNowPageIndex < 0)
   {
      numNowPageIndex = 0;
   }
   SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
}
   /*--------------------------------------------------------------------------*/
   /*! 次へタップ
    */
   // private
   private void TapNext()
{
   numNowPageIndex++;
   // Clamps to the last page known from the previous response.
   if(numNowPageIndex >= numMaxPageIndex)
   {
      numNowPageIndex = numMaxPageIndex - 1;
   }
   SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
}
   /*--------------------------------------------------------------------------*/
   /*! 最後へタップ
    */
   // private
   private void TapLast()
{
	// GetServerMessage clamps this to the last page once the new count is known.
	numNowPageIndex = int.MaxValue;
	SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
}
   /*--------------------------------------------------------------------------*/
   /*! ページ数タップ
    */
   // private
   private void TapPage()
{
   StartCoroutine(CoTapPage());
}
   /*--------------------------------------------------------------------------*/
   /*! ページ数タップ
    */
   // private
   private IEnumerator CoTapPage()
{
   // Clones the hidden dialog under the same parent and centres it there.
   UnityEngine.GameObject new_dialog = Instantiate(dialogInputPage.gameObject) as UnityEngine.GameObject;
   if(new_dialog != null)
   {
      new_dialog.transform.parent = dialogInputPage.transform.parent;
      new_dialog.transform.localPosition = UnityEngine.Vector3.zero;
      new_dialog.SetActive(true);
      
      PresentInputPageWindowScript new_script = new_dialog.GetComponent<PresentInputPageWindowScript>();
      if(new_script != null)
      {
         // The dialog works in one-based pages, so the current page is passed as +1 and the result
         // is converted back with -1.
         new_script.Init(numNowPageIndex + 1, numMaxPageIndex);
         // Polls once per frame until the dialog leaves NONE. Any status other than OK closes it
         // without sending a request.
         while(new_script.Status == PresentInputPageWindowScript.STATUS.NONE)
         {
            yield return null;
         }
         
         if(new_script.Status == PresentInputPageWindowScript.STATUS.OK)
         {
            numNowPageIndex = new_script.GetPage() - 1;
            SendServerMessage("FieldUnitTaskView.do", ServerConst.RESPONSE_TYPE.SimFieldMapDetail);
         }
      }
      
      // The clone is destroyed whether or not a page was chosen.
      Destroy(new_dialog);
   }
   
   yield return null;
}
   /*--------------------------------------------------------------------------*/
   /*! 戻る
    */
   // private
   private void ReturnMap()
{
   JumpMap(numFieldID);
}
   /*--------------------------------------------------------------------------*/
   /*! プロフィールへ
    */
   // private
   private void JumpProfile(int _user_id)
{
	// Stores the user id before leaving for the ProfileTop scene.
	AppGlobal.SetUserIDForProfile(_user_id);
	StartCoroutine(CoExitScene("ProfileTop"));
}
   /*--------------------------------------------------------------------------*/
   /*! マップへ
    */
   // private
   private void JumpMap(int _field_id)
{
	// Writes the same AppGlobal.fieldJumpID value that CoStart reads, then leaves for the Map
	// scene.
	AppGlobal.fieldJumpID = _field_id;
	StartCoroutine(CoExitScene("Map", false));
}
   /*--------------------------------------------------------------------------*/
   /*! タブの名前を設定
    */
   // private
   private void SetTabName(UIPanelTab _tab, ushort _text_id, int _all_item_count = 0)
{
	SpriteText new_text = _tab.GetComponentInChildren<SpriteText>();
	if(new_text != null)
	{
		// Replaces [UNIT_COUNT] with the count. CoStart passes no count, so tabs show 0 until the
		// response arrives.
		new_text.Text = MLTable.GetString(_text_id).Replace("[UNIT_COUNT]", _all_item_count.ToString());
	}
}
}
