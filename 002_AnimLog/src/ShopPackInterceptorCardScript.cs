//
//  ShopPackInterceptorCardScript.cs
//

using UnityEngine;
using System;

public class ShopPackInterceptorCardScript : MonoBehaviour
{
	public SpriteText m_TextDamage;
	public MonsterCardInitBonusViewScript m_InitBonus;
	public GameObject m_PrefabCard;
	/// <summary>
	/// Kept so the tap callback receiver can read which gacha entry this card shows.
	/// </summary>
	public SIM_ShopPackGachaExec.Array m_Data;
	
	private System.Action<ShopPackInterceptorCardScript> m_TappedCallback;
	
	public void Init(SIM_ShopPackGachaExec gacha, SIM_ShopPackGachaExec.Array data, System.Action<ShopPackInterceptorCardScript> callback)
	{
		m_Data = data;
		m_TappedCallback = callback;
		
		// ダメージテキスト
		ushort mltblid;
		// Effect 0 and any unlisted value share text 2227. Base damage and multiplier are filled
		// into the chosen template.
		switch (data.effect)
		{
		case 0:
		default:
			mltblid = 2227;
			break;
		case 1:
			mltblid = 2228;
			break;
		case 2:
			mltblid = 2229;
			break;
		case 3:
			mltblid = 2230;
			break;
		}
		string damageTag = MLTable.GetString(mltblid);
		damageTag = damageTag.Replace("[VALUE_01]", data.damage_base.ToString());
		damageTag = damageTag.Replace("[VALUE_02]", data.effect_mul.ToString());
		m_TextDamage.Text = damageTag;
		// A mode_exec of 1 colours the damage text red. Any other value uses yellow.
		switch(gacha.boss.mode_exec)
		{
		case 1:
			//討伐
			m_TextDamage.Color = new Color32(255, 0, 0, 255);
			break;
		default:
			//通常
			m_TextDamage.Color = new Color32(255, 216, 0, 255);
			break;
		}

		// カード設定
		GameObject obj = Instantiate(m_PrefabCard) as GameObject;
		// A missing instance or initializer returns early, skipping the button sizing and the
		// bonus icon update.
		if (obj == null)
		{
			return;
		}
		
		CardMonsterInitializeScript script = obj.GetComponent<CardMonsterInitializeScript>();
		if (script == null)
		{
			return;
		}
		
		script.Initialize(data.monster, CardMonsterInitializeScript.Display.Shop);
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		
		// Collects the largest width and height over all sprites in the card, which may come from
		// different sprites.
		float Width = 0;
		float Height = 0;
		SpriteRoot[] Sprites = obj.GetComponentsInChildren<SpriteRoot>();
		for (int i = 0; i < Sprites.Length; ++i)
		{
			Width = Math.Max(Width, Sprites[i].width);
			Height = Math.Max(Height, Sprites[i].height);
		}
		
		// ボタンサイズ調整
		UIButton btn = GetComponentInChildren<UIButton>();
		// The button only grows, never shrinks. For example, sprites at most 100x140 and a 120x80
		// button give a 120x140 button.
		if (btn != null)
		{
			Width = Math.Max(Width, btn.width);
			Height = Math.Max(Height, btn.height);
			btn.width = Width;
			btn.height = Height;
		}
		
		m_InitBonus.UpdateView(data.monster);
		m_InitBonus.AdjustIcon(script.IsSizeS());
	}
	
	private void Tap()
	{
		// Passes this card to the callback, which can then read m_Data.
		if (m_TappedCallback != null)
		{
			m_TappedCallback(this);
		}
	}
}
