using UnityEngine;

/// <summary>
/// A player job: model and effect scale, hit size, walking speed (per 60fps frame).
/// </summary>
[System.Serializable]
public class ActPlayerData
{
	public	float	m_numModelScale;
	public	float	m_numCollisionHit;
	public	float	m_numEffectOffsetZ;
	public	float	m_numEffectScale;
	public	float	m_numEnchantScale;
	public	float	speed;
}
