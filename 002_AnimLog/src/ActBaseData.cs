/*
 * Holds two kinds of records: a serializable set of camera parameters, and a reusable slot that
 * tracks one effect play request. ActCameraData is filled either through its full constructor or
 * by Copy from another instance. An ActEffectPlayStock slot stores a character type and a play ID.
 * GetActEffectPlayData resolves that pair against one of three ActLoadData tables. Set accepts an
 * ID only if this lookup finds it, and Finish uses the same lookup to end a running effect through
 * CEffectManager before emptying the slot.
 */
using UnityEngine;


//----------------------------------------------------
[System.Serializable]
public class ActCameraData
{
	public ACT_CAMERA_TYPE		type;
	public	float rate;
	public	float dist;
	public	float height;
	public	float yoko;		//X方向の位置。常に前を向いて、右の時は＋、左は−。
	public	float okuyuki;	//Z方向の位置、常に前を向いて、撮影者に近づく時は＋、遠くに行くときは−とする。
	public	float fovy_deg;
	public	float angle_x;
	public	float angle_y;
	public	float angle_z;
	public	float pos_x;
	public	float pos_y;
	public	float pos_z;
	public ACT_CAM_MOT_ID cmt_id;							//TYPEが追従用だった場合に選べる動作パターン(足すのは決まった数だけ。総当たりなので・・・)
	public	int	time;			//移行する時間	(マイナスはダミーの値)
	public	int	end_minus_time;	//cutの終了時からのマイナス量
	public ACT_CAMERA next_id;
	public	int head_2d;
	public	int kosi_2d;
	public float shift_lim_top;
	public float shift_lim_bottom;

	/// <summary>
	/// Leaves every field at its default value (zero for numbers, the zero value for enums), so
	/// Copy or direct assignment is expected to fill it.
	/// </summary>
	public ActCameraData()
	{
	}
	public ActCameraData(ACT_CAMERA_TYPE _type,		float _rate
						,	float _dist
						,	float _height
						,	float _yoko
						,	float _okuyuki
						,	float _fovy_deg
						,	float _angle_x
						,	float _angle_y
						,	float _angle_z
						,	float _pos_x
						,	float _pos_y
						,	float _pos_z
						,	ACT_CAM_MOT_ID _cmt_id
						,	int _time
						,	int _end_minus_time
						,	ACT_CAMERA _next_id
						,	int _head_2d
						,	int _kosi_2d
						,	float _shift_lim_top			//視点が下限に近づく際、カメラが補正で上に移動できる最大値
						,	float _shift_lim_bottom 			//視点が上限に近づく際、カメラが補正で下に移動できる最大値
 						)
	{
		type = _type;		
		rate = _rate;
		dist = _dist;
		height = _height;
		yoko = _yoko;		
		okuyuki = _okuyuki;
		fovy_deg = _fovy_deg;
		angle_x = _angle_x;
		angle_y = _angle_y;
		angle_z = _angle_z;
		pos_x = _pos_x;
		pos_y = _pos_y;
		pos_z = _pos_z;
		cmt_id = _cmt_id;
		time = _time;
		end_minus_time = _end_minus_time ;
		next_id = _next_id;
		head_2d =  _head_2d;
		kosi_2d = _kosi_2d;
		shift_lim_top =_shift_lim_top;
		shift_lim_bottom = _shift_lim_bottom;
	}
	/// <summary>
	/// Overwrites each field of this instance with the matching field of camera and creates no new
	/// object; a null camera throws on the first field read.
	/// </summary>
	public void Copy( ActCameraData camera )
	{
		type = camera.type;	
		rate = camera.rate;
		dist = camera.dist;
		height = camera.height;
		yoko = camera.yoko;	
		okuyuki = camera.okuyuki;
		fovy_deg = camera.fovy_deg;
		angle_x = camera.angle_x;
		angle_y = camera.angle_y;
		angle_z = camera.angle_z;
		pos_x = camera.pos_x;
		pos_y = camera.pos_y;
		pos_z = camera.pos_z;
		cmt_id = camera.cmt_id;
		time = camera.time;
		end_minus_time = camera.end_minus_time;
		next_id = camera.next_id;
		head_2d = camera.head_2d;
		kosi_2d = camera.kosi_2d;
		shift_lim_top = camera.shift_lim_top;
		shift_lim_bottom = camera.shift_lim_bottom;
	}
}



