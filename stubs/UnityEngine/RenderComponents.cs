// Stand-in for Unity's renderers, Camera and Animator: values only, nothing is drawn or animated.
namespace UnityEngine
{
	public enum SpriteMaskInteraction
	{
		None,
		VisibleInsideMask,
		VisibleOutsideMask
	}

	/// <summary>Draws an object with a material (made blank on first use).</summary>
	public class Renderer : Component
	{
		private Material m_Material;

		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
			}
		}

		/// <summary>The drawn box: a point at the object's position.</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	/// <summary>Draws a mesh.</summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Draws a sprite.</summary>
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public SpriteMaskInteraction maskInteraction { get; set; }

		/// <summary>The sprite's size scaled by the object, at the object's position.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return base.bounds;
				}
				Vector3 size = sprite.bounds.size;
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
			}
		}
	}

	/// <summary>Draws a line.</summary>
	public class LineRenderer : Renderer
	{
	}

	/// <summary>A camera; its screen maths is the identity (screen point = world point).</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// <summary>A ray from the screen point along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(pos, transform.forward);
		}
	}

	/// <summary>An animation controller: the state played and the speed.</summary>
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		public void Play(string stateName)
		{
		}
	}
}
