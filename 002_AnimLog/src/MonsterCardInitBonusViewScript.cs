/*
 * Shows up to three bonus plates on a monster card (skill level, awake experience, initial status
 * points), each a sprite with a child text, and places them for icon, detail or mini-icon layouts.
 * The Update methods set visibility first and then write the number, because text is only written
 * into a plate that is active; the Adjust methods only move plates and their texts.
 */
using UnityEngine;

public class MonsterCardInitBonusViewScript : MonoBehaviour
{
	[SerializeField]
	protected PackedSprite spriteBonusSkill;

	[SerializeField]
	protected PackedSprite spriteBonusAwake;

	[SerializeField]
	protected PackedSprite spriteBonusStatus;

	public MonsterCardInitBonusViewScript()
	{
	}

	protected void UpdateView(PackedSprite _plate_sprite, int _value)
	{
		if (_plate_sprite.gameObject.activeSelf) 
		{
			SpriteText a = _plate_sprite.GetComponentInChildren<SpriteText>();
			if (a != null) 
			{
				a.Text = _value.ToString();
			}
		}
	}

	/// <summary>
	/// Forces a plate visible with the fixed value 88, to check a layout.
	/// </summary>
	protected void UpdateViewTest(PackedSprite _target_sprite)
	{
		if (_target_sprite != null) 
		{
			_target_sprite.gameObject.SetActive(true);
			this.UpdateView(_target_sprite, 88);
		}
	}

	public void UpdateViewTest()
	{
		this.UpdateViewTest(this.spriteBonusSkill);
		this.UpdateViewTest(this.spriteBonusAwake);
		this.UpdateViewTest(this.spriteBonusStatus);
	}

	public void UpdateViewStatusPoint(SIM_Monster _monster)
	{
		this.UpdateViewStatusPoint((_monster.statusPoint == null) ? 0 : _monster.statusPoint._init);
	}

	public void UpdateViewStatusPoint(int _status_point)
	{
		this.spriteBonusStatus.gameObject.SetActive(_status_point > 0);
		this.UpdateView(this.spriteBonusStatus, _status_point);
	}

	/// <summary>
	/// The skill plate appears only when the first skill's level is above 1, and the awake plate
	/// only when awake experience is above 0; when skills is not null it must hold at least one
	/// entry.
	/// </summary>
	public void UpdateView(SIM_Monster _monster)
	{
		int a = (_monster.skills == null) ? 0 : _monster.skills[0].lv;
		this.spriteBonusSkill.gameObject.SetActive(a > 1);
		this.UpdateView(this.spriteBonusSkill, a);
		int b = (_monster.uniqData == null) ? 0 : _monster.uniqData.awake_exp;
		this.spriteBonusAwake.gameObject.SetActive(b > 0);
		this.UpdateView(this.spriteBonusAwake, b);
		this.UpdateViewStatusPoint(_monster);
	}

	protected void AdjustPlate(PackedSprite _plate, float _x, float _y, float _text_x, float _text_y)
	{
		if (_plate != null) 
		{
			// The z of -0.1 offsets the plate, and its text, from their parents in depth.
			_plate.transform.localPosition = new Vector3(_x, _y, -0.1f);
			SpriteText a = _plate.GetComponentInChildren<SpriteText>();
			if (a != null) 
			{
				a.transform.localPosition = new Vector3(_text_x, _text_y, -0.1f);
			}
		}
	}

	/// <summary>
	/// Places the three plates side by side at x1, x2 and x3 on one y, with each text centred on
	/// its plate.
	/// </summary>
	protected void AdjustVertical(float _x1, float _x2, float _x3, float _y)
	{
		this.AdjustPlate(this.spriteBonusSkill, _x1, _y, 0.0f, 0.0f);
		this.AdjustPlate(this.spriteBonusAwake, _x2, _y, 0.0f, 0.0f);
		this.AdjustPlate(this.spriteBonusStatus, _x3, _y, 0.0f, 0.0f);
	}

	/// <summary>
	/// Stacks the three plates at one x and three y values, moving each text 48 right and 2 down
	/// from its plate.
	/// </summary>
	protected void AdjustHorizon(float _x, float _y1, float _y2, float _y3)
	{
		this.AdjustPlate(this.spriteBonusSkill, _x, _y1, 48.0f, -2.0f);
		this.AdjustPlate(this.spriteBonusAwake, _x, _y2, 48.0f, -2.0f);
		this.AdjustPlate(this.spriteBonusStatus, _x, _y3, 48.0f, -2.0f);
	}

	public void AdjustIcon(bool _is_card_s)
	{
		if (_is_card_s) 
		{
			this.AdjustVertical(-34.0f, 0.0f, 34.0f, -12.0f);
		}
		else 
		{
			this.AdjustVertical(-50.0f, 0.0f, 50.0f, -12.0f);
		}
	}

	public void AdjustDetail(bool _is_card_s)
	{
		if (_is_card_s) 
		{
			this.AdjustHorizon(-50.0f, 50.0f, 10.0f, -30.0f);
		}
		else 
		{
			this.AdjustHorizon(-210.0f, 30.0f, -30.0f, -90.0f);
		}
	}

	public void AdjustMiniIcon()
	{
		this.AdjustVertical(-34.0f, 0.0f, 34.0f, -40.0f);
	}
}
