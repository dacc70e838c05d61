/*
 * Base for the small info panels. Awake clears the scroll list, and rows are appended from title
 * and spacer prefabs. AddTitle first flushes a pending spacer when m_LineHeight is above zero and
 * resets it to 0. It then adds the title, shifts the title text by offset_x and follows it with an
 * 8-high spacer. AddLineSpace sets a spacer's height through the character size of the prefab's
 * text.
 */
using UnityEngine;

///Game:ミニ情報窓
public class UIInfoRoot : MonoBehaviour
{
	public UIScrollList			m_ScrollList;
	[SerializeField] public GameObject		m_ScrollListLineSpacePrefab;
	[SerializeField] public GameObject			m_TitleNamePrefab;
	
	protected int				m_LineHeight=0;

	// Use this for initialization
	void Awake ()
	{
		m_ScrollList.ClearList(true);
	}
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// 小窓タイトル追加
	/// </summary>
	public void AddTitle(string title, float offset_x=0)
	{
		if(m_LineHeight>0)
		{
			AddLineSpace(m_LineHeight);
			m_LineHeight=0;
		}
		GameObject go=GameObject.Instantiate(m_TitleNamePrefab) as GameObject;
		UIListItemContainer	item=go.GetComponent<UIListItemContainer>();
		item.Text=title;
		m_ScrollList.AddItem(go);
		item.spriteText.gameObject.transform. localPosition = new Vector3(offset_x,0,0);
		AddLineSpace(8);
	}

	/// <summary>
	/// 小窓ライン空白追加
	/// </summary>
	public void AddLineSpace(float space)
	{
		GameObject go=GameObject.Instantiate(m_ScrollListLineSpacePrefab) as GameObject;
		go.GetComponent<UIListItemContainer>().spriteText.SetCharacterSize(space);
		m_ScrollList.AddItem(go);
	}
}
