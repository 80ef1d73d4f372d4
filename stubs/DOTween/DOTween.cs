// Stand-in for DOTween (DG.Tweening): the DOTween entry point, tween settings, the shortcut tweens and the path component the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>Makes sequences, kills tweens by target and advances every live tween once a frame (Host.Updating); a tween whose callback throws is logged and killed.</summary>
	public static class DOTween
	{
		private static readonly List<Tween> s_Tweens = new List<Tween>();

		static DOTween()
		{
			Host.Updating += Update;
			Host.Resetting += Clear;
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>Kills the running top-level tweens of target, without completing them.</summary>
		public static void Kill(object target)
		{
			foreach (Tween t in s_Tweens)
			{
				if (!t.m_Nested && target != null && target.Equals(t.m_Target))
				{
					t.Kill();
				}
			}
		}

		internal static void Add(Tween t)
		{
			s_Tweens.Add(t);
		}

		private static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (t.m_Killed || t.m_Nested)
				{
					continue;
				}
				if (t.TargetGone)
				{
					t.Kill();
				}
				else
				{
					try
					{
						t.Tick(dt);
					}
					catch (Exception e)
					{
						t.Kill();
						Debug.LogException(e);
					}
				}
			}
			s_Tweens.RemoveAll(t => t.m_Killed || t.m_Nested);
		}

		private static void Clear()
		{
			foreach (Tween t in s_Tweens)
			{
				t.Kill();
			}
			s_Tweens.Clear();
		}
	}

	/// <summary>Chained settings of a tween; each returns the tween.</summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			return t;
		}

		/// <summary>-1 loops forever.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.m_Loops = loops;
			t.m_LoopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.m_Delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, Action action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}
	}

	/// <summary>Tweens of components' values; each starts from the value the target has when the tween starts.</summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.position;
				return e => t.position = Lerp(s, end, e);
			});
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.localPosition;
				return e => t.localPosition = Lerp(s, end, e);
			});
		}

		public static Tweener DOMoveX(this Transform t, float end, float duration)
		{
			return MoveAxis(t, false, true, end, duration);
		}

		public static Tweener DOMoveY(this Transform t, float end, float duration)
		{
			return MoveAxis(t, false, false, end, duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
		{
			return MoveAxis(t, true, true, end, duration);
		}

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
		{
			return MoveAxis(t, true, false, end, duration);
		}

		/// <summary>Moves by an offset, adding each frame's step so other moves of the same object still show.</summary>
		public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 by, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 done = Vector3.zero;
				return e =>
				{
					Vector3 now = by * e;
					t.localPosition = t.localPosition + (now - done);
					done = now;
				};
			});
		}

		/// <summary>Moves to end while hopping up by power, jumps times.</summary>
		public static Tweener DOJump(this Transform t, Vector3 end, float power, int jumps, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.position;
				return e =>
				{
					float f = e * jumps % 1f;
					t.position = Lerp(s, end, e) + Vector3.up * (power * 4f * f * (1f - f));
				};
			});
		}

		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.localScale;
				return e => t.localScale = Lerp(s, end, e);
			});
		}

		public static Tweener DOScale(this Transform t, float end, float duration)
		{
			return t.DOScale(new Vector3(end, end, end), duration);
		}

		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, false, end, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, true, end, duration, mode);
		}

		/// <summary>Shakes the local position towards punch and back, vibrato times, ending where it began.</summary>
		public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.localPosition;
				return e => t.localPosition = s + punch * Punch(e, vibrato, elasticity);
			});
		}

		/// <summary>Shakes the local rotation towards punch (angles) and back, vibrato times.</summary>
		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return To(t, duration, () =>
			{
				Vector3 s = t.localEulerAngles;
				return e => t.localEulerAngles = s + punch * Punch(e, vibrato, elasticity);
			});
		}

		/// <summary>Fades the alpha of an Image, Text or RawImage.</summary>
		public static Tweener DOFade(this Graphic g, float end, float duration)
		{
			return To(g, duration, () =>
			{
				float s = g.color.a;
				return e =>
				{
					Color c = g.color;
					c.a = s + (end - s) * e;
					g.color = c;
				};
			});
		}

		public static Tweener DOFillAmount(this Image image, float end, float duration)
		{
			return To(image, duration, () =>
			{
				float s = image.fillAmount;
				return e => image.fillAmount = s + (end - s) * e;
			});
		}

		public static Tweener DOOrthoSize(this Camera cam, float end, float duration)
		{
			return To(cam, duration, () =>
			{
				float s = cam.orthographicSize;
				return e => cam.orthographicSize = s + (end - s) * e;
			});
		}

		/// <summary>Kills the tweens of this component, without completing them.</summary>
		public static void DOKill(this Component c)
		{
			DOTween.Kill(c);
		}

		private static Tweener To(object target, float duration, Func<Action<float>> setup)
		{
			return new Tweener(target, duration, setup);
		}

		private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
		{
			return a + (b - a) * e;
		}

		private static float Punch(float e, int vibrato, float elasticity)
		{
			float w = (float)Math.Sin(e * Math.PI * vibrato) * (1f - e);
			return w < 0f ? w * elasticity : w;
		}

		private static Tweener MoveAxis(Transform t, bool local, bool x, float end, float duration)
		{
			return To(t, duration, () =>
			{
				Vector3 p0 = local ? t.localPosition : t.position;
				float s = x ? p0.x : p0.y;
				return e =>
				{
					Vector3 p = local ? t.localPosition : t.position;
					if (x)
					{
						p.x = s + (end - s) * e;
					}
					else
					{
						p.y = s + (end - s) * e;
					}
					if (local)
					{
						t.localPosition = p;
					}
					else
					{
						t.position = p;
					}
				};
			});
		}

		/// <summary>Fast: shortest way to the end angles; FastBeyond360: the angles as given (360 is a full turn); LocalAxisAdd: end is added about the local axes.</summary>
		private static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
		{
			return To(t, duration, () =>
			{
				Quaternion q = local ? t.localRotation : t.rotation;
				Vector3 s = local ? t.localEulerAngles : t.eulerAngles;
				Vector3 to = mode == RotateMode.Fast ? s + new Vector3(Turn(s.x, end.x), Turn(s.y, end.y), Turn(s.z, end.z)) : end;
				return e =>
				{
					if (mode == RotateMode.LocalAxisAdd)
					{
						Quaternion r = q * Quaternion.Euler(end * e);
						if (local)
						{
							t.localRotation = r;
						}
						else
						{
							t.rotation = r;
						}
					}
					else if (local)
					{
						t.localEulerAngles = Lerp(s, to, e);
					}
					else
					{
						t.eulerAngles = Lerp(s, to, e);
					}
				};
			});
		}

		/// <summary>The signed angle from a to b, within ±180.</summary>
		private static float Turn(float a, float b)
		{
			float d = (b - a) % 360f;
			return d > 180f ? d - 360f : (d < -180f ? d + 360f : d);
		}
	}

	/// <summary>Stand-in for DOTween's path component: it holds no waypoints, so a flight is only its duration (10 s, long enough to tap what flies); a restart puts the object back where it began and flies again, and onComplete runs when a flight ends.</summary>
	public class DOTweenPath : MonoBehaviour
	{
		public float duration = 10f;
		public UnityEvent onComplete = new UnityEvent();
		private Vector3 m_Start;
		private Tween m_Flight;

		private void Awake()
		{
			m_Start = transform.localPosition;
		}

		public void DORestart()
		{
			DOPause();
			transform.localPosition = m_Start;
			m_Flight = new Tweener(this, duration, () => e => { }).SetEase(Ease.Linear).OnComplete(onComplete.Invoke);
		}

		/// <summary>Stops the flight, so it does not complete.</summary>
		public void DOPause()
		{
			if (m_Flight != null)
			{
				m_Flight.Kill();
			}
		}
	}
}
