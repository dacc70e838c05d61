/*
 * Holds app-wide state on one Unity scene object that every other screen reaches through static
 * members. Awake stores the object in m_instance, and each static accessor reads or writes that
 * object's fields, so callers need the component awake, and they throw a NullReferenceException
 * once OnDestroy clears it. Server payloads come in through the Parse* methods, which pass an out
 * field to ServerUtility, and the lookup methods then search those tables linearly. Scene
 * hand-offs sit in fields that one screen sets and the next one reads; many of those getters clear
 * the value as they return it. Every frame, Update moves the wood, stone and iron counters toward
 * their caps at the hourly rates that the resource setter supplies.
 */
using UnityEngine;
using System.Collections.Generic;

// AppGlobal
// アプリケーション共通設定
//--------------------------------------------------------
public class AppGlobal : MonoBehaviour 
{
	public const float STANDARD_SCREEN_SIZE_W				= 960.0f;						//!< 基準解像度
	public const float STANDARD_SCREEN_SIZE_H				= 640.0f;						//!< 基準解像度
	public const float STANDARD_ORTHOGRAPHIC_SIZE			= 320.0f;						//!< 基準画面サイズ

	//--------------------------------------------------------------------------
	//!< プロパティ
	//--------------------------------------------------------------------------
	public static SIM_ResourceData	resource
	{
		// Sends the incoming data into the held m_resource through CopyFrom and never replaces the
		// field, so the getter and any reference taken earlier still point at the same object. All
		// three counters share value.shigen_max as their cap, and each value is cast to int before
		// the counters clamp it. The access wait time is read back from m_resource after CopyFrom,
		// not from value.
		set
		{
			m_instance.m_resource.CopyFrom( value );
			
			m_instance.m_wood.SetValue( (int)value.wood.now, (int)value.shigen_max );
			m_instance.m_wood.SetPlus( (int)value.wood.inc, (int)value.wood.inc_bonus );
			
			m_instance.m_stone.SetValue( (int)value.stone.now, (int)value.shigen_max );
			m_instance.m_stone.SetPlus( (int)value.stone.inc, (int)value.stone.inc_bonus );
			
			m_instance.m_iron.SetValue( (int)value.iron.now, (int)value.shigen_max );
			m_instance.m_iron.SetPlus( (int)value.iron.inc, (int)value.iron.inc_bonus );
			
			ServerWebAccessScript.SetAccessWaitTime( m_instance.m_resource.client_wait );
		}
		
		// Returns the held object itself, so a caller that edits it changes the shared state
		// without passing through the setter.
		get
		{
			return m_instance.m_resource;
		}
	}
	/// <summary>
	/// These are the same objects stored at positions 0, 1 and 2 of m_resourceParams, so a change
	/// made through either path shows up in both.
	/// </summary>
	public static ResourceParam wood						{	get {	return m_instance.m_wood;	}	}
	public static ResourceParam stone						{	get {	return m_instance.m_stone;	}	}
	public static ResourceParam iron						{	get {	return m_instance.m_iron;	}	}
	/// <summary>
	/// This is an instance method, unlike its neighbours. It indexes the three-element array that
	/// Awake builds in the order WOOD, STONE, IRON, so passing RESOURCE.MAX (3) throws
	/// IndexOutOfRangeException.
	/// </summary>
	public ResourceParam GetResourceParam( RESOURCE res )	{	return m_resourceParams[(int)res];	}
	
	public static void SetFieldMaterial( SIM_FieldMaterial fmat )
	{		
		// Each call replaces the whole table, so materials from an earlier call are gone
		// afterwards.
		m_instance.m_fieldMaterial = new Dictionary<string, SIM_FieldMaterial.Item>();
		
		int sz = fmat.array.Length;
		// Dictionary.Add throws ArgumentException on a key it already holds, so every typeID in
		// fmat.array must be unique and must differ from the default item added after the loop.
		for( int i = 0; i < sz; ++i )
		{
			SIM_FieldMaterial.Item item = new SIM_FieldMaterial.Item(fmat.array[ i ]);
			m_instance.m_fieldMaterial.Add(item.typeID.ToString(), item);
		}
		
		// The default-constructed item is stored under its own typeID. GetFieldMaterial falls back
		// to the key "0", so that fallback works only if an entry with that key exists.
		SIM_FieldMaterial.Item tmp = new SIM_FieldMaterial.Item();
		
		m_instance.m_fieldMaterial.Add( tmp.typeID.ToString(), tmp );
	}
	public static SIM_FieldMaterial.Item GetFieldMaterial( int level , int vari )
	{	
		// The key packs level and variation into one number: level 3 with vari 12 gives 3012. A
		// vari of 1000 or more runs into the next level's range, so level 2 with vari 1012 also
		// gives 3012.
		int key = level*1000+vari;
		SIM_FieldMaterial.Item temp;
		if( m_instance.m_fieldMaterial.TryGetValue( key.ToString() , out temp ) )
		{
			return temp;
		}
		// Keys that are not found fall back to the "0" entry, and the indexer throws
		// KeyNotFoundException if that key is missing too. SetFieldMaterial must run first,
		// because the table is null until then.
		return m_instance.m_fieldMaterial[ "0" ];
	}
	
	// 装備スロット数
	public static int equipSlotNum
	{
		get{ return m_instance.m_EquipSlotNum; }
		set{ m_instance.m_EquipSlotNum = value; }
	}
	
	// ! ブラウザ
	public static string webBrowserBackScene
	{
		get	{	return m_instance.m_webBrowserInfo.back_scene;	}
		set	{	m_instance.m_webBrowserInfo.back_scene = value;	}
	}
	
	public static string webBrowserUrl
	{
		get	{	return m_instance.m_webBrowserInfo.url;	}
		set	{	m_instance.m_webBrowserInfo.url = value;	}
	}
	
	// fieldに移動時に使用する変数
	public static int	fieldID				{	get	{	return m_instance.m_fieldID;		}
											set	{	m_instance.m_fieldID = value;		}	}
	/// <summary>
	/// Read-once: the getter hands back the stored target and resets it to 0, so a second read of
	/// the same hand-off gets 0.
	/// </summary>
	public static int	fieldJumpID			{	get {	int ret = m_instance.m_fieldJumpID;
														m_instance.m_fieldJumpID = 0;
														return ret;															}
											set	{	m_instance.m_fieldJumpID = value;	}	}
	/// <summary>
	/// Works the same read-once way as fieldJumpID: the value is reset to 0 as it is returned.
	/// </summary>
	public static int	fieldMapDetailJumpID{	get {	int ret = m_instance.m_fieldMapDetailJumpID;
														m_instance.m_fieldMapDetailJumpID = 0;
														return ret;															}
											set	{	m_instance.m_fieldMapDetailJumpID = value;	}	}
	public static int	fieldAttritube		{	get	{	return m_instance.m_fieldAttribute;	}
											set	{	m_instance.m_fieldAttribute = value;	}	}
	
	public enum RESOURCE
	{
		WOOD,
		STONE,
		IRON,
		MAX
	}
	
	/// <summary>
	/// A counter that rises toward ValueMax at the hourly rate given to SetPlus, with a
	/// whole-second countdown to full kept in TimeLeft. All changes go through the setters, which
	/// clamp.
	/// </summary>
	public class ResourceParam
	{
													public const int RESOURCE_VALUE_MAX = 9999999;
													
													public ResourceParam(){	Init();										}
		
		public int	ValueNow						{	get {	return m_ValueNow;				}	}
		public int	ValueMax						{	get {	return m_ValueMax;				}	}
		public int	Plus							{	get {	return m_Plus;					}	}
		public int	PlusPlus						{	get {	return m_PlusPlus;				}	}
		public int	TimeLeft						{	get {	return m_TimeLeft;				}	}
		
