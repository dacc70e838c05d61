/*
 * Result window shown after a multiple-card pack draw. It fills the pack name, card count,
 * currency and ticket totals, then hands the drawn cards to the list script. The window records
 * one closing choice (OK, repeat or dungeon) in Status for its owner to read. When the draw result
 * flags a high-low change, the window enters bonus mode: a full-screen input blocker is raised,
 * and after a delay a follow-up window is opened whose outcome can turn into a repeat. While bonus
 * mode is on, or once a choice has been recorded, every tap handler ignores input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An empty menu name keeps this component out of the editor's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ShopPackMultipleCardWindowScript : MonoBehaviour {

	public SimpleSpriteSystemFont 	m_TextPackName;
	public SpriteText 	m_TextCards;
	public SpriteText 	m_TextCrystal;
	public SpriteText 	m_TextCP;
	public SpriteText 	m_TextTicket;

	public GameObject m_TicketInfo;

	public UIButton 	m_ButtonOK;
	public UIButton 	m_ButtonRepeat;
	public UIButton 	m_ButtonDungeon;

	public ShopPackMultipleCardWindowListScript	m_ListScript;

	public enum STATUS {
		NONE,
		OK,
		REPEAT,
		DUNGEON,
	}

	/// <summary>
	/// Starts as NONE and is set exactly once by whichever tap arrives first, or by the bonus flow
	/// choosing repeat.
	/// </summary>
	protected	STATUS	m_Status;
	public STATUS		Status{ get{ return m_Status; } }

	/// <summary>
	/// True while the bonus flow runs; every tap handler returns early until FlowBonusMode clears
	/// it.
	/// </summary>
	protected	bool	m_BonusMode;
	private		UIButton	m_BlockInput;

	//=========================================================================
	public void SetInitData( string PackName, SIM_ShopPackGachaExec GachaData, bool Repeatable, bool ToDungeon )
	{
		m_TextPackName.m_Text = PackName;
		m_TextPackName.SetText();

		// Shown as current and maximum, for example 12/200.
		m_TextCards.Text = string.Format("{0}/{1}", GachaData.monster_now, GachaData.monster_max);
		m_TextCrystal.Text = GachaData.resource.crystal.ToString();
		m_TextCP.Text = GachaData.resource.cp.ToString();

		// In dungeon mode the ticket info is hidden instead of showing a count.
		if (ToDungeon == false) {
			m_TextTicket.Text = GachaData.ticket_num.ToString();
		} else {
			m_TicketInfo.SetActive(false);
		}

		if (Repeatable == false) {
			//@使えないようにも、しておこう
			m_ButtonRepeat.controlIsEnabled = false;
		}

		m_ButtonDungeon.gameObject.SetActive(ToDungeon);

		m_ListScript.SetInitData(GachaData);

		// Bonus mode needs high_low to be present and is_change to be non-zero. The blocker must
		// exist before Lock, because Lock activates it.
		if (GachaData.high_low != null && GachaData.high_low.is_change != 0) {
			m_BonusMode = true;
			CreateBlockCollision();
			Lock();
			StartCoroutine(FlowBonusMode(GachaData, Repeatable));
		} else {
			m_BonusMode = false;
		}
	}

	//=========================================================================
	public void OpenWindow( SIM_ShopPackGachaExec.Array[] array, System.Action dlgt )
	{
		// Alternate entry that lists the given results without a draw record. The card count is
		// the array length, the currencies show 0, and repeat and dungeon are unavailable. Bonus
		// mode stays off here.
		m_TextPackName.m_Text = MLTable.GetString((ushort)1069);
		m_TextPackName.SetText();

		m_TextCards.Text = string.Format("{0}", array.Length);
		m_TextCrystal.Text = "0";
		m_TextCP.Text = "0";

		//@使えないようにも、しておこう
		m_ButtonRepeat.controlIsEnabled = false;

		m_ButtonDungeon.gameObject.SetActive(false);

		m_ListScript.SetInitData(array);
	}

	//=========================================================================
	void Awake()
	{
		// Pushes a new back-key level and routes the back key to TapOK. OnDestroy undoes these
		// steps in reverse order, so the previous handler comes back when the window goes away.
		m_Status = STATUS.NONE;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapOK);
	}

	//=========================================================================
	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapOK);
		QuitManager.PopBackDelegate();
	}

	//=========================================================================
	void TapOK()
	{
		// Ignored during the bonus flow and after any choice has been made, so the first choice
		// wins.
		if (m_BonusMode == true) {
			return;
		}

		if (m_Status != STATUS.NONE) {
			return;
		}

		// Marks the card list as done before recording the choice the owner will read.
		m_ListScript.Done = true;
		m_Status = STATUS.OK;
	}

	//=========================================================================
	void TapRepeat()
	{
		// Same guards as TapOK; only the recorded status differs.
		if (m_BonusMode == true) {
			return;
		}

		if (m_Status != STATUS.NONE) {
			return;
		}

		m_ListScript.Done = true;
		m_Status = STATUS.REPEAT;
	}

	//=========================================================================
	void TapDungeon()
	{
		// Same guards as TapOK, recording DUNGEON instead.
		if (m_BonusMode == true) {
			return;
		}

		if (m_Status != STATUS.NONE) {
			return;
		}

		m_ListScript.Done = true;
		m_Status = STATUS.DUNGEON;
	}

	//=========================================================================
	public void SetTutorialArrow()
	{
		// Places the arrow on the OK button's top edge, 0.1 units toward the camera so it draws in
		// front.
		GameObject obj = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;

		obj.transform.parent = m_ButtonOK.transform;
		Vector3 pos = new Vector3();
		pos.y = m_ButtonOK.height / 2.0f;
		pos.z = -0.1f;
		obj.transform.localPosition = pos;
	}

	//=========================================================================
	private void CreateBlockCollision()
	{
		// Builds an invisible 4096 by 4096 button on the GUI layer, just in front of the window,
		// to catch every touch. It starts inactive until Lock turns it on.
		GameObject blocker = new GameObject("Block Input");
		blocker.layer = LayerMask.NameToLayer("GUI");
		blocker.transform.position = Vector3.zero;

		// 0.1 units nearer than the window, so touches hit the blocker before the window's
		// buttons.
		blocker.transform.Translate(0.0f, 0.0f, transform.position.z - 0.1f);
		blocker.transform.parent = transform;

		m_BlockInput = blocker.AddComponent<UIButton>();
		m_BlockInput.width = 4096.0f;
		m_BlockInput.height = 4096.0f;
		m_BlockInput.autoResize = true;
		m_BlockInput.SetColor(Color.clear);

		MeshRenderer renderer = blocker.GetComponent<MeshRenderer>();
		renderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");

		blocker.SetActive(false);
	}

	//=========================================================================
	private void Lock()
	{
		m_BlockInput.gameObject.SetActive(true);
	}

	//=========================================================================
	private void UnLock()
	{
		m_BlockInput.gameObject.SetActive(false);
	}

	//=========================================================================
	IEnumerator FlowBonusMode( SIM_ShopPackGachaExec GachaData, bool Repeatable )
	{
		// Wait 1.5 seconds, then open the follow-up window 1 unit in front and lift the blocker.
		// Waits until that window reports both a status and a selection. A repeat selection keeps
		// that window and sets this window to REPEAT; any other selection destroys it. In both
		// cases bonus mode ends, and the taps work again if no status was set.
		yield return new WaitForSeconds(1.5f);

		// ネットから受け取る頃にはメモリ上に存在しない可能性あり
		GameObject window = Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackInterceptorAttackWindow")) as GameObject;
		window.transform.position = new Vector3(0.0f, 0.0f, transform.position.z - 1.0f);
		window.transform.parent = transform;
		UnLock();

		ShopPackInterceptorAttackWindowScript InterceptorAttackWindow = window.GetComponent<ShopPackInterceptorAttackWindowScript>();
		InterceptorAttackWindow.SetInitData(GachaData, Repeatable);
		// Both values must leave NONE; one alone does not end the wait.
		while (InterceptorAttackWindow.Status == ShopPackInterceptorAttackWindowScript.STATUS.NONE || 
				InterceptorAttackWindow.SelectStatus == ShopPackInterceptorAttackWindowScript.SELECT_STATUS.NONE) {
			yield return null;
		}

		var SelectStatus = InterceptorAttackWindow.SelectStatus;
		if (SelectStatus == ShopPackInterceptorAttackWindowScript.SELECT_STATUS.REPEAT) {
			m_Status = STATUS.REPEAT;
		} else {
			Destroy(window);
			InterceptorAttackWindow = null;
			window = null;
		}

		m_BonusMode = false;
	}
}
