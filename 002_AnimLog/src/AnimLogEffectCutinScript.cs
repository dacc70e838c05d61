/*
 * Builds a skill cut-in. The supplied image is moved under the animation node, and the skill name
 * is drawn into the name node's font as a shadowed, outlined label. Then a character and name
 * animation pair is played according to the battle side.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectCutinScript : MonoBehaviour
{
	public GameObject	m_AnimationNode;

	public GameObject	m_SkillNameNode;

	public void
	Init(
	GameObject		image,
	string			name,
	Report.BTL_SIDE_KIND	side
	)
	{
		if (image != null){
			image.transform.parent = m_AnimationNode.transform;
			image.transform.localPosition = Vector3.zero;
			image.transform.localScale = Vector3.one;
			image.SetActive(true);
		}

		SimpleSpriteSystemFont font = m_SkillNameNode.GetComponent<SimpleSpriteSystemFont>();
		if (font != null){
			float TextSize = font.m_FontSize;
			float TextWidth = font.m_WrappingWidth;

			Vector2 TextPos = font.m_TextAreaSize;
			// The label is centred in the text area; for example, an area of 200 by 40 gives a
			// centre of (100, 20).
			Vector2 TextCenterPos = new Vector2(TextPos.x * 0.5f, TextPos.y * 0.5f);
			// The shadow is offset by a tenth of the font size on both axes, so a size of 20 draws
			// it 2 units off the centre.
			Vector2 OffsetScale = new Vector2(TextSize * 0.1f, TextSize * 0.1f);
			Vector2[] OffsetAxis = {
				new Vector2( 1.0f,  0.5f),
				new Vector2(-1.0f, -0.5f),
				new Vector2( 0.5f,  1.0f),
				new Vector2(-0.5f, -1.0f)
			};

			Color FontBackColor = new Color(0.25f, 0.25f, 0.25f, 1);
			Color FontOutlineColor = new Color(0.5f, 0.5f, 0.5f, 1);
			Color FontColor = Color.white;

			font.InitializeTextSettings();

			font.BeginDraw();
			// Text is added shadow first, then the four outline copies, and the white label last.
			font.AddText(TextCenterPos + OffsetScale, name, FontBackColor, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, TextSize, TextWidth);
			for (int i = 0; i < OffsetAxis.Length; ++i) {
				font.AddText(TextCenterPos + OffsetAxis[i], name, FontOutlineColor, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, TextSize, TextWidth);
			}
			font.AddText(TextCenterPos,               name, FontColor,     FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, TextSize, TextWidth);
			font.EndDraw();
		}

		// キャラクターは左右逆なので厳密に判定
		if (side == Report.BTL_SIDE_KIND.BTL_SIDE_ATTACK_ID){
			m_AnimationNode.animation.Play("skill_character_01");
			m_SkillNameNode.animation.Play("skill_name_01");
		}else{
			// Every side value other than BTL_SIDE_ATTACK_ID plays the _02 pair, not only the
			// opposite side.
			m_AnimationNode.animation.Play("skill_character_02");
			m_SkillNameNode.animation.Play("skill_name_02");
		}
	}

}
