/*
 * Defines the contract for drawing system-font text into a texture. Allocate the texture with
 * CreateTexture and clear it with BeginDraw. Then set colour, size, alignment and wrapping, and
 * draw or measure strings. Finally, EndDraw pushes the result into the texture. Create returns the
 * Android implementation.
 */
using UnityEngine;
public abstract class FontRenderTexture
 {
    /// <summary>
    /// The Android implementation sends these members to Java as their numeric value, so their
    /// order fixes the codes the Java side receives.
    /// </summary>
    public enum EAlign
    {
        ALIGN_LEFT_TOP,
        ALIGN_CENTER_MIDDLE,
        ALIGN_RIGHT_TOP,
        ALIGN_LEFT_BOTTOM,
        ALIGN_RIGHT_BOTTOM,
        ALIGN_CENTER_TOP,
        ALIGN_CENTER_BOTTOM,
        ALIGN_LEFT_MIDDLE,
        ALIGN_RIGHT_MIDDLE,
        ALIGN_MAX,
    };
    abstract public Texture texture { get; }

    abstract public int  CreateTexture(int w, int h);
    abstract public bool IsCreatedTexture();
    abstract public void DestroyTexture();

    abstract public void BeginDraw();
    abstract public void EndDraw();
    abstract public void ReRenderTexture();

    abstract public void DrawString(string str, float x, float y);
    abstract public void GetStringSize(string str, out float width, out float height);

    abstract public void SetFontColorARGB(int a, int r, int g, int b);
    abstract public void SetFontSize(float size);
    abstract public void SetFontBold(float size);
    abstract public void SetFontItalic(float size);
    abstract public void SetAlign(EAlign align);
    abstract public void SetWrappingWidth(float w);

    static public FontRenderTexture Create()
    {
        return new FontRenderTextureAndroid();
    }
}
