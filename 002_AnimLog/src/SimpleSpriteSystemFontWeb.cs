/*
 * Draws a string as a run of coloured segments. After ParseText, each entry in m_DrawUnits gets
 * its own colour and is drawn at the current point, which then moves right by the segment's
 * measured width.
 */
using UnityEngine;
using System.Text;

public class SimpleSpriteSystemFontWeb : SimpleSpriteSystemFont {
    public static bool tag_test = true;

    public override void AddText(Vector2 _pos, string _str, Color32 _col, FontRenderTexture.EAlign _align, SimpleSpriteSystemFont.FontStyle _font_style, float _font_size, float _wrapping_width)
    {
        ParseText(_str, _col);

        UTF8Encoding tUTF8 = new UTF8Encoding(true);
        Vector2 topLeft = _pos;
        foreach (DrawUnit tDrawUnit in m_DrawUnits) {
            TextArea.SetFontColorARGB(tDrawUnit.col.a, tDrawUnit.col.r, tDrawUnit.col.g, tDrawUnit.col.b);
            TextArea.SetFontBold(_font_size);
            TextArea.SetAlign(_align);
            TextArea.SetWrappingWidth(_wrapping_width);
            string tUTF8String = tUTF8.GetString(tUTF8.GetBytes(tDrawUnit.text));
            TextArea.DrawString(tUTF8String, topLeft.x, topLeft.y);
            float width = 0.0f;
            float height = 0.0f;
            TextArea.GetStringSize(tUTF8String, out width, out height);
            // Only x advances, so all segments share one line: starting at x 10, widths 40 and 25
            // put the next segments at 50 and then 75.
            topLeft.x += width;
        }
    }
}
