/*
 * Fills the large commander card display with the card texture, level label, rarity, job title and
 * name. Initialize(SIM_Commander) builds a CommanderCardSpriteData and passes it to
 * Initialize(data), which does the work. Each text field is filled only when its reference is
 * assigned, so a prefab can leave any of them out.
 */
using UnityEngine;

// The CommanderCardLargeSprite on CommmanderCommandWindow

[AddComponentMenu( "" )]
public class CommanderCardWindowCardSpriteScript : MonoBehaviour
{
    public SpriteText               m_LevelText;
    public SpriteText               m_RarityText;
    public SimpleSpriteSystemFont   m_CommanderJob;
    public SimpleSpriteSystemFont   m_CommanderName;
	
	public void Clear()
	{
		SimpleSprite sprite = GetComponent<SimpleSprite>();
		// Swaps in an empty 0 by 0 texture in place of the card image.
		sprite.SetTexture( new Texture2D( 0, 0 ) );
	}
	
	public void Initialize( SIM_Commander commander )
	{
		CommanderCardSpriteData data = new CommanderCardSpriteData();
		data.Initialize( commander );			
		Initialize( data );
	}
	
	public void Initialize( CommanderCardSpriteData data )
	{
		// Without data or a commander, nothing is changed, including the texture.
		if( data == null || data.m_Commander == null )
		{
			return;
		}
		
		// When no texture loaded, the renderer keeps whatever material it already had.
		if( data.m_Texture != null )
		{
			// テクスチャあり、広報表示用
			SimpleSprite sprite = GetComponent<SimpleSprite>();
			sprite.SetUVs( new Rect( 0, 0, 1, 1 ) );
			Shader shader = Shader.Find( "Lormenia/Constant color and alpha" );
			
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			// A new material is created on every call, with _MainTex for the card image and _A for
			// the shared alpha texture.
			meshRenderer.material = new Material( shader );
			meshRenderer.material.SetTexture( "_MainTex", data.m_Texture );
			meshRenderer.material.SetTexture( "_A", data.m_ATexture );
		}
		
		// カードのレベルを処理する
		if( m_LevelText != null )
		{
			string textLevel;
			
			// Without uniqData, the level shows as "--" instead of a number.
			if( data.m_Commander != null && data.m_Commander.uniqData != null )
			{
				textLevel = data.m_Commander.uniqData.level.ToString();
			}
			else
			{
				textLevel = "--";
			}
			
			string text = MLTable.GetString( (ushort)MLTable.ID.COMMANDER_LEVEL_LABEL );
			text = text.Replace( "[LEVEL_01]", textLevel );
			m_LevelText.Text = text;
		}

		CommanderDataBase.Commander commander = AppGlobal.GetCommander( data.m_Commander.c_id );

        //rarity
        if (m_RarityText != null)
        {
            ushort rarityMLD = 0;
            string rarityStr = string.Empty;
	        // Rarity values 0 to 3 map to the four rarity labels; 4 and any other value leave the
	        // text empty.
	        switch ( commander.rarity )
	        {
	        case 0:
		        // N
		        rarityMLD = (ushort)MLTable.ID.COMMON_RARITY_A;
		        rarityStr = MLTable.GetString(rarityMLD);
		        break;
	        case 1:
		        // R
		        rarityMLD = (ushort)MLTable.ID.COMMON_RARITY_B;
		        rarityStr = MLTable.GetString(rarityMLD);
		        break;
	        case 2:
		        // SR
		        rarityMLD = (ushort)MLTable.ID.COMMON_RARITY_C;
		        rarityStr = MLTable.GetString(rarityMLD);
		        break;
	        case 3:
		        // UR
		        rarityMLD = (ushort)MLTable.ID.COMMON_RARITY_D;
		        rarityStr = MLTable.GetString(rarityMLD);
		        break;
	        case 4:
                //未使用
		        rarityStr = string.Empty;
		        break;
	        default:
                break;
	        }
	        m_RarityText.Text = rarityStr;
        }//rarity end

        if(m_CommanderJob != null)
        {	
	        m_CommanderJob.m_Text = commander.post_name;
            // m_Text is set first and SetText is called afterwards to apply it; the name field
            // below follows the same order.
            m_CommanderJob.SetText();
        }
        
        if(m_CommanderName != null)
        {
            m_CommanderName.m_Text = data.m_Commander.name;
            m_CommanderName.SetText();
        }
    }
	
}
