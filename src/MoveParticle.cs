using UnityEngine;

namespace SydaTia.Game
{
	public class MoveParticle : MonoBehaviour
	{
		private ParticleSystem m_Par;
		private ParticleSystem.Particle[] m_ParsSub;
		private RectTransform target;
		private int m_ArrCount;

		// Use this for initialization
		void Awake()
		{
			m_Par = GetComponent<ParticleSystem>();
			m_ParsSub = new ParticleSystem.Particle[m_Par.main.maxParticles];
		}

		// Update is called once per frame
		void Update()
		{
			if (target && m_Par && m_Par.isPlaying)
			{
				m_ArrCount = m_Par.GetParticles(m_ParsSub);
				// Each frame moves every particle a tenth of the way to the target, the origin of
				// the custom space.
				Vector3 pos = Vector3.zero;
				for (int i = 0; i < m_ArrCount; i++)
				{
					m_ParsSub[i].position = Vector3.Lerp(m_ParsSub[i].position, pos, 0.1f);
				}
				m_Par.SetParticles(m_ParsSub, m_ArrCount);
			}
		}

		/// <summary>
		/// Particles move in the target's space, so they follow the target as it moves.
		/// </summary>
		public void SetTarget(RectTransform transform)
		{
			target = transform;
			ParticleSystem.MainModule main = m_Par.main;
			main.simulationSpace = ParticleSystemSimulationSpace.Custom;
			main.customSimulationSpace = transform;
		}
	}
}
