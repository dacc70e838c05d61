//
//  ShopPackCardWindowScript.cs
//
using System;
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackCardWindowScript : MonoBehaviour
{
	public UIButton OKButton = null;
	public UIButton RepeatButton = null;
	public UIButton SellButton = null;
	public UIButton DungeonButton = null;
	public MonsterCardInitBonusViewScript m_InitBonus;
	
	/// <summary>
	/// These three sources are loaded in Awake and destroyed in OnDestroy. Each stays null when
	/// SELoad finds nothing under the given name.
	/// </summary>
	protected AudioSource m_OpenSE = null;
	protected AudioSource m_JingleCardR = null;
	protected AudioSource m_JingleCardSR = null;

	public enum ButtonState
	{
		NORMAL,
		DISABLE,
		HIDE,
		/// <summary>
		/// ENABLE has the same value as NORMAL (0). A switch case on NORMAL therefore also matches
		/// ENABLE, and both mean the button is shown and usable.
		/// </summary>
		ENABLE = NORMAL,	// shown and usable
	}
	
	public enum STATUS
	{
		NONE,
		OK,
		REPEAT,
		SELL,
		DUNGEON,
	}
	
	public GameObject PrefabMonsterWindow = null;
	
	private GameObject m_WindowInstance = null;
	/// <summary>
	/// Stays NONE until the first tap. Each Tap method writes it only while it is still NONE, so
	/// the first choice wins and later taps are ignored until something resets it.
	/// </summary>
	protected STATUS m_Status = STATUS.NONE;

	public STATUS Status
	{
		get { return m_Status; }
		set { m_Status = value; }
	}

	/// <summary>
	/// Returns null for a null or empty name, or when no object is instantiated. Otherwise it stops
	/// the source and clears playOnAwake, so the sound plays only when Play is called explicitly.
	/// </summary>
	private AudioSource SELoad(string sename)
	{
		if (sename == null || sename.Length <= 0)
		{
			return null;
		}

		GameObject obj = SEManager.LoadSeInstantiate("SE/AudioSources/" + sename);
		if (obj == null)
		{
			return null;
		}
		
		AudioSource src = obj.GetComponent<AudioSource>();
		if (src)
		{
			src.playOnAwake = false;
			src.Stop();
		}
		return src;
	}

	private void Awake()
	{
		m_OpenSE = SELoad("SE_00_WINDOW");
		m_JingleCardR = SELoad("JIN_101");
		m_JingleCardSR = SELoad("JIN_102");
	}

	/// <summary>
	/// Destroys the whole GameObject that SELoad instantiated, not just the component. It also
	/// clears the caller's field through ref, so a second call on the same field does nothing.
	/// </summary>
	private void SEDestroy(ref AudioSource se)
	{
		if (se == null)
		{
			return;
		}
		
		UnityEngine.Object.Destroy(se.gameObject);
		se = null;
	}
	
	private void OnDestroy()
	{
		SEDestroy(ref m_OpenSE);
		SEDestroy(ref m_JingleCardR);
		SEDestroy(ref m_JingleCardSR);
	}

	private void Start()
	{
		// Resetting here overwrites any Status assigned between instantiation and the first frame.
		m_Status = STATUS.NONE;
		
		if (m_OpenSE)
		{
			m_OpenSE.Play();
		}
	}
	
	/// <summary>
	/// Handed to the card window as its close action. It hides the OK, Repeat and Sell buttons and
	/// drops their references, so a repeated call skips them and SetTutorialArrow becomes a no-op.
	/// It then records OK through TapOK.
	/// </summary>
	public void Action()
	{
		if (OKButton != null)
		{
			OKButton.gameObject.SetActive(false);
			OKButton = null;
		}

		if (RepeatButton != null)
		{
			RepeatButton.gameObject.SetActive(false);
			RepeatButton = null;
		}

		if (SellButton != null)
		{
			SellButton.gameObject.SetActive(false);
			SellButton = null;
		}

		TapOK();
	}

	public void SetInitData(SIM_Monster monster, ButtonState repeat, ButtonState sell, ButtonState dungeon)
	{
		// The card window is created as a child at this window's local origin. Close later needs
		// this reference, so SetInitData is expected to be called once per window.
		m_WindowInstance = Instantiate(PrefabMonsterWindow) as GameObject;
		m_WindowInstance.transform.parent = transform;
		m_WindowInstance.transform.localPosition = Vector3.zero;
		
		MonsterCardWindowScript win = (MonsterCardWindowScript)m_WindowInstance.GetComponent<MonsterCardWindowScript>();
		m_InitBonus.UpdateView(monster);
		win.OpenWindow(monster, new Action(this.Action), m_InitBonus);
		
		// Each ButtonState maps to enabled (NORMAL/ENABLE), disabled but visible (DISABLE) or
		// hidden (HIDE). A button field left null is skipped.
		if (RepeatButton)
		{
			switch (repeat)
			{
			case ButtonState.NORMAL:
				RepeatButton.controlIsEnabled = true;
				break;
			case ButtonState.DISABLE:
				RepeatButton.controlIsEnabled = false;
				break;
			case ButtonState.HIDE:
				RepeatButton.gameObject.SetActive(false);
				break;
			}
		}

		if (SellButton)
		{
			switch (sell)
			{
			case ButtonState.NORMAL:
				SellButton.controlIsEnabled = true;
				break;
			case ButtonState.DISABLE:
				SellButton.controlIsEnabled = false;
				break;
			case ButtonState.HIDE:
				SellButton.gameObject.SetActive(false);
				break;
			}
		}

		if (DungeonButton)
		{
			switch (dungeon)
			{
			case ButtonState.NORMAL:
				DungeonButton.controlIsEnabled = true;
				break;
			case ButtonState.DISABLE:
				DungeonButton.controlIsEnabled = false;
				break;
			case ButtonState.HIDE:
				DungeonButton.gameObject.SetActive(false);
				break;
			}
		}

		MonsterDataBase.Monster mons = AppGlobal.GetMonster(monster.m_id);
		// Rarity 2 plays the R jingle, 3 and 4 play the SR jingle, and any other rarity plays
		// nothing. The delay passed to Play is half the clip's frequency in samples, for example
		// 22050 for a 44100 Hz clip.
		switch (mons.rarity)
		{
		case 2:
			m_JingleCardR.Play ((ulong)(0.5f * m_JingleCardR.clip.frequency));
			break;
		case 3:
		case 4:
			m_JingleCardSR.Play ((ulong)(0.5f * m_JingleCardSR.clip.frequency));
			break;
		}
		
	}
	
	public void Close()
	{
		// Closes the card window and forgets it, so a second Close does nothing.
		if (m_WindowInstance != null)
		{
			MonsterCardWindowScript win = (MonsterCardWindowScript)m_WindowInstance.GetComponent<MonsterCardWindowScript>();
			win.CloseWindow();
			m_WindowInstance = null;
		}
	}

	private void TapOK()
	{
		if (m_Status != STATUS.NONE) { return; }
		m_Status = STATUS.OK;
	}
	
	private void TapRepeat()
	{
		if (m_Status != STATUS.NONE) { return; }
		m_Status = STATUS.REPEAT;
	}

	private void TapSell()
	{
		if (m_Status != STATUS.NONE) { return; }
		m_Status = STATUS.SELL;
	}

	private void TapDungeon()
	{
		if (m_Status != STATUS.NONE) { return; }
		m_Status = STATUS.DUNGEON;
	}
	
	public void SetTutorialArrow()
	{
		// Does nothing once Action has cleared OKButton.
		if (OKButton == null)
		{
			return;
		}

		GameObject prefab = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
		prefab.transform.parent = OKButton.transform;
		Vector3 pos = new Vector3();
		// Places the arrow half the button height above the button's centre, pulled 0.1 toward the
		// camera on z so it draws in front.
		pos.y = OKButton.height / 2f;
		pos.z = -0.1f;
		prefab.transform.localPosition = pos;
		
	}
}
