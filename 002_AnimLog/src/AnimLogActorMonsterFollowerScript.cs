/*
 * Drives one small follower monster in the battle animation log. Init parents this object into a
 * slot, builds an oriented and scaled instance of the prefab, gives it the texture held by a
 * shared AnimLogFollowerTexture, and starts idling; there is no cut-in copy or particle effect.
 * Most motions go through SetAnimation, which starts them at a random point. Update runs the
 * delayed death, plays one of three death motions, and deactivates the object 0.5 seconds after
 * that motion ends.
 */
using UnityEngine;
using System;

/// <summary>
/// モンスターの子分たち
/// </summary>
[AddComponentMenu("")]
public class AnimLogActorMonsterFollowerScript : MonoBehaviour
{
	public GameObject m_Prefab;
	protected GameObject m_Instance = null;
	protected int		m_Index;

	protected MonsterInitDesc	m_Data = null;
	protected bool				m_Acting = false;
	protected int				m_ID;
	protected int				m_MoveType;

	protected bool				m_Live = true;
	protected float				m_DieTimer = -1.0f;
	protected float				m_VanishTimer = -1.0f;

	public void Clear()
	{
		if ( m_Instance )
		{
			Destroy( m_Instance );
			m_Instance = null;
		}
	}

	/// <summary>
	/// A null description marks the follower dead, so the Act_ methods that check m_Live do
	/// nothing.
	/// </summary>
	public void Init( AnimLogFollowerTexture texture_resource, int index, MonsterInitDesc mns, GameObject Slot )
	{
		if( mns == null )
		{
			m_Live = false;
			return;
		}
		m_Data = mns;
		m_ID = mns.id;
		m_MoveType = mns.card_move_type;

		Init( texture_resource, index, Slot );
	}
	/// <summary>
	/// Reads m_Data, so it relies on the other overload having stored a description. A null slot
	/// marks the follower dead and builds nothing.
	/// </summary>
	public void Init( AnimLogFollowerTexture texture_resource, int index, GameObject Slot )
	{
		if( Slot == null )
		{
			m_Live = false;
			return;
		}
		m_Live = true;
		m_Index = index;
		transform.parent = Slot.transform;
		transform.localPosition = Vector3.zero;

		m_Instance = Instantiate( m_Prefab ) as GameObject;
		m_Instance.transform.parent = transform;
		m_Instance.transform.localPosition = Vector3.zero;
		{
			if( m_Data.card_direction == (int)CommanderDataBase.DIRECTION.LEFT )
			{
				Vector3 v = m_Instance.transform.localScale;
				v.x *= -1;
				m_Instance.transform.localScale = v;
			}
			else if( m_Data.card_direction == (int)CommanderDataBase.DIRECTION.RIGHT )
			{
				Vector3 v = m_Instance.transform.lossyScale;
				if( v.x < 0.0f )
				{
					Vector3 vv = m_Instance.transform.localScale;
					vv.x *= -1;
					m_Instance.transform.localScale = vv;
				}
			}
		}

		// Normal, the default case, uses 0.65, or 0.55 for large monsters; GrayScale and
		// Transparent always use 0.55. Scaling follows the flip: local (1,1,1) mirrored to
		// (-1,1,1) and then multiplied by 0.65 gives (-0.65,0.65,0.65).
		const float MONS_SCALE = 0.55f;
		switch( m_Data.show_type )
		{
		default:	// case MonsterInitDesc.ShowType.Normal:
			{
				float scale = (m_Data.is_large_size) ? MONS_SCALE : (0.65f);
				m_Instance.transform.localScale = m_Instance.transform.localScale * scale;
			}
			break;
		case MonsterInitDesc.ShowType.GrayScale:
			{
				MeshRenderer mr = m_Instance.GetComponent<MeshRenderer>();
				if( mr != null )
				{
					mr.material.shader = Shader.Find( "Lormenia/GrayScale" );
				}
				m_Instance.transform.localScale = m_Instance.transform.localScale * MONS_SCALE;
			}
			break;
		case MonsterInitDesc.ShowType.Transparent:
			{
				PackedSprite ps = GetComponent<PackedSprite>();
				if( ps )
				{
					ps.Color = new Color( 1.0f, 1.0f, 1.0f, 0.4f );
				}
				{
					// 自身の色の伝搬
					AnimLogColorPropergationScript prop = GetComponent<AnimLogColorPropergationScript>();
					prop.m_Alpha = 0.4f;
				}
				m_Instance.transform.localScale = m_Instance.transform.localScale * MONS_SCALE;
			}
			break;
		}

		// The texture comes from the shared AnimLogFollowerTexture, so its Init must have run
		// first. If it holds nothing, the prefab's texture stays.
		SimpleSprite sp = m_Instance.GetComponent<SimpleSprite>();
		if( sp != null )
		{
			Texture2D t = null;
			if( texture_resource.m_TextureResource != null )
			{
				t = texture_resource.m_TextureResource as Texture2D;
			}
			if( t )
			{
				sp.SetTexture( t );
			}
		}

		Act_Idle();
	}

