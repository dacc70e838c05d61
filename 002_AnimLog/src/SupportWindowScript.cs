/*
 * Builds a support list window from prefabs. Awake loads the plate and separator prefabs, so
 * OpenWindow must run after it. OpenWindow stores the close callback, creates two shared font
 * renderers, instantiates a generic window whose close button calls CloseWindow, and fills the
 * scroll list with one plate per support entry. Each plate receives a callback that shows the
 * empty-list message when the list count is zero, rebuilds the arrow slider and sets m_UpdateList.
 * CloseWindow passes that flag to the caller's callback and destroys this object.
 */
using UnityEngine;

public class SupportWindowScript : MonoBehaviour
{
	#region メソッド
	public void OpenWindow(SIM_SupportData supportData, System.Action<bool> closeWindowDelegate, System.Action<int> tapNameDelegate)
	{
		m_CloseWindowDelegate = closeWindowDelegate;
		m_ItemZeroMessageGameObject.SetActive(false);
		// The name font uses a 256x512 text area with 256x32 sprites and the message font a
		// 512x1024 area with 512x80 sprites; both are handed to every plate, along with
		// m_TextWriter.
		m_SharedSystemFontName = createSharedSystemFont(256, 512, new Vector2(256.0f, 32.0f));
		m_SharedSystemFontMessage = createSharedSystemFont(512, 1024, new Vector2(512.0f, 80.0f));
		instantiateWindow();
		instantiateScrollListItem(supportData, tapNameDelegate);
	}

	private void Awake()
	{
		m_ListItemResource = ResourceManager.Load("SIM/Support/SupportWindowListItemPlatePrefab");
		m_ListLineResource = ResourceManager.Load("SIM/Support/SupportWindowListLinePrefab");
	}

	private void CloseWindow()
	{
		if (m_CloseWindowDelegate != null)
		{
			// m_UpdateList is still false unless at least one plate invoked its tap callback.
			m_CloseWindowDelegate(m_UpdateList);
		}

		Destroy(gameObject);
	}

	private SharedSystemFont2Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize)
	{
		GameObject gameObject = Instantiate(m_SharedSystemFont2Prefab) as GameObject;
		SharedSystemFont2Script script = gameObject.GetComponent<SharedSystemFont2Script>();
		script.Create(textAreaSizeX, textAreaSizeY, spriteSize);
		// Parenting after Create and then copying the world position puts the font object at this
		// window's origin.
		gameObject.transform.parent = transform;
		gameObject.transform.position = transform.position;
		return script;
	}

	private void instantiateWindow()
	{
		var resource = ResourceManager.Load("Window/GenericWindow");
		GameObject windowObject = Instantiate(resource) as GameObject;
		windowObject.transform.parent = transform;
		windowObject.transform.position = transform.position;
		GenericWindow windowScript = windowObject.GetComponent<GenericWindow>();
		windowScript.m_WindowSize = new Vector2(828.0f, 495.0f);
		windowScript.m_IsBgPlate = true;
		windowScript.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		windowScript.m_Text = string.Empty;
		// The button is found by the child name CloseButton, and CloseWindow is bound by a
		// method-name string, so renaming either breaks the button without a compile error.
		UIButton button = windowObject.transform.FindChild("CloseButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "CloseWindow";
	}

	private GameObject instantiateArrowSlider(Transform parentTransform)
	{
		GameObject obj = Instantiate(m_ArrowSliderPrefab) as GameObject;
		obj.transform.parent = parentTransform;
		obj.transform.position = parentTransform.position;
		ArrowSliderScript script = obj.GetComponent<ArrowSliderScript>();
		script.m_SnapScrollList = true;
		// The slider snaps to m_ScrollList and takes the list's viewable height as its length.
		script.m_AutoLength = m_ScrollList.viewableArea.y;
		script.ScrollList = m_ScrollList;
		// The slider is moved onto the parent's layer, recursively, so it matches any layer-based
		// camera or raycast filtering the parent uses.
		GameObjectUtility.SetLayerRecursively(obj.transform, parentTransform.gameObject.layer);
		return obj;
	}

	private void instantiateScrollListItem(SIM_SupportData supportData, System.Action<int> tapNameDelegate)
	{
		int supportCount = supportData.supports.Length;

		for (int i = 0; i < supportCount; i++)
		{
			GameObject obj = scrollListAddItemPlate(supportData.supports[i], tapNameDelegate);

			// Every plate except the last gets a separator line as a child; with three supports,
			// lines go under plates 0 and 1 only.
			if (i != supportCount - 1)
			{
				addItemLine(obj.transform);
			}

			m_ScrollList.AddItem(obj);
		}

		// Text is written once after all plates are added, and only then is the slider sized
		// against the filled list's extents.
		m_TextWriter.WriteText(true);
		updateArrowSlider();
	}

	private void updateArrowSlider()
	{
		if (m_ArrowSlider != null)
		{
			// The previous slider is destroyed first, so repeated calls from plate callbacks do
			// not stack sliders.
			Destroy(m_ArrowSlider);
		}

		// A slider is created only when content is taller than the view; extents of 600 against a
		// view height of 400 create one, while 300 does not.
		if (m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y)
		{
			m_ArrowSlider = instantiateArrowSlider(transform);
		}
	}

	private GameObject scrollListAddItemPlate(SIM_SupportData.Support support, System.Action<int> tapNameDelegate)
	{
		GameObject obj = Instantiate(m_ListItemResource) as GameObject;
		SupportPlateScript plateScript = obj.GetComponent<SupportPlateScript>();
		System.Action TapDelegate = new System.Action(() =>
		{
			// Runs whenever a plate invokes it: the empty message follows the current item count
			// and the slider is rebuilt for the new extents.
			m_ItemZeroMessageGameObject.SetActive(m_ScrollList.Count == 0);
			updateArrowSlider();
			m_UpdateList = true;
		});
		plateScript.Initialize(support, m_ScrollList, TapDelegate, tapNameDelegate, m_SharedSystemFontName, m_SharedSystemFontMessage, m_TextWriter);
		return obj;
	}

	private void addItemLine(Transform parentTransform)
	{
		GameObject obj = Instantiate(m_ListLineResource) as GameObject;
		obj.transform.parent = parentTransform;
		obj.transform.position = parentTransform.position;
		// Translate works in the line's own local axes, moving it down from the plate's position
		// to sit below the plate.
		obj.transform.Translate(0.0f, -LOWER_SIZE, 0.0f);
	}
	#endregion

	#region 定数
	/// <summary>
	/// Distance each separator line is moved down from its plate's origin.
	/// </summary>
	private const float LOWER_SIZE = 86.0f;
	#endregion

	#region フィールド
	public GameObject m_ArrowSliderPrefab;
	public UIScrollList m_ScrollList;
	public GameObject m_ItemZeroMessageGameObject;
	public GameObject m_SharedSystemFont2Prefab;
	public TextWriterScript m_TextWriter;
	/// <summary>
	/// Set by any plate tap callback and reported through m_CloseWindowDelegate on close.
	/// </summary>
	private bool m_UpdateList;

	// 閉じるプロンプト
	System.Action<bool> m_CloseWindowDelegate;
	//矢印スライダー
	private GameObject m_ArrowSlider = null;
	//共有システムフォント
	private SharedSystemFont2Script m_SharedSystemFontName;
	private SharedSystemFont2Script m_SharedSystemFontMessage;
	//リソース
	private Object m_ListItemResource = null;
	private Object m_ListLineResource = null;
	#endregion
}
