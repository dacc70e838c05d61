/*
 * Mirrors a source sprite's color onto a fixed list of text sprites set in the Inspector. Start
 * copies the color once, and Update copies it again only when it differs from the last value seen.
 * Texts with zero alpha are skipped. Unlike the material-based propagation script, the color is
 * copied unchanged, not doubled.
 */
using UnityEngine;

public class CompositionEffectTextColorPropagationScript : MonoBehaviour
{
    public SpriteRoot       m_SourceSprite;
    public SpriteText[]     m_ChildSpriteArray;
    private Color           m_PrevColor = Color.white;

    void Start()
    {
        m_PrevColor = m_SourceSprite.Color;
        foreach (SpriteText childSprite in m_ChildSpriteArray)
        {
            if (childSprite.Color.a > 0.0f)
            {
                childSprite.Color = m_PrevColor;
            }
        }
    }
    void Update()
    {
        Color color = m_SourceSprite.Color;
        if (m_PrevColor != color)
        {
            m_PrevColor = color;
            foreach (SpriteText childSprite in m_ChildSpriteArray)
            {
                if (childSprite.Color.a > 0.0f)
                {
                    childSprite.Color = m_PrevColor;
                }
            }
        }
    }
}
