/*
 * Builds the card image shown inside the monster card window. OpenWindow drops any full-size view,
 * stores the monster and font server, and then builds a scaled card sprite under this transform.
 * It adds the parameter overlay, an optional level-up marker, the texture chosen by edition, and a
 * clear button strip beside the card. Every frame, Update refreshes the overlay and shows the
 * marker only while status points remain. OpenFullSizeSprite places a larger copy that reuses the
 * card's texture. Its full-covering clear button calls CloseFullSizeSprite by name, which destroys
 * the copy and releases m_Lock.
 */
using UnityEngine;

public class MonsterCardWindowInnerScript : MonoBehaviour
{
	private SIM_Monster m_Monster;
	private MonsterCardSystemFontServerScript m_SystemFontServer;
	
	private GameObject m_CardSprite;
	private PackedSprite m_LevelUpSprite;
	private GameObject m_FullSizeSprite;
	private MonsterCardWindowCardParamScript m_CardParamScript;
	
	/// <summary>
	/// Set while a full-size copy is open and cleared by CloseFullSizeSprite, so a second copy
	/// cannot be stacked on the first.
	/// </summary>
	private bool m_Lock;
	/// <summary>
	/// Size value from the monster database, stored by setupCardSprite. It stays 0 until that runs,
	/// and 0 is treated as a small card.
	/// </summary>
	private int m_CardSize;
	
	private void Update()
	{
		// In bonus view no level-up marker is created, so both branches return early and only the
		// overlay is refreshed.
		if (m_Monster != null) {
			if (m_CardParamScript != null) {
				m_CardParamScript.Initialize(m_Monster, m_SystemFontServer);
			}
			
			if (m_Monster.statusPoint != null && m_Monster.statusPoint.remain > 0) {
				if (m_LevelUpSprite == null) {
					return;
				}

				m_LevelUpSprite.SetColor(Color.white);
			} else {
				if (m_LevelUpSprite == null) {
					return;
				}

				m_LevelUpSprite.SetColor(Color.clear);
			}
		}
	}

	public void OpenWindow(SIM_Monster monster, MonsterCardSystemFontServerScript systemFontServer, bool view_bonus)
	{
		// Any full-size copy left from a previous monster is removed before the new card is built.
		CloseFullSizeSprite();
		
		m_Monster = monster;
		m_SystemFontServer = systemFontServer;
	
		setupCardSprite(view_bonus);
	}
	
	public void CloseWindow()
	{
		CloseFullSizeSprite();
	}

	private void setupCardSprite(bool view_bonus)
	{
		// Unused assets are unloaded and a collection is forced before the card prefab is loaded.
		// This costs a pause on every open.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		MonsterDataBase.Monster monster = AppGlobal.GetMonster(m_Monster.m_id);
		m_CardSize = monster.size;
		
		m_CardSprite = instantiateCardSprite(monster.size);
		m_CardSprite.transform.parent = transform;
		m_CardSprite.transform.position = transform.position;

		// Size 0 cards are shown at 0.45, and every other size at 0.67.
		if (monster.size == 0) {
			m_CardSprite.transform.localScale = new Vector3(0.45f, 0.45f, 1.0f);
		} else {
			m_CardSprite.transform.localScale = new Vector3(0.67f, 0.67f, 1.0f);
		}

		m_CardParamScript = m_CardSprite.GetComponent<MonsterCardWindowCardParamScript>();
		m_CardParamScript.Initialize(m_Monster, m_SystemFontServer);
		
		if (!view_bonus) {
			m_LevelUpSprite = instantiateLevelUpSprite();
			
			if (m_Monster.statusPoint != null && m_Monster.statusPoint.remain > 0)	{
				m_LevelUpSprite.SetColor(Color.white);
			} else {
				m_LevelUpSprite.SetColor(Color.clear);
			}
		}
		
		MonsterCardWindowCardSpriteScript monsterCardSprite = m_CardSprite.GetComponent<MonsterCardWindowCardSpriteScript>();

		int t_id;
		// A monster with an edition uses the database's edition texture id instead of the plain
		// one.
		if (m_Monster.edition != null) {
			t_id = monster.edi_t_id;
		} else {
			t_id = monster.t_id;
		}

		monsterCardSprite.Initialize(t_id);
		
		SimpleSprite cardSpirte = m_CardSprite.GetComponent<SimpleSprite>();
		float cardScale = m_CardSprite.transform.localScale.x;
		
		// The button is a child of the scaled card with local scale 1, so a width of 552/scale
		// gives 552 world units. Translate moves it along the card's rotated axes without the
		// scale. For example, a card 600 wide at 0.45 is 270 wide, so px is (270+552)/2 = 411.
		// With both centered, the button's left edge then meets the card's right edge. The empty
		// method name attaches no callback.
		createDummyButton(
			"Dummy Sprite Button",
			552.0f / cardScale,
			16.0f,
			m_CardSprite,
			(cardSpirte.width * cardScale + 552.0f) * 0.5f,
			0.0f,
			0.0f,
			string.Empty);
	}
	
