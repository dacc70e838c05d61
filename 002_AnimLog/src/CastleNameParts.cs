/*
 * Stretches a three-piece name background to a given width. The middle piece is scaled
 * horizontally, and the left and right caps are moved out to its edges. Set is the only entry
 * point and takes the text width.
 */
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
public class CastleNameParts : MonoBehaviour
{
	/*==========================================================================*/
	/*  ENUM                                                                    */
	/*==========================================================================*/
	// (none)
	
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
	protected const float BG_WIDTH = 16.0f;
	
	// public
	public PackedSprite m_left;
	public PackedSprite m_right;
	public PackedSprite m_middle;
	
	// private static
	// (none)
	
	// private
	// (none)
	
	// property
	// (none)
	
	/*==========================================================================*/
	/*  FUNCTION                                                                */
	/*==========================================================================*/
	/*--------------------------------------------------------------------------*/
	// public
	public void Set(float w_size)
	{
		// With the 16-unit mesh, each cap's centre sits 8 units beyond an edge of the middle
		// piece. Example: w_size 100 gives center 58 and scale 6.25, so the middle spans -50 to 50
		// and the caps sit at -58 and 58.
		float center = w_size / 2.0f + 8.0f; // 半分に8足した値が左右の中心点
		float scale = w_size / BG_WIDTH; // メッシュは16 x 16なので16で割ると倍率
		
		m_middle.gameObject.transform.localScale = new Vector3(scale, 1.0f, 1.0f);
		
		// The right cap reuses the left cap's y and z, so both caps end up at the left cap's
		// height and depth.
		Vector3 pos = m_left.gameObject.transform.localPosition;
		m_left.gameObject.transform.localPosition = new Vector3(-center, pos.y, pos.z);
		m_right.gameObject.transform.localPosition = new Vector3(center, pos.y, pos.z);
	}
}
