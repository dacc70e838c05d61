/*
 * Confirmation window whose Status records the first of OK, Cancel or Close; while the window
 * exists, the back key is routed to Cancel. SetInitData always shows the cost and can add either a
 * message or a list of held names, each loaded from a prefab under this window. Status is never
 * reset here, so a caller polls it until it leaves NONE.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class SelectionPackConfirmWindowScript : MonoBehaviour
{
	public SelectionPackConfirmWindowScript.STATUS Status
	{
		get
		{
			return this.m_Status;
		}
	}

	private void Awake()
	{
		// A new back-handler level is pushed before registering, and OnDestroy unregisters and
		// pops in the reverse order so the previous level comes back.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new Action(this.TapCancel));
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(new Action(this.TapCancel));
		QuitManager.PopBackDelegate();
	}

	public void SetInitData(int cp)
	{
		this.m_TextCP.Text = cp.ToString();
	}

	public void SetInitData(string text, int cp)
	{
		this.SetInitData(cp);
		// The message prefab is moved 0.1 nearer on z so it draws in front of the window.
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackMessage")) as GameObject;
		gameObject.transform.parent = base.transform;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = -0.1f;
		gameObject.transform.localPosition = localPosition;
		SimpleSpriteSystemFont component = gameObject.GetComponent<SimpleSpriteSystemFont>();
		component.m_Text = text;
		component.SetText();
	}

	public void SetInitData(string text, string[] names, int cp)
	{
		this.SetInitData(cp);
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackHoldList")) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.localPosition = Vector3.zero;
		SelectionPackHoldListScript component = gameObject.GetComponent<SelectionPackHoldListScript>();
		component.SetInitData(text, names);
	}

	private void TapOK()
	{
		// Once a status is chosen, later taps and back presses are ignored in all three handlers,
		// so the first choice wins.
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.OK;
		this.m_Timer = 0f;
	}

	private void TapCancel()
	{
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.CANCEL;
		this.m_Timer = 0f;
	}

	private void TapClose()
	{
		if (this.m_Status != SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = SelectionPackConfirmWindowScript.STATUS.CLOSE;
		this.m_Timer = 0f;
	}

	public SpriteText m_TextCP;

	protected SelectionPackConfirmWindowScript.STATUS m_Status;

	protected float m_Timer;

	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE
	}
}
