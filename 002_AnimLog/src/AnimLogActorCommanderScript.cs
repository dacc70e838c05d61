/*
 * Builds the visual for one commander card in the battle animation log. Init stores the commander
 * data and id, instantiates the prefab under this object, orients it by the commander's card
 * direction, then clones it into a hidden cut-in copy, and textures both from the commander's
 * texture id. AttachToSlot moves the whole card into a slot, GetCutInInstance hands the copy out,
 * and Clear destroys both instances.
 */
using UnityEngine;
using System;

/// <summary>
/// カード
/// </summary>
[AddComponentMenu("")]
public class AnimLogActorCommanderScript : MonoBehaviour
{
	public GameObject m_Prefab;
	protected GameObject m_Instance;
	protected GameObject m_InstanceCutIn;

	protected SIM_ReportBattleDetail.SIM_BattleCommander m_Data = null;
	protected int				m_ID;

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
	}

	/// <summary>
	/// A null argument returns before anything is stored or built, so m_Data stays null and Start
	/// later builds the placeholder instead.
	/// </summary>
	public void Init( SIM_ReportBattleDetail.SIM_BattleCommander cmd )
	{
		if( cmd == null )
		{
			return;
		}
		m_Data = cmd;
		m_ID = cmd.id;

		Init();
	}

	/// <summary>
	/// Reads m_ID, so when called on its own it uses whatever id was stored before, 0 if none was.
	/// </summary>
	public void Init()
	{
		m_Instance = Instantiate( m_Prefab ) as GameObject;
		m_Instance.transform.parent = transform;
		m_Instance.transform.localPosition = Vector3.zero;

		{
			CommanderDataBase.Commander cmd = AppGlobal.GetCommander( m_ID );
			// LEFT always mirrors x. RIGHT mirrors only when the world x scale is already
			// negative: under a parent with x scale -1, local x goes from 1 to -1, so world x ends
			// at 1.
			if ( cmd.card_direction == (int)CommanderDataBase.DIRECTION.LEFT )
			{
				Vector3 v = m_Instance.transform.localScale;
				v.x *= -1;
				m_Instance.transform.localScale = v;
			}
			else if ( cmd.card_direction == (int)CommanderDataBase.DIRECTION.RIGHT )
			{
				Vector3 v = m_Instance.transform.lossyScale;
				if ( v.x < 0.0f )
				{
					Vector3 vv = m_Instance.transform.localScale;
					vv.x *= -1;
					m_Instance.transform.localScale = vv;
				}
			}
		}

		// The copy is made after orientation but before texturing, so it inherits the flip and
		// gets its texture separately below.
		m_InstanceCutIn = Instantiate( m_Instance ) as GameObject;
		SceneManager.AppendSceneRoot( m_InstanceCutIn );
		m_InstanceCutIn.SetActive(false);
		{
			CommanderDataBase.Commander cmd = AppGlobal.GetCommander( m_ID );

			int texId = cmd.t_id;

			Texture2D t = null;
			{
				string tex_name = string.Format( "Cards/AnimationLog/Textures/btl_{0}", texId );
				UnityEngine.Object tex = ResourceManager.Load( tex_name, typeof(Texture2D) );
				if( tex == null )
				{
					// ロードできなかったので、見つからないテクスチャにする
					tex = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_20000100", typeof(Texture2D) );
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

	public GameObject GetCutInInstance()
	{
		return m_InstanceCutIn;
	}

	/// <summary>
	/// Runs its body only when Init has not supplied data or an instance by the time Unity calls
	/// Start. The fallback asset is copied, the loaded original is unloaded, and the copy goes to
	/// the sprite; unlike Init, this cut-in is left active.
	/// </summary>
	void Start()
	{
		if ( m_Data == null && m_Instance == null )
		{
			m_Instance = Instantiate( m_Prefab ) as GameObject;
			m_Instance.transform.parent = transform;
			SimpleSprite s = m_Instance.GetComponent<SimpleSprite>();
			if( s != null )
			{
				UnityEngine.Object placeholderAsset = ResourceManager.Load( "Cards/AnimationLog/Textures/btl_20000100", typeof(Texture2D) );
				if( placeholderAsset != null )
				{
					Texture2D placeholderTexture = Instantiate( placeholderAsset ) as Texture2D;
					Resources.UnloadAsset( placeholderAsset );
					placeholderAsset = null;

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
}