		/// <summary>
		/// Clears the fractional accumulators and then runs the current fields back through the
		/// setters, so clamping, the per-second rate and the countdown are derived again. With the
		/// field defaults the rate is (2345 + 1255) / 3600, which is 1 unit per second.
		/// </summary>
		public void Init()
		{
			m_ValuePlus		= 0.0f;
			m_PastTime		= 0.0f;
			SetValue( m_ValueNow, m_ValueMax );
			SetPlus( m_Plus, m_PlusPlus );
			SetTimeLeft( m_TimeLeft );
		}
		public void Update()
		{	
			// Growth and the countdown run only below the cap. Once the cap is reached, TimeLeft
			// is held at 0 on every frame.
			if( m_ValueNow < m_ValueMax )
			{
				// The fractional gain builds up in m_ValuePlus, and only whole units move into
				// m_ValueNow. At 0.4 units per second and 30 frames per second, each frame adds
				// about 0.0133, so one unit moves across roughly every 2.5 seconds.
				m_ValuePlus += m_IncOneSecond * Time.deltaTime;
				if( m_ValuePlus > 1.0f )
				{
					int minus = (int)m_ValuePlus;
					m_ValueNow += minus;
					m_ValuePlus -= minus;
				}
				// The one-argument overload keeps the current cap and clamps, so a frame that
				// overshoots stops at ValueMax.
				SetValue( m_ValueNow );
				
				// m_PastTime measures progress through the current countdown second. Whole seconds
				// that pass are taken off TimeLeft, and SetTimeLeft stops it at 0.
				m_PastTime += Time.deltaTime;
				if( m_PastTime > 1.0f )
				{
					int minus = (int)(m_PastTime);
					m_PastTime -= minus;
					
					SetTimeLeft( m_TimeLeft - minus );
				}
			}
			else
			{
				SetTimeLeft( 0 );
			}
		}
		/// <summary>
		/// Passing -1 as max tells the two-argument overload to keep the existing cap.
		/// </summary>
		public void SetValue( int now		){ SetValue( now, -1 ); }
		public void SetValue( int now, int max )
		{
			// A negative max leaves the cap unchanged; any other max is clamped to between 0 and
			// RESOURCE_VALUE_MAX. now is always clamped to between 0 and the cap, so SetValue(500,
			// 300) stores 300 for both, and SetValue(-5) stores 0.
			if( max >= 0 )
			{
				m_ValueMax	= max;
				m_ValueMax	= Mathf.Clamp( m_ValueMax	, 0, RESOURCE_VALUE_MAX );
			}
			m_ValueNow	= Mathf.Clamp( now		, 0, m_ValueMax );
		}
		/// <summary>
		/// A negative plus2 keeps the previous bonus, while plus is always replaced.
		/// </summary>
		public void SetPlus( int plus, int plus2 )
		{
			if( plus2 >= 0 )
			{
				m_PlusPlus	= plus2;
			}
			m_Plus = plus;
			float plus_sum = m_Plus + m_PlusPlus;
			// The summed rate is per hour. Dividing by 3600 gives the per-second gain that Update
			// multiplies by Time.deltaTime.
			m_IncOneSecond = plus_sum / 60.0f / 60.0f;
			// When the summed rate is zero or negative, the countdown and m_PastTime keep their
			// old values.
			if( m_IncOneSecond > 0.0f )
			{
				// Seconds to full are the missing units divided by the per-second rate. At 7200
				// per hour, which is 2 per second, with 3 units missing, leftSecond is 1.5 and
				// TimeLeft becomes 1.
				float leftSecond = (float)(m_ValueMax - m_ValueNow) / m_IncOneSecond;
				SetTimeLeft( (int)leftSecond );
				// Puts the fractional part of leftSecond into the countdown phase. In the example
				// above, m_PastTime is 1 - 0.5 = 0.5, so the first tick comes after about half a
				// second.
				m_PastTime = 1.0f - ( leftSecond - m_TimeLeft );
			}
		}
		public void SetTimeLeft( int time_left)
		{
			m_TimeLeft = time_left;
			// Negative inputs are stored as 0, so TimeLeft never goes below zero.
			if( m_TimeLeft < 0 ) m_TimeLeft = 0;
		}
		
		/// <summary>
		/// These starting values are what the constructor's Init works from before any server data
		/// reaches the setters.
		/// </summary>
		protected int	m_ValueNow						= 10000;
		protected int	m_ValueMax						= 360000;
		protected int	m_Plus							= 2345;
		protected int	m_PlusPlus						= 1255;
		protected int	m_TimeLeft						= 10000;
		
		/// <summary>
		/// m_ValuePlus holds the part of a unit not yet added, m_IncOneSecond holds the per-second
		/// rate, and m_PastTime holds the fraction of the current countdown second.
		/// </summary>
		protected float	m_ValuePlus;
		protected float	m_IncOneSecond;
		protected float	m_PastTime;
	}
	//----------------------------------------------------------
	
	// ! ブラウザ
	public class WebBrowserInfo
	{
		public string	back_scene		= string.Empty;
		public string	url				= string.Empty;
	}
	
	// フィールドからユニットマーチへ行くときに使用する構造体
	public class FieldToUnitMarchInfo
	{
		public int		to_field_id;
		public int		type;
		public int		from_field_id;
		public int		unit_idx;
		public string	back_scene		= string.Empty;
		
		/// <summary>
		/// Every shorter constructor passes its values on to the five-argument one. An omitted
		/// back_scene becomes "Map", and an omitted unit_idx becomes 0.
		/// </summary>
		public FieldToUnitMarchInfo( int to_field_id, int type, int from_field_id, int unit_idx)
		: this( to_field_id, type, from_field_id, unit_idx, "Map")
		{}
		/// <summary>
		/// When from_field_id is omitted, it is read from AppGlobal.fieldID at construction time,
		/// so later changes to fieldID do not reach this object, and the AppGlobal instance must
		/// exist.
		/// </summary>
		public FieldToUnitMarchInfo( int to_field_id, int type )
		: this( to_field_id, type, AppGlobal.fieldID, 0, "Map")
		{}
		
		public FieldToUnitMarchInfo( int to_field_id, int type, string back_scene )
		: this( to_field_id, type, AppGlobal.fieldID, 0, back_scene)
		{}
		
		public FieldToUnitMarchInfo( int to_field_id, int type, int from_field_id, int unit_idx, string back_scene )
		{
			this.to_field_id = to_field_id;
			this.type = type;
			this.from_field_id = from_field_id;
			this.unit_idx = unit_idx;
			this.back_scene = back_scene;
		}
	}
	
	// ユニットマーチからフィールドへ行くときに使用する構造体
	public class UnitToFieldMarchInfo
	{
		public int		type;
		public int		from_field_id;
		public int		unit_idx;
		public int		to_field_id;
		public string	from_field_name = string.Empty;
		
		public UnitToFieldMarchInfo( int type, int from_field_id, int unit_idx, int to_field_id, string from_field_name )
		{
			this.type = type;
			this.from_field_id = from_field_id;
			this.unit_idx = unit_idx;
			this.to_field_id = to_field_id;
			this.from_field_name = from_field_name;
		}
	}

	public class TrialToUnitMarchInfo
	{
		public SIM_ArenaExamList list;
		public long uniq_id;
		
		public TrialToUnitMarchInfo( SIM_ArenaExamList list, long uniq_id )
		{
			this.list = list;
			this.uniq_id = uniq_id;
		}
	}

	public class RaidToUnitMarchInfo
	{
		public SIM_ArenaRaidList list;
		public long uniq_id;
		
		public RaidToUnitMarchInfo( SIM_ArenaRaidList list, long uniq_id )
		{
			this.list = list;
			this.uniq_id = uniq_id;
		}
	}

	public class DebrisRaidToUnitMarchInfo
	{
		public SIM_ArenaDebrisRaidList list;
		public long uniq_id;
		
		public DebrisRaidToUnitMarchInfo( SIM_ArenaDebrisRaidList list, long uniq_id )
		{
			this.list = list;
			this.uniq_id = uniq_id;
		}
	}

	//-------------------------------------------------
	// フィールドからユニットマーチへ行くときに使用する構造体
	public static FieldToUnitMarchInfo fieldToUnitMarchInfo
	{
		// Read-once: the getter returns the stored info and sets the field to null, so only the
		// first read after a set sees it, and later reads get null until someone sets it again.
		get
		{
			FieldToUnitMarchInfo result = m_instance.m_fieldToUnitMarchInfo;
			m_instance.m_fieldToUnitMarchInfo = null;
			return result;
		}
		
		set
		{
			m_instance.m_fieldToUnitMarchInfo = value;
		}
	}

	// ユニットマーチからフィールドへ行くときに使用する構造体
	public static UnitToFieldMarchInfo unitToFieldMarchInfo
	{
		// Same read-once behaviour as fieldToUnitMarchInfo: the field is cleared to null as it is
		// returned.
		get
		{
			UnitToFieldMarchInfo result = m_instance.m_unitToFieldMarchInfo;
			m_instance.m_unitToFieldMarchInfo = null;
			return result;
		}
		
		set
		{
			m_instance.m_unitToFieldMarchInfo = value;
		}
	}
	public static TrialToUnitMarchInfo trialToUnitMarchInfo
	{
		get
		{
			// Read-once as well; the trial hand-off is cleared to null when read.
			TrialToUnitMarchInfo result = m_instance.m_trialToUnitMarchInfo;
			m_instance.m_trialToUnitMarchInfo = null;
			return result;
		}
		
		set
		{
			m_instance.m_trialToUnitMarchInfo = value;
		}
	}

	public static RaidToUnitMarchInfo raidToUnitMarchInfo
	{
		get
		{
			// Read-once as well; the raid hand-off is cleared to null when read.
			RaidToUnitMarchInfo result = m_instance.m_raidToUnitMarchInfo;
			m_instance.m_raidToUnitMarchInfo = null;
			return result;
		}
		
		set
		{
			m_instance.m_raidToUnitMarchInfo = value;
		}
	}

