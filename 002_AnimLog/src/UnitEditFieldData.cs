using SimpleJSON;


/// <summary>
/// ユニット編成画面で使用するフィールドデータクラス.
/// </summary>
public class UnitEditFieldData
{
	private SIM_MonsterTown	m_Town	= null;					// モンスターの街


	/// <summary>
	/// フィールドのデータを作成.
	/// </summary>
	public UnitEditFieldData( SIM_MonsterTown town )
	{
		// All getters read straight through to this town, so it must not be null.
		m_Town = town;
	}

	/// <summary>
	/// フィールドの ID を返却.
	/// </summary>
	public int	GetFieldId()			{ return m_Town.field_id; }

	/// <summary>
	/// フィールド名を返却.
	/// </summary>
	public string	GetFieldName()		{ return m_Town.field_name; }

	/// <summary>
	/// フィールドに配置されているユーザーの数を返却.
	/// </summary>
	public int	GetHeadcountNow()	{ return m_Town.headcount_now; }

	/// <summary>
	/// フィールドに配置できるユーザーの Max を返却.
	/// </summary>
	public int	GetHeadcountMax()	{ return m_Town.headcount_max; }
}
