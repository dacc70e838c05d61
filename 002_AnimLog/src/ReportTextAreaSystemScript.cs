/*
 * Scrolling text panel like ReportTextAreaScript, but rows render through system-font items. Each
 * line instantiates a prefab, fills its SystemText_Active_ItemScript, adds it to the list and
 * calls Invalidate on the shared m_FontRenderTexture. m_IgnoreBlankLine decides whether null or
 * empty lines are dropped or kept as blank rows. Every add path checks whether the slider was at
 * the end and puts it back there afterwards. A non-negative scrolltime also scrolls to the new
 * item over that time. AddLine splits text on newlines, and AddString also splits on <BR> or <br>.
 */
using System;
using UnityEngine;


	/// <summary>
	/// ReportTextArea表示を扱うスクリプト
	/// </summary>
	[AddComponentMenu("")]
	public class ReportTextAreaSystemScript : MonoBehaviour
	{
	    public UIScrollList m_ScrollList;
	    public GameObject[] m_ListItems;
	    public ArrowSliderScript m_ArrowSlider;

	    public SystemText_ActiveManagerScript m_FontRenderTexture;
	    /// <summary>
	    /// When false, null and empty lines become empty rows instead of being skipped.
	    /// </summary>
	    public bool m_IgnoreBlankLine;

        public string[] texts;

        /// <summary>
        /// Clearing the field keeps Start from loading the same lines a second time.
        /// </summary>
        public string[] Texts { set { texts=null; Clear(); Init(value); } }

	    /// <summary>
	    /// スライダー位置を初期位置に戻す。(他要素はそのまま)
	    /// ※この中でListItemの配置計算をしているので、何も無い場所にスライダ位置を変更出来ない? (0.5fを置いても動かない)
	    /// </summary>
	    public void ResetSliderPos()
	    {
	        if(m_ArrowSlider) {
	            m_ArrowSlider.Slider.Value = 0.0f;
	        }
	    }

	    public void Clear()
	    {
	        if( m_ScrollList ){
	            m_ScrollList.ClearList( true );
	        }
	    }

	    private void Init(string[] inittexts)
	    {
	        if( inittexts==null ){
	            return;
	        }
	        if( 0 >= inittexts.Length ){
	            return;
	        }
	        for( int i=0 ; i<inittexts.Length ; i++ ){
	            // The null and empty checks apply only when m_IgnoreBlankLine is set; otherwise a
	            // null line still makes a row.
	            if( m_IgnoreBlankLine && inittexts[i] == null ){
	                continue;
	            }
	            if( m_IgnoreBlankLine && 0 >= inittexts[i].Length ){
	                continue;
	            }
	            // Every single-line row uses the first prefab in m_ListItems.
	            var go = UnityEngine.Object.Instantiate(m_ListItems[0]) as GameObject;
	            if( go != null ){
                    go.SetActive(true);
                    var fr = go.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
	                if( fr ){
	                    // Lines reaching this point may be null when m_IgnoreBlankLine is off, so
	                    // null becomes empty text.
	                    fr.m_Text = inittexts[i] != null ? inittexts[i] : string.Empty;
                        fr.m_Align = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
	                }
	                m_ScrollList.AddItem( go );
	            }
	        }

	        if (m_ArrowSlider) {
				m_ArrowSlider.AdjustSlider();
	        }

            // Called even when every line was skipped; m_FontRenderTexture is used without a null
            // check, so it must be assigned.
            m_FontRenderTexture.Invalidate();
	    }

		private void Start()
	    {
			Init(texts);
		}

	    public UIListItemContainer AddLine( string line )
	    {
	        return AddLine( line, Color.white );
	    }
        
	    public UIListItemContainer AddLine( string line, Color col, float scrolltime = -1 )
	    {
            // RemoveEmptyEntries drops empty pieces first, so "a\n\nb" adds two rows whatever
            // m_IgnoreBlankLine says. The container of the last row added is returned, or null if
            // no row was added.
            string[] lines = line.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            UIListItemContainer top_item_container = null;
            for( int i=0 ; i<lines.Length ; i++ )
            {
                top_item_container = AddLineImp( lines[i], col, scrolltime );
            }
            return top_item_container;
        }

	    /// <summary>
	    /// Adds one white empty row and ignores m_IgnoreBlankLine.
	    /// </summary>
	    public UIListItemContainer AddSpace( float scrolltime = -1 )
	    {
	        var go = UnityEngine.Object.Instantiate(m_ListItems[0]) as GameObject;
	        if( go == null ){
	            return null;
	        }

            go.SetActive(true);
            var fr = go.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
	        if( fr ){
	            fr.m_Color = Color.white;
	            fr.m_Text = string.Empty;
	        }

            // Read before AddItem so the check reflects the view before the new row existed.
            var lastitem = false;
            if( m_ArrowSlider != null) {
                lastitem = m_ArrowSlider.Slider.Value >= 1.0f;
            }
	        m_ScrollList.AddItem( go );
            // The default scrolltime of -1 skips the scroll.
            if( 0 <= scrolltime ) {
                // 同じフレーム内で直接 SetVerticalPosition を呼ぶと値が反映されないので
                // ほんの少し時間をずらして（Togetherは使えない）スクロールさせる。
                var item_container = go.GetComponent<UIListItemContainer>();
                m_ScrollList.ScrollToItem(item_container, scrolltime);
            }
            if( m_ArrowSlider != null) {
                m_ArrowSlider.AdjustSlider();
            }
            m_FontRenderTexture.Invalidate();
            // Set back to 1.0 after AdjustSlider, so a view that was at the end stays at the end.
            if (lastitem && m_ArrowSlider != null) {
                m_ArrowSlider.Slider.Value = 1.0f;
            }

            return go.GetComponent<UIListItemContainer>();
        }
        
	    /// <summary>
	    /// Single-line add behind AddLine and AddString. With m_IgnoreBlankLine set, null or empty
	    /// input returns null and adds no row; otherwise null becomes an empty row.
	    /// </summary>
	    private UIListItemContainer AddLineImp( string line, Color col, float scrolltime = -1 )
	    {
            // 無視
            if( m_IgnoreBlankLine && line == null ){
                return null;
            }
            if( m_IgnoreBlankLine && 0 >= line.Length ){
                return null;
            }

	        var go = UnityEngine.Object.Instantiate(m_ListItems[0]) as GameObject;
	        if( go == null ){
	            return null;
	        }

            go.SetActive(true);
            var fr = go.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
	        if( fr ){
	            fr.m_Color = col;
	            fr.m_Text = line != null ? line : string.Empty;
	        }

            var lastitem = false;
            if( m_ArrowSlider != null) {
                lastitem = m_ArrowSlider.Slider.Value >= 1.0f;
            }
	        m_ScrollList.AddItem( go );
            if( 0 <= scrolltime ) {
                // 同じフレーム内で直接 SetVerticalPosition を呼ぶと値が反映されないので
                // ほんの少し時間をずらして（Togetherは使えない）スクロールさせる。
                var item_container = go.GetComponent<UIListItemContainer>();
                m_ScrollList.ScrollToItem(item_container, scrolltime);
            }
            if( m_ArrowSlider != null) {
                m_ArrowSlider.AdjustSlider();
            }
            m_FontRenderTexture.Invalidate();
            if (lastitem && m_ArrowSlider != null) {
                m_ArrowSlider.Slider.Value = 1.0f;
            }

            return go.GetComponent<UIListItemContainer>();
        }
        
	    /// <summary>
	    /// Same as the overload above, but it also sets the alignment. Within this class, only
	    /// AddString with an align argument calls it.
	    /// </summary>
	    private UIListItemContainer AddLineImp( string line, Color col, FontRenderTexture.EAlign align, float scrolltime = -1 )
	    {
            // 無視
            if( m_IgnoreBlankLine && line == null ){
                return null;
            }
            if( m_IgnoreBlankLine && 0 >= line.Length ){
                return null;
            }

	        var go = UnityEngine.Object.Instantiate(m_ListItems[0]) as GameObject;
	        if( go == null ){
	            return null;
	        }

            go.SetActive(true);
            var fr = go.gameObject.GetComponentInChildren<SystemText_Active_ItemScript>();
	        if( fr ){
	            fr.m_Color = col;
	            fr.m_Text = line != null ? line : string.Empty;
	            fr.m_Align = align;
	        }

            var lastitem = false;
            if( m_ArrowSlider != null) {
                lastitem = m_ArrowSlider.Slider.Value >= 1.0f;
            }
	        m_ScrollList.AddItem( go );
            if( 0 <= scrolltime ) {
                var item_container = go.GetComponent<UIListItemContainer>();
                m_ScrollList.ScrollToItem(item_container, scrolltime);
            }
            if( m_ArrowSlider != null) {
                m_ArrowSlider.AdjustSlider();
            }
            m_FontRenderTexture.Invalidate();
            if (lastitem && m_ArrowSlider != null) {
                m_ArrowSlider.Slider.Value = 1.0f;
            }

            return go.GetComponent<UIListItemContainer>();
		}

	    /// <summary>
	    /// Row of columns built from prefab m_ListItems[type]. With m_IgnoreBlankLine off, null or
	    /// empty cols still adds the row and leaves its items untouched. Otherwise only as many
	    /// items as both arrays allow are filled, e.g. four strings into three items fill three.
	    /// </summary>
	    public UIListItemContainer AddLine( int type, string[] cols, Color color, float scrolltime = -1 )
	    {
            // 無視
            if( m_IgnoreBlankLine == true && (cols == null || cols.Length <= 0) ){
	            return null;
	        }
	        var go = UnityEngine.Object.Instantiate(m_ListItems[type]) as GameObject;
	        if( go == null ){
	            return null;
	        }
        
            go.SetActive(true);
            var container = go.gameObject.GetComponent<SystemText_Active_ContainerScript>();
            if( cols != null ){
                var loop = Math.Min( container.m_Items.Length, cols.Length );
                for( int i=0 ; i<loop ; i++ ){
                    var fr = container.m_Items[i];
                    if( fr ){
                        fr.m_Color = color;
                        fr.m_Text = cols[i];
                    }
                }
            }
            
            var lastitem = false;
            if( m_ArrowSlider != null) {
                lastitem = m_ArrowSlider.Slider.Value >= 1.0f;
            }
	        m_ScrollList.AddItem( go );
            if( 0 <= scrolltime ) {
                var item_container = go.GetComponent<UIListItemContainer>();
                m_ScrollList.ScrollToItem(item_container, scrolltime);
            }
            if( m_ArrowSlider != null) {
	            m_ArrowSlider.AdjustSlider();
	        }
            m_FontRenderTexture.Invalidate();
            if (lastitem && m_ArrowSlider != null) {
                m_ArrowSlider.Slider.Value = 1.0f;
            }

            return go.GetComponent<UIListItemContainer>();
        }
	    
	    /// <summary>
	    /// 一番上へ
	    /// </summary>
	    public void ToTop()
	    {
			// Unlike ReportTextAreaScript.ToTop, the slider is reset only when one is assigned.
			m_ScrollList.ScrollPosition = 0.0f;
            m_ScrollList.ScrollToItem( 0, 0 );
            if( m_ArrowSlider != null) {
                m_ArrowSlider.Slider.defaultValue = 0.0f;
                m_ArrowSlider.Slider.Value = 0.0f;
            }
        }

        public void AddString(string str)
        {
            string[] separator = new string[] { "\n", "<BR>", "<br>" };

            // StringSplitOptions.None keeps empty pieces, so "a<BR><BR>b" gives a, an empty line
            // and b. The empty line is dropped only if m_IgnoreBlankLine is set.
            var lines = str.Split(separator, StringSplitOptions.None);
            foreach( var line in lines )
            {
                AddLineImp(line, Color.white, -1);
            }
        }

        public void AddString(string str, FontRenderTexture.EAlign align)
        {
            string[] separator = new string[] { "\n", "<BR>", "<br>" };

            // Same splitting as above, but every line gets the given alignment instead of the
            // prefab's.
            var lines = str.Split(separator, StringSplitOptions.None);
            foreach( var line in lines )
            {
                AddLineImp(line, Color.white, align, -1);
            }
        }
	}