	public static DebrisRaidToUnitMarchInfo debrisraidToUnitMarchInfo
	{
		get
		{
			// Read-once as well; the debris raid hand-off is cleared to null when read.
			DebrisRaidToUnitMarchInfo result = m_instance.m_debrisraidToUnitMarchInfo;
			m_instance.m_debrisraidToUnitMarchInfo = null;
			return result;
		}
		
		set
		{
			m_instance.m_debrisraidToUnitMarchInfo = value;
		}
	}

	//-------------------------------------------------
	#region 地名関係
	public static string GetCoodinateString( string src, int lx, int ly )
	{
		// Replaces every copy of each placeholder, so "([xpoint],[ypoint])" with lx 12 and ly 34
		// becomes "(12,34)". Text without placeholders comes back unchanged.
		string retStr = src;
		retStr = retStr.Replace( "[xpoint]", lx.ToString() );
		retStr = retStr.Replace( "[ypoint]", ly.ToString() );
		
		return retStr;
	}
	
	public static string GetLandName( ushort str_id,  int lx, int ly )
	{
		// Gets the string table entry for str_id, then fills in the coordinate placeholders
		// through GetCoodinateString.
		string landData = MLTable.GetString( str_id );
		landData = GetCoodinateString( landData, lx, ly );
		return landData;
	}
	#endregion 地名関係

	#region モンスター図鑑
	/// <summary>
	/// Searches linearly and takes the first monster whose id matches. A database that was never
	/// parsed, or an id with no match, gives a new default Monster, so callers never receive null.
	/// If the database exists but its monsters array is null, Array.Find throws
	/// ArgumentNullException.
	/// </summary>
	public static MonsterDataBase.Monster GetMonster( int monsterId )
	{
		if( m_instance.m_monsterDataBase != null )
		{
			MonsterDataBase.Monster result = System.Array.Find
			(
				m_instance.m_monsterDataBase.monsters,
				(m) => m.id == monsterId
			);
			if( result != null ) return result;
		}
		
		return new MonsterDataBase.Monster();
	}
	
	/// <summary>
	/// Races follow the same first-match search with a new default object when nothing is found.
	/// </summary>
	public static MonsterDataBase.Race GetRace( int raceId )
	{
		if( m_instance.m_monsterDataBase != null )
		{
			MonsterDataBase.Race result = System.Array.Find
			(
				m_instance.m_monsterDataBase.races,
				(r) => r.id == raceId
			);
			if( result != null ) return result;
		}
		
		return new MonsterDataBase.Race();
	}
	
	/// <summary>
	/// Growths follow the same first-match search with a new default object when nothing is found.
	/// </summary>
	public static MonsterDataBase.Growth GetGrowth( int growthId )
	{
		if( m_instance.m_monsterDataBase != null )
		{
			MonsterDataBase.Growth result = System.Array.Find
			(
				m_instance.m_monsterDataBase.growths,
				(g) => g.id == growthId
			);
			if( result != null ) return result;
		}
		
		return new MonsterDataBase.Growth();
	}
	
	public static void ParseMonsterDataBase( Dictionary<string,System.Object> dictionary )
	{
		// The out argument replaces the held database on each call.
		ServerUtility.Parse_MonsterDataBase( dictionary, out m_instance.m_monsterDataBase );
	}

	public static string GetMonsterAwakeName( string name, int awakeLevel, int edition )
	{
		// "＋" is added for any awake level above 0, before the edition suffix. ("Name", 2, 1)
		// gives "Name＋Σ", and ("Name", 0, 7) gives "Name" unchanged.
		if( awakeLevel > 0 )
		{
			name += "＋";
		}
		
		switch( edition )
		{
		// Edition 0 and every edition not listed add no suffix.
		case 0:					// Normal
		default:					// none
			break;
		case 1:
			name += "Σ";
			break;
		case 2:
			name += "Ψ";
			break;
		case 3:					// Ι
			name += "Ι";
			break;
		}
		
		return name;
	}
	
	public static string GetMonsterAwakeName( SIM_Monster mns )
	{
		// An unknown m_id gives a default Monster whose name is used as it is.
		MonsterDataBase.Monster monster = GetMonster( mns.m_id );
		
		// A null uniqData counts as awake level 0, and a null edition counts as edition 0.
		int awake_level = (mns.uniqData != null) ? mns.uniqData.awake_level : 0;
		int edition = (mns.edition != null) ? mns.edition.type : 0;

		return GetMonsterAwakeName( monster.name, awake_level, edition );
	}
	#endregion モンスター図鑑
	
	#region 城
	/// <summary>
	/// Commanders follow the same first-match search with a new default object when nothing is
	/// found.
	/// </summary>
	public static CommanderDataBase.Commander GetCommander( int commanderId )
	{
		if( m_instance.m_commanderDataBase != null )
		{
			CommanderDataBase.Commander result = System.Array.Find
			(
				m_instance.m_commanderDataBase.commanders,
				(c) => c.id == commanderId
			);
			if( result != null ) return result;
		}
		
		return new CommanderDataBase.Commander();
	}
	
