// Stand-in for Unity's CanvasGroup: the alpha of a UI subtree, kept as a value.
namespace UnityEngine
{
	/// <summary>Alpha of a UI subtree.</summary>
	public class CanvasGroup : Behaviour
	{
		private float m_Alpha = 1f;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}
	}
}
