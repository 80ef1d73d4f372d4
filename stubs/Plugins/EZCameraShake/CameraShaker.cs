// Stand-in for EZCameraShake's CameraShaker and CameraShakeInstance: shakes are kept as values; the camera does not move.
using UnityEngine;

namespace EZCameraShake
{
	/// <summary>Starts camera shakes; the last one woken is Instance.</summary>
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;
		public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
		public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>A lasting shake that fades in.</summary>
		public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
		{
			CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, DefaultPosInfluence, DefaultRotInfluence);
			shake.StartFadeIn(fadeInTime);
			return shake;
		}

		/// <summary>A shake that fades in, then out.</summary>
		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			CameraShakeInstance shake = StartShake(magnitude, roughness, fadeInTime);
			shake.m_FadeOutTime = fadeOutTime;
			return shake;
		}
	}

	/// <summary>One shake: strength, roughness, influences and fading state.</summary>
	public class CameraShakeInstance
	{
		public float ScaleMagnitude = 1f;
		public float ScaleRoughness = 1f;
		public Vector3 PositionInfluence;
		public Vector3 RotationInfluence;
		public float Magnitude;
		public float Roughness;
		public bool DeleteOnInactive = true;
		internal float m_FadeTime;
		internal float m_FadeOutTime;
		internal bool m_FadingIn;

		internal CameraShakeInstance(float magnitude, float roughness, Vector3 posInfluence, Vector3 rotInfluence)
		{
			Magnitude = magnitude;
			Roughness = roughness;
			PositionInfluence = posInfluence;
			RotationInfluence = rotInfluence;
		}

		public void StartFadeIn(float fadeInTime)
		{
			m_FadingIn = true;
			m_FadeTime = fadeInTime;
		}

		public void StartFadeOut(float fadeOutTime)
		{
			m_FadingIn = false;
			m_FadeTime = fadeOutTime;
		}
	}
}
