/*
 * Places text on the system-font layer at the position of a SpriteText anchor object. The anchor's
 * corner setting becomes a FontRenderTexture alignment, and its local position is moved into a
 * top-left origin, Y-down frame. After the text is queued, the anchor's own mesh is hidden.
 */
using UnityEngine;

public class SysFontAnchor
{
    /*UIオブジェクトの表示・非表示を設定する*/
    static public void MeshEnable(GameObject obj, bool f)
    {
        MeshRenderer mr = obj.GetComponent<MeshRenderer>();
        // Objects without a MeshRenderer are left unchanged.
        if(mr) mr.enabled = f;
    }
    //SystemFont用に座標軸を変換する（Ｙ反転）
    static public Vector2 ChangeCoodinateAxis(Vector3 src, float width, float height)
    {
        Vector2 pos;
        // Shifts the origin from the centre to the top-left corner: with width 480 and height 320,
        // a point at (100, 50) becomes (340, 110).
        pos.x = width / 2.0f + src.x;
        pos.y = height / 2.0f - src.y;
        return pos;
    }
    static public void Draw(SimpleSpriteSystemFont sf, GameObject anchor, string str, float width, float height)
    {
        SpriteText textAnchor = anchor.GetComponent<SpriteText>();
        // Draw takes the colour from the anchor's SpriteText, while DrawColor lets the caller pass
        // one.
        DrawColor(sf, anchor, str, width,height, textAnchor.color);
    }
    static public void DrawColor(SimpleSpriteSystemFont sf, GameObject anchor,string str,float width,float height,Color col)
    {
        SpriteText textAnchor = anchor.GetComponent<SpriteText>();
		// Stays left-top for any anchor value the switch does not list.
		FontRenderTexture.EAlign offset = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
		switch( textAnchor.anchor ){
		case SpriteText.Anchor_Pos.Upper_Left:
			offset = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
			break;
		case SpriteText.Anchor_Pos.Upper_Center:
			offset = FontRenderTexture.EAlign.ALIGN_CENTER_TOP;
			break;
		case SpriteText.Anchor_Pos.Upper_Right:
			offset = FontRenderTexture.EAlign.ALIGN_RIGHT_TOP;
			break;
		case SpriteText.Anchor_Pos.Middle_Left:
			offset = FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Middle_Center:
			offset = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Middle_Right:
			offset = FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Lower_Left:
			offset = FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM;
			break;
		case SpriteText.Anchor_Pos.Lower_Center:
			offset = FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM;
			break;
		case SpriteText.Anchor_Pos.Lower_Right:
			offset = FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM;
			break;
		}
		
        Vector2 pos = ChangeCoodinateAxis(anchor.transform.localPosition, width, height);

        //文字を描画させる
        sf.AddText(pos, str, col, offset, textAnchor.characterSize);
        //オブジェクトを非表示にする
        MeshEnable(anchor, false);
    }
}
