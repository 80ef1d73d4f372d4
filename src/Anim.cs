/*
 * Builds reusable DOTween sequences that pulse, bounce, rock, fade or slide UI transforms and
 * images, plus two MonoBehaviours that drive tweens directly. Each static helper in Anim reads the
 * transform's current local scale, rotation or position once, builds a Sequence around those
 * captured values and returns it. The caller keeps that handle to kill or chain it. Several
 * helpers first overwrite the scale or an image's colour so the animation starts from a known
 * state. RotateSelf keeps its one looping tween in a field so StartRotate and EndRotate pair up.
 */
using System;
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class Anim
	{
		#region 功能动画

		// 呼吸动画
		public static Sequence PlayBreathEffect(Transform transform, float duration, float delay, int loop = -1)
		{
			// The captured scale is the rest size, and the loop swings between 95% and 110% of it.
			// Example: scale 1 starts at 0.95, grows to 1.1, then shrinks back to 0.95.
			var scale = transform.localScale;
			var smallScale = scale * 0.95f;
			// Snapping to the small size first makes the first leg start where every later loop
			// starts, so there is no jump when the loop repeats.
			transform.localScale = smallScale;

			// Each full cycle lasts 2 * duration, and loop = -1 repeats it without end.
			Sequence sequence = DOTween.Sequence()
			                           .Append(transform.DOScale(scale * 1.1f, duration).SetEase(Ease.InOutSine))
			                           .Append(transform.DOScale(smallScale, duration).SetEase(Ease.InOutSine))
			                           .SetLoops(loop)
			                           .SetEase(Ease.Linear)
			                           .SetDelay(delay);

			return sequence;
		}

		// 弹动动画
		public static Sequence PlayJellyEffect(Transform transform, float factor, float dur, int loop = -1)
		{
			// Each leg lasts a fixed 0.1 seconds. factor multiplies the starting scale, so factor = 1.2 on
			// scale 1 peaks at 1.2 and settles back to 1.
			var scale = transform.localScale;
			Sequence sequence = DOTween.Sequence()
			                           .Append(transform.DOScale(scale * factor, 0.1f))
			                           .Append(transform.DOScale(scale, 0.1f))
			                           .SetEase(Ease.InOutBounce)
			                           .SetLoops(loop);
			return sequence;
		}

		// 发抖动画
		public static Sequence PlayShakeEffect(Transform transform, float dur)
		{
			// Scales relative to Vector3.one rather than the transform's current scale, so after 2
			// * dur the transform always ends at exactly scale 1.
			var scale = Vector3.one;
			Sequence sequence = DOTween.Sequence()
			                           .Append(transform.DOScale(scale * 1.1f, dur))
			                           .Append(transform.DOScale(scale, dur))
			                           .SetEase(Ease.OutBack)
			                           .SetLoops(1);
			return sequence;
		}

		// 摇晃动画
		public static Sequence PlayRotateEffect(Transform transform, float degree, float duration, int loop = -1)
		{
			// The rotation is captured once. Each swing adds degree around Z to the current angle,
			// then RotateMode.Fast returns to the captured angles. Example: degree 15 from 0 goes
			// to 15, back to 0, to -15, back to 0, four legs of duration each.
			var rotate = transform.localRotation;
			Sequence sequence = DOTween.Sequence()
			                .Append(transform.DOLocalRotate(new Vector3(0, 0, degree), duration, RotateMode.LocalAxisAdd))
				            .Append(transform.DOLocalRotate(rotate.eulerAngles, duration, RotateMode.Fast))
				            .Append(transform.DOLocalRotate(new Vector3(0, 0, -(degree)), duration, RotateMode.LocalAxisAdd))
				            .Append(transform.DOLocalRotate(rotate.eulerAngles, duration, RotateMode.Fast))
				            .SetLoops(loop);
           return sequence;
		}

		// 变大效果
		public static Sequence PlayLargenEffect(Transform transform, float duration)
		{
			// Starts hidden at zero scale with fully transparent white, which requires an Image on
			// the same GameObject.
			transform.localScale = Vector3.zero;
			Image img = transform.GetComponent<Image>();
			img.color = new Color(1, 1, 1, 0);
			// This fade to 0.3 runs outside the sequence, in parallel with the scale-up, so the
			// image brightens while it grows. The sequence then fades it out after the growth
			// ends.
			img.DOFade(0.3f, duration);
			Sequence sequence = DOTween.Sequence()
			      .Append(transform.DOScale(Vector3.one * 1.3f, duration))
			      .Append(img.DOFade(0f, duration))
				  .SetEase(Ease.Linear)
				  .SetLoops(1);
			return sequence;
		}

		/// <summary>
		/// Slides on local X to endPos and repeats without end, restarting each loop from where the
		/// tween began.
		/// </summary>
		public static Sequence PlayMoveX(Transform transform, float endPos, float duration)
		{
			Sequence sequence = DOTween.Sequence()
			               .Append(transform.DOLocalMoveX(endPos, duration))
			               .SetEase(Ease.Linear)
			               .SetLoops(-1);
			return sequence;
		}

		public static Sequence PlayMoveY(Transform transform, float endPos, float duration)
		{
			// Kills tweens that target this transform before starting, so an earlier move on it
			// does not compete with this one.
			transform.DOKill();
			Sequence sequence = DOTween.Sequence()
			                           .Append(transform.DOLocalMoveY(endPos, duration))
			                           .SetEase(Ease.Linear)
			                           .SetLoops(1);
			return sequence;
		}

		// up down
		public static Sequence PlayMoveUpDown(Transform transform, float range, float duration)
		{
			// Bobs around the captured Y: up by range, back, down by range, back, taking 4 *
			// duration per cycle, without end. Example: y 0 with range 10 visits 10, 0, -10, 0.
			var pos = transform.localPosition;
			Sequence sequence = DOTween.Sequence()
			               .Append(transform.DOLocalMoveY(pos.y + range, duration))
			               .Append(transform.DOLocalMoveY(pos.y, duration))
			               .Append(transform.DOLocalMoveY(pos.y - range, duration))
			               .Append(transform.DOLocalMoveY(pos.y, duration))
			               .SetEase(Ease.Linear)
			               .SetLoops(-1);
			return sequence;
		}

		// PlayPingPongMoveX 
		public static Sequence PlayPingPongMoveX(Transform transform, float range, float duration)
		{
			// Uses the same four-leg pattern on X, with a fixed 0.3 second delay before it begins.
			var pos = transform.localPosition;
			Sequence sequence = DOTween.Sequence()
			                           .Append(transform.DOLocalMoveX(pos.x + range, duration))
			                           .Append(transform.DOLocalMoveX(pos.x, duration))
			                           .Append(transform.DOLocalMoveX(pos.x - range, duration))
			                           .Append(transform.DOLocalMoveX(pos.x, duration))
			                           .SetEase(Ease.Linear)
			                           .SetLoops(-1)
			                           .SetDelay(0.3f);
			return sequence;
		}

		public static Sequence PlayShine(Image image, float dur, float delay, float scale)
		{
			// Resets to zero scale and transparent white so each call starts from the same hidden
			// state.
			image.gameObject.transform.localScale = Vector3.zero;	
			image.color = new Color(1,1,1,0);	
			// This fade-in runs alongside the scale-up. The sequence's own fade-out starts only
			// after the scale leg. The fade-in is a separate tween, so it is not part of the loop.
			image.DOFade(1f, dur);
			Sequence sequence = DOTween.Sequence()
			                           .Append(image.gameObject.transform.DOScale(Vector3.one, dur))
			                           .Append(image.DOFade(0f, dur))
			                           .SetLoops(-1)
			                           .SetEase(Ease.InOutQuad)
			                           .SetDelay(delay);

			return sequence;			
			
		}
		#endregion
	}
}

