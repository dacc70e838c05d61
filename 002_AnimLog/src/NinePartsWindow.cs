/*
 * Builds a resizable window frame from nine sprite parts. Awake records each part's starting local
 * position and derives the minimum size and stretch units from the corner and edge sprites.
 * CreateWindow or CreateWindowFix then restores those positions, stretches the edge pieces, shifts
 * the right column and bottom row, and offsets an adjustment object by half the growth in the
 * opposite direction. CreateWindow grows in whole edge-tile steps, while CreateWindowFix and the
 * NinePartsWindow2 override grow by the exact amount. Static LoadPrefabWindow overloads
 * instantiate numbered prefabs and can fit one to a BoxCollider2D.
 */
using UnityEngine;
using System.Collections.Generic;	// Listを使うのに必要

// 九分割ウインドウクラス
public class NinePartsWindow : MonoBehaviour {
	// ウインドウ部品がぱっと見てもわからない人用に、一応enumを渡しておく
	protected enum WINDOW_PARTS_KIND {
		/// <summary>
		/// Nine values in three rows of three, used directly as indices into m_WindowParts: 0, 2
		/// and 6 are WPK_UL, WPK_UR and WPK_DL, and WPK_MAX - 1 is WPK_DR.
		/// </summary>
		WPK_UL,
		WPK_UC,
		WPK_UR,
		WPK_CL,
		WPK_CC,
		WPK_CR,
		WPK_DL,
		WPK_DC,
		WPK_DR,
		WPK_MAX
	}

	/// <summary>
	/// Requested size used by Start and the parameterless CreateWindow; LinkBoxCollider overwrites
	/// it with the collider size plus padding.
	/// </summary>
	public Vector2 m_WindowSize = new Vector2(368, 220);
	/// <summary>
	/// Applied to m_BgPlate's active state at the end of every build, so changing it takes effect
	/// only on the next build.
	/// </summary>
	public bool m_IsBgPlate = false;
	/// <summary>
	/// Reset and then offset on each build so the frame's growth to the right and downward is
	/// balanced around it; every build dereferences it, so it must be assigned.
	/// </summary>
	public GameObject m_AdjustmentObject = null;
	/// <summary>
	/// Each child of this object that carries a UIButton is resized to m_RealSize on every build.
	/// </summary>
	public GameObject m_AdjustmentBgScaleObject = null;
	public GameObject m_BgPlate = null;
	/// <summary>
	/// Slots are indexed by WINDOW_PARTS_KIND; Awake reads PackedSprite sizes from slots 0, 1, 2, 3
	/// and 6, so those must be filled with objects carrying that component.
	/// </summary>
	public GameObject[] m_WindowParts = new GameObject[(int)WINDOW_PARTS_KIND.WPK_MAX];
	public bool m_WindowOpenSE = false;

	/// <summary>
	/// Size of the frame with no stretched edges: the sum of the two left/right corner widths and
	/// of the two top/bottom corner heights.
	/// </summary>
	protected Vector2	m_SmallestSize = new Vector2(0, 0);
	/// <summary>
	/// Size actually built, read through Size and used for hit tests and button sizing.
	/// </summary>
	protected Vector2	m_RealSize = new Vector2(0, 0);
	/// <summary>
	/// Width of one unstretched top edge piece; CreateWindow grows horizontally in steps of this
	/// value.
	/// </summary>
	protected float		m_WidthGreaterSize = 0;
	protected float		m_HeightGreaterSize = 0;
	/// <summary>
	/// Baseline positions captured in Awake and restored before each build, so moves and nudges
	/// from an earlier build do not accumulate.
	/// </summary>
	protected Vector3[] m_WindowPartsLocalPosition = new Vector3[(int)WINDOW_PARTS_KIND.WPK_MAX];
	protected Vector3	m_FirstPosition = new Vector3(0, 0, 0);
	protected Vector3	m_BgPlateLocalPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// Set by every build method; Start skips its own build when it is already true.
	/// </summary>
	protected bool		m_IsCreated = false;

	public Vector2 Size
	{
		get
		{
			return m_RealSize;
		}
	}
	public Vector3 FirstPosition
	{
		get
		{
			return m_FirstPosition;
		}
	}
	public bool IsCreated
	{
		get
		{
			return m_IsCreated;
		}
	}

