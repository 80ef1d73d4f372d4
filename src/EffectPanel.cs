/*
 * Plays a one-shot effect: particles for 0.4 seconds and the Animator's Shine state. AnimCallBack
 * closes the panel when its OnAnimStop is called.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class AnimCallBack : MonoBehaviour
	{
		private EffectPanel m_Parent;
		
		public void SetParent(EffectPanel parent)
		{
			m_Parent = parent;
		}
		
		public void OnAnimStop()
		{
			// m_Parent is set by EffectPanel.OnOpen before the Shine animation starts.
			m_Parent.CloseSelfPanel();
		}
	}
	
	public class EffectPanel : AbstractPanel
	{
		[SerializeField] private AnimCallBack m_AnimEvent;
		[SerializeField] private Animator m_ShineAnim;
		[SerializeField] private ParticleSystem m_Particle;
		protected override void OnOpen()
		{
			m_Particle.Play();
			this.CallWithDelay(() => { m_Particle.Stop(); }, 0.4f);
			m_AnimEvent.SetParent(this);
			m_ShineAnim.Play("Shine");
		}
	}
}