	public static void ParseCommanderDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_CommanderDataBase( dictionary, out m_instance.m_commanderDataBase );
	}

	/// <summary>
	/// Officers follow the same first-match search with a new default object when nothing is found.
	/// </summary>
	public static OfficerDataBase.Officer GetOfficer( int officerId )
	{
		if( m_instance.m_officerDataBase != null )
		{
			OfficerDataBase.Officer result = System.Array.Find
			(
				m_instance.m_officerDataBase.officers,
				(c) => c.id == officerId
			);
			if( result != null ) return result;
		}
		
		return new OfficerDataBase.Officer();
	}
	
	public static void ParseOfficerDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_OfficerDataBase( dictionary, out m_instance.m_officerDataBase );
	}
	
	/// <summary>
	/// Skills follow the same first-match search with a new default object when nothing is found.
	/// </summary>
	public static MonsterSkillDataBase.Skill GetMonsterSkill( int skillId )
	{
		if( m_instance.m_monsterSkillDataBase != null )
		{
			MonsterSkillDataBase.Skill result = System.Array.Find
			(
				m_instance.m_monsterSkillDataBase.skills,
				(s) => s.id == skillId
			);
			if( result != null ) return result;
		}
		
		return new MonsterSkillDataBase.Skill();
	}
	
	public static MonsterSkillDataBase.Level GetMonsterSkillLevel( int awakeExp )
	{
		if( m_instance.m_monsterSkillDataBase != null )
		{
			// FindLast returns the last entry whose exp threshold awakeExp has reached. With
			// levels stored as exp 0, 100, 300 and awakeExp 250, it returns the entry at 100. A
			// value below every threshold gives a new default Level.
			MonsterSkillDataBase.Level result = System.Array.FindLast
			(
				m_instance.m_monsterSkillDataBase.levels,
				(l) => l.exp <= awakeExp
			);
			if( result != null ) return result;
		}
		
		return new MonsterSkillDataBase.Level();
	}
	
	public static void ParseMonsterSkillDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_MonsterSkillDataBase( dictionary, out m_instance.m_monsterSkillDataBase );
	}
	
	/// <summary>
	/// Although the parameter is called commanderId, it is compared against Command.id in the
	/// commands table.
	/// </summary>
	public static CommanderCommandDataBase.Command GetCommanderCommand( int commanderId )
	{
		if( m_instance.m_commanderCommandDataBase != null )
		{
			CommanderCommandDataBase.Command result = System.Array.Find
			(
				m_instance.m_commanderCommandDataBase.commands,
				(c) => c.id == commanderId
			);
			if( result != null ) return result;
		}
		
		return new CommanderCommandDataBase.Command();
	}
	
	public static void ParseCommanderCommandDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_CommanderCommandDataBase( dictionary, out m_instance.m_commanderCommandDataBase );
	}
	
	public static OfficerEffectDataBase.OfficerEffect GetOfficerEffect( int officerEffectId )
	{
		if( m_instance.m_officerEffectDataBase != null )
		{
			OfficerEffectDataBase.OfficerEffect result = System.Array.Find
			(
				m_instance.m_officerEffectDataBase.officer_effects,
				(c) => c.id == officerEffectId
			);
			if( result != null ) return result;
		}
		
		return new OfficerEffectDataBase.OfficerEffect();
	}
	
	public static void ParseOfficerEffectDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_OfficerEffectDataBase( dictionary, out m_instance.m_officerEffectDataBase );
	}
	#endregion 城
	
	#region NvN
	/// <summary>
	/// True only when the nation database has been parsed and its nation array is set. GetNation
	/// would throw from Array.Find on a null array, so this check tells callers whether it can be
	/// used.
	/// </summary>
	public static bool IsEnableNvNMode()
	{
		// nationが有効か
		return m_instance.m_nationDataBase != null && m_instance.m_nationDataBase.nation != null;
	}
	
	public static NationDataBase.Nation GetNation( int nationId )
	{
		if( m_instance.m_nationDataBase != null )
		{
			NationDataBase.Nation result = System.Array.Find
			(
				m_instance.m_nationDataBase.nation,
				(n) => n.id == nationId
			);
			if( result != null ) return result;
		}
		
		return new NationDataBase.Nation();
	}
	
	public static void ParseNationDataBase( Dictionary<string,System.Object> dictionary )
	{
		ServerUtility.Parse_NationDataBase( dictionary, out m_instance.m_nationDataBase );
	}
	
	#endregion NvN
	
	#region 造成
	/// <summary>
	/// Unlike the database getters above, this has no default fallback. It returns null when no
	/// entry matches both the id and the level, and it throws if ParseCityTileLevelDataBase has not
	/// filled the level array.
	/// </summary>
	public static CityTileDataBase.Level GetCityTileLevel( int tile_id, int tile_level )
	{
		CityTileDataBase.Level result = System.Array.Find
		(
			m_instance.m_cityTileDataBase.level,
			(lv) => lv.id == tile_id && lv.level == tile_level
		);
		return result;
	}
	
	public static void ParseCityTileLevelDataBase( Dictionary<string, System.Object> dictionary )
	{
		// m_cityTileDataBase is created with the object, so this call fills only its level array;
		// the type array is filled by ParseCityTileTypeDataBase.
		ServerUtility.Parse_TileLevelDataBase( dictionary, out m_instance.m_cityTileDataBase.level );
	}
	
	public static bool IsBuildEnoughResources( int tile_id, int tile_level )
	{
		// The looked-up row is used without a null check, so the tile id and level pair must be in
		// the table.
		CityTileDataBase.Level level = GetCityTileLevel( tile_id, tile_level );
		// Any single shortfall among the three resources gives false, and equal amounts are
		// enough.
		if( wood	.ValueNow < level.wood	||
			stone	.ValueNow < level.stone	||
			iron	.ValueNow < level.iron		) return false;
		return true;
	}
	
	public static CityTileDataBase.Type GetCityTileType( int tile_id )
	{
		CityTileDataBase.Type result = System.Array.Find
		(
			m_instance.m_cityTileDataBase.type,
			(tp) => tp.id == tile_id
		);
		return result;
	}
	
	public static CityTileDataBase.Type GetCityTileType( string tile_name )
	{
		// String == compares exactly, so the name must match with the same case.
		CityTileDataBase.Type result = System.Array.Find
		(
			m_instance.m_cityTileDataBase.type,
			(tp) => tp.name == tile_name
		);
		return result;
	}
	
	public static CityTileDataBase.Type[] GetCityTileType()
	{
		// Returns the held array itself, so a caller that edits elements changes the shared table.
		return m_instance.m_cityTileDataBase.type;
	}
	
	/// <summary>
	/// A reverse lookup: it finds the type whose rebuild_after_tile equals tile_id, which is the
	/// tile that becomes tile_id when rebuilt. It returns null if there is none.
	/// </summary>
	public static CityTileDataBase.Type GetCityRebuildBeforeTileType( int tile_id )
	{
		CityTileDataBase.Type result = System.Array.Find
		(
			m_instance.m_cityTileDataBase.type,
			(tp) => tp.rebuild_after_tile == tile_id
		);
		return result;
	}
	
	public static void ParseCityTileTypeDataBase( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_TileTypeDataBase( dictionary, out m_instance.m_cityTileDataBase.type );
	}
	
	public static int GetFortressTypeFromTileId( int tile_id )
	{
		// This switch and the one in GetTileIdFromFortressType are inverse tables, so they have to
		// be changed together. An unlisted tile id gives -1.
		switch( tile_id )
		{
		case 6000:	return (int)CityDefine.FORTRESS_TYPE.WOOD;
		case 6100:	return (int)CityDefine.FORTRESS_TYPE.FABER;
		case 6200:	return (int)CityDefine.FORTRESS_TYPE.BARRACK;
		case 6300:	return (int)CityDefine.FORTRESS_TYPE.WINERY;
		case 6400:	return (int)CityDefine.FORTRESS_TYPE.OGRE;
		}
		
		return -1;
	}
	
	public static int GetTileIdFromFortressType( int type )
	{
		// An unlisted fortress type gives 0, unlike the -1 returned by the reverse mapping.
		switch( type )
		{
		case (int)CityDefine.FORTRESS_TYPE.WOOD:	return 6000;
		case (int)CityDefine.FORTRESS_TYPE.FABER:	return 6100;
		case (int)CityDefine.FORTRESS_TYPE.BARRACK:	return 6200;
		case (int)CityDefine.FORTRESS_TYPE.WINERY:	return 6300;
		case (int)CityDefine.FORTRESS_TYPE.OGRE:	return 6400;
		}
		
		return 0;
	}
	
	public static bool IsDisplayLevel( CityTileDataBase.Type type )
	{
		// The level is shown only when lev_max is above 1 and is_leave is 0.
		return ! ( type.lev_max <= 1 || type.is_leave != 0 );
	}
	#endregion 造成
	#region 街離脱
	public static SIM_CityLeaveGetItem GetCityLeaveGetItem( int id, int val )
	{
		// Returns null when no entry matches both tile_id and tile_val. The array must have been
		// parsed first.
		SIM_CityLeaveGetItem result = System.Array.Find
		(
			m_instance.m_cityLeaveGetItem,
			(i) => i.tile_id == id && i.tile_val == val
		);
		return result;
	}
	public static void ParseCityLeaveGetItem( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_CityLeaveGetItem( dictionary, out m_instance.m_cityLeaveGetItem );
	}
	#endregion 街離脱
	#region 街エリア
	public static SIM_CityArea GetCityArea( int id )
	{
		// id is used directly as the array position, so it finds the right area only when ids
		// match positions. An id outside the array throws.
		return m_instance.m_cityArea[id];
	}
	
	public static int GetCityAreaId( int grid_x, int grid_z )
	{
		foreach( SIM_CityArea s in m_instance.m_cityArea )
		{
			// The rectangles are inclusive: x 4 with w 3 covers columns 4 to 6. grid_z is compared
			// against y and h. The first area that contains the cell wins, and -1 means none does.
			if( s.x <= grid_x && grid_x <= (s.x + s.w - 1) && s.y <= grid_z && grid_z <= (s.y + s.h - 1) )
			{
				return s.id;
			}
		}
		
		return -1;
	}
	
	public static int GetCityAreaSize()
	{
		return m_instance.m_cityArea.Length;
	}
	
	public static void ParseCityArea( Dictionary<string, System.Object> dictionary )
	{
		if( m_instance.m_cityArea != null ) { m_instance.m_cityArea = null; }
		ServerUtility.Parse_CityArea( dictionary, out m_instance.m_cityArea );

		// 使用する地面の番号を求める
		if( m_instance.m_cityAreaUseNo != null ) { m_instance.m_cityAreaUseNo = null; }
		// Walks the areas in order. Each time an area's floor differs from floor_no, it stores i-1
		// as the last index of that floor and moves floor_no up by one. Floors [0,0,1,1,1,2] give
		// slots {1,4,0,0}. It fills at most four slots.
		byte floor_no = 0;
		m_instance.m_cityAreaUseNo = new byte[4];
		for( int i = 0 ; i < GetCityAreaSize() ; ++i )
		{
			if( m_instance.m_cityArea[i].floor != floor_no )
			{
				m_instance.m_cityAreaUseNo[floor_no] = (byte)(i-1);
				floor_no++;
				if( floor_no >= m_instance.m_cityAreaUseNo.Length )
				{
					break;
				}
			}
		}
	}
	
	public static byte[] GetCityAreaUseNo()
	{
		// Returns the shared array, not a copy, so edits made by a caller persist.
		return m_instance.m_cityAreaUseNo;
	}
	#endregion 街エリア
	
	#region グラバ券
	public static SIM_SpTicketInfo GetSPTicketInfo()
	{
		// Never returns null: until the ticket info is parsed, each call builds a new default
		// object.
		if( m_instance.m_spTicketInfo != null )
		{
			return m_instance.m_spTicketInfo;
		}
		return new SIM_SpTicketInfo();
	}
	
	public static void ParseSpecialTicket( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_SIM_SpTicketInfo( dictionary, out m_instance.m_spTicketInfo );
	}
	
	public static bool SpTicketInfoShow( bool bUpdate )
	{
		// Returns false whenever show_flg is 0. Otherwise it returns true once 24 or more hours
		// have passed since the recorded time, which starts at DateTime.MinValue, so the first
		// check passes.
		if( GetSPTicketInfo().show_flg == 0 ) {	return false; }
		
		System.DateTime nowTime = System.DateTime.Now;
		// The time span is taken before bUpdate stores the new time, so this call's answer still
		// uses the previous time. The clock read is the local DateTime.Now.
		System.TimeSpan timeSpan = nowTime - m_instance.m_timeSpTicketInfoShow;
	
		if( bUpdate ){ m_instance.m_timeSpTicketInfoShow = nowTime; }
		
		return timeSpan.TotalHours >= 24;
	}
	
	#endregion グラバ券
	
	#region 同盟
	protected int m_Alliance_RequestID = -1;
	protected string m_Alliance_SceneFrom;
	protected bool m_Alliance_JumpToManage = false;
	protected bool m_Alliance_JumpToBBS = false;
	
	protected BBSTransition m_BBSTransition;
	protected bool m_isBBSJoinManageMode;
	
	protected int[] m_BBSUniqueID = new int[(int)BBSTransition.MAX];			// 掲示板のユニークID
	
	public static void SetAllianceID( int allianceID, string scenefrom )
	{
		// Set and Recv are a pair, and Recv does not clear anything, so the id and scene stay
		// until they are set again. The request id starts at -1.
		m_instance.m_Alliance_RequestID = allianceID;
		m_instance.m_Alliance_SceneFrom = scenefrom;
	}
	
	public static void RecvAllianceID( ref int allianceID, ref string scenefrom )
	{
		allianceID	= m_instance.m_Alliance_RequestID;
		scenefrom	= m_instance.m_Alliance_SceneFrom;
	}
	
	public static void SetAllianceManageJump( bool bJump ) { m_instance.m_Alliance_JumpToManage = bJump; }
	public static void GetAllianceManageJump( ref bool bJump ) { bJump = m_instance.m_Alliance_JumpToManage; }
	
	public static void SetAllianceBBSJump( bool bJump ) { m_instance.m_Alliance_JumpToBBS = bJump; }
	public static void GetAllianceBBSJump( ref bool bJump ) { bJump = m_instance.m_Alliance_JumpToBBS; }

	public static void SetBBSTransition( BBSTransition transition, bool trun_off_join_manage_mode = true )
	{
		// By default, changing the board also turns join-manage mode off; pass false to keep the
		// mode as it is.
		m_instance.m_BBSTransition = transition;

		if( trun_off_join_manage_mode )
		{
			SetBBSJoinManageMode( false );
		}
	}

	public static BBSTransition GetBBSTransition( bool is_reset_transition = false )
	{
		BBSTransition result = m_instance.m_BBSTransition;
		// When asked to reset, the stored transition goes back to AllianceBBS after its current
		// value has been returned.
		if( is_reset_transition ) m_instance.m_BBSTransition = BBSTransition.AllianceBBS;
		return result;
	}

	public static int GetBBSUniqueID( BBSTransition _index )
	{
		// The array is sized by BBSTransition.MAX (5 entries), so MAX itself is outside its range
		// and throws. DEFAULT and Undefined map to entry 0.
		return m_instance.m_BBSUniqueID[(int)_index];
	}

	public static void SetBBSUniqueID( BBSTransition _index, int _value )
	{
		m_instance.m_BBSUniqueID[(int)_index] = _value;
	}

	public static void SetBBSJoinManageMode( bool transition )
	{
		m_instance.m_isBBSJoinManageMode = transition;
	}

	public static bool GetBBSJoinManageMode( bool is_reset_transition = false )
	{
		bool result = m_instance.m_isBBSJoinManageMode;
		// The mode is cleared to false only when the caller asks for a reset.
		if( is_reset_transition ) m_instance.m_isBBSJoinManageMode = false;
		return result;
	}
	
	/// <summary>
	/// DEFAULT and Undefined share value 0 with AllianceBBS, so they compare equal to it, and a new
	/// AppGlobal's m_BBSTransition already holds AllianceBBS.
	/// </summary>
	public enum BBSTransition
	{
		AllianceBBS,				// 同盟掲示板
		AllianceJoinBBS,			// 同盟入会申請掲示板
		WorldBBS,					// 天下掲示板
		ShareManage,				// 共有管理画面
		WarLog,						// 戦の記録
		MAX,
		DEFAULT = AllianceBBS,		// 同盟掲示板 (the board used when none is given)
		Undefined = AllianceBBS,	// no board chosen: opens on the alliance board
	}

	protected int m_ShopActDungeon = -1;
	public static int ShopActDungeon
	{
		set
		{
			// The setter ignores writes when no instance exists, but the getter has no such check
			// and throws in that case.
			if( m_instance != null )	m_instance.m_ShopActDungeon = value;
		}
		get{return m_instance.m_ShopActDungeon;}
	}
	#endregion 
	
	#region ショップ
	protected bool m_Shop_JumpToCostupItem = false;
	public static void SetShopCostUpJump( bool bJump )
	{
		m_instance.m_Shop_JumpToCostupItem = bJump;
	}
	public static void GetShopCostUpJump( ref bool bJump )
	{
		bJump = m_instance.m_Shop_JumpToCostupItem;
	}
	#endregion

	#region 設定
	public static string firstScene
	{
		get{return m_instance.m_firstScene;}
		set{m_instance.m_firstScene = value;}
	}
	#endregion

	#region プロフィール
	protected int m_Profile_RequestID = -1;
	protected string m_Profile_RequestName = string.Empty;
	
	public static void SetUserIDForProfile( int userID )
	{
		m_instance.m_Profile_RequestID = userID;
	}
	
	public static void RecvUserIDForProfile( ref int userID )
	{
		userID = m_instance.m_Profile_RequestID;
	}
	
	public static void SetUserNameForProfile( string name )
	{
		m_instance.m_Profile_RequestName = name;
	}
	
	public static void RecvUserNameForProfile( ref string userName )
	{
		userName = m_instance.m_Profile_RequestName;
	}
	#endregion プロフィール
	
	#region メール
	protected string m_MailTarget = string.Empty;
	
	public static void SetMailTarget( string strTarget ) { m_instance.m_MailTarget = strTarget; }
	/// <summary>
	/// Read-once: the target is handed back and then reset to an empty string.
	/// </summary>
	public static void GetMailTarget( ref string strTarget ) { strTarget = m_instance.m_MailTarget; m_instance.m_MailTarget = string.Empty; }
	#endregion メール
	
	#region マップ
	protected bool m_AreaSelectEstrangement = false;
	
	public static void SetAreaSelectEstrangement( bool bEstrangement ) { m_instance.m_AreaSelectEstrangement = bEstrangement; }
	public static void GetAreaSelectEstrangement( ref bool bEstrangement ) { bEstrangement = m_instance.m_AreaSelectEstrangement; }
	#endregion マップ
	
	#region 部隊情報
	protected int m_UnitTaskView_FirstTabID = -1;
	
	public static int UnitTaskViewFirstTabID
	{
		get { return m_instance.m_UnitTaskView_FirstTabID; }
		set { m_instance.m_UnitTaskView_FirstTabID = value; }
	}
	#endregion 部隊情報
	
	#region お宝
	public static SIM_TreasureData GetTreasureData( int id )
	{
		SIM_TreasureData result = System.Array.Find
		(
			m_instance.m_treasure,
			(t) => t.id == id
		);
		return result;
	}
	public static void ParseTreasureData( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_SIM_TreasureData( dictionary, out m_instance.m_treasure );
	}
	#endregion お宝
	
	#region 消費メダル価格
	public static ShopItemPrice ItemPrice
	{
		get
		{
			return m_instance.m_ShopItemPrice;
		}
	}
	public static void ParseShopItemPrice( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_ShopItemPrice( dictionary, out m_instance.m_ShopItemPrice );
	}
	#endregion 消費メダル価格
	
	#region 掲示板置き換えテンプレ
	public static BBSTemplate[] BBSTemplate
	{
		get
		{
			return m_instance.m_BBSTemplate;
		}
	}
	public static void ParseBBSTemplateData( Dictionary<string, System.Object> dictionary )
	{
		ServerUtility.Parse_BBSTemplate( dictionary, out m_instance.m_BBSTemplate );
	}
	
	// 置きかえる
	public static bool ReplaceBBSTemplate( string tag, out string ret )
	{
		// ret starts as tag, so when the method returns false the caller gets the input unchanged.
		// string.CompareTo compares using the current culture, and the first template whose
		// replace text matches wins.
		ret = tag;
		BBSTemplate[] data = BBSTemplate;
		if( data == null ) return false;
		for( int i = 0 ; i < data.Length ; ++i )
		{
			if( tag.CompareTo( data[i].replace ) == 0 )
			{
				ret = data[i].msg;
				return true;
			}
		}
		return false;

	}
	#endregion 掲示板置き換えテンプレ
	
	#region レポート
	public static void SetReportFromMap( bool set )
	{
		m_instance.m_ReportFromMap = set;
	}
	
	public static bool GetReportFromMap()
	{
		// Read-once flag: it is reset to false after being returned.
		bool result = m_instance.m_ReportFromMap;
		m_instance.m_ReportFromMap = false;
		return result;
	}
	
	public static int reportFromMapID
	{
		set { m_instance.m_ReportFromMapID = value; }
		get
		{
			// Read-once id: it is reset to 0 after being returned.
			int result = m_instance.m_ReportFromMapID;
			m_instance.m_ReportFromMapID = 0;
			return result;
		}
	}
	#endregion レポート
	
	#region 闘技場
	public enum ArenaTransition
	{
		None,
		Duel,			// 攻撃演習
		Raid,			// 襲撃
		Trial,			// 試練
		DebrisRaid,		// 廃墟襲撃
		Medal,			// 闘技場メダル
		Rank,			// 雑兵ランキング
		Event,			// 公開戦
		Free,			// 試し斬り
	}
	
	public static void SetArenaTransition( AppGlobal.ArenaTransition transition )
	{
		m_instance.m_ArenaTransition = transition;
	}
	
	public static AppGlobal.ArenaTransition GetArenaTransition()
	{
		// Read-once: the transition is returned and the field is reset to None.
		AppGlobal.ArenaTransition result = m_instance.m_ArenaTransition;
		m_instance.m_ArenaTransition = AppGlobal.ArenaTransition.None;
		return result;
	}
	public static bool ArenaRaidOpen
	{
		get{ return m_instance.m_ArenaRaidOpen;}
		set{ m_instance.m_ArenaRaidOpen = value;}
	}
	public static bool ArenaDebrisRaidOpen
	{
		get{ return m_instance.m_ArenaDebrisRaidOpen;}
		set{ m_instance.m_ArenaDebrisRaidOpen = value;}
	}
	public static bool ArenaTrialOpen
	{
		get{ return m_instance.m_ArenaTrialOpen;}
		set{ m_instance.m_ArenaTrialOpen = value;}
	}
	public static bool ArenaRankOpen
	{
		get{ return m_instance.m_ArenaRankOpen;}
		set{ m_instance.m_ArenaRankOpen = value;}
	}
	public static bool ArenaEventOpen
	{
		get{ return m_instance.m_ArenaEventOpen;}
		set{ m_instance.m_ArenaEventOpen = value;}
	}
	public static bool ArenaFreeOpen
	{
		get{ return m_instance.m_ArenaFreeOpen;}
		set{ m_instance.m_ArenaFreeOpen = value;}
	}
	#endregion 闘技場
	
	#region チュートリアル
	// The town's tutorial_mode (GameDef.TUTORIAL_MODE_*); MODE_UPGRADE, the king's castle upgrade,
	// follows the last of them.
	public enum TUTORIAL_MODE
	{
		MODE_NONE = GameDef.TUTORIAL_MODE_NONE,
		MODE_BUILD = GameDef.TUTORIAL_MODE_BUILD,
		MODE_UPGRADE = GameDef.TUTORIAL_MODE_PROGRESS + 1,
	}
	
	// tutorial_val values that are not a plain facility to build: the king's castle.
	public enum TUTORIAL_SPECIAL_VALUE
	{
		VALUE_KING_BUILD = (int)CityTileDataBase.TYPE.CASTLE_KING,
	}
	#endregion チュートリアル
	
	#region 雇用モード
	public enum EMPLOY_MODE
	{
		COMMANDER_TRANSFER,		// 将
		COMMANDER_EMPLOY,		// 将
		EXECUTIVE_EMPLOY,		// 武将
		MAX
	}
	
	public static EMPLOY_MODE EmployMode{ get{ return m_instance.m_EmployMode; } set{ m_instance.m_EmployMode = value;} }
	
	#endregion 雇用モード

	//--------------------------------------------------------------------------
	//!< スクリーン
	//--------------------------------------------------------------------------
	public static float GetScreenWidth()
	{
		return Screen.width;
	}
	public static float GetScreenHeight()
	{
		return Screen.height;
	}
	// アスペクト
	public static float GetDeviceAspect()
	{	
		// The aspect is capped at 1.5, which is the 960x640 standard ratio. A 1136x640 screen
		// (1.775) gives 1.5, and 1024x768 gives about 1.333.
		float deviceAspect =  ((float)Screen.width / (float)Screen.height);
		if( deviceAspect > 1.5f ) { deviceAspect = 1.5f; }
		return deviceAspect;
	}
	
	// デバイスアスペクト比
	public static float GetDeviceAspectRatio()
	{
		// Always at least 1: about 1.125 on a 4:3 screen, and exactly 1.0 on any screen as wide as
		// the standard or wider.
		return 1.5f / GetDeviceAspect();
	}
	
	// 基準画面サイズ
	public static float GetStandardOrthographicSize()
	{
		// 320 × 1.125 = 360 on 4:3, while wide screens stay at 320, so taller screens get a larger
		// orthographic size and show more height.
		return STANDARD_ORTHOGRAPHIC_SIZE * GetDeviceAspectRatio();
	}
	
	// スクリーンサイズ比
	public static Vector2 GetScreenSizeRatio()
	{
		// Each axis is the standard size divided by the actual size, with no cap: 1920x1280 gives
		// (0.5, 0.5).
		return new Vector2( STANDARD_SCREEN_SIZE_W/Screen.width, STANDARD_SCREEN_SIZE_H/Screen.height );
	}
	
	
	//--------------------------------------------------------------------------
	//!< システム言語からゲーム内言語に変換
	//--------------------------------------------------------------------------
	public static int GetSystem2GameDefLanguage()
	{	
		SystemLanguage language = Application.systemLanguage;
		// Any system language not listed in the switch keeps this value of 1.
		int retLanguage = 1;	// English
		
		switch( language )
		{
		case SystemLanguage.Japanese:		retLanguage = 0;	break;
		case SystemLanguage.English:		retLanguage = 1;	break;
		case SystemLanguage.French:			retLanguage = 5;	break;
		case SystemLanguage.German:			retLanguage = 6;	break;
		case SystemLanguage.Spanish:		retLanguage = 7;	break;
		case SystemLanguage.Chinese:		retLanguage = 2;	break;
		case SystemLanguage.Korean:			retLanguage = 4;	break;
		}
		
		return retLanguage;
	}
	
	
	/// <summary>
	/// The scene started at launch; firstScene reads and replaces it.
	/// </summary>
	protected string	m_firstScene = "IAPSetup";	// 起動時のシーン
	
	//--------------------------------------------------------------------------
	//!< シーケンスパス
	//--------------------------------------------------------------------------
	public static string	s_seq_resources_path	= "Sequence/";

	//--------------------------------------------------------------------------
	//!< スタートシーケンスの認証種別
	//--------------------------------------------------------------------------
	public enum START_SEQ_AUTH_TYPE
	{
		REGIST_ACCOUNT = 0,			//!< アカウント登録
		REGIST_NAME,				//!< キャラ名登録
		LOGIN,						//!< ログイン
	}
	/// <summary>
	/// Static fields like this belong to the class, not the instance, so they are neither cleared
	/// by OnDestroy nor reset by Init.
	/// </summary>
	public static START_SEQ_AUTH_TYPE	start_seq_auth_type = START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
	
	//--------------------------------------------------------------------------
	//!< ワールド選択の移動元
	//--------------------------------------------------------------------------
	protected	WorldSelectOrigin m_worldSelectOrigin;	//!< 移動元
	
	public static WorldSelectOrigin worldSelectOrigin
	{
		get { return m_instance.m_worldSelectOrigin; }
		set { m_instance.m_worldSelectOrigin = value; }
	}
	
	public enum WorldSelectOrigin
	{
		TITLE,				// titleから
		OPTION,				// optionから
		START_SEQ,
	}

	public static bool			start_seq_opening_gacha_after	= false;
	
	//--------------------------------------------------------------------------
	//!< エピローグ
	//--------------------------------------------------------------------------
	protected bool				m_bRebirth;
	
	protected bool				m_bRebirthBtnEnable				= true;	// 系譜ボタンの有効フラグ
	protected bool				m_bReadyRoomChatEnable			= true;	// 出撃準備画面のチャット有効フラグ
	
	public static bool bRebirth
	{
		get
		{
			return m_instance.m_bRebirth;
		}
		
		set
		{
			m_instance.m_bRebirth		= value;
		}
	}
	
	public static bool bRebirthBtnEnable
	{
		get
		{
			return m_instance.m_bRebirthBtnEnable;
		}
		
		set
		{
			m_instance.m_bRebirthBtnEnable		= value;
		}
	}
	
	public static bool bReadyRoomChatEnable
	{
		get
		{
			return m_instance.m_bReadyRoomChatEnable;
		}
		
		set
		{
			m_instance.m_bReadyRoomChatEnable	= value;
		}
	}
	
	//--------------------------------------------------------------------------
	//!< select
	//--------------------------------------------------------------------------
	public static ACT_PL_JOB	m_select_act_job				= ACT_PL_JOB.WARRI_01;
	
	//--------------------------------------------------------------------------
	//!< チュートリアル
	//--------------------------------------------------------------------------
	public static bool m_tutorial_end = false;

	//----------------------------------------------
	//!< KCIDエントリー画面
	public enum KCID_ENTRY_IN
	{
		TITLE_NEW,
		TITLE_HAVE_ACCOUNT,		// タイトルで既に別のKCIDを持っている状態で押された
		OPTION,
	}
	public static KCID_ENTRY_IN	m_kcid_entry_in					= KCID_ENTRY_IN.TITLE_NEW;
	
	//----------------------------------------------
	//!< パスワード再発行
	public enum PASSWORD_REISSUE_IN
	{
		OPTION,
		KCID_ENTRY,
	}
	
	public static PASSWORD_REISSUE_IN	PasswordReissueIn	{ get; set; }
	
	//----------------------------------------------
	//!< チュートリアルモードフラグ
	public static bool m_is_tutrial_king_mode = false;

	//----------------------------------------------
	//!< TGS_PLAY_FLAG : 誰でも遊べるかどうかのフラグ
	public enum TGS_PLAY_FLAG
	{
		SINGLE,			// シングル
		MULTI,			// マルチ
		NORMAL,			// 通常プレイ
		DEBUG_PORTAL,	// デバッグポータル
	}
	public static TGS_PLAY_FLAG	m_TgsPlayFlag	= TGS_PLAY_FLAG.SINGLE;

	public static ACT_PL_JOB m_SelectActJob		= ACT_PL_JOB.WARRI_01;

	public static int m_SelectJob				= 0;

	public static string m_invite_url			= string.Empty;

	public struct ActErrMsg
	{
		public int		id;
		public string	msg;
	}
	public static ActErrMsg[] m_act_err_msg		= null;

	//----------------------------------------------
	//!< KCID用文字列制御
	//----------------------------------------------
	public static bool isValidCharKCID( char c )
	{
		// Accepts only ASCII letters, digits, '_', '-' and '.', so spaces and full-width or
		// accented characters are rejected. The password and user-name checks use the same set.
		if( ('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '_' || c == '-' || c == '.' )
		{
			return true;
		}
		return false;
	}
	
	public static bool isValidCharPassword( char c )
	{
		if( ('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '_' || c == '-' || c == '.' )
		{
			return true;
		}
		return false;
	}
	
	public static bool isValidCharMail( char c )
	{
		// The same set as the KCID check with '@' added.
		if( ('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '_' || c == '-' || c == '.' || c == '@')
		{
			return true;
		}
		return false;
	}
	
	public static bool isValidCharUserName( char c )
	{
		if( ('a' <= c && c <= 'z') || ('A' <= c && c <= 'Z') || ('0' <= c && c <= '9') || c == '_' || c == '-' || c == '.' )
		{
			return true;
		}
		return false;
	}
	
	public static string validationUserName( string text )
	{
		// Each invalid character is removed everywhere it appears through Replace, so "ab c!d"
		// becomes "abcd". Characters that remain keep their order.
		string result = text;
		char[] chars = result.ToCharArray();
		foreach( char c in chars )
		{
			if( !isValidCharUserName( c ) )
			{
				string replace = c.ToString();
				result = result.Replace( replace, string.Empty );
			}
		}
		return result;
	}
	
	public static string validationDelegateKCID( UITextField txt, string text, ref int insertionPoint )
	{
		// Filters in the same way as validationUserName, using the KCID character set.
		string result = text;
		char[] chars = result.ToCharArray();
		foreach( char c in chars )
		{
			if( !isValidCharKCID( c ) )
			{
				string replace = c.ToString();
				result = result.Replace( replace, string.Empty );
			}
		}
		return result;
	}
	
	public static string validationDelegatePassword( UITextField txt, string text, ref int insertionPoint )
	{
		// Filters in the same way, using the password character set.
		string result = text;
		char[] chars = result.ToCharArray();
		foreach( char c in chars )
		{
			if( !isValidCharPassword( c ) )
			{
				string replace = c.ToString();
				result = result.Replace( replace, string.Empty );
			}
		}
		return result;
	}
	
	public static string validationDelegateMail( UITextField txt, string text, ref int insertionPoint )
	{
		// Filters in the same way, using the mail character set, which also keeps '@'.
		string result = text;
		char[] chars = result.ToCharArray();
		foreach( char c in chars )
		{
			if( !isValidCharMail( c ) )
			{
				string replace = c.ToString();
				result = result.Replace( replace, string.Empty );
			}
		}
		return result;
	}
	
	//----------------------------------------------
	//!< 連携状態
	//----------------------------------------------
	protected bool	m_isLinkSancon	= false;	// サンゴクのリンクか
	protected bool	m_isLinkValon	= false;	// バロンのリンクか
	protected bool	m_isLinkKC1		= false;	// KCID_1
	protected bool	m_isSucceedKC1	= false;	// KCID_1と正引きが一致したか
	protected bool	m_isServiceEnd	= false;	// サービス終了か
	
	protected bool	m_fromTitle		= false;	// タイトルから遷移したか？
	protected bool	m_isCpEnd		= false;	// cp終了か
	
	//----------------------------------------------
	//!< エピローグ
	//----------------------------------------------
	protected int	m_isEpiloguePlay	= 0;							// エピローグ演出再生フラグ
	protected EPILOGUE_SEQ_ORIGIN	m_epilogueSeqOrigin;				// 起動元
	protected int	m_epilogueSeasonId	= -1;							// エピローグで表示するシーズンID
	protected int	m_epilogueWorldId	= -1;							// エピローグで表示するワールドID
	
	public static bool IsLinkSancon
	{
		get { return m_instance.m_isLinkSancon; }
		set	{ m_instance.m_isLinkSancon = value;	}
	}
	
	public static bool IsLinkValon
	{
		get { return m_instance.m_isLinkValon; }
		set	{ m_instance.m_isLinkValon = value;	}
	}
	
	public static bool IsLinkKC1
	{
		get { return m_instance.m_isLinkKC1; }
		set	{ m_instance.m_isLinkKC1 = value;	}
	}
	
	public static bool IsSucceedKC1
	{
		get { return m_instance.m_isSucceedKC1; }
		set	{ m_instance.m_isSucceedKC1 = value;	}
	}
	
	public static bool IsServiceEnd
	{
		get { return m_instance.m_isServiceEnd; }
		set	{ m_instance.m_isServiceEnd = value;	}
	}
	
	public static bool FromTitle
	{
		get { return m_instance.m_fromTitle; }
		set	{ m_instance.m_fromTitle = value;	}
	}
	
	public static bool IsCpEnd
	{
		get { return m_instance.m_isCpEnd; }
		set	{ m_instance.m_isCpEnd = value;	}
	}
	
	//--------------------------------------------------------------------------
	//!< 演出再生フラグ
	public static int IsEpiloguePlay
	{
		get
		{
			return m_instance.m_isEpiloguePlay;
		}
		set
		{
			m_instance.m_isEpiloguePlay		= value;
		}
	}
	
	//--------------------------------------------------------------------------
	//!< エピローグシーケンスの起動元
	public static EPILOGUE_SEQ_ORIGIN EpilogueSeqOrigin
	{
		get
		{
			return m_instance.m_epilogueSeqOrigin;
		}
		set
		{
			m_instance.m_epilogueSeqOrigin	= value;
		}
	}
	public enum EPILOGUE_SEQ_ORIGIN
	{
		LOGIN,				//!< ログイン
		HISTORY,			//!< 戦いの系譜
	}
	
	//--------------------------------------------------------------------------
	//!< エピローグで表示するシーズン/ワールドID
	public static int EpilogueSeasonId
	{
		get
		{
			return m_instance.m_epilogueSeasonId;
		}
		set
		{
			m_instance.m_epilogueSeasonId	= value;
		}
	}
	
	public static int EpilogueWorldId
	{
		get
		{
			return m_instance.m_epilogueWorldId;
		}
		set
		{
			m_instance.m_epilogueWorldId	= value;
		}
	}
	
	//--------------------------------------------------------------------------
	//!< NEWSで表示するデータ
	//--------------------------------------------------------------------------
	protected SIM_News.Ranking		m_rankUser		= new SIM_News.Ranking();		//!< ユーザーランキング
	protected SIM_News.Ranking		m_rankAlliance	= new SIM_News.Ranking();		//!< 同盟ランキング
	protected SIM_News.NewArrivals	m_newArrivals	= new SIM_News.NewArrivals();	//!< NewArrivals
	
	public static SIM_News.Ranking RankUser
	{
		get { return m_instance.m_rankUser; }
	}
	
	public static SIM_News.Ranking RankAlliance
	{
		get { return m_instance.m_rankAlliance; }
	}
	
	public static SIM_News.NewArrivals NewArrivals
	{
		get { return m_instance.m_newArrivals; }
	}
	
	//--------------------------------------------------------------------------
	//!< エピローグで表示するデータ
	protected static SIM_EpiloguePlay	m_epilogueData	= null;
	/// <summary>
	/// m_epilogueData is static, so unlike the instance fields it survives OnDestroy and a new
	/// AppGlobal.
	/// </summary>
	public static SIM_EpiloguePlay EpilogueData
	{
		get
		{
			return m_epilogueData;
		}
		set
		{
			m_epilogueData		= value;
		}
	}
	
	//--------------------------------------------
	//!< UnloadUnsuedAssets
	//--------------------------------------------
	public static void UnloadUnusedAssets()
	{
		//!< OS通知情報から判断する
		if( ServerComWork.UserPrefs.IsLowMemory() || BundleInfo.IsReceiveMemoryWarning() ) {
			// Assets are unloaded only when the stored preferences report low memory or a memory
			// warning has been received.
			Resources.UnloadUnusedAssets();
		}
		// The warning flag is reset on every call, so one warning leads to at most one unload.
		BundleInfo.ResetMemoryWarning();
	}

	//---------------------------------------
	// 共通
	//---------------------------------------
	//
	public static void Init()
	{
		// Only fieldID and bRebirth are reset; the other hand-off fields keep their values.
		m_instance.m_fieldID			= 0;
		bRebirth = false;
	}
	
	//---------------------------------------
	// 内部処理
	//---------------------------------------
	private void Awake()
	{
		// Set before anything else so that static accessors work from here on. Every AppGlobal
		// that wakes overwrites the reference.
		m_instance = this;
		
		// Replaces the object created by the field initializer.
		m_resource = new SIM_ResourceData();
		
		m_wood	= new ResourceParam();
		m_stone	= new ResourceParam();
		m_iron	= new ResourceParam();
		
		// The array order must match the RESOURCE enum, because GetResourceParam indexes it by
		// that enum.
		m_resourceParams			= new ResourceParam[3];
		m_resourceParams[0]			= m_wood;
		m_resourceParams[1]			= m_stone;
		m_resourceParams[2]			= m_iron;

		// マテリアルのLOD値を指定
		Shader.globalMaximumLOD		= 1001;
	}
	
	private void Start()
	{
		// Recreates the holder only if m_resource is null when Start runs.
		if( m_resource == null )
		{
			m_resource = new SIM_ResourceData();
		}
		
		// Init throws away any partial unit gathered so far and works out the rate and countdown
		// again from the current values.
		m_wood	.Init();
		m_stone	.Init();
		m_iron	.Init();
	}
	
	private void Update()
	{
		// Each counter advances once per frame using Time.deltaTime.
		m_wood	.Update();
		m_stone	.Update();
		m_iron	.Update();
	}
	
	private void OnDestroy()
	{
		// After this, every static accessor that reads m_instance throws until another AppGlobal
		// wakes.
		m_instance = null;
	}
	
	//--------------------------------------------------------------------------
	//!< 変数
	//--------------------------------------------------------------------------
	protected SIM_ResourceData		m_resource		= new SIM_ResourceData();		//!< 所持資源データ
	
	/// <summary>
	/// The same objects are reached through the wood, stone and iron properties and through
	/// m_resourceParams.
	/// </summary>
	protected ResourceParam			m_wood, m_stone, m_iron;						//!< 資源量
	protected ResourceParam[]		m_resourceParams;
	
	/// <summary>
	/// Null until SetFieldMaterial runs, so GetFieldMaterial must not be called before then.
	/// </summary>
	protected Dictionary< string, SIM_FieldMaterial.Item >	m_fieldMaterial = null;			//!< フィールドの素材のデータベース
	
	protected int	m_EquipSlotNum;			// 装備スロット数
	
	protected WebBrowserInfo	m_webBrowserInfo	= new WebBrowserInfo();	//!< ブラウザ
	
	// ! fieldに移動時に使用する変数
	protected int m_fieldID;
	protected int m_fieldJumpID;	// マップ上の目標
	protected int m_fieldMapDetailJumpID;	// マップ上の目標
	protected int m_fieldAttribute;
	
	protected FieldToUnitMarchInfo m_fieldToUnitMarchInfo;
	protected UnitToFieldMarchInfo m_unitToFieldMarchInfo;
	protected TrialToUnitMarchInfo m_trialToUnitMarchInfo;
	protected RaidToUnitMarchInfo m_raidToUnitMarchInfo;
	protected DebrisRaidToUnitMarchInfo m_debrisraidToUnitMarchInfo;
	
	// ! DataBase
	protected MonsterDataBase			m_monsterDataBase;
	protected CommanderDataBase			m_commanderDataBase;
	protected OfficerDataBase			m_officerDataBase;
	protected MonsterSkillDataBase		m_monsterSkillDataBase;
	protected CommanderCommandDataBase	m_commanderCommandDataBase;
	protected OfficerEffectDataBase		m_officerEffectDataBase;
	protected NationDataBase			m_nationDataBase;
	/// <summary>
	/// Created with the object so that the tile parse methods can fill its level and type arrays in
	/// place.
	/// </summary>
	protected CityTileDataBase			m_cityTileDataBase	= new CityTileDataBase();
	protected SIM_CityLeaveGetItem[]	m_cityLeaveGetItem;
	protected SIM_CityArea[]			m_cityArea;
	protected byte[]					m_cityAreaUseNo;						//!< 使用している地面番号(上位から使用する番号)
	protected SIM_SpTicketInfo			m_spTicketInfo;
	/// <summary>
	/// Starts at MinValue, so the first SpTicketInfoShow check counts as more than 24 hours.
	/// </summary>
	protected System.DateTime			m_timeSpTicketInfoShow	= System.DateTime.MinValue;

	//! 闘技場
	protected bool									m_ReportFromMap						= false;	// 敗けた建国君から来た
	protected int									m_ReportFromMapID					= 0;		// 建国君のカスタムデータのID
	protected ArenaTransition						m_ArenaTransition					= AppGlobal.ArenaTransition.None;	// 襲撃？試練？
	protected bool									m_ArenaRaidOpen						= false;	// 襲撃がオープンしたか？
	protected bool									m_ArenaDebrisRaidOpen				= false;	// 廃墟襲撃がオープンしたか？
	protected bool									m_ArenaTrialOpen					= false;	// 試練がオープンしたか？
	protected bool									m_ArenaRankOpen						= false;	// 雑兵ランキングがオープンしたか？
	protected bool									m_ArenaEventOpen					= false;	// 公開戦がオープンしたか？
	protected bool									m_ArenaFreeOpen						= false;	// 試し斬りがオープンしたか？

	//！ 消費メダル
	protected ShopItemPrice					m_ShopItemPrice			= null;		// 消費メダル価格

	//！ お宝
	protected SIM_TreasureData[]			m_treasure				= null;		// お宝情報

	//！ 掲示板のテンプレ
	protected BBSTemplate[]					m_BBSTemplate			= null;

	//! 雇用モード
	protected EMPLOY_MODE					m_EmployMode			= EMPLOY_MODE.COMMANDER_EMPLOY;
	
	/// <summary>
	/// The single link that every static accessor goes through; Awake sets it and OnDestroy clears
	/// it.
	/// </summary>
	protected static AppGlobal				m_instance				= null;
	
	public static int						m_is_arena_open			= 0;	// 0：非公開　1：公開
	public static int						m_is_coin_open			= 0;	// 0：非公開　1：公開
	public static int						m_preparation_mode		= 0;	// 出陣準備モード 0は旧で1は新
	public static int						m_is_sadako				= 0;	// 意思疎通フィルタ入力中 0:無し 1:あり
	public static int						m_is_report_filter		= 0;	// 意思疎通出力フィルタ 0:無し 1:あり
	public static int						m_MovePointX			= 0;	// 一時保存用
	public static int						m_MovePointY			= 0;	// 一時保存用
	public static int						m_unit_num				= 8;

	public static string[] m_fortress_remove_msg;						// 砦削除用エラー

	public static string m_land_remove_msg;				// 領地削除用エラー
	public static string m_facility_break_msg;
	
	//-------------------------------------------------------
	//!< プレイヤー職位の図鑑を開いた時のLV
	//-------------------------------------------------------
	public static Dictionary<ACT_PL_JOB,int> m_PlJobLevel = new Dictionary<ACT_PL_JOB, int> () {
							{ACT_PL_JOB.WARRI_01	, 1},
							{ACT_PL_JOB.HEAVW_01	, 1},
							{ACT_PL_JOB.HEALR_01	, 1},
							{ACT_PL_JOB.MAGIC_01	, 1},
							{ACT_PL_JOB.NINJA_01	, 1},
							};
}
