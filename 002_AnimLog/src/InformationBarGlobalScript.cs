/*
 * Shows messages in a framed bar and lets other code reach it through static calls. Awake stores
 * the newest instance in a static field. pushMessage, overwriteMessage, hide and pushTelop all
 * forward to that instance, so they need an instance to have woken first. BeginCurrent starts each
 * message: it resets the timing fields, builds a window sized to the message's line count, puts
 * the text inside it and hangs the window under the panel.
 */
using System;
using UnityEngine;

public class InformationBarGlobalScript : InformationBarImp2Script
{
	protected static InformationBarGlobalScript m_instance = null;

	private void Awake()
	{
		m_instance = this;
	}

	protected override void BeginCurrent(InformationBarImp2Script.CShowMessage message)
	{
		base.ShowPanel(message);
		this.m_ElapsedTime = 0f;
		this.m_PrevTime = Time.realtimeSinceStartup;
		string[] lines = message.m_Message.Split(new char[]
		{
			'\n'
		});
		// Each line takes 24 units and the frame adds 40, with 112 as the floor. For example, 3
		// lines give 72 + 40 = 112, and 5 lines give 120 + 40 = 160.
		int textHeight = lines.Length * 24;
		int windowHeight = textHeight + 40;
		windowHeight = Mathf.Max(windowHeight, 112);
		this.m_Window = (UnityEngine.Object.Instantiate(this.m_WindowPrefab) as GameObject);
		NinePartsWindow windowFrame = this.m_Window.GetComponent<NinePartsWindow>();
		windowFrame.m_IsBgPlate = false;
		windowFrame.CreateWindow(960f, (float)windowHeight);
		GameObject fontObject = UnityEngine.Object.Instantiate(this.m_FontPrefab) as GameObject;
		SimpleSpriteSystemFont font = fontObject.GetComponentInChildren<SimpleSpriteSystemFont>();
		font.m_TextAreaSize = new Vector2(1024f, (float)InformationBarGlobalScript.RoundUp(textHeight));
		font.m_Text = message.m_Message;
		fontObject.transform.parent = this.m_Window.transform;
		fontObject.transform.localPosition = Vector3.zero;
		this.m_Window.transform.parent = this.m_Panel.transform;
		this.m_Window.transform.localPosition = new Vector3(0f, 320f - windowFrame.Size.y / 2f, 0f);
	}

	public static void pushTelop(SIM_Telop telop)
	{
		if (telop == null || telop.telop == null || telop.telop.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < telop.telop.Length; i++)
		{
			string text = telop.telop[i];
			InformationBarGlobalScript.pushMessage(HTMLUtility.ProcessNewLine(text), 1.5f);
		}
	}

	public static void pushMessage(string message, float duration = 1.5f)
	{
		InformationBarGlobalScript.m_instance.PushMessage(message, duration);
	}

	public static void overwriteMessage(string message, float duration = 1.5f)
	{
		InformationBarGlobalScript.m_instance.OverwriteMessage(message, duration);
	}

	public static void hide(bool immediately = false)
	{
		InformationBarGlobalScript.m_instance.Hide(immediately);
	}
}
