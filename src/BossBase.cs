/*
 * Boss enemy base built on EntityBase. RegistData loads the boss row for the item's id, picks the
 * crystal reward by whether today's daily sign-in gift was taken, and starts the idle animation.
 * Every 8.5 seconds Update plays m_Shief; while it plays, the animator is frozen, hits are ignored
 * and animation-driven moves are skipped. On death the level-pass flag is set, the level is passed
 * and one sign-in gift is granted.
 */
using UnityEngine;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class BossBase : EntityBase
	{
		[SerializeField]
		protected ParticleSystem m_Shief;

		[SerializeField]
		protected Animator m_Anim;

		protected float m_Timer;

		protected TDBoss m_TdBoss;

		protected bool isRightMove;

		protected bool m_FirstChallenge = true;

		public override void RegistData(TeddyItem item)
		{
			transform.tag = "Boss";
			TDBoss tdBoss = TDBossTable.GetData(item.id);

			m_Sprite.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.LoadSync(tdBoss.iconName) as Sprite;

			m_FirstChallenge = !DataClassHandler<GameData>.data.signData.isGetDaily();

			m_TdBoss = TDBossTable.GetData(item.id);
			// The first challenge of the day (daily gift not yet taken) pays fChallengeCystal;
			// otherwise it pays nChallengeCystal.
			m_RewardFull = m_FirstChallenge ? m_TdBoss.fChallengeCystal : m_TdBoss.nChallengeCystal;

			// m_Reward is two thirds of the full reward, cast to int; e.g. a full reward of 300
			// gives 200.
			m_Reward = (int)(m_RewardFull / 3 * 2f);
			base.RegistData(item);

			m_LifeShowRoot.transform.localPosition = new Vector3(0, 20, 0);

			// This is set after base.RegistData, so the starting HP is fChallengeCystal whichever
			// reward was picked above.
			m_InitHp = m_TdBoss.fChallengeCystal;
			UpdateHp();
			PlayAnim();
		}

		protected virtual void PlayAnim()
		{
			m_Anim.Play("BossAnimClip_0");
		}

		public virtual void OnAnimMovePlay()
		{
			if (m_Shief != null && m_Shief.isPlaying)
				return;
			
			// The boss bounces between x = -11 and 11: each call tweens 4 units over 0.3 s, e.g.
			// from 9 to 13, and at 13 the next call flips isRightMove and heads left.
			if (transform.position.x >= 11)
				isRightMove = true;
			if (transform.position.x <= -11)
				isRightMove = false;

			if (isRightMove)
				transform.DOMoveX(transform.position.x - 4, 0.3f);
			else
				transform.DOMoveX(transform.position.x + 4, 0.3f);
		}

		protected virtual void Update()
		{
			m_Anim.speed = m_Shief != null && m_Shief.isPlaying ? 0 : 1;

			m_Timer += Time.deltaTime;
			// m_Timer adds up frame time; at 8.5 s it plays m_Shief with its children and starts
			// again from zero.
			if (m_Timer >= 8.5f)
			{
				if (m_Shief != null)
					m_Shief.Play(true);
				m_Timer = 0;
			}
		}

		public override void BeforeDie()
		{
			base.BeforeDie();

			TSingleton<LevelMgr>.S.LevelPassFlag = true;
		}

		public override void Hit()
		{
			if (m_Shief != null && m_Shief.isPlaying)
				return;
			m_HitEffect = m_HitEffect1 = "Eff_BigSpla";

			base.Hit();
		}

		public override void OnDeath()
		{
			base.OnDeath();
			m_HitEffect = "Eff_BigSpla";
			m_HitEffect1 = "Eff_Spla";

			//下一关
			TSingleton<LevelMgr>.S.PassLevel(true);

			//Boss死亡，增加签到次数
			DataClassHandler<GameData>.data.signData.GetGift(1);
		}
	}
}
