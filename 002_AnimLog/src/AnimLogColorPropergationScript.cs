/*
 * Copies the colour of this object's PackedSprite to every SpriteRoot under it, with alpha scaled
 * by m_Alpha, and keeps them in sync. Start caches the source and the children, and Update
 * reapplies the colour only when the source changes.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogColorPropergationScript : MonoBehaviour
{
    protected PackedSprite m_ColorSrc = null;
    protected SpriteRoot[] m_ChildSprites;

    // Serialize Field
    public float m_Alpha = 1.0f;

    protected Color m_PrevColor;

    private void SetColor(Color setColor)
    {
        Color c = new Color(setColor.r, setColor.g, setColor.b, setColor.a * m_Alpha);
        for (int i = 0; i < m_ChildSprites.Length;++i )
        {
            // The source is skipped because GetComponentsInChildren also returns this object's own
            // sprite; a source alpha of 0.8 with m_Alpha 0.5 gives the children 0.4.
            if (m_ColorSrc == m_ChildSprites[i])
            {
                continue;
            }
            m_ChildSprites[i].Color = c;
        }
    }


    private void Start()
    {
        m_ColorSrc = GetComponent<PackedSprite>();
        m_ChildSprites = GetComponentsInChildren<SpriteRoot>();
        m_PrevColor = m_ColorSrc.Color;
        SetColor(m_PrevColor);
    }

    private void Update()
    {
        if (m_ColorSrc.Color == m_PrevColor)
        {
            return;
        }
        m_PrevColor = m_ColorSrc.Color;
        SetColor(m_PrevColor);
    }
}