/// <summary>
/// A play ID of -1 marks the slot as empty, and every query checks that ID first.
/// </summary>
public class ActEffectPlayStock
{
    public ACT_NODE m_BaseNode = ACT_NODE.INVALID;
    public ACT_CHARA_TYPE m_DataType = ACT_CHARA_TYPE.PLAYER;
    public float		m_PlayFrame;
	public int			m_EffectPlayID;
    public int m_EffectWorkIndex = 0;
    public int m_EffectWorkUnique = 0;
	public bool			m_IsPlaying;
	public bool			m_IsValidAllClear;
    public bool m_IsEnchantScale = false;

    //--------------------------------------------------
    public   ActEffectPlayStock()
    {
        Clear();
    }

    //--------------------------------------------------
    public void    Clear()
    {
        // Only the ID is reset, so the other fields keep old values; IsValid and
        // GetActEffectPlayData look only at the ID, so the slot still reads as empty, and Set
        // reassigns the rest.
        m_EffectPlayID = -1;
    }
    public void Finish()
    {
        // Lookup is null for an empty slot, so calling Finish twice does nothing the second time.
        ActEffectPlayData data = GetActEffectPlayData();
        if (data != null)
        {
            if (this.m_IsPlaying == true)
            {
                // EndEffect is skipped unless the flag says the effect was actually started; Set
                // always starts a slot with the flag false.
                CEffectManager.EndEffect(data.eff_id, this.m_EffectWorkIndex, m_EffectWorkUnique, data.fade);
            }
            this.Clear();
        }
    }

    //--------------------------------------------------
    public bool     IsValid()
    {
        return(this.m_EffectPlayID!= -1);
    }


	//--------------------------------------------------
	public bool 	Set( ACT_CHARA_TYPE _character_type , int _play_id , bool _is_valid_all_clear, ACT_NODE _base_node, bool _is_enchant_scale )
	{
        // Type and ID must be stored before the lookup, because GetActEffectPlayData reads both
        // fields.
        this.m_DataType = _character_type;
		m_EffectPlayID = _play_id ;
		ActEffectPlayData data = GetActEffectPlayData() ;
		if( data != null )
		{
			m_IsPlaying = false ;
			m_PlayFrame = 0.0f ;
			// A nonzero force in the data overrides the argument: with force 1 and true passed in,
			// the flag becomes false.
			m_IsValidAllClear = ( data.force != 0 ? false : _is_valid_all_clear );
            m_BaseNode = _base_node;
            m_IsEnchantScale = _is_enchant_scale;
		}
		else
		{
            // An ID missing from its table leaves the slot empty and reports failure.
            Clear();
            return false;
		}
        return true;
	}

	//--------------------------------------------------
	public static ActEffectPlayStock[] CreateWork( int _length )
	{
		// A separate instance is created for each element, so no slot is null or shares state with
		// another; the loop direction does not affect the result.
		ActEffectPlayStock[] work_array = new ActEffectPlayStock[_length];
		for( int loop = work_array.Length-1 ; loop >= 0 ; -- loop )
		{
			work_array[loop] = new ActEffectPlayStock() ;
		}
		return work_array ;
	}

	//--------------------------------------------------
    public ActEffectPlayData GetActEffectPlayData()
    {
        // Returns null for an empty slot or a type other than the three handled here; the stored
        // ID is cast to the enum of the chosen table.
        if (IsValid())
        {
            if (this.m_DataType == ACT_CHARA_TYPE.PLAYER)
            {
                return ActLoadData.GetActEffectPlayPlayerData((ACT_EFFECT_PLAY_PL)m_EffectPlayID);
            }
            else if (this.m_DataType == ACT_CHARA_TYPE.ENEMY)
            {
                return ActLoadData.GetActEffectPlayEnemyData((ACT_EFFECT_PLAY_EN)m_EffectPlayID);
            }
            else if (this.m_DataType == ACT_CHARA_TYPE.ENEMY_BOSS)
            {
                return ActLoadData.GetActEffectPlayEnemyBossData((ACT_EFFECT_PLAY_ENB)m_EffectPlayID);
            }
        }
        return null;
    }
}
