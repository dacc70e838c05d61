/*
 * Shows a castle's label: an alliance name above a user name on a 256x64 font canvas, with two
 * stretchable backgrounds, a national flag and status icons. Awake registers one draw delegate per
 * text line with the font, and Start renders the canvas onto m_fontSpr. SetStatus fills the
 * DrawInfo that the delegates read, and sets background widths, the flag and icon visibility. The
 * text tint depends on whether the user's attr counts as own side or enemy.
 */
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
public class CastleName : MonoBehaviour
{
	/*==========================================================================*/
	/*  ENUM                                                                    */
	/*==========================================================================*/
	protected enum TextUnit
	{
		ALLIANCE = 0,
		USER_NAME,
		MAX
	}
	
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
	protected const int CANVAS_W = 256;
	protected const int CANVAS_H = 64;
	
	protected const float BG_HEIGHT = 24.0f;
	protected const float FONT_SIZE = 20.0f;
	
	// public
	public SharedSystemFontScript m_font;
	
	public GameObject	m_fontSpr;
	public GameObject	m_iconBan;
	public GameObject	m_iconAlliance1;
	public GameObject	m_iconAlliance2;
	public GameObject	m_iconBeginner;
	public GameObject	m_iconReader;
	public GameObject	m_iconArena;
	public CastleNameParts	m_bgAlliance;
	public CastleNameParts	m_bgUser;
	public NationalFlag		m_nationalFlag;
	
	// private static
	// (none)
	
	// protected
	protected TextDataUnit[] m_textUnit;
	protected bool m_isInitialized = false;
	/// <summary>
	/// Shared between SetStatus and the two draw delegates. It is created in Awake, so SetStatus
	/// depends on Awake having run first.
	/// </summary>
	protected DrawInfo m_drawInfo;
	
	// property
	// (none)
	
	/*==========================================================================*/
	/*  FUNCTION                                                                */
	/*==========================================================================*/
	/*--------------------------------------------------------------------------*/
	// public
	public void SetStatus(SIM_Field_User usr, SIM_Field_Alliance aln, int index)
	{
		// インデックス情報を保持
		m_drawInfo.index = index;
		
		// 名前
		m_drawInfo.userName = usr.name;
		m_drawInfo.allianceName = aln.name;
		// Only the widths are used; both height outputs go into the same throwaway variable.
		float w_alliance;
		float w_user;
		float temphack;
		SimpleSpriteSystemFont font = m_font.GetFont();
		font.GetStringSize(m_drawInfo.allianceName, out w_alliance, out temphack);
		font.GetStringSize(m_drawInfo.userName, out w_user, out temphack);
		
		// Both backgrounds take the wider of the two names, so the bars line up. For example,
		// widths 80 and 120 give 120 for each.
		float bg_width = w_alliance;
		if(w_user > w_alliance)
		{
			bg_width = w_user;
		}
		
		m_bgAlliance.Set(bg_width);
		m_bgUser.Set(bg_width);
		
		m_nationalFlag.Initialize(aln.nation, false);
		
		// Values 1, 2, 4 and 8 mark own side. Every other value, including 3 and 7, ends up as
		// enemy, so after this switch exactly one of is_mine and is_enemy is true.
		switch(usr.attr)
		{
		case 1:
		case 2:
		case 4:
		case 8:
			m_drawInfo.is_mine = true;
			m_drawInfo.is_enemy = false;
			break;
			
		case 3:
		case 7:
			m_drawInfo.is_mine = false;
			m_drawInfo.is_enemy = true;
			break;
			
		default:
			m_drawInfo.is_mine = false;
			m_drawInfo.is_enemy = true;
			break;
		}
		
		// 同盟アイコン
		if(aln.is_slave != 0)
		{
			meshEnable(m_iconAlliance1, true);
			meshEnable(m_iconAlliance2, false);
		}
		else
		{
			meshEnable(m_iconAlliance1, false);
			meshEnable(m_iconAlliance2, true);
		}
		
		// 1アイコンだけを許可
		if(usr.is_ban != 0)
		{
			meshEnable(m_iconBan, true);
			meshEnable(m_iconBeginner, false);
			meshEnable(m_iconReader, false);
			meshEnable(m_iconArena, false);
		}
		else if(usr.is_beginner != 0)
		{
			meshEnable(m_iconBan, false);
			meshEnable(m_iconBeginner, true);
			meshEnable(m_iconReader, false);
			meshEnable(m_iconArena, false);
		}
		else if(usr.is_leader != 0)
		{
			meshEnable(m_iconBan, false);
			meshEnable(m_iconBeginner, false);
			meshEnable(m_iconReader, true);
			meshEnable(m_iconArena, false);
		}
		else if(usr.arena_award_grade > 0)
		{
			meshEnable(m_iconBan, false);
			meshEnable(m_iconBeginner, false);
			meshEnable(m_iconReader, false);
			meshEnable(m_iconArena, true);
		}
		else
		{
			meshEnable(m_iconBan, false);
			meshEnable(m_iconBeginner, false);
			meshEnable(m_iconReader, false);
			meshEnable(m_iconArena, false);
		}
	}
	
