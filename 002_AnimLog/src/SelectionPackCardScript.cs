using System;
using UnityEngine;

// Token: 0x02000A5C RID: 2652
public class SelectionPackCardScript : MonoBehaviour
{
	// Token: 0x0600696C RID: 26988 RVA: 0x0045F38C File Offset: 0x0045D58C
	public void Init(int index, SIM_Monster mns, SelectionPackCardScript.Callback callback, SelectionPackCardScript.Callback checkedcallback, bool initialChecked)
	{
		this.m_Index = index;
		this.m_Callback = callback;
		this.m_CheckedCallback = checkedcallback;
		this.m_MonsterData = mns;
		// Each early return below leaves the card without a visual, but index, callbacks and
		// monster data are already stored.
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
		float cardWidth = 0f;
		float cardHeight = 0f;
		SpriteRoot[] sprites = this.m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>();
		// The card's extent is the largest width and height among all its sprites, so the check
		// button can be placed at the corner of the biggest one.
		for (int i = 0; i < sprites.Length; i++)
		{
			cardWidth = Math.Max(cardWidth, sprites[i].width);
			cardHeight = Math.Max(cardHeight, sprites[i].height);
		}
		UIButton tapButton = base.GetComponentInChildren<UIButton>();
		// The tap button is grown to cover the card, never shrunk below its own size.
		if (tapButton != null)
		{
			cardWidth = Math.Max(cardWidth, tapButton.width);
			cardHeight = Math.Max(cardHeight, tapButton.height);
			tapButton.width = cardWidth;
			tapButton.height = cardHeight;
		}
		this.m_HoldBG.GetComponent<PackedSprite>().width = cardWidth;
		// Half extents of the card and of the scaled check button; e.g. a 100x140 card with a
		// 20x20 button at scale 1 puts the button at (40, 60), its top-right corner flush with the
		// card's.
		Vector2 cardHalfSize = new Vector2(cardWidth * 0.5f, cardHeight * 0.5f);
		Vector2 checkHalfSize = new Vector2(this.m_CheckBtn.width * 0.5f, this.m_CheckBtn.height * 0.5f);
		checkHalfSize.x *= this.m_CheckBtn.transform.localScale.x;
		checkHalfSize.y *= this.m_CheckBtn.transform.localScale.y;
		this.m_CheckBtn.transform.localPosition = new Vector3(cardHalfSize.x - checkHalfSize.x, cardHalfSize.y - checkHalfSize.y, this.m_CheckBtn.transform.localPosition.z);
		// Only ON is set here; a fresh toggle is assumed to start OFF.
		if (initialChecked)
		{
			this.m_CheckBtn.SetToggleState("ON");
		}
		this.m_InitBonus.UpdateView(mns);
		this.m_InitBonus.AdjustIcon(cardInit.IsSizeS());
		// Syncs the hold image with the toggle without firing the checked callback.
		this.SetCardState(this.Hold);
	}

	// Token: 0x0600696D RID: 26989 RVA: 0x0045F637 File Offset: 0x0045D837
	public void Clear()
	{
		if (this.m_InstancedPrefab != null)
		{
			UnityEngine.Object.Destroy(this.m_InstancedPrefab);
			this.m_InstancedPrefab = null;
		}
	}

	// Token: 0x0600696E RID: 26990 RVA: 0x0045F657 File Offset: 0x0045D857
	private void Tap()
	{
		if (this.m_Callback != null)
		{
			this.m_Callback(this);
		}
	}

	// Token: 0x0600696F RID: 26991 RVA: 0x0045F670 File Offset: 0x0045D870
	private void TapCheck()
	{
		// The hold image is updated before the owner is notified, so the owner reads the new Hold
		// state.
		this.SetCardState(this.Hold);
		if (this.m_CheckedCallback != null)
		{
			this.m_CheckedCallback(this);
		}
	}

	// Token: 0x170009B3 RID: 2483
	// (get) Token: 0x06006970 RID: 26992 RVA: 0x0045F69A File Offset: 0x0045D89A
	public bool Hold
	{
		get
		{
			return this.m_CheckBtn.StateNum == this.m_CheckBtn.GetStateIndex("ON");
		}
	}

	// Token: 0x06006971 RID: 26993 RVA: 0x0045F6BC File Offset: 0x0045D8BC
	private void SetCardState(bool hold)
	{
		this.m_HoldImage.SetActive(hold);
	}

	// Token: 0x06006972 RID: 26994 RVA: 0x0045F6CC File Offset: 0x0045D8CC
	public void Check(bool check)
	{
		// Goes through TapCheck so a programmatic check updates the image and notifies the owner
		// like a tap.
		this.m_CheckBtn.SetToggleState((!check) ? "OFF" : "ON");
		this.TapCheck();
	}

	// Token: 0x04008A57 RID: 35415
	public SIM_Monster m_MonsterData;

	// Token: 0x04008A58 RID: 35416
	protected GameObject m_InstancedPrefab;

	// Token: 0x04008A59 RID: 35417
	public GameObject m_PrefabCard;

	// Token: 0x04008A5A RID: 35418
	protected SelectionPackCardScript.Callback m_Callback;

	// Token: 0x04008A5B RID: 35419
	protected SelectionPackCardScript.Callback m_CheckedCallback;

	// Token: 0x04008A5C RID: 35420
	public UIStateToggleBtn m_CheckBtn;

	// Token: 0x04008A5D RID: 35421
	public GameObject m_HoldImage;

	// Token: 0x04008A5E RID: 35422
	public GameObject m_HoldBG;

	// Token: 0x04008A5F RID: 35423
	public MonsterCardInitBonusViewScript m_InitBonus;

	// Token: 0x04008A60 RID: 35424
	public int m_Index = -1;

	// Token: 0x02000A5D RID: 2653
	// (Invoke) Token: 0x06006976 RID: 26998
	public delegate void Callback(SelectionPackCardScript card);
}
