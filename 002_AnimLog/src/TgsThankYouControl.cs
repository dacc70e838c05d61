/*
 * Shows a thank-you screen as a frame-driven state machine. Start blacks out the screen, starts
 * music and creates the background. Each Update frame then fades a page in, counts down its
 * display time and fades it out. After the fade-out it either moves to the next page or loads the
 * "logo" scene. SkipButton only shortens the current countdown, and only once the skip timer has
 * run long enough.
 */
using UnityEngine;

/// <summary>
/// TGS感謝メッセージのコントロール
/// </summary>
public class TgsThankYouControl : MonoBehaviour
{
	public enum PAGE_TYPE
	{
		SCREEN_FADE = 0,
		MOJI_FADE,			// 文字がフェードイン
	}

	public float m_nextTime;

	protected enum Sequence
	{
		FADE_IN = 0,
		MSG_WAIT,
		FADE_OUT,

		NEXT,
		SKIP,
		END, // 自分自身は破棄されるかも
		MAX
	};

	Sequence m_seq;

	// スキップ可能になるまで
	public float m_skip_ok_timer;
	public float WAIT_TIME  = 8f;
	public float SKIP_OK_TIME = 1f;
		
	// 会話シーンに使うオブジェット
	public GameObject[] m_msg_obj;
	// 写真背景
	public GameObject[] m_bg;
	int TEXT_PAGE_MAX = 1;

	public int m_page_no;

	// 次がテキストかどうか?
	public PAGE_TYPE m_next_page_type;

	// 表示するページの表示方法
	static PAGE_TYPE[] s_msg_page_type = new[]
	{
		PAGE_TYPE.SCREEN_FADE,
		PAGE_TYPE.SCREEN_FADE,
	};

	// どの背景を使うか
	static int[] s_msg_bg_no = new[]
	{
		0,
		1,
	};
	
	// 初期化
    void Start()
    {
        m_seq = Sequence.FADE_IN;

		FadeManager.SetBlack();

		BGMManager.Play(BGMManager.RequestID.BGM_010);

		GameObject obj;

		obj = ResourceManager.Load("Tgs/TgsThankYouBG") as GameObject;
		GameObject bg = Instantiate(obj) as GameObject;

		// The array is sized by TEXT_PAGE_MAX (1), so only index 0 exists and only page 0 is ever
		// shown.
		m_bg = new GameObject[TEXT_PAGE_MAX];
		m_bg[0] = bg;
    }
    
   // フレーム更新
    void Update()
    {
		switch (m_seq)
        {
			case Sequence.FADE_IN:
			  if (m_next_page_type == PAGE_TYPE.SCREEN_FADE)
			  {
				FadeManager.BlackIn();
			  }

			  // The type read here decides whether this page fades out with the screen and whether
			  // the next page fades in. On the first frame the field still holds its default
			  // SCREEN_FADE, so the opening BlackIn always runs.
			  m_next_page_type = s_msg_page_type[m_page_no];

				m_seq = Sequence.MSG_WAIT;
				m_nextTime = WAIT_TIME;
                m_skip_ok_timer = 0;

				for(int i=0; i<m_bg.Length; i++)
				{
					m_bg[i].SetActive(false);
				}

				for(int i=0; i<TEXT_PAGE_MAX; i++)
				{
					if (m_page_no == i)
					{
						m_bg[s_msg_bg_no[i]].SetActive(true);
					}
				}

				break;
			
			case Sequence.MSG_WAIT:
				
				m_nextTime -= Time.deltaTime;
                m_skip_ok_timer += Time.deltaTime;
				
				// A skip sets the countdown to exactly 0, so it fires on the following frame, once
				// deltaTime pushes it below zero.
				if(m_nextTime < 0)
				{
				  if (m_next_page_type == PAGE_TYPE.SCREEN_FADE)
				  {
				    FadeManager.BlackOut();
				  }

					m_seq = Sequence.FADE_OUT;
					m_nextTime = 0.2f;
				}
				
				break;
				
			case Sequence.FADE_OUT:

                // With SKIP_OK_TIME above zero, resetting here keeps SkipButton from cutting the
                // 0.2-second fade-out short.
                m_skip_ok_timer = 0;
				m_nextTime -= Time.deltaTime;
			
				if(m_nextTime < 0)
				{
					if (m_page_no == (TEXT_PAGE_MAX-1))
					{	
						m_seq = Sequence.NEXT;
					}
					else
					{
						m_page_no++;
						m_seq = Sequence.FADE_IN;
					}
				}
				break;
			
			case Sequence.NEXT:
				
				m_seq = Sequence.END;
				SceneManager.LoadLevel("logo");
				
				break;
			
			case Sequence.END:
				break;
				
        }
    }

    public void SkipButton()
    {
        if(m_skip_ok_timer >= SKIP_OK_TIME)
        {
            m_nextTime = 0;
        }
    }
}
