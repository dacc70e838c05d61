/*
 * Shows one shop pack entry: it loads the pack image as the icon, lays out up to two lines of info
 * text, and greys the icon unless the entry is selected and drawable. Init must run first, because
 * SetSelectState reads the stored pack data.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackScript : MonoBehaviour {

	protected ShopPackData		m_data;
	public ShopPackData			data{ get {return m_data;} }

	// Obj
	public SimpleSprite m_Icon;
	public PackedSprite m_InfoBG;
	public SystemText_Active2Script m_InfoText1;
	public SystemText_Active2Script m_InfoText2;

	/// <summary>
	/// Returns false only when an icon object is set and the pack texture cannot be loaded; the
	/// info text is then left unset.
	/// </summary>
	public bool Init(ShopPackData data)
	{
		m_data = data;
		
		if (m_Icon) {
			Object objTexRes = null;
			string path = m_data.Image;
			string textureName = string.Format("Pack/{0}", path);
			objTexRes = ResourceManager.Load(textureName, typeof(Texture2D));
			if (objTexRes == null) {
				return false;
			}
			if (objTexRes != null)
			{
				Texture2D tex = objTexRes as Texture2D;
				int original_height = 0;
				// Textures up to 214 wide are treated as 214 high, wider ones as 256, and both
				// sizes are scaled by 214/256. For example, width 200 gives 167 by 178, and width
				// 256 gives 214 by 214.
				if (tex.width <= 214) {
					original_height = 214;
				} else {
					original_height = 256;
				}
				int size_x = tex.width * 214 / 256;
				int size_y = original_height * 214 / 256;
				m_Icon.SetSize(size_x, size_y);
				m_Icon.SetPixelToUV(tex.width, tex.height);
				m_Icon.SetLowerLeftPixel(0, tex.height);
				m_Icon.SetPixelDimensions(tex.width, tex.height);
				m_Icon.SetTexture(tex);
				m_Icon.UpdateUVs();
			}
		}

		// One line centres the first text between both text positions and hides the second. Two or
		// more lines show the first two lines only, and any further lines are dropped.
		if (m_data.InfoMessage.Length > 0) {
			m_InfoBG.gameObject.SetActive(true);
			string processed = HTMLUtility.ProcessNewLine(m_data.InfoMessage);
			char splitter = '\n';
			string[] tmp_split = processed.Split(splitter);
			if (tmp_split.Length <= 1) {
				// 1行だけ
				m_InfoText1.Text = processed;
				Vector3 pos = (m_InfoText1.transform.localPosition + m_InfoText2.transform.localPosition) / 2.0f;
				m_InfoText1.transform.localPosition = pos;
				m_InfoText2.transform.localScale = Vector3.zero;
				m_InfoText1.gameObject.SetActive(true);
				m_InfoText2.gameObject.SetActive(false);
			} else {
				m_InfoText1.Text = tmp_split[0];
				m_InfoText2.Text = tmp_split[1];
				m_InfoText1.gameObject.SetActive(true);
				m_InfoText2.gameObject.SetActive(true);
			}
		} else {
			m_InfoBG.transform.localScale = Vector3.zero;
			m_InfoBG.gameObject.SetActive(false);
			m_InfoText1.gameObject.SetActive(false);
			m_InfoText2.gameObject.SetActive(false);
		}

		SetSelectState(false);

		return true;
	}

	/// <summary>
	/// Grey when not selected, or when selected but the pack is not drawable; white only when
	/// selected and drawable, or when no data is set.
	/// </summary>
	public void SetSelectState(bool state)
	{
		Color color = Color.white;
		if (state) {
			if (m_data != null && m_data.Drawable() == false) {
				color = Color.grey;
			} else {
				color = Color.white;
			}
		} else {
			color = Color.grey;
		}

		if (m_Icon) {
			m_Icon.Color = color;
		}
	}
}