	private void OpenFullSizeSprite()
	{
		// Returns while a copy is open. Only CloseFullSizeSprite clears the lock.
		if (m_Lock) {
			return;
		}
		
		m_Lock = true;
		
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(m_Monster.m_id);
		
		m_FullSizeSprite = instantiateCardSprite(monster.size);
		
		// Small cards are turned 270 degrees about z. The copy is not parented, so it keeps its
		// prefab scale.
		if (monster.size == 0) {
			m_FullSizeSprite.transform.Rotate(0.0f, 0.0f, 270.0f);
		}
		
		m_FullSizeSprite.transform.Translate(0.0f, 0.0f, -5.0f);
		
		MonsterCardWindowCardSpriteScript new_card_sprite = m_FullSizeSprite.GetComponent<MonsterCardWindowCardSpriteScript>();
		MonsterCardWindowCardSpriteScript current_card_sprite = m_CardSprite.GetComponent<MonsterCardWindowCardSpriteScript>();
		// The texture already on the shown card is reused rather than loaded again by id.
		new_card_sprite.Initialize(current_card_sprite.Texture);

		MonsterCardWindowCardParamScript new_card_param = m_FullSizeSprite.GetComponent<MonsterCardWindowCardParamScript>();
		new_card_param.Initialize(m_Monster, m_SystemFontServer);

		createDummyButton(
			"Close Full Size Sprite Button",
			1024.0f,
			1024.0f,
			m_FullSizeSprite,
			0.0f,
			0.0f,
			-0.1f,
			"CloseFullSizeSprite");
	}
	
	/// <summary>
	/// Destroying the copy also removes its child close button. The lock is cleared even when no
	/// copy exists.
	/// </summary>
	private void CloseFullSizeSprite()
	{
		if (m_FullSizeSprite != null) {
			Destroy(m_FullSizeSprite);
			m_FullSizeSprite = null;
		}
		
		m_Lock = false;
	}
	
	private GameObject instantiateCardSprite(int size)
	{
		Object window_obj = null;
		// Size 1 loads the L prefab, and any other value, including 0, loads the S prefab.
		if (size == 1) {
			window_obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardFullSizeLSpritePrefab");
		} else {
			window_obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardFullSizeSSpritePrefab");
		}
		
		return Instantiate(window_obj) as GameObject;
	}
	
	private PackedSprite instantiateLevelUpSprite()
	{
		Object level_up_obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardLevelUpSpritePrefab2");
		
		GameObject level_up = Instantiate(level_up_obj) as GameObject;
		
		// The marker is placed in the card's space. The final local position sets y to -140 or
		// -160 and z to -0.5, depending on size.
		level_up.transform.parent = m_CardSprite.transform;
		level_up.transform.position = m_CardSprite.transform.position;
		level_up.transform.Translate(0.0f, 0.0f, -0.4f);

		if (AppGlobal.GetMonster(m_Monster.m_id).size == 1) {
			level_up.transform.localPosition = new Vector3(level_up.transform.localPosition.x, -140.0f, -0.5f);
			level_up.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
		} else {
			level_up.transform.localPosition = new Vector3(level_up.transform.localPosition.x, -160.0f, -0.5f);
			level_up.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
		}

		return level_up.GetComponent<PackedSprite>();
	}
	
	private void createDummyButton(
		string name,
		float width,
		float height,
		GameObject parent,
		float px,
		float py,
		float pz,
		string methodToInvoke)
	{
		GameObject dummy_button = new GameObject(name);		
		UIButton button = dummy_button.AddComponent<UIButton>();
		button.width = width;
		button.height = height;
		button.autoResize = true;
		button.SetColor(Color.clear);
		
		// Only a non-empty name wires a callback, which is invoked on this script.
		if (methodToInvoke != string.Empty) {
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = methodToInvoke;
		}

		// The button copies the parent's layer and rotation so it sits on the card's plane. It is
		// then offset by px, py, pz along those rotated axes.
		dummy_button.layer = parent.layer;
		dummy_button.transform.parent = parent.transform;
		dummy_button.transform.position = parent.transform.position;
		dummy_button.transform.rotation = parent.transform.rotation;
		dummy_button.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		dummy_button.transform.Translate(px, py, pz);
		
		MeshRenderer renderer = dummy_button.GetComponent<MeshRenderer>();
		renderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
	}

	public int GetCardSize()
	{
		return m_CardSize;
	}
}