	void Awake()
	{
		// World position at wake time, restored later by SetFirstPosition.
		m_FirstPosition = transform.position;
		for(int i=0; i< (int)WINDOW_PARTS_KIND.WPK_MAX; i++)
		{
			if(m_WindowParts[i])
			{
				m_WindowPartsLocalPosition[i] = m_WindowParts[i].transform.localPosition;
			}
		}
		if(m_BgPlate)
		{
			m_BgPlateLocalPosition = m_BgPlate.transform.localPosition;
			m_BgPlate.GetComponent<UIButton>().width = 1280;
		}
		// 基本サイズを作成
		m_SmallestSize.x = m_WindowParts[0].GetComponent<PackedSprite>().width + m_WindowParts[2].GetComponent<PackedSprite>().width;
		m_SmallestSize.y = m_WindowParts[0].GetComponent<PackedSprite>().height + m_WindowParts[6].GetComponent<PackedSprite>().height;
		m_WidthGreaterSize = m_WindowParts[1].GetComponent<PackedSprite>().width;
		m_HeightGreaterSize = m_WindowParts[3].GetComponent<PackedSprite>().height;
	}

	// Use this for initialization
	protected virtual void Start () {
		// Awake runs during Instantiate but Start runs later, so a window built through
		// LinkBoxCollider right after loading is not rebuilt here with the inspector size.
		if(m_IsCreated == false)
		{
			// ウインドウを作成
			CreateWindow(m_WindowSize.x, m_WindowSize.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void CreateWindow()
	{
		CreateWindow(m_WindowSize.x, m_WindowSize.y);
	}

	/// <summary>
	/// Sets the scale absolutely to numObj plus 0.005 and nudges the piece 0.05 left; the nudge
	/// stacks on the position restored at the start of CreateWindow.
	/// </summary>
	void PlaceSpriteX(GameObject obj, int numObj)
	{
		obj.transform.localScale = new Vector3(numObj + 0.005f, 1, 1);
		obj.transform.localPosition += new Vector3(-0.05f, 0, 0);
	}
	/// <summary>
	/// Vertical counterpart of PlaceSpriteX; the nudge is 0.05 upward.
	/// </summary>
	void PlaceSpriteY(GameObject obj, int numObj)
	{
		obj.transform.localScale = new Vector3(1, numObj + 0.005f, 1);
		obj.transform.localPosition += new Vector3(0, 0.05f, 0);
	}

	// 引数エリア分のウインドウにする
	public virtual void CreateWindow(float size_x, float size_y)
	{
		// サイズを最小サイズに
		m_RealSize = m_SmallestSize;
		// 調整用のオブジェクトの位置をリセット
		m_AdjustmentObject.transform.localPosition = Vector3.zero;
		// ウインドウ部品それぞれの位置をリセット
		for(int i=0; i< (int)WINDOW_PARTS_KIND.WPK_MAX; i++)
		{
			if(m_WindowParts[i])
			{
				m_WindowParts[i].transform.localPosition = m_WindowPartsLocalPosition[i];
			}
		}
		//両端以外をのばして、両端を動かす
		//X軸のばす
		List<GameObject> listButtonW2 = new List<GameObject>();
		listButtonW2.Clear();
		// At or below the minimum width, the top and bottom edge pieces are hidden and the width
		// stays at the minimum.
		if(size_x <= m_SmallestSize.x)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].SetActive(false);
		}
		else
		{
			float width = m_WidthGreaterSize;
			// Counts whole edge tiles until the requested width is covered, so width always equals
			// i times the unit. Example: minimum 64, unit 16, request 120 gives sc 40, then 24, 8,
			// -8; i ends at 4, width at 64, and the real width at 128.
			float sc = size_x - m_SmallestSize.x - m_WidthGreaterSize;
			int i = 1;
			while(sc > 0)
			{
				sc -= m_WidthGreaterSize;
				width += m_WidthGreaterSize;
				i++;
			}
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC], i);
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC], i);
			m_RealSize.x += width;
			Vector3 movePos = new Vector3(width, 0.0f, 0.0f);
			// Moves the whole right column (WPK_UR, WPK_DR, WPK_CR) by the added width so the
			// right corners sit after the stretched edge.
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UR].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].transform.localPosition += movePos;
		}
		//Y軸のばす
		if(size_y <= m_SmallestSize.y)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].SetActive(false);
		}
		else
		{
			// The height is negative because the frame grows downward. The bottom row (WPK_DL,
			// WPK_DR and, through the list, WPK_DC) moves by it, and the real height grows by its
			// magnitude.
			float height = -m_HeightGreaterSize;
			float sc = size_y - m_SmallestSize.y - m_HeightGreaterSize;
			int i = 1;
			while(sc > 0)
			{
				sc -= m_HeightGreaterSize;
				height -= m_HeightGreaterSize;
				i++;
			}
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL], i);
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR], i);
			m_RealSize.y += -height;
			Vector3 movePos = new Vector3(0.0f, height, 0.0f);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DL].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;
			listButtonW2.Add(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC]);
			foreach (GameObject obj in listButtonW2)
			{
				obj.transform.localPosition += movePos;
			}
		}
		// 調整用のオブジェクトを移動させる
		Vector3 adjustmentPos = new Vector3(((float)m_RealSize.x - (float)m_SmallestSize.x) * -0.5f, ((float)m_RealSize.y - (float)m_SmallestSize.y) * 0.5f, m_AdjustmentObject.transform.localPosition.z);
		m_AdjustmentObject.transform.localPosition = adjustmentPos;

		// 中身の透明ボタンの大きさを調整
		if(m_AdjustmentBgScaleObject != null)
		{
			// With no centre piece, the button holder is switched off rather than resized.
			if(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CC] == null)
			{
				m_AdjustmentBgScaleObject.SetActive(false);
			}
			else
			{
				m_AdjustmentBgScaleObject.transform.localScale = Vector3.one;	// ウインドウのスケールは関係なしにする
				int childCount = m_AdjustmentBgScaleObject.transform.childCount;
				for(int i=0; i<childCount; i++)
				{
					Transform childObj = m_AdjustmentBgScaleObject.transform.GetChild(i);
					childObj.localScale = Vector3.one;
					UIButton uiButton = childObj.GetComponent<UIButton>();
					if(uiButton != null)
					{
						uiButton.autoResize = true;
						// Buttons are sized to the full real size, including the corners, not just
						// the stretched area.
						uiButton.SetSize(m_RealSize.x, m_RealSize.y);
					}
				}
			}
		}

		if(m_BgPlate != null)
		{
			m_BgPlate.SetActive(m_IsBgPlate);
		}

		// ウィンドウが開いた時のSE
		if(m_WindowOpenSE)
		{
			// Plays the opening sound only when the sound manager returns an instance for that
			// name; a missing instance is silently skipped.
			GameObject obj = SEManager.GetSEInstance("SE_00_WINDOW");
			if(obj)
			{
				obj.GetComponent<AudioSource>().Play();
			}
		}

		m_IsCreated = true;
	}

	public void DestroyWindow()
	{
		// GetComponentsInChildren includes this object itself, so a window that was itself
		// instantiated, and thus named with "(Clone)", is destroyed along with its cloned
		// descendants.
		Transform[] obj = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform childObj in obj)
		{
			GameObject gObj = childObj.gameObject;
			if(gObj.name.EndsWith("(Clone)"))
			{
				Destroy(gObj);
			}
		}
	}

	/***
	/ 場所を指定
	/***/
	public void SetPosition(Vector3 pos)
	{
		// The background plate's local position is restored after moving the window, keeping it at
		// its recorded offset from the parent.
		transform.localPosition = pos;
		if(m_BgPlate)
		{
			m_BgPlate.transform.localPosition = m_BgPlateLocalPosition;
		}
	}
	/// <summary>
	/// Moves back to the position recorded in Awake, applied as a local position.
	/// </summary>
	public void SetFirstPosition()
	{
		SetPosition(m_FirstPosition);
	}


	public bool IsExist(int xx, int yy)
	{
		// Uses half the size on each side of the center, so the hit area matches the window size
		// on both axes.
		if((xx < transform.position.x - m_RealSize.x * 0.5f) ||
		   (xx > transform.position.x + m_RealSize.x * 0.5f) ||
		   (yy < transform.position.y - m_RealSize.y * 0.5f) ||
		   (yy > transform.position.y + m_RealSize.y * 0.5f))
		{
			return false;
		}

		return true;
	}

	public Vector2 GetULPosition()
	{
		// Returns the centre minus half the real size on both axes.
		Vector2 vec = new Vector2(transform.position.x, transform.position.y);
		vec -= (m_RealSize * 0.5f);

		return vec;
	}

	void ObjectMulScaleX(GameObject _target_object, float _scale_x)
	{
		// Multiplies the current scale rather than setting it; the build methods reset only
		// positions and active flags, so the factor applies on top of whatever x scale the part
		// already has.
		Vector3 scale = _target_object.transform.localScale;
		scale.x *= _scale_x;
		_target_object.transform.localScale = scale;
	}
	void ObjectMulScaleY(GameObject _target_object, float _scale_y)
	{
		Vector3 scale = _target_object.transform.localScale;
		scale.y *= _scale_y;
		_target_object.transform.localScale = scale;
	}

	// 指定のBoxColliderにフィットさせる
	public void LinkBoxCollider(BoxCollider2D _size_reference, float _offset_z)
	{
		LinkBoxCollider(_size_reference, Vector2.zero, _offset_z);
	}
	/// <summary>
	/// Sizes the window to the collider plus _adjust_size, parents it to the collider, centres it
	/// with the given z, builds it exactly, then copies the collider's layer.
	/// </summary>
	public virtual void LinkBoxCollider(BoxCollider2D _size_reference, Vector2 _adjust_size, float _offset_z)
	{
		// ウインドウサイズを設定
		m_WindowSize = _size_reference.size + _adjust_size;

		transform.parent = _size_reference.transform;
		// 位置設定
		transform.localPosition = new Vector3(_size_reference.center.x, _size_reference.center.y, _offset_z);

		// Windowを作成
		CreateWindowFix(m_WindowSize);

		// レイヤーを同じにする
		gameObject.layer = _size_reference.gameObject.layer;

		// This overload of GetComponentsInChildren visits only active objects, so parts hidden by
		// the build keep their previous layer.
		Transform[] childs = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in childs)
		{
			child.gameObject.layer = _size_reference.gameObject.layer;
		}
	}

	// 指定のサイズのウインドウを作成
	public void CreateWindowFix(Vector2 _size)
	{
		// ウインドウ部品それぞれの位置をリセット
		for(int i=(int)WINDOW_PARTS_KIND.WPK_MAX - 1; i >= 0 ; i--)
		{
			GameObject parts_object = m_WindowParts[i];
			if(parts_object != null)
			{
				parts_object.transform.localPosition = m_WindowPartsLocalPosition[i];
				parts_object.SetActive(true);
			}
		}

		// 各方向の拡大量を求める
		m_RealSize = _size - m_SmallestSize;
		// X軸
		if(m_RealSize.x <= 0)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].SetActive(false);
			m_RealSize.x = 0;
		}
		else
		{
			Vector3 movePos = new Vector3(m_RealSize.x, 0.0f, 0.0f);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UR].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;

			// Stretch factor relative to one edge unit. Example: 136 extra width with a 16-wide
			// unit scales the top and bottom edges by 8.5.
			float mul = m_RealSize.x  / m_WidthGreaterSize;
			ObjectMulScaleX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC], mul);
			ObjectMulScaleX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC], mul);
		}
		// Y軸
		if(m_RealSize.y <= 0)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].SetActive(false);
			m_RealSize.y = 0;
		}
		else
		{
			// The downward move shifts the bottom row (WPK_DL, WPK_DC, WPK_DR) by the exact extra
			// height.
			Vector3 movePos = new Vector3(0.0f, -m_RealSize.y, 0.0f);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DL].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;
		
			float mul = m_RealSize.y  / m_HeightGreaterSize;
			ObjectMulScaleY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL], mul);
			ObjectMulScaleY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR], mul);
		}

		m_RealSize += m_SmallestSize;

		// 調整用のオブジェクトを移動させる
		Vector3 adjustmentPos = new Vector3(((float)_size.x - (float)m_SmallestSize.x) * -0.5f, ((float)_size.y - (float)m_SmallestSize.y) * 0.5f, 0.0f);
		m_AdjustmentObject.transform.localPosition += adjustmentPos;

		// 中身の透明ボタンの大きさを調整
		if(m_AdjustmentBgScaleObject != null)
		{
			int childCount = m_AdjustmentBgScaleObject.transform.childCount;
			for(int i=childCount-1; i>=0; i--)
			{
				Transform childObj = m_AdjustmentBgScaleObject.transform.GetChild(i);
				childObj.localScale = Vector3.one;
				UIButton uiButton = childObj.GetComponent<UIButton>();
				if(uiButton != null)
				{
					uiButton.autoResize = true;
					uiButton.SetSize(m_RealSize.x, m_RealSize.y);
				}
			}
		}
		if(m_BgPlate != null)
		{
			m_BgPlate.SetActive(m_IsBgPlate);
		}

		// ウィンドウが開いた時のSE
		if(m_WindowOpenSE)
		{
			GameObject obj = SEManager.GetSEInstance("SE_00_WINDOW");
			if(obj)
			{
				obj.GetComponent<AudioSource>().Play();
			}
		}

		m_IsCreated = true;
	}

	public static NinePartsWindow LoadPrefabWindow(int _number)
	{
		// The number is appended after "Window0", so 3 loads "Window/Window03". The method returns
		// null if the resource is missing or is not a GameObject.
		Object resource = ResourceManager.Load("Window/Window0" + _number.ToString());
		if(resource != null)
		{
			GameObject window_object = Instantiate(resource) as GameObject;
			if(window_object != null)
			{
				return window_object.GetComponent<NinePartsWindow>();
			}
		}

		return null;
	}
	public static NinePartsWindow LoadPrefabWindow(int _number, BoxCollider2D _size_reference, float _offset_z, bool _use_bg_plate)
	{
		// A window already under the collider is returned as is, without resizing.
		NinePartsWindow _window = _size_reference.GetComponentInChildren<NinePartsWindow>();
		if(_window == null)
		{
			_window = LoadPrefabWindow(_number);
			// Set before LinkBoxCollider so the build applies it to the background plate.
			_window.m_IsBgPlate = _use_bg_plate;
			// Padding added to the collider size, indexed by number minus one, so only numbers 1
			// to 5 are valid; number 2 adds (12, 16). A failed load leaves _window null and the
			// next line throws.
			Vector2[] size_adjust = {new Vector2(80, 60), new Vector2(12, 16), new Vector2(8, 8), new Vector2(80, 60), new Vector2(80, 60)};
			_window.LinkBoxCollider(_size_reference, size_adjust[_number - 1], _offset_z);
		}

		return _window;
	}
	// Window frames by use, numbered as the "Window/Window0N" prefabs.
	public enum WindowStyle {
		MailList = 2,
	}
	// Window frames by kind, numbered as the "Window/Window0N" prefabs; WINDOW_NONE is the plain frame.
	public enum WindowType {
		WINDOW_NONE = 1,
	}
	public static NinePartsWindow LoadPrefabWindow(WindowStyle _style)
	{
		return LoadPrefabWindow((int)_style);
	}
	/// <summary>
	/// Loads the frame under the collider, sized to it; a frame already there is reused.
	/// </summary>
	public static NinePartsWindow LoadPrefabWindow(WindowType _type, BoxCollider2D _size_reference)
	{
		return LoadPrefabWindow((int)_type, _size_reference, 0.0f, false);
	}
	public static void UnloadPrefabWindow(NinePartsWindow _window)
	{
		if(_window != null)
		{
			// Detaching first removes the window from its parent at once, because Destroy takes
			// effect only at the end of the frame.
			_window.transform.parent = null;
			Destroy(_window.gameObject);
		}
	}
}

