/*
 * Scrolling text panel that builds one list item per line from prefabs. Lines in texts are loaded
 * at Start, while assigning Texts clears the list and loads the new lines at once. AddLine appends
 * one line or one row of columns and keeps the view at the bottom if it was already there. ToTop
 * returns the list and slider to the start.
 */
using System;
using UnityEngine;


	/// <summary>
	/// ReportTextArea表示を扱うスクリプト
	/// </summary>
	[AddComponentMenu("")]
	public class ReportTextAreaScript : MonoBehaviour
	{
	    public UIScrollList ScrollList;
	    public GameObject PrefabListItem;
	    public GameObject[] PrefabListItems;
	    public ArrowSliderScript ArrowSlider;

        public string[] texts;

        /// <summary>
        /// The field is nulled so the later Start call finds nothing and does not load the same
        /// lines a second time.
        /// </summary>
        public string[] Texts { set { texts=null; Clear(); Init(value); } }
	    
	    public void Clear()
	    {
	        if( ScrollList ){
	            ScrollList.ClearList( true );
	        }
	    }

	    private void Init(string[] inittexts)
	    {
	        if( inittexts==null ){
	            return;
	        }
	        // Null and empty strings are skipped, so they add no blank rows.
	        for( int i=0 ; i<inittexts.Length ; i++ ){
	            if( inittexts[i] == null ){
	                continue;
	            }
	            if( 0 >= inittexts[i].Length ){
	                continue;
	            }
	            var go = UnityEngine.Object.Instantiate(PrefabListItem) as GameObject;
	            if( go != null ){
	                var st = go.gameObject.GetComponentInChildren<SpriteText>();
	                if( st ){
	                    st.Text = inittexts[i];
	                }
	                ScrollList.AddItem( go );
	            }
	        }
		    ArrowSlider.AdjustSlider();
	    }

		private void Start()
	    {
			Init(texts);
		}

        public void AddLine( string line )
        {
            AddLine( line, Color.white );
        }
	    public void AddLine( string line, Color col )
	    {
            if( line == null ){
                return;
            }
            if( 0 >= line.Length ){
                return;
            }
	        var go = UnityEngine.Object.Instantiate(PrefabListItem) as GameObject;
	        if( go == null ){
	            return;
	        }

	        var st = go.gameObject.GetComponentInChildren<SpriteText>();
	        if( st ){
	            st.color = col;
	            st.Text = line;
	        }

            // Sampled before the item is added. If the slider was at the end (1.0), it is set back
            // to 1.0 after AdjustSlider, so new lines stay in view.
            var lastitem = ArrowSlider.Slider.Value >= 1.0f;
	        ScrollList.AddItem( go );
		    ArrowSlider.AdjustSlider();
            if( lastitem ){
                ArrowSlider.Slider.Value = 1.0f;
            }
		}

	    /// <summary>
	    /// type selects the row prefab in PrefabListItems. Only as many columns as both arrays hold
	    /// are filled, e.g. three strings into two Cols fill two.
	    /// </summary>
	    public void AddLine( int type, string[] cols, Color color )
	    {
	        if( cols==null || cols.Length <= 0 ){
	            return;
	        }
	        var go = UnityEngine.Object.Instantiate(PrefabListItems[type]) as GameObject;
	        if( go == null ){
	            return;
	        }
        
	        var st = go.gameObject.GetComponent<ReportScrollLineTextScript>();
	        var loop = Math.Min( st.Cols.Length, cols.Length );
	        for( int i=0 ; i<loop ; i++ ){
	            var text = st.Cols[i];
		        if( text ){
	                text.color = color;
		            text.Text = cols[i];
		        }
	        }

            var lastitem = ArrowSlider.Slider.Value >= 1.0f;
	        ScrollList.AddItem( go );
		    ArrowSlider.AdjustSlider();
            if( lastitem ){
                ArrowSlider.Slider.Value = 1.0f;
            }
		}
	    
	    /// <summary>
	    /// 一番上へ
	    /// </summary>
	    public void ToTop()
	    {
			// Both the list position and the slider, including its default value, are reset to 0.
			ScrollList.ScrollPosition = 0.0f;
	        ScrollList.ScrollToItem( 0, 0 );
	        ArrowSlider.Slider.defaultValue = 0.0f;
	        ArrowSlider.Slider.Value = 0.0f;
	    }
	}
