/*
 * Runs a modal text-entry window. Open shows the window and the on-screen keyboard. Update then
 * polls the keyboard each frame until it finishes or goes inactive. endInput trims the typed text
 * and draws it, together with a fixed message line, onto a 512x256 font canvas that is shown on a
 * sprite. Callers poll IsInputDone and GetEndStatus, read GetText, and call Close, which undoes
 * Open's keyboard and back-key changes. While the window is open, the Back key is routed to
 * CancelButton_cb.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
public class BookmarkInput : MonoBehaviour
{
	/*==========================================================================*/
	/*  CONST                                                                   */
	/*==========================================================================*/
	// (none)
	
	/*==========================================================================*/
	/* VARIABLE                                                                 */
	/*==========================================================================*/
	// public static
	// (none)
	
	// protected static
	protected const int CANVAS_W = 512;
	/// <summary>
	/// Pixel size of the font canvas. The draw delegates place text at fractions of it, and
	/// drawText sizes the sprite UVs to it.
	/// </summary>
	protected const int CANVAS_H = 256;
	
	// public
	public SimpleKeyboard	m_keyboard;
	public SharedSystemFontScript	m_font;
	public GameObject		m_window;
	public UIButton			m_okButton;
	public UIButton			m_cancelButton;
	public GameObject		m_sprite;
	
	// protected
	protected string	m_text = string.Empty;
	protected bool		m_isShow;
	protected bool 		m_isInputDone;
	protected EndStatus	m_endStatus;
	/// <summary>
	/// Indexed by TextUnit. It is built in Awake and handed to m_font, which calls each unit's draw
	/// delegate when drawing.
	/// </summary>
	protected TextDataUnit[]	m_textUnit;
	
	// private
	// (none)
	
	// property
	// (none)
	
	/*==========================================================================*/
	/*  FUNCTION                                                                */
	/*==========================================================================*/
	/*--------------------------------------------------------------------------*/
	// public
	public void Open()
	{
		// Window ON
		m_window.SetActive(true);
		m_keyboard.Open();
		
		// Flag reset
		m_isShow = true;
		m_isInputDone = false;
		// Cleared so that a previous session's OK or CANCEL is not read as this session's result.
		m_endStatus = EndStatus.NONE;
		
		// Button State
		m_okButton.SetControlState(UIButton.CONTROL_STATE.DISABLED, true);
		// Both buttons stay disabled while the keyboard is up; endInput sets them back to NORMAL.
		m_cancelButton.SetControlState(UIButton.CONTROL_STATE.DISABLED, true);
		
		// Sprite
		m_sprite.SetActive(true);
		
		// Text
		m_text = m_keyboard.GetDefaultText();
		// Starts from the keyboard's default text, so the name line shows it before anything is
		// typed.
		drawText();
		
		// Back key cancels
		QuitManager.PushBackDelegate();
		// Pushes the current back handler before registering the cancel callback. Close
		// unregisters and then pops, in reverse order, so every Open needs a matching Close.
		QuitManager.RegisterBackDelegate(new System.Action(CancelButton_cb));
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public void Close()
	{
		m_keyboard.Close();
		
		// Window OFF
		m_window.SetActive(false);
		
		// Flag reset
		m_isShow = false;
		
		// Back key restored
		QuitManager.UnregisterBackDelegate(new System.Action(CancelButton_cb));
		QuitManager.PopBackDelegate();
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public bool IsInputDone()
	{
		return m_isInputDone;
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public EndStatus GetEndStatus()
	{
		return m_endStatus;
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public void SetDefaultText(string str)
	{
		// Open later reads this back through m_keyboard.GetDefaultText and shows it as the
		// starting text.
		m_keyboard.SetDefaultText(str);
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public string GetText()
	{
		// Holds the default text from Open until endInput replaces it with a non-empty processed
		// entry.
		return m_text;
	}
	
	/*--------------------------------------------------------------------------*/
	// public
	public void SetKeyboardType(TouchScreenKeyboardType type)
	{
		m_keyboard.SetType(type);
	}
	
	/*--------------------------------------------------------------------------*/
	protected void fontDrawDlgt_MESSAGE(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		// Centred horizontally and a quarter of the way down, at (256, 64). The incoming pos is
		// overwritten.
		pos.x = CANVAS_W / 2;
		pos.y = CANVAS_H / 4;
		sf.AddText(pos, MLTable.GetString(195), Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
	}
	
	/*--------------------------------------------------------------------------*/
	protected void fontDrawDlgt_NAME(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		// Centre of the canvas, (256, 128), which puts the name below the message line.
		pos.x = CANVAS_W / 2;
		pos.y = CANVAS_H / 2;
		sf.AddText(pos, m_text, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
	}
	
	/*--------------------------------------------------------------------------*/
	protected Vector2 fontNextPosDlgt()
	{
		// Returns zero for both units; the draw delegates set their own positions.
		return Vector2.zero;
	}
	
	/*--------------------------------------------------------------------------*/
	protected void drawText()
	{
		// Redraws every unit onto the font canvas. It then points the sprite's renderer at the
		// font material and sizes the sprite and its UVs to the 512x256 canvas.
		m_font.DrawText();
		MeshRenderer mr = m_sprite.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial(mr, true);
		
		SimpleSprite ss = m_sprite.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
	}
	
	/*--------------------------------------------------------------------------*/
	protected void OkButton_cb()
	{
		m_endStatus = EndStatus.OK;
	}
	
	/*--------------------------------------------------------------------------*/
	protected void CancelButton_cb()
	{
		// Also reached by the Back key, through the delegate registered in Open. Only the status
		// changes; the window stays up until the caller calls Close.
		m_endStatus = EndStatus.CANCEL;
	}
	
	/*--------------------------------------------------------------------------*/
	protected string ProcessText(string inputtext)
	{
		string ret = string.Empty;
		
		// Keeps only the first line. maxlines is Math.Min(count, 1), which is 1 for any input, so
		// the loop body never runs and ret becomes lines[0].
		string[] lines = inputtext.Split('\n');
		int maxlines = Math.Min(lines.Length, 1);
		int i;
		for(i=0; i<maxlines-1; ++i)
		{
			ret = ret + lines[i] + '\n';
		}
		ret = ret + lines[i];
		
		int length = 0;
		for(i=0; i<ret.Length; ++i)
		{
			// Wide East Asian characters count 2 and all others count 1. The string is cut before
			// the character that pushes the total past 30. Example: fifteen wide characters reach
			// exactly 30; the sixteenth makes 32, so Substring(0, 15) keeps fifteen.
			if(EasternAsianWidth.IsWide(ret[i]))
			{
				length += 2;
			}
			else
			{
				length += 1;
			}
			
			if(length > 30*1)
			{
				ret = ret.Substring(0, i);
				break;
			}
		}
		
		return ret;
	}
	
	/*--------------------------------------------------------------------------*/
	protected void endInput()
	{
		// Button State
		m_okButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		m_cancelButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		
		// Sprite
		m_sprite.SetActive(true);
		
		// Text
		string processed = m_keyboard.GetText();
		// An empty entry keeps the previous text, normally the default from Open, instead of
		// blanking it.
		if(processed.Length > 0)
		{
			m_text = ProcessText(processed);
		}
		drawText();
		
		// Releases the UI input lock, then sets the flag that Update checks, so endInput runs once
		// per Open.
		UIManager.instance.UnlockInput();
		m_isInputDone = true;
	}
	
	/*--------------------------------------------------------------------------*/
	/*! Awake Unity function
	 */
	private void Awake()
	{
		// The array size comes from TextUnit.MAX, so any new unit needs an enum entry placed
		// before MAX.
		m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		m_textUnit[(int)TextUnit.MESSAGE] = new TextDataUnit((int)TextUnit.MESSAGE, fontDrawDlgt_MESSAGE, fontNextPosDlgt);
		m_textUnit[(int)TextUnit.NAME] = new TextDataUnit((int)TextUnit.NAME, fontDrawDlgt_NAME, fontNextPosDlgt);
		
		// Creates the canvas first, then registers MESSAGE and NAME in enum order.
		m_font.Create(CANVAS_W, CANVAS_H);
		m_font.AddTextDataUnit(m_textUnit[(int)TextUnit.MESSAGE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TextUnit.NAME]);
		
		m_okButton.controlIsEnabled = false;
		m_cancelButton.controlIsEnabled = false;
	}
	/*--------------------------------------------------------------------------*/
	/*! Start Unity function
	 */
	public void Start()
	{
	}
	
	/*--------------------------------------------------------------------------*/
	/*! Update Unity function
	 */
	private void Update()
	{
		if(m_isShow == false)
		{
		}
		else
		{
			if(m_isInputDone == true)
			{
			}
			else
			{
				// Either finishing or dismissing the keyboard ends input. Nothing here tells the
				// two apart; m_endStatus is left to the button and back callbacks.
				if(m_keyboard.IsDone() == true)
				{
					endInput();
				}
				else if(m_keyboard.IsActive() == false)
				{
					endInput();
				}
			}
		}
	}
	
	/*--------------------------------------------------------------------------*/
	// public enum
	public enum EndStatus
	{
		NONE = 0,
		OK,
		CANCEL,
	}
	
	// public enum
	public enum TextUnit
	{
		MESSAGE = 0,
		NAME,
		MAX
	}
}