/*
 * 九分割ウィンドウ２（今の九分割ウィンドウだと、ちょっと無理が生じるので作成バージョン２）
 * とはいえ、変更点は、PlaceSpriteXのGameObject obj, int numObjには、subObj（子供)しか渡らず、なので、Scaleを１以上に上げる場合、子供の単位数で割ってはいけない。
 * だから、まず（子供の画像の全体のサイズ（１～１以上）にしてから、　+ m_WidthGreaterSize　する必要がある。（スケール変換を加味するため）
 */
public class NinePartsWindow2 : NinePartsWindow {

	/// <summary>
	/// Takes a fractional scale, because this class stretches the edges to the exact size instead
	/// of whole tiles.
	/// </summary>
	void PlaceSpriteX(GameObject obj, float scale)
	{
		obj.transform.localScale = new Vector3(scale + 0.005f, 1.0f, 1);
		obj.transform.localPosition += new Vector3(-0.05f, 0, 0);
	}
	void PlaceSpriteY(GameObject obj, float scale)
	{
		obj.transform.localScale = new Vector3(1, scale + 0.005f, 1);
		obj.transform.localPosition += new Vector3(0, 0.05f, 0);
	}

	// 引数エリア分のウインドウにする
	public override void CreateWindow(float size_x, float size_y)
	{
		// サイズを最小サイズに
		m_RealSize = m_SmallestSize;
		// 調整用のオブジェクトの位置をリセット
		m_AdjustmentObject.transform.localPosition = Vector3.zero;
		// ウインドウ部品それぞれの位置をリセット
		for(int i=0; i< (int)WINDOW_PARTS_KIND.WPK_MAX; i++)
		{
			if(m_WindowParts[i])
			{
				m_WindowParts[i].transform.localPosition = m_WindowPartsLocalPosition[i];
			}
		}
		//両端以外をのばして、両端を動かす
		//X軸のばす
		List<GameObject> listButtonW2 = new List<GameObject>();
		listButtonW2.Clear();
		if(size_x <= m_SmallestSize.x)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC].SetActive(false);
		}
		else
		{
			float width = m_WidthGreaterSize;
			// The added width equals the requested width minus the minimum exactly, so the frame
			// matches the request. Example: request 120, minimum 64 and a top edge sprite 16 wide
			// give width 56 and scale 3.5.
			float sc = size_x - m_SmallestSize.x - m_WidthGreaterSize;
			// 単位を整数値ではなくする
			width += sc;
			// Divides by the edge sprite's own PackedSprite width, read at build time, rather than
			// by the stored unit.
			float scales = (sc + m_WidthGreaterSize) / (m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC].GetComponent<PackedSprite>()).width;
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UC], scales);
			PlaceSpriteX(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC], scales);
			m_RealSize.x += width;
			Vector3 movePos = new Vector3(width, 0.0f, 0.0f);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_UR].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].transform.localPosition += movePos;
		}
		//Y軸のばす
		if(size_y <= m_SmallestSize.y)
		{
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].SetActive(false);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR].SetActive(false);
		}
		else
		{
			float height = -m_HeightGreaterSize;
			// Same exact growth downward: height ends at minus the requested height less the
			// minimum, and the scale divides that amount by the left edge sprite's height.
			float sc = size_y - m_SmallestSize.y - m_HeightGreaterSize;
			height -= sc;
			float scales = (sc + m_HeightGreaterSize) / (m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL].GetComponent<PackedSprite>()).height;
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CL], scales);
			PlaceSpriteY(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CR], scales);
			m_RealSize.y += -height;
			Vector3 movePos = new Vector3(0.0f, height, 0.0f);
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DL].transform.localPosition += movePos;
			m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_MAX - 1].transform.localPosition += movePos;
			listButtonW2.Add(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_DC]);
			foreach (GameObject obj in listButtonW2)
			{
				obj.transform.localPosition += movePos;
			}
		}
		// 調整用のオブジェクトを移動させる
		Vector3 adjustmentPos = new Vector3(((float)m_RealSize.x - (float)m_SmallestSize.x) * -0.5f, ((float)m_RealSize.y - (float)m_SmallestSize.y) * 0.5f, m_AdjustmentObject.transform.localPosition.z);
		// Same centring offset as the base class; with exact growth it is half of the request
		// minus the minimum on each axis.
		m_AdjustmentObject.transform.localPosition = adjustmentPos;

		// 中身の透明ボタンの大きさを調整
		if(m_AdjustmentBgScaleObject != null)
		{
			if(m_WindowParts[(int)WINDOW_PARTS_KIND.WPK_CC] == null)
			{
				m_AdjustmentBgScaleObject.SetActive(false);
			}
			else
			{
				m_AdjustmentBgScaleObject.transform.localScale = Vector3.one;	// ウインドウのスケールは関係なしにする
				int childCount = m_AdjustmentBgScaleObject.transform.childCount;
				for(int i=0; i<childCount; i++)
				{
					Transform childObj = m_AdjustmentBgScaleObject.transform.GetChild(i);
					childObj.localScale = Vector3.one;
					UIButton uiButton = childObj.GetComponent<UIButton>();
					if(uiButton != null)
					{
						uiButton.autoResize = true;
						uiButton.SetSize(m_RealSize.x, m_RealSize.y);
					}
				}
			}
		}

		if(m_BgPlate != null)
		{
			m_BgPlate.SetActive(m_IsBgPlate);
		}

		// ウィンドウが開いた時のSE
		if(m_WindowOpenSE)
		{
			GameObject obj = SEManager.GetSEInstance("SE_00_WINDOW");
			if(obj)
			{
				obj.GetComponent<AudioSource>().Play();
			}
		}

		// Marks the window as built so Start does not rebuild it.
		m_IsCreated = true;
	}
}
