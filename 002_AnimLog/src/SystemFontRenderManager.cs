/*
 * Collects text requests from SimpleSpriteSystemFontUV sprites and renders them all into one
 * shared texture. AddText queues the string, alignment, size, wrapping width and pixel position,
 * and gives the sprite this object's material. RenderString rebuilds the texture, draws every
 * queued entry, and sets each sprite to the area its text occupies. The queue persists until
 * ClearStringList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class SystemFontRenderManager : MonoBehaviour
{
    /// <summary>
    /// Shared by all managers and never reset, so ids stay unique across instances.
    /// </summary>
    private static uint m_InclimentUniqueID = 0;

    public class StringData
    {
        public uint m_Id;	
        public string m_String;
        public FontRenderTexture.EAlign m_Align;
        public float m_Size;
        public float m_WrappingWidth;
        /// <summary>
        /// Top-left corner of the string's area in texture pixels; m_WH receives the measured size
        /// during rendering.
        /// </summary>
        public Vector2 m_UV;
        public Vector2 m_WH;
        public SimpleSpriteSystemFontUV m_Sprite;
    }
    /// <summary>
    /// Texture size in pixels; fractions are dropped when it is cast to int.
    /// </summary>
    public Vector2 m_TextAreaSize=Vector2.zero;
    private FontRenderTexture m_TextArea;
    private List<StringData> m_StringList;
    void Awake()
    {
        m_StringList = new List<StringData>();
    }
    /// <summary>
    /// 文字描画用テクスチャの削除
    /// </summary>
    public void DestroyTextArea()
    {
        if (m_TextArea != null)
        {
            m_TextArea.DestroyTexture();
            m_TextArea = null;
        }
    }
    void OnDestroy()
    {
		DestroyTextArea();
    }
    /// <summary>
    /// テキスト用テクスチャの再生成
    /// </summary>
    public void InitializeTextSettings()
    {
        //設定変更時に呼ぶ
        DestroyTextArea();

        m_TextArea = FontRenderTexture.Create();
        m_TextArea.CreateTexture((int)m_TextAreaSize.x, (int)m_TextAreaSize.y);
        // Sprites added through AddText receive this same material, so they all show the new
        // texture.
        GetComponent<MeshRenderer>().material.mainTexture = m_TextArea.texture;
    }

    /// <summary>
    /// 描画したい文字列をリクエストする
    /// </summary>
    /// <param name="sprite"></param>
    public void AddText(SimpleSpriteSystemFontUV sprite)
    {
        StringData data = new StringData();
        data.m_Id = m_InclimentUniqueID;
        m_InclimentUniqueID++;
        if (sprite.m_TranslateText)
        {
			sprite.SetTranslateText();
        }
        data.m_String = sprite.m_Text;
        data.m_Align = sprite.m_Align;
        data.m_Size = sprite.m_FontSize;
        data.m_WrappingWidth = sprite.m_WrappingWidth;
        data.m_UV[0] = sprite.m_UV[0];
        data.m_UV[1] = sprite.m_UV[1];
        // The sprite shares the canvas material, so it shows the text texture once RenderString
        // has drawn into it.
        sprite.gameObject.GetComponent<MeshRenderer>().material = GetComponent<MeshRenderer>().material;////textcanvasのマテリアルを割り当てる
        data.m_Sprite = sprite;

        m_StringList.Add(data);
    }

    /// <summary>
    /// 描画リストをすべて取り除く
    /// </summary>
    public void ClearStringList()
    {
        m_StringList.Clear();
    }

    /// <summary>
    /// 描画リクエストした文字列をテクスチャに描画する
    /// </summary>
    public void RenderString()
    {
        // Each render destroys and recreates the texture and its Java object, so nothing from an
        // earlier render survives and every queued string is drawn again.
        InitializeTextSettings();

        m_TextArea.BeginDraw();

        //キャッシュ
        UTF8Encoding tUTF8 = new UTF8Encoding(true);

        foreach (StringData data in m_StringList)
        {
            //UTF8byteに変更後にUTF8Stringに変換し直さないと二度目に設定した文字が描画されなかった
            byte[] tUTF8Bytes = tUTF8.GetBytes(data.m_String);
            string tUTF8String = tUTF8.GetString(tUTF8Bytes);


            // Text is always drawn white, whatever colour was requested.
            m_TextArea.SetFontColorARGB(255, 255, 255, 255);
            m_TextArea.SetFontBold(data.m_Size);
            m_TextArea.SetAlign(data.m_Align);
            // A zero width skips the call, so no wrapping width is sent for this entry.
            if (data.m_WrappingWidth != 0)
            {
                m_TextArea.SetWrappingWidth(data.m_WrappingWidth);
            }
            float width, height;
            m_TextArea.GetStringSize(tUTF8String, out width, out height);
            //位置の変更
            float x = data.m_UV[0];
            float y = data.m_UV[1];
            // Moves the draw point to the alignment anchor inside the box that starts at m_UV,
            // keeping the text's top-left at m_UV. For example, with m_UV (100, 40), width 60 and
            // height 20, ALIGN_CENTER_MIDDLE draws at (130, 50).
            switch (data.m_Align)
            {
                case  FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
                    break;
                case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:
                    y += (height * 0.5f);
                    break;
                case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:
                    y += height;
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_TOP:
                    x += (width * 0.5f);
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE:
                    x += (width * 0.5f);
					y += (height * 0.5f);
                    break;
                case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM:
                    x += (width * 0.5f);
                    y += height;
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:
                    x += width;
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:
                    x += width;
                    y += (height * 0.5f);
                    break;
                case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:
                    x += width;
                    y += height;
                    break;
            }
            m_TextArea.DrawString(tUTF8String, x, y);
 

            data.m_WH[0] = width;
            data.m_WH[1] = height;

            //UVを変更
            SimpleSprite sp = data.m_Sprite.gameObject.GetComponent<SimpleSprite>();
            if (sp)
            {
                sp.SetPixelToUV((int)m_TextAreaSize.x, (int)m_TextAreaSize.y);
                sp.SetSize(width, height);
                sp.SetPixelDimensions(data.m_WH);

                // The lower edge is m_UV's y plus the height, because pixel y grows downward in
                // this texture.
                sp.SetLowerLeftPixel(new Vector2(data.m_UV[0], data.m_UV[1] + height));
            }
        }

        // Copies the finished canvas into the texture once, after every string is drawn.
        m_TextArea.EndDraw();
    }
}
