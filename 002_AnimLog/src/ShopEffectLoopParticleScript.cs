using UnityEngine;

/// <summary>
/// A shop effect made of particle systems; it is alive while any of them still has particles, so
/// the owner can wait for it to die out before destroying it.
/// </summary>
[AddComponentMenu("")]
public class ShopEffectLoopParticleScript : MonoBehaviour
{
	private ParticleSystem[]	m_ParticleSystems;

	void Start()
	{
		m_ParticleSystems = GetComponentsInChildren<ParticleSystem>();
	}

	public bool IsAlive()
	{
		// Before Start has run the systems are not known yet, so the effect does not count as
		// alive.
		if (m_ParticleSystems == null) return false;

		for (int i = 0; i < m_ParticleSystems.Length; ++i)
		{
			if (m_ParticleSystems[i] != null && m_ParticleSystems[i].IsAlive())
			{
				return true;
			}
		}
		return false;
	}
}
