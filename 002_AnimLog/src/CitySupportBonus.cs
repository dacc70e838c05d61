using System.Collections.Generic;

/// <summary>
/// What the support troops add to the town, from the town reply: the build bonus and, per tile
/// id, the crystal increase in percent.
/// </summary>
public class CitySupportBonus
{
	private float[]					m_BuildBonus = new float[0];
	private Dictionary<int, float>	m_CrystalBonus = new Dictionary<int, float>();


	public CitySupportBonus()
	{
	}

	/// <summary>
	/// Takes the bonuses of the town reply; entries for the same tile add up.
	/// </summary>
	public void Set(SIM_GotoCityData data)
	{
		m_BuildBonus = (data.support_build_bonus != null) ? data.support_build_bonus : new float[0];
		m_CrystalBonus.Clear();
		if (data.support_crystal_bonus == null)
		{
			return;
		}
		foreach (SupportCrystalBonus bonus in data.support_crystal_bonus)
		{
			float now;
			m_CrystalBonus.TryGetValue(bonus.tile_id, out now);
			m_CrystalBonus[bonus.tile_id] = now + bonus.percentage;
		}
	}

	/// <summary>
	/// The crystal increase of tile id in percent (0 when none).
	/// </summary>
	public float GetCrystalBonus(int tile_id)
	{
		float value;
		return m_CrystalBonus.TryGetValue(tile_id, out value) ? value : 0.0f;
	}
}
