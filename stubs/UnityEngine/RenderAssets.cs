// Stand-in for Unity's render assets (Material, Shader, Sprite, Texture, Texture2D, Font) and Bounds: plain values.
namespace UnityEngine
{
	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; set; }

		public Vector3 size { get; set; }
	}

	/// <summary>A shader, known by name.</summary>
	public class Shader : Object
	{
		/// <summary>Returns a shader with that name.</summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	/// <summary>A material: shader, colour and main texture.</summary>
	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset { get; set; }
	}

	/// <summary>A texture: its size.</summary>
	public class Texture : Object
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	/// <summary>A 2D texture.</summary>
	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>A sprite: a rectangle of a texture; blank ones are 100x100 pixels at 100 pixels per unit.</summary>
	public class Sprite : Object
	{
		public Sprite()
		{
		}

		/// <summary>A sprite showing that rectangle of the texture.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			return s;
		}

		public Texture2D texture { get; set; }

		public Rect rect { get; set; } = new Rect(0f, 0f, 100f, 100f);

		public float pixelsPerUnit { get; set; } = 100f;

		/// <summary>The size in world units.</summary>
		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); }
		}
	}

	/// <summary>A font: dynamic, or a bitmap font with a line height.</summary>
	public class Font : Object
	{
		public bool dynamic { get; set; } = true;

		public int lineHeight { get; set; }
	}
}
