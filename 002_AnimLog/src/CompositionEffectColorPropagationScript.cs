/*
 * Keeps every visible child sprite tinted with twice the _TintColor of a source object's material.
 * Start reads the material, caches all SpriteRoot components under this object including inactive
 * ones, and applies the color once. Update re-reads the tint each frame and reapplies it only when
 * it has changed. Sprites whose alpha is zero are skipped.
 */
using UnityEngine;

public class CompositionEffectColorPropagationScript : MonoBehaviour
{
    public GameObject       m_SourceGameObject;
    private Material        m_SourceMaterial;
    private SpriteRoot[]    m_ChildSpriteArray;
    private Color           m_PrevColor = Color.white;

    void Start()
    {
        MeshRenderer mr = m_SourceGameObject.GetComponent<MeshRenderer>();
        m_SourceMaterial = mr.material;
        m_PrevColor = m_SourceMaterial.GetColor("_TintColor");
        m_ChildSpriteArray = gameObject.GetComponentsInChildren<SpriteRoot>(true);

		// Doubling brightens the tint: for example, (0.5, 0.5, 0.5, 0.5) becomes (1, 1, 1, 1), and
		// any component above 0.5 ends up above 1.
		Color add_color = m_PrevColor * 2.0f;

        foreach (SpriteRoot childSprite in m_ChildSpriteArray)
        {
            if (childSprite.Color.a > 0.0f)
            {
                childSprite.Color = add_color;
            }
        }
    }
    void Update()
    {
        Color color = m_SourceMaterial.GetColor("_TintColor");
        if (m_PrevColor != color)
        {
            m_PrevColor = color;

			Color add_color = m_PrevColor * 2.0f;
	        foreach (SpriteRoot childSprite in m_ChildSpriteArray)
            {
                // If a tint with zero alpha has been applied, those sprites now have zero alpha
                // and are skipped on all later changes.
                if (childSprite.Color.a > 0.0f)
                {
                    childSprite.Color = add_color;
                }
            }
        }
    }
}