	/*--------------------------------------------------------------------------*/
	protected void drawDlgt_ALLIANCE(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		// x = 128 centres the text on the 256-wide canvas. y = 12 is the upper line; the user name
		// sits below it at 37.
		pos.x = 128.0f;
		pos.y = 12.0f;
		
		Color color = Color.white;
		// Own side takes the first tint and enemy the second. White is used only if neither flag
		// is set, and SetStatus never leaves that state.
		if(m_drawInfo.is_mine == true)
		{
			color = new Color(0.74509805f, 0.8627451f, 1.0f);
		}
		else if(m_drawInfo.is_enemy == true)
		{
			color = new Color(1.0f, 0.78431374f, 0.78431374f);
		}
		
		sf.AddText(pos, m_drawInfo.allianceName, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE);
	}
	
	/*--------------------------------------------------------------------------*/
	protected void drawDlgt_USER_NAME(SimpleSpriteSystemFont sf, Vector2 pos)
	{
		pos.x = 128.0f;
		pos.y = 37.0f;
		
		Color color = Color.white;
		if(m_drawInfo.is_mine == true)
		{
			color = new Color(0.74509805f, 0.8627451f, 1.0f);
		}
		else if(m_drawInfo.is_enemy == true)
		{
			color = new Color(1.0f, 0.78431374f, 0.78431374f);
		}
		
		sf.AddText(pos, m_drawInfo.userName, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FONT_SIZE);
	}
	
	/*--------------------------------------------------------------------------*/
	protected Vector2 nextPosDlgt()
	{
		// Returns zero for both units; the draw delegates set their own positions.
		return Vector2.zero;
	}
	
	/*--------------------------------------------------------------------------*/
	protected void initialize()
	{
		// Renders every registered unit, binds the font material to m_fontSpr's renderer and fits
		// that sprite to the 256x64 canvas. The delegates read m_drawInfo at the moment they run.
		m_font.DrawText();
		MeshRenderer mr = m_fontSpr.GetComponent<MeshRenderer>();
		m_font.ChangeMaterial(mr, false);
		
		SimpleSprite ss = m_fontSpr.GetComponent<SimpleSprite>();
		m_font.ChangeSpriteSizeUVs(ss, CANVAS_W, CANVAS_H);
	}
	
	/*--------------------------------------------------------------------------*/
	protected void meshEnable(GameObject obj, bool f)
	{
		// Toggles only the renderer and leaves the object active. Objects with no MeshRenderer are
		// skipped.
		MeshRenderer mr = obj.GetComponent<MeshRenderer>();
		if(mr)
		{
			mr.enabled = f;
		}
	}
	/*==========================================================================*/
	/*  IMPLEMENT: Unity                                                        */
	/*==========================================================================*/
	/*--------------------------------------------------------------------------*/
	/*! Awake Unity function
	 */
	private void Awake()
	{
		m_textUnit = new TextDataUnit[(int)TextUnit.MAX];
		m_textUnit[(int)TextUnit.ALLIANCE] = new TextDataUnit((int)TextUnit.ALLIANCE, drawDlgt_ALLIANCE, nextPosDlgt);
		m_textUnit[(int)TextUnit.USER_NAME] = new TextDataUnit((int)TextUnit.USER_NAME, drawDlgt_USER_NAME, nextPosDlgt);
		
		m_font.Create(CANVAS_W, CANVAS_H);
		m_font.AddTextDataUnit(m_textUnit[(int)TextUnit.ALLIANCE]);
		m_font.AddTextDataUnit(m_textUnit[(int)TextUnit.USER_NAME]);
		
		// Holds the default names until SetStatus overwrites them.
		m_drawInfo = new DrawInfo();
	}
	/*--------------------------------------------------------------------------*/
	/*! Start Unity function
	 */
	private void Start()
	{
		// Drawing happens in Start, after Awake has created the font and its units.
		initialize();
	}
	/*--------------------------------------------------------------------------*/
	/*! Update Unity function
	 */
	private void Update()
	{
	}
	
	protected class DrawInfo
	{
		public int	index = 0;
		
		public bool		is_mine = false;
		public bool		is_enemy = false;
		
		/// <summary>
		/// These defaults are what get drawn if rendering runs before SetStatus has stored real
		/// names.
		/// </summary>
		public string	userName = "にゃらん";
		public string	allianceName = "ねこだいすき同盟";
	}
}
