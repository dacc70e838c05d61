// Stand-in for iTween, the tweening plug-in: only ScaleTo (a GameObject's local scale to "x"/"y"/"z" over "time" seconds after "delay", "easeType" easeInOutQuart or else linear) and Hash.
using System.Collections;
using UnityEngine;

/// <summary>
/// A running tween is a component on its target; a new ScaleTo replaces the one running there.
/// The start scale is read when the delay has passed, and the component removes itself at the end.
/// </summary>
public class iTween : MonoBehaviour
{
	private Hashtable m_Args;
	private float m_Time = 1f;
	private float m_Delay = 0f;
	private string m_EaseType = string.Empty;
	private float m_Elapsed = 0f;
	private bool m_Started = false;
	private Vector3 m_From;
	private Vector3 m_To;

	/// <summary>
	/// Key, value, key, value... as a table.
	/// </summary>
	public static Hashtable Hash( params object[] args )
	{
		Hashtable table = new Hashtable();
		for( int i = 0; i + 1 < args.Length; i += 2 )
		{
			table[ args[i] ] = args[i + 1];
		}
		return table;
	}

	public static void ScaleTo( GameObject target, Hashtable args )
	{
		foreach( iTween running in target.GetComponents< iTween >() )
		{
			Destroy( running );
		}

		iTween tween = target.AddComponent< iTween >();
		tween.m_Args = args;
		if( args.Contains( "time" ) )
		{
			tween.m_Time = System.Convert.ToSingle( args["time"] );
		}
		if( args.Contains( "delay" ) )
		{
			tween.m_Delay = System.Convert.ToSingle( args["delay"] );
		}
		if( args.Contains( "easeType" ) )
		{
			tween.m_EaseType = args["easeType"].ToString();
		}
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		if( m_Elapsed < m_Delay )
		{
			return;
		}
		if( !m_Started )
		{
			m_Started = true;
			m_From = transform.localScale;
			m_To = m_From;
			if( m_Args.Contains( "x" ) ) m_To.x = System.Convert.ToSingle( m_Args["x"] );
			if( m_Args.Contains( "y" ) ) m_To.y = System.Convert.ToSingle( m_Args["y"] );
			if( m_Args.Contains( "z" ) ) m_To.z = System.Convert.ToSingle( m_Args["z"] );
		}

		float t = ( m_Time > 0f ) ? Mathf.Clamp01( ( m_Elapsed - m_Delay ) / m_Time ) : 1f;
		transform.localScale = Vector3.LerpUnclamped( m_From, m_To, Ease( t ) );
		if( t >= 1f )
		{
			Destroy( this );
		}
	}

	private float Ease( float t )
	{
		if( m_EaseType == "easeInOutQuart" )
		{
			return ( t < 0.5f ) ? 8f * t * t * t * t : 1f - 8f * Mathf.Pow( t - 1f, 4f );
		}
		return t;
	}
}