	/// <summary>
	/// Runs its body only when Init has not run by the time Unity calls Start, and it uses the
	/// small fallback texture.
	/// </summary>
	void Start()
	{
		if( m_Data == null && m_Instance == null )
		{
			m_Instance = Instantiate( m_Prefab ) as GameObject;
			m_Instance.transform.parent = transform;
			m_Instance.transform.localPosition = Vector3.zero;
			SimpleSprite s = m_Prefab.GetComponent<SimpleSprite>();
			if( s != null )
			{
				UnityEngine.Object placeholderAsset = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100_s", typeof(Texture2D) );
				if( placeholderAsset != null )
				{
					Texture2D placeholderTexture = placeholderAsset as Texture2D;
					if( placeholderTexture )
					{
						s.SetTexture( placeholderTexture );
					}
				}
			}
			return;
		}
	}
#region アニメーション制御
	protected Animation Anim { get { return GetComponentInChildren<Animation>(); } }
	public bool isActing
	{
		get
		{
			if( m_Acting == false )
			{
				return false;
			}
			Animation anim = Anim;
			if( anim != null && anim.isPlaying )
			{
				return true;
			}
			return false;
		}
	}
	/// <summary>
	/// Playing and then seeking to a random time between 0 and the clip length keeps followers that
	/// play the same motion from moving in step.
	/// </summary>
	private void SetAnimation( Animation anim, string motion )
	{
		anim.Play( motion );
		AnimationState state = anim[ motion ];
		state.time = UnityEngine.Random.Range( 0.0f, state.length );
	}
	public void Act_Idle()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			if( m_MoveType == 0 )
			{
				SetAnimation( anim, string.Format( "idle_s_10{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			else
			{
				SetAnimation( anim, string.Format( "idle_s_00{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			m_Acting = false;
		}
	}
	public void Act_Walk()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			if( m_MoveType == 0 )
			{
				SetAnimation( anim, string.Format( "walk_s_10{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			else
			{
				SetAnimation( anim, string.Format( "walk_s_00{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			m_Acting = true;
		}
	}
	public void Act_AttackBlow()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			if( m_MoveType == 0 )
			{
				SetAnimation( anim, "attack_sht_s_101" );
			}
			else
			{
				SetAnimation( anim, "attack_sht_s_001" );
			}
			m_Acting = true;
		}
	}
	/// <summary>
	/// Long-range attacks use anim.Play directly, so they start from the beginning. Type 4 picks
	/// the first motion, and any other type picks the second.
	/// </summary>
	public void Act_AttackShoot( int type )
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			if( type == 4 )
			{
				// 出血
				if( m_MoveType == 0 )
				{
					anim.Play( "attack_lng_s_101" );
				}
				else
				{
					anim.Play( "attack_lng_s_001" );
				}
			}
			else
			{
				// コンフューズ、スタン、ドレイン、魅了
				if( m_MoveType == 0 )
				{
					anim.Play( "attack_lng_s_102" );
				}
				else
				{
					anim.Play( "attack_lng_s_002" );
				}
			}
			m_Acting = true;
		}
	}
	public void Act_Flash()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			SetAnimation( anim, "skill_st_s_001" );
			m_Acting = true;
		}
	}
	public void Act_Fail()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			SetAnimation( anim, "skill_st_s_001" );
			m_Acting = true;
		}
	}
	public void Act_WSklBk()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			SetAnimation( anim, "skill_st_s_001" );
			m_Acting = true;
		}
	}
	/// <summary>
	/// A live follower plays the skill motion even while another action runs. Reviving reactivates
	/// the object, which Update cannot do itself because it stops while the object is inactive.
	/// </summary>
	public void Act_Heal()
	{
		if( !m_Live )
		{
			//生き返らせます
			m_Live = true;
			gameObject.SetActive( true );
			m_DieTimer = -1.0f;
			m_VanishTimer = -1.0f;
			{
				Animation anim = Anim;
				if( anim != null )
				{
					anim.Play( "resurrection_s_001" );
					m_Acting = true;
				}
			}
		}
		else
		{
			Animation anim = Anim;
			if( anim != null )
			{
				SetAnimation( anim, "skill_st_s_001" );
				m_Acting = true;
			}
		}
	}
	public void Act_DamageHit()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			SetAnimation( anim, "damage_s_001" );
			m_Acting = true;
		}
	}
	/// <summary>
	/// The death motion starts once delay seconds of frame time have passed: a delay of 0.3 at 0.1
	/// s per frame starts it at about the fourth Update. A negative delay leaves m_DieTimer below
	/// zero, so death never begins.
	/// </summary>
	public void Act_Die( float delay )
	{
		if( !m_Live )
		{
			return;
		}

		m_Acting = true;
		// しんだー！
		m_DieTimer = delay;

	}
	public void Act_Miss()
	{
		Act_Fail();
	}
	public void Act_Appear()
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			anim.Play( "appear_s_001" );
			m_Acting = true;
		}
	}
#endregion
#region アクセサ
	public bool Live { get { return m_Live; } }
#endregion
#region 更新
	void Update()
	{
		if( m_DieTimer >= 0.0f )
		{
			m_DieTimer -= Time.deltaTime;
			if( m_DieTimer < 0.0f )
			{
				m_Live = false;
				Animation anim = Anim;
				if( anim != null )
				{
					// Range(0,3) gives 0, 1 or 2, picking one of the three death motions.
					switch( UnityEngine.Random.Range(0,3) )
					{
					default:
					case 0:
						anim.Play( "die_s_001" );
						break;
					case 1:
						anim.Play( "die_s_002" );
						break;
					case 2:
						anim.Play( "die_s_003" );
						break;
					}
					m_Acting = true;
				}
			}
		}
		// Once the death motion stops, this sets the 0.5 second countdown before the object is
		// deactivated.
		if( m_Acting == true && isActing == false )
		{
			// アニメ終わった
			if( m_Live == false )
			{
				m_VanishTimer = 0.5f;
			}
			m_Acting = false;
		}
		if( m_VanishTimer >= 0.0f )
		{
			m_VanishTimer -= Time.deltaTime;
			if( m_VanishTimer < 0.0f )
			{
				gameObject.SetActive( false );
			}
		}
	}
#endregion
}
