/*
 * Drives the large monster figure in the battle animation log. Init copies the monster
 * description, builds an oriented instance under this object, applies the gray-scale or
 * transparent look, clones a hidden cut-in copy, textures both, and adds a star or diamond
 * particle effect before starting to idle. The Act_ methods play named motions on the first
 * Animation found in this object or its children and set m_Acting when an action starts. Update
 * watches that flag, runs the delayed death, deactivates the object 0.5 seconds after the death
 * motion ends, and hides a spent effect. Act_Heal is the only call that sets m_Live back to true.
 */
using UnityEngine;
using System;

/// <summary>
/// モンスター親玉
/// </summary>
[AddComponentMenu("")]
public class AnimLogActorMonsterBossScript : MonoBehaviour
{
	public GameObject m_Prefab;
	protected GameObject m_VariationEffect;
	protected GameObject m_Instance;
	protected GameObject m_InstanceCutIn;
	protected float m_PlayBackRate = 1.0f;

	protected MonsterInitDesc		m_Data = null;
	/// <summary>
	/// True while an action motion is meant to be running. Update clears it once the motion stops,
	/// and that is how the end of the death motion is noticed.
	/// </summary>
	protected bool				m_Acting = false;
	protected int					m_ID;
	protected int					m_MoveType;

	protected int					m_HC;

	// 指定されたものがあるならそれを使用する
	protected int					m_TexID;

	protected bool					m_Live = true;
	/// <summary>
	/// Both timers are negative when inactive. m_DieTimer counts down to the start of the death
	/// motion, and m_VanishTimer counts down to the object's deactivation.
	/// </summary>
	protected float					m_DieTimer = -1.0f;
	protected float					m_VanishTimer = -1.0f;

	/// <summary>
	/// Zero or negative rates are ignored, and the previous value is kept.
	/// </summary>
	public void SetPlayBackRate( float rate )
	{
		if( rate > 0.0f )
		{
			m_PlayBackRate = rate;
		}
	}

	/// <summary>
	/// Runs its body only when Init has not run by the time Unity calls Start, showing the fallback
	/// texture. Unlike Init, this cut-in is left active.
	/// </summary>
	void Start()
	{
		if( m_Data == null && m_Instance == null )
		{
			m_Instance = Instantiate( m_Prefab ) as GameObject;
			m_Instance.transform.parent = transform;
			SimpleSprite s = m_Instance.GetComponent<SimpleSprite>();
			if( s != null )
			{
				UnityEngine.Object placeholderAsset = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100", typeof(Texture2D) );
				if( placeholderAsset )
				{
					Texture2D placeholderTexture = placeholderAsset as Texture2D;
					if( placeholderTexture )
					{
						s.SetTexture( placeholderTexture );
					}
				}
			}
			m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
			SceneManager.AppendSceneRoot( m_InstanceCutIn );

			return;
		}
	}

