// Stands in for Qarth's smaller UI and guide pieces: USimpleListView, IUListItemView, WorldUIBindPos,
// WorldUIBindTransform, SoundButton, ParticleCtrller, AbstractGuideCommand, ITrigger and IUINodeFinder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>A cell of a USimpleListView.</summary>
	public class IUListItemView : MonoBehaviour
	{
	}

	/// <summary>A list of cells made from the prefab named "&lt;parent object name&gt;Item"; the renderer fills each cell.</summary>
	public class USimpleListView : MonoBehaviour
	{
		private Action<Transform, int> m_Renderer;
		private List<GameObject> m_Cells = new List<GameObject>();

		public void SetCellRenderer(Action<Transform, int> renderer)
		{
			m_Renderer = renderer;
		}

		/// <summary>Shows that many cells (named Item0, Item1, ...) and renders each.</summary>
		public void SetDataCount(int count)
		{
			string prefabName = (transform.parent != null ? transform.parent.name : name) + "Item";
			GameObject prefab = Resources.Load<GameObject>(prefabName);
			if (prefab == null)
			{
				Log.e("USimpleListView: no cell prefab " + prefabName);
				return;
			}
			while (m_Cells.Count < count)
			{
				GameObject cell = Instantiate(prefab);
				cell.name = "Item" + m_Cells.Count;
				cell.transform.SetParent(transform, false);
				m_Cells.Add(cell);
			}
			for (int i = 0; i < m_Cells.Count; i++)
			{
				m_Cells[i].SetActive(i < count);
				if (i < count && m_Renderer != null)
				{
					m_Renderer(m_Cells[i].transform, i);
				}
			}
		}
	}

	/// <summary>World-space UI that follows a position.</summary>
	public class WorldUIBindPos : MonoBehaviour
	{
		public Vector3 followPosition { get; set; }
	}

	/// <summary>World-space UI that follows a transform.</summary>
	public class WorldUIBindTransform : MonoBehaviour
	{
		public Transform followTransform { get; set; }
	}

	/// <summary>Button click sound; the game sets the default sound name.</summary>
	public class SoundButton
	{
		public static string defaultClickSound;
	}

	/// <summary>Returns a pooled effect to its pool once it has played (2 s), unless switched off.</summary>
	public class ParticleCtrller : MonoBehaviour
	{
		private const float MAX_TIME = 2f;
		private bool m_Useless;
		private float m_Time;

		public void SetMaxTimeUseless()
		{
			m_Useless = true;
		}

		public void ResetMaxTimeUseful()
		{
			m_Useless = false;
			m_Time = 0f;
		}

		private void OnEnable()
		{
			m_Time = 0f;
		}

		private void Update()
		{
			m_Time += Time.deltaTime;
			if (!m_Useless && m_Time >= MAX_TIME)
			{
				GameObjectPoolMgr.S.Recycle(gameObject);
			}
		}
	}

	/// <summary>A step of a guide: SetParam, then OnStart; FinishStep ends it.</summary>
	public abstract class AbstractGuideCommand
	{
		public abstract void SetParam(object[] pv);

		protected abstract void OnStart();

		protected abstract void OnFinish(bool forceClean);

		protected void FinishStep()
		{
			OnFinish(false);
		}
	}

	/// <summary>A guide condition that reports to its listener when it is met.</summary>
	public interface ITrigger
	{
		bool isReady { get; }

		void SetParam(object[] param);

		void Start(Action<bool, ITrigger> listener);

		void Stop();
	}

	/// <summary>Finds the UI node a guide points at.</summary>
	public interface IUINodeFinder
	{
		Transform FindNode(bool search);
	}
}
