// Stand-in for Unity's ParticleSystem: settings and a playing state that ends after delay + duration + lifetime unless it loops; no particles.
namespace UnityEngine
{
	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear,
		StopEmitting
	}

	public enum ParticleSystemSimulationSpace
	{
		Local,
		World,
		Custom
	}

	/// <summary>A particle effect; blank ones do not loop and last 1 s plus 1 s of particle lifetime.</summary>
	public class ParticleSystem : Component
	{
		/// <summary>One particle.</summary>
		public struct Particle
		{
			public Vector3 position { get; set; }
		}

		/// <summary>The main settings (a view on the system).</summary>
		public struct MainModule
		{
			private readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool loop { get { return m_System.m_Loop; } }

			public float duration { get { return m_System.m_Duration; } }

			public float startDelayMultiplier { get { return m_System.m_StartDelay; } }

			public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } }

			public int maxParticles { get { return m_System.m_MaxParticles; } }

			public ParticleSystemSimulationSpace simulationSpace { get { return m_System.m_Space; } set { m_System.m_Space = value; } }

			public Transform customSimulationSpace { get { return m_System.m_CustomSpace; } set { m_System.m_CustomSpace = value; } }
		}

		/// <summary>The emission settings (a view on the system).</summary>
		public struct EmissionModule
		{
			private readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool enabled { get { return m_System.m_Emitting; } }

			public float rateOverDistanceMultiplier { get { return m_System.m_RateOverDistance; } }
		}

		private readonly bool m_Loop = false;
		private readonly float m_Duration = 1f;
		private readonly float m_StartDelay = 0f;
		private readonly float m_StartLifetime = 1f;
		private readonly int m_MaxParticles = 1000;
		private ParticleSystemSimulationSpace m_Space;
		private Transform m_CustomSpace;
		private readonly bool m_Emitting = true;
		private readonly float m_RateOverDistance = 0f;
		private bool m_Playing;
		private float m_StartTime;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		/// <summary>Played and not yet over (scaled time).</summary>
		public bool isPlaying
		{
			get { return m_Playing && (m_Loop || Time.time - m_StartTime < m_StartDelay + m_Duration + m_StartLifetime); }
		}

		public void Play(bool withChildren = true)
		{
			m_Playing = true;
			m_StartTime = Time.time;
			if (withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				{
					if (ps != this)
					{
						ps.Play(false);
					}
				}
			}
		}

		public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
		{
			m_Playing = false;
			if (withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				{
					if (ps != this)
					{
						ps.Stop(false, stopBehavior);
					}
				}
			}
		}

		/// <summary>Removes the particles (there are none).</summary>
		public void Clear()
		{
		}

		/// <summary>Copies the live particles; there are none.</summary>
		public int GetParticles(Particle[] particles)
		{
			return 0;
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}
}