/// <summary>
/// Floats the object up to a random local Y from 160 to 299 (the int Range excludes 300) over 3.5
/// to 5 seconds, after a 0.6 to 1.2 second delay, looping without end.
/// </summary>
public class AnimMoveUp : MonoBehaviour
{
    void Start()
    {
		int heigh = UnityEngine.Random.Range(160, 300);
	    float rangeTime = UnityEngine.Random.Range(3.5f, 5f);
	    float delay = UnityEngine.Random.Range(0.6f, 1.2f);
		transform.DOLocalMoveY(heigh, rangeTime)
			.SetDelay(delay)
			.SetLoops(-1);
    }

    /// <summary>
    /// Rolls a new random height, duration and delay on each pass and chains itself from
    /// OnComplete, so every cycle differs. Each pass starts from where the last one ended.
    /// </summary>
    private void PlayAnim()
    {
	    int heigh = UnityEngine.Random.Range(160, 300);
	    float rangeTime = UnityEngine.Random.Range(3.5f, 5f);
	    float delay = UnityEngine.Random.Range(0.6f, 1.2f);
	    transform.DOLocalMoveY(heigh, rangeTime)
		    .SetDelay(delay)
		    .SetLoops(1)
		    .OnComplete(() => { PlayAnim(); });
    }
}

public class RotateSelf : MonoBehaviour
{
    /// <summary>
    /// Holds the looping spin, so StartRotate does not stack a second tween and EndRotate knows
    /// whether one is running.
    /// </summary>
    private Tweener m_Anim;

    public void StartRotate()
    {
	    if (m_Anim == null)
	    {
		    // Spins a full 360 degrees around Z every 0.5 seconds. FastBeyond360 lets the angle
		    // pass 360 instead of taking the shortest path, which for a full turn would mean no
		    // motion.
		    m_Anim = transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetLoops(-1);
	    }
    }

    public void EndRotate()
    {
	    if (m_Anim != null)
	    {
		    // Kills every tween whose target is this transform, not only m_Anim. Clearing the
		    // field afterwards lets StartRotate create a fresh tween.
		    DOTween.Kill(transform);

		    m_Anim = null;
	    }
    }
}
