/*
 * Forwards each call to a Java object that draws on its own canvas, then copies that canvas into
 * the OpenGL texture behind a Unity Texture2D. The C# side keeps only the texture and the Java
 * handle. Font settings live on the Java object and carry over between DrawString calls.
 */
using UnityEngine;

public class FontRenderTextureAndroid : FontRenderTexture
{
    private Texture2D          m_texture;
    private AndroidJavaObject  m_javaobj;

    public override Texture texture {
    	get {
    		return m_texture;
    	}
    }

    public override int CreateTexture(int w, int h)
    {
        m_texture = new Texture2D(w, h, TextureFormat.RGBA32, false);
        m_texture.filterMode = FilterMode.Bilinear;

        // CreateTexture must run first, because every other method calls through this handle.
        m_javaobj = new AndroidJavaObject("jp.co.dorbetor.cs1.lormenia.SystemFontTexture");
        m_javaobj.Call("createTexture", w, h);
        return 0;
    }
    public override void DestroyTexture()
    {
        m_javaobj.Call("destroyTexture");
        m_javaobj = null;
        Object.DestroyImmediate(m_texture);
        m_texture = null;
    }
    public override void BeginDraw()
    {
        m_javaobj.Call("clearCanvas");
    }
    public override void EndDraw()
    {
        // The Java side writes into the GL texture by its native id, so the Texture2D must still
        // exist here.
        int textureId = m_texture.GetNativeTextureID();
        m_javaobj.Call("copyCanvasToGLTexture", textureId);
    }
    /// <summary>
    /// Copies the canvas again without clearing it, so the last drawn content is written back into
    /// the texture.
    /// </summary>
    public override void ReRenderTexture()
    {
    	int textureId = m_texture.GetNativeTextureID();
    	m_javaobj.Call("copyCanvasToGLTexture", textureId);
    }
    public override void DrawString(string str, float x, float y)
    {
        m_javaobj.Call("drawString", str, (float)x, (float)y);
    }
    public override void SetFontColorARGB(int a, int r, int g, int b)
    {
        m_javaobj.Call("setFontColor", a,r,g,b);
    }
    public override void SetFontSize(float size)
    {
        m_javaobj.Call("setFontSize", size);
    }
    public override void SetAlign(EAlign align)
    {
        // ToString("D") sends the decimal value as a string, e.g. ALIGN_CENTER_MIDDLE becomes "1".
        m_javaobj.Call("setAlign", align.ToString("D"));
    }

    public override bool IsCreatedTexture()
    {
        return false;
    }
    public override void SetWrappingWidth(float w)
    {
        m_javaobj.Call("setWrappingWidth", w);
    }

    public override void SetFontBold(float size)
    {
        m_javaobj.Call("setFontBold", size);
    }

    public override void SetFontItalic(float size)
    {
        m_javaobj.Call("setFontItalic", size);
    }
    public override void GetStringSize(string str,out float width,out float height)
	{
        // This call does the measuring and the two getters read the result back, so the three
        // calls must stay in this order.
        m_javaobj.Call("getStringSize", str);
        width  = m_javaobj.Call<float>("getStringSize_W");
        height = m_javaobj.Call<float>("getStringSize_H");
	}
}
