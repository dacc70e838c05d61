/*
 * Loads the large card texture and the shared alpha texture for one commander, falling back to a
 * fixed card path when the commander's own texture does not load.
 */
using UnityEngine;

public class CommanderCardSpriteData
{
	public Texture2D		m_Texture = null;	
	public Texture2D		m_ATexture = null;
	public SIM_Commander	m_Commander = null ;

	private string PathFromID( int tex_id )
	{
		// The first three digits of the texture id name the folder: 30100200 gives
		// "Cards/L/c301/c30100200". An id with fewer than three digits makes Substring throw.
		string job = tex_id.ToString().Substring( 0, 3 );
		return string.Format( "Cards/L/c{0}/c{1}", job, tex_id );
	}

	public void Initialize( SIM_Commander commander )
	{
		m_Commander = commander;
		
		CommanderDataBase.Commander serverData = AppGlobal.GetCommander( commander.c_id );
		
		int tex_id = serverData.t_id;
		
		UnityEngine.Object mainAsset = null;
		
		string mainTexPath = PathFromID( tex_id );

		mainAsset = ResourceManager.Load( mainTexPath, typeof( Texture2D ) );

		if( mainAsset == null )
		{
			mainTexPath = string.Format( "Cards/L/c{0}/c{1}", 200, 20000100 );
			mainAsset = ResourceManager.Load( mainTexPath, typeof( Texture2D ) );
		}
		
		// If both loads fail, m_Texture stays null; the card sprite script checks for that before
		// using it.
		if( mainAsset != null )
		{
			m_Texture = mainAsset as Texture2D;
		}

		m_ATexture = ResourceManager.Load( "Cards/L/mxxx/s00000000_a", typeof( Texture2D ) ) as Texture2D;
	}
	
	public void Destroy()
	{
		AppGlobal.UnloadUnusedAssets();
	}
}