	public void AttachToSlot( GameObject Slot )
	{
		if( Slot == null )
		{
			return;
		}
		transform.parent = Slot.transform;
		transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Destroying the actor also destroys the cut-in copy and the variation effect, through Clear.
	/// </summary>
	void OnDestroy()
	{
		Clear();
	}

	public void Clear()
	{
		if ( m_Instance )
		{
			Destroy( m_Instance );
			m_Instance = null;
		}
		if ( m_InstanceCutIn )
		{
			Destroy( m_InstanceCutIn );
			m_InstanceCutIn = null;
		}
		if( m_VariationEffect )
		{
			Destroy(m_VariationEffect);
			m_VariationEffect = null;
		}
	}

	/// <summary>
	/// A null description returns with nothing built. A negative t_id is kept as is, and the
	/// monster database texture id is used later.
	/// </summary>
	public void Init( MonsterInitDesc mns )
	{
		if( mns == null )
		{
			return;
		}
		m_Data = mns;
		m_ID = mns.id;
		m_MoveType = mns.card_move_type;
		m_HC = mns.hc;
		m_TexID = mns.t_id;

		Init();
	}

	/// <summary>
	/// Needs m_Data, so it is reached only through Init(MonsterInitDesc).
	/// </summary>
	private void Init()
	{
		m_Instance = Instantiate( m_Prefab ) as GameObject;
		m_Instance.transform.parent = transform;
		m_Instance.transform.localPosition = Vector3.zero;

		// Same orientation rule as the commander card: LEFT always mirrors, and RIGHT mirrors only
		// to undo a negative world x scale.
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

		// GrayScale and Transparent figures are shrunk to 0.65 of their scale and raised by
		// YOFFSET units. Normal, or any other show type, keeps the prefab's scale and sits at the
		// origin.
		const float YOFFSET = 10;
		switch( m_Data.show_type )
		{
		case MonsterInitDesc.ShowType.GrayScale:
			{
				MeshRenderer mr = m_Instance.GetComponent<MeshRenderer>();
				if( mr != null )
				{
					mr.material.shader = Shader.Find( "Lormenia/GrayScale" );
				}
				m_Instance.transform.localScale = m_Instance.transform.localScale * 0.65f;
				m_Instance.transform.localPosition = new Vector3( 0.0f, YOFFSET, 0.0f );
			}
			break;
		case MonsterInitDesc.ShowType.Transparent:
			{
				// The 0.4 alpha is applied to this object's own sprite and color propagation
				// script, not to m_Instance.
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
				m_Instance.transform.localScale = m_Instance.transform.localScale * 0.65f;
				m_Instance.transform.localPosition = new Vector3( 0.0f, YOFFSET, 0.0f );
			}
			break;
		}

		// Cloned after orientation and show-type changes but before the texture and variation
		// effect are added, so the cut-in never carries the particle effect.
		m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
		SceneManager.AppendSceneRoot( m_InstanceCutIn );
		m_InstanceCutIn.SetActive( false );

		// A negative texture id is replaced by the monster database entry for m_ID, and the
		// looked-up id is kept in m_TexID.
		if( m_TexID < 0 )
		{
			MonsterDataBase.Monster mst = AppGlobal.GetMonster( m_ID );
			m_TexID = mst.t_id;
		}
		{
			Texture2D t = null;
			{
				string tex_name = string.Format( "Cards/AnimationLog/Textures/btl_{0}", m_TexID );
				UnityEngine.Object tex = ResourceManager.Load( tex_name, typeof(Texture2D) );
				// If the specific texture is missing, the fallback texture is loaded. If that also
				// fails, both sprites keep the prefab's texture.
				if( tex == null )
				{
					// ロードできなかったので、見つからないテクスチャにする
					tex = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_10000100", typeof(Texture2D) );
				}
				if( tex != null )
				{
					t = tex as Texture2D;
				}
			}
			if( t )
			{
				SimpleSprite sp = m_Instance.GetComponent<SimpleSprite>();
				if( sp != null )
				{
					sp.SetTexture( t );
				}
				sp = m_InstanceCutIn.GetComponent<SimpleSprite>();
				if( sp != null )
				{
					sp.SetTexture( t );
				}
			}
		}
		// Effects are added only for the Normal look. Variation 1 gets the star, 2 gets the
		// diamond, and any other value gets none; large monsters get the effect at 1.5 times in x
		// and y.
		if( m_Data.show_type == MonsterInitDesc.ShowType.Normal )
		{
			if( m_Data.variation == 1 )	// min_item	// 削り
			{
				GameObject obj = ResourceManager.Load( "SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_star", typeof( GameObject ) ) as GameObject;
				m_VariationEffect = Instantiate( obj ) as GameObject;
				// Parented to m_Instance so it follows the figure's flip.
				m_VariationEffect.transform.parent = m_Instance.transform;
				m_VariationEffect.SetActive( true );
				if( m_Data.is_large_size )
				{
					m_VariationEffect.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
				}
			}
			else if( m_Data.variation == 2 )	// maj_item	// 討伐
			{
				GameObject obj = ResourceManager.Load( "SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_diamond", typeof( GameObject ) ) as GameObject;
				m_VariationEffect = Instantiate( obj ) as GameObject;
				m_VariationEffect.transform.parent = m_Instance.transform;
				m_VariationEffect.SetActive( true );
				if( m_Data.is_large_size )
				{
					m_VariationEffect.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
				}
			}
		}
		Act_Idle();
	}

	/// <summary>
	/// Both offsets build on localPosition, so they are in the parent's space. The hit point is 50
	/// up and -10 in z; the poison point is 50 up and -5 in z.
	/// </summary>
	public Vector3 GetHitEffectPos()
	{
		return transform.localPosition + new Vector3( 0, 50, -10 );
	}

	public Vector3 GetPoisonEffectPos()
	{
		return transform.localPosition + new Vector3( 0, 50, -5 );
	}

	public GameObject GetCutInInstance()
	{
		return m_InstanceCutIn;
	}
#region アニメーション制御
	/// <summary>
	/// Looked up on every access. Returns the first Animation in this object or its children, or
	/// null.
	/// </summary>
	protected Animation Anim { get { return GetComponentInChildren<Animation>(); } }
	/// <summary>
	/// True only when an action was started and that Animation is still playing. Idle never counts,
	/// because Act_Idle clears m_Acting.
	/// </summary>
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
	/// Integer Random.Range excludes its maximum, so the motion is the 1 or 2 variant: with
	/// m_MoveType 0 that is idle_l_101 or idle_l_102, and any other move type uses the 00 names.
	/// Clearing m_Acting stops Update from treating idle as an action.
	/// </summary>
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
				anim.Play( string.Format( "idle_l_10{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			else
			{
				anim.Play( string.Format( "idle_l_00{0}", UnityEngine.Random.Range( 1, 3 ) ) );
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
				anim.Play( string.Format( "walk_l_10{0}", UnityEngine.Random.Range( 1, 3 ) ) );
			}
			else
			{
				anim.Play( string.Format( "walk_l_00{0}", UnityEngine.Random.Range( 1, 3 ) ) );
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
				anim.Play( "attack_sht_l_101" );
			}
			else
			{
				anim.Play( "attack_sht_l_001" );
			}
			m_Acting = true;
		}
	}
	/// <summary>
	/// Type 4 plays the first long-range motion; every other type plays the second.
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
					anim.Play( "attack_lng_l_101" );
				}
				else
				{
					anim.Play( "attack_lng_l_001" );
				}
			}
			else
			{
				// コンフューズ、スタン、ドレイン、魅了
				if( m_MoveType == 0 )
				{
					anim.Play( "attack_lng_l_102" );
				}
				else
				{
					anim.Play( "attack_lng_l_002" );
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
			anim.Play( "skill_st_l_001" );
			m_Acting = true;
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
			anim.Play( "damage_l_001" );
			m_Acting = true;
		}
	}
	/// <summary>
	/// No motion is played here. Setting m_DieTimer to 0 makes the next Update start the death
	/// motion, and stopping emission lets the variation effect run out so Update can hide it.
	/// </summary>
	public void Act_Die()
	{
		if( !m_Live )
		{
			return;
		}
		m_Acting = true;
		// しんだー！
		m_DieTimer = 0.0f;

		if( m_VariationEffect )
		{
			m_VariationEffect.particleSystem.enableEmission = false;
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
			anim.Play( "skill_st_l_001" );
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
			anim.Play( "skill_st_l_001" );
			m_Acting = true;
		}
	}
	/// <summary>
	/// A dead actor is reactivated, its timers are reset, the resurrection motion plays and the
	/// effect is re-enabled; Update cannot do this itself because it stops while the object is
	/// inactive. A live actor plays the skill motion only when no other action is running.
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
					anim.Play( "resurrection_l_001" );
					m_Acting = true;
				}
			}
			if( m_VariationEffect )
			{
				m_VariationEffect.SetActive( true );
				m_VariationEffect.particleSystem.enableEmission = true;
			}
			return;
		}
		if( !m_Acting )
		{
			Animation anim = Anim;
			if( anim != null )
			{
				anim.Play( "skill_st_l_001" );
			}
			m_Acting = true;
		}
	}
	public void Act_Miss()
	{
		Act_Fail();
	}
	public void Act_Appear(  )
	{
		if( !m_Live )
		{
			return;
		}
		Animation anim = Anim;
		if( anim != null )
		{
			anim.Play( "appear_l_001" );
			m_Acting = true;
		}
	}
#endregion
#region アクセサ
	public bool Live { get { return m_Live; } }
#endregion
#region 更新
	/// <summary>
	/// Example after Act_Die: m_DieTimer goes from 0 to below zero on the next frame, so m_Live
	/// turns false and die_l_001 plays. When that motion stops, m_VanishTimer is set to 0.5, and
	/// about half a second later the object is deactivated.
	/// </summary>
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
					anim.Play( "die_l_001" );
					m_Acting = true;
				}
			}
		}
		// The death step runs first, so on the frame death begins the new motion is already
		// playing and this check does not clear m_Acting.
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
		// The effect is hidden once its particle system has no live particles, which happens after
		// Act_Die stops emission.
		if( m_VariationEffect )
		{
			if( m_VariationEffect.particleSystem.IsAlive() == false )
			{
				m_VariationEffect.SetActive( false );
			}
		}
	}
#endregion
}
