using System;
using UnityEngine;

// Token: 0x02000A5E RID: 2654
[AddComponentMenu("")]
public class SelectionPackConfirmWindowScript : MonoBehaviour
{
	// Token: 0x170009B4 RID: 2484
	// (get) Token: 0x06006979 RID: 27001 RVA: 0x0045F752 File Offset: 0x0045D952
	public SelectionPackConfirmWindowScript.STATUS Status
	{
		get
		{
			return this.m_Status;
		}
	}

	// Token: 0x0600697A RID: 27002 RVA: 0x0045F75A File Offset: 0x0045D95A
	private void Awake()
	{
		// A fresh back-button handler layer is pushed so the device back key cancels this window;
		// OnDestroy must pop it in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new Action(this.TapCancel));
	}

	// Token: 0x0600697B RID: 27003 RVA: 0x0045F772 File Offset: 0x0045D972
	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(new Action(this.TapCancel));
		QuitManager.PopBackDelegate();
	}

	// Token: 0x0600697C RID: 27004 RVA: 0x0045F78A File Offset: 0x0045D98A
	public void SetInitData(int cp)
	{
		// Every overload sets the cost text first, then adds its own content.
		this.m_TextCP.Text = cp.ToString();
	}

	// Token: 0x0600697D RID: 27005 RVA: 0x0045F79C File Offset: 0x0045D99C
	public void SetInitData(string text, int cp)
	{
		this.SetInitData(cp);
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackMessage")) as GameObject;
		gameObject.transform.parent = base.transform;
		Vector3 localPosition = gameObject.transform.localPosition;
		// Pulls the message slightly toward the camera so it draws over the window background.
		localPosition.z = -0.1f;
		gameObject.transform.localPosition = localPosition;
		SimpleSpriteSystemFont component = gameObject.GetComponent<SimpleSpriteSystemFont>();
		component.m_Text = text;
		component.SetText();
	}

	// Token: 0x0600697E RID: 27006 RVA: 0x0045F814 File Offset: 0x0045DA14
	public void SetInitData(string text, string[] names, int cp)
	{
		this.SetInitData(cp);
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackHoldList")) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.localPosition = Vector3.zero;
		SelectionPackHoldListScript component = gameObject.GetComponent<SelectionPackHoldListScript>();
		component.SetInitData(text, names);
	}

	// Token: 0x0600697F RID: 27007 RVA: 0x0045F871 File Offset: 0x0045DA71
	private void TapOK()
	{
		// The first tap wins; later taps and the back key are ignored once a status is set.
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.OK;
		// The timer restarts when a status is chosen.
		this.m_Timer = 0f;
	}

	// Token: 0x06006980 RID: 27008 RVA: 0x0045F890 File Offset: 0x0045DA90
	private void TapCancel()
	{
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.CANCEL;
		this.m_Timer = 0f;
	}

	// Token: 0x06006981 RID: 27009 RVA: 0x0045F8AF File Offset: 0x0045DAAF
	private void TapClose()
	{
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.CLOSE;
		this.m_Timer = 0f;
	}

	// Token: 0x04008A61 RID: 35425
	public SpriteText m_TextCP;

	// Token: 0x04008A62 RID: 35426
	protected SelectionPackConfirmWindowScript.STATUS m_Status;

	// Token: 0x04008A63 RID: 35427
	protected float m_Timer;

	// Token: 0x02000A5F RID: 2655
	public enum STATUS
	{
		// Token: 0x04008A65 RID: 35429
		NONE,
		// Token: 0x04008A66 RID: 35430
		OK,
		// Token: 0x04008A67 RID: 35431
		CANCEL,
		// Token: 0x04008A68 RID: 35432
		CLOSE
	}
}
