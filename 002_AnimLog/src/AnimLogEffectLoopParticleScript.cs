/*
 * Stops every child particle system on request. When StopEmission was given true, it also destroys
 * its own object once none of those systems is alive.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectLoopParticleScript : MonoBehaviour {

	/// <summary>
	/// Filled once in Start; until then StopEmission does nothing and IsAlive reports false.
	/// </summary>
	private ParticleSystem[]	m_ParticleSystems;
	private bool				m_bSuiSide;		//!< 自殺側

	void
	Start()
	{
		m_bSuiSide = false;
		m_ParticleSystems = GetComponentsInChildren<ParticleSystem>();
	}

	public void
	StopEmission(bool suiside)
	{
		if (m_ParticleSystems == null) return;

		for (int i = 0; i < m_ParticleSystems.Length; ++i) {
			m_ParticleSystems[i].Stop(true);
		}

		m_bSuiSide = suiside;
	}

	public bool
	IsAlive()
	{
		if (m_ParticleSystems == null) return false;

		for (int i = 0; i < m_ParticleSystems.Length; ++i) {
			if (m_ParticleSystems[i].IsAlive()) {
				return true;
			}
		}

		return false;
	}

	void
	Update()
	{
		if (m_ParticleSystems == null) return;

		// Destruction waits for both the flag from StopEmission and every child system to finish.
		if (m_bSuiSide && (IsAlive() == false)) {
			Destroy(gameObject);
		}
	}

}
