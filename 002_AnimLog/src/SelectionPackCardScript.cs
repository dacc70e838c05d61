/*
 * Card for one monster in the selection pack grid. Init builds the card visual from a prefab,
 * sizes the tap area and hold background to it, and pins the check toggle to the card's top-right
 * corner. The toggle's ON state is the hold flag: changing it updates the hold image and fires the
 * checked callback, while Tap fires the other callback.
 */
using System;
using UnityEngine;

public class SelectionPackCardScript : MonoBehaviour
{
	public void Init(int index, SIM_Monster mns, SelectionPackCardScript.Callback callback, SelectionPackCardScript.Callback checkedcallback, bool initialChecked)
	{
		this.m_Index = index;
		this.m_Callback = callback;
		this.m_CheckedCallback = checkedcallback;
		this.m_MonsterData = mns;
		// The index, callbacks and monster are stored before these early returns, so Hold and the
		// callbacks still work when no visual is built.
		if (this.m_PrefabCard == null)
		{
			return;
		}
		this.m_InstancedPrefab = (UnityEngine.Object.Instantiate(this.m_PrefabCard) as GameObject);
		if (this.m_InstancedPrefab == null)
		{
			return;
		}
		CardMonsterInitializeScript cardInit = this.m_InstancedPrefab.GetComponent<CardMonsterInitializeScript>();
		if (cardInit == null)
		{
			return;
		}
		cardInit.Initialize(mns, CardMonsterInitializeScript.Display.Shop);
		cardInit.m_StatusSpriteText.Text = string.Empty;
		this.m_InstancedPrefab.transform.parent = base.transform;
		this.m_InstancedPrefab.transform.localPosition = Vector3.zero;
		// The card size is the largest width and height over every child sprite and the tap
		// button; the button is then stretched to that size.
		float cardWidth = 0f;
		float cardHeight = 0f;
		SpriteRoot[] sprites = this.m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>();
		for (int i = 0; i < sprites.Length; i++)
		{
			cardWidth = Math.Max(cardWidth, sprites[i].width);
			cardHeight = Math.Max(cardHeight, sprites[i].height);
		}
		UIButton tapButton = base.GetComponentInChildren<UIButton>();
		if (tapButton != null)
		{
			cardWidth = Math.Max(cardWidth, tapButton.width);
			cardHeight = Math.Max(cardHeight, tapButton.height);
			tapButton.width = cardWidth;
			tapButton.height = cardHeight;
		}
		this.m_HoldBG.GetComponent<PackedSprite>().width = cardWidth;
		Vector2 cardHalfSize = new Vector2(cardWidth * 0.5f, cardHeight * 0.5f);
		Vector2 checkHalfSize = new Vector2(this.m_CheckBtn.width * 0.5f, this.m_CheckBtn.height * 0.5f);
		checkHalfSize.x *= this.m_CheckBtn.transform.localScale.x;
		checkHalfSize.y *= this.m_CheckBtn.transform.localScale.y;
		// Centres the check button so its scaled edges meet the card's top-right corner; a 100x140
		// card with a 20x20 button at scale 1 puts it at (40, 60).
		this.m_CheckBtn.transform.localPosition = new Vector3(cardHalfSize.x - checkHalfSize.x, cardHalfSize.y - checkHalfSize.y, this.m_CheckBtn.transform.localPosition.z);
		// The toggle is set before SetCardState below reads Hold, so the hold image starts in step
		// with the initial flag.
		if (initialChecked)
		{
			this.m_CheckBtn.SetToggleState("ON");
		}
		this.m_InitBonus.UpdateView(mns);
		this.m_InitBonus.AdjustIcon(cardInit.IsSizeS());
		this.SetCardState(this.Hold);
	}

	public void Clear()
	{
		if (this.m_InstancedPrefab != null)
		{
			UnityEngine.Object.Destroy(this.m_InstancedPrefab);
			this.m_InstancedPrefab = null;
		}
	}

	private void Tap()
	{
		if (this.m_Callback != null)
		{
			this.m_Callback(this);
		}
	}

	private void TapCheck()
	{
		// Reads the toggle after it has changed, so both the image and the callback see the new
		// hold state.
		this.SetCardState(this.Hold);
		if (this.m_CheckedCallback != null)
		{
			this.m_CheckedCallback(this);
		}
	}

	public bool Hold
	{
		get
		{
			return this.m_CheckBtn.StateNum == this.m_CheckBtn.GetStateIndex("ON");
		}
	}

	private void SetCardState(bool hold)
	{
		this.m_HoldImage.SetActive(hold);
	}

	public void Check(bool check)
	{
		// Goes through TapCheck so that a change made in code also updates the hold image and
		// notifies the checked callback.
		this.m_CheckBtn.SetToggleState((!check) ? "OFF" : "ON");
		this.TapCheck();
	}

	public SIM_Monster m_MonsterData;

	protected GameObject m_InstancedPrefab;

	public GameObject m_PrefabCard;

	protected SelectionPackCardScript.Callback m_Callback;

	protected SelectionPackCardScript.Callback m_CheckedCallback;

	public UIStateToggleBtn m_CheckBtn;

	public GameObject m_HoldImage;

	public GameObject m_HoldBG;

	public MonsterCardInitBonusViewScript m_InitBonus;

	/// <summary>
	/// Position in the card data array; it stays -1 until Init runs.
	/// </summary>
	public int m_Index = -1;

	public delegate void Callback(SelectionPackCardScript card);
}
