// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity, Spine.Unity.Modules.AttachmentTools): skeletons, skins and
// region attachments as plain data; no skeleton file is read, so a skeleton has no slots unless given some, and nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
	public enum TextureWrap
	{
		ClampToEdge
	}

	/// <summary>A texture page of an atlas.</summary>
	public class AtlasPage
	{
		public string name;
		public int width;
		public int height;
		public TextureWrap uWrap;
		public TextureWrap vWrap;
		public object rendererObject;
	}

	/// <summary>A rectangle of an atlas page.</summary>
	public class AtlasRegion
	{
		public AtlasPage page;
		public int width;
		public int height;
		public int originalWidth;
		public int originalHeight;
		public float offsetX;
		public float offsetY;
		public bool rotate;
	}

	/// <summary>Something a slot can show.</summary>
	public abstract class Attachment
	{
		protected Attachment(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>A textured quad: placement, size and UVs (offset and y are open fields, as the game sets them).</summary>
	public class RegionAttachment : Attachment
	{
		public float[] offset = new float[8];
		public float y;
		internal float[] m_UVs;

		public RegionAttachment(string name) : base(name)
		{
		}

		public object RendererObject { get; set; }
		public string Path { get; set; }
		public float X { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float Rotation { get; set; }
		public float ScaleX { get; set; } = 1f;
		public float ScaleY { get; set; } = 1f;

		public float Y
		{
			get { return y; }
			set { y = value; }
		}

		/// <summary>Keeps the texture rectangle the quad maps (u, v to u2, v2) and whether it is turned.</summary>
		public void SetUVs(float u, float v, float u2, float v2, bool rotate)
		{
			m_UVs = new float[] { u, v, u2, v2, rotate ? 1f : 0f };
		}
	}

	/// <summary>A named place of a skeleton that shows one attachment.</summary>
	public class Slot
	{
		internal Slot(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public Attachment Attachment { get; set; }
	}

	/// <summary>Attachments by slot index and name.</summary>
	public class Skin
	{
		internal readonly Dictionary<KeyValuePair<int, string>, Attachment> m_Attachments = new Dictionary<KeyValuePair<int, string>, Attachment>();

		public void AddAttachment(int slotIndex, string name, Attachment attachment)
		{
			m_Attachments[new KeyValuePair<int, string>(slotIndex, name)] = attachment;
		}
	}

	/// <summary>Setup data of a skeleton: its slot names.</summary>
	public class SkeletonData
	{
		internal readonly List<string> m_SlotNames = new List<string>();

		/// <summary>-1 when there is no such slot.</summary>
		public int FindSlotIndex(string slotName)
		{
			return m_SlotNames.IndexOf(slotName);
		}
	}

	/// <summary>A live skeleton: slots and the skin they take attachments from (keyed by slot name).</summary>
	public class Skeleton
	{
		private readonly List<Slot> m_Slots = new List<Slot>();

		internal Skeleton(SkeletonData data)
		{
			foreach (string name in data.m_SlotNames)
			{
				m_Slots.Add(new Slot(name));
			}
			Skin = new Skin();
		}

		public Skin Skin { get; set; }

		public Slot FindSlot(string slotName)
		{
			return m_Slots.Find(s => s.Name == slotName);
		}

		/// <summary>Each slot shows the skin's attachment named after it.</summary>
		public void SetSlotsToSetupPose()
		{
			for (int i = 0; i < m_Slots.Count; i++)
			{
				Attachment a;
				Skin.m_Attachments.TryGetValue(new KeyValuePair<int, string>(i, m_Slots[i].Name), out a);
				m_Slots[i].Attachment = a;
			}
		}
	}

	/// <summary>Plays animations on a skeleton; there are none here, so applying leaves the pose as it is.</summary>
	public class AnimationState
	{
		public void Apply(Skeleton skeleton)
		{
		}
	}
}

namespace Spine.Unity
{
	/// <summary>The asset holding a skeleton's data.</summary>
	public class SkeletonDataAsset
	{
		private readonly SkeletonData m_Data = new SkeletonData();

		public SkeletonData GetSkeletonData(bool quiet)
		{
			return m_Data;
		}
	}

	/// <summary>A skeleton shown in the world.</summary>
	public class SkeletonAnimation : MonoBehaviour
	{
		private readonly SkeletonDataAsset m_Asset = new SkeletonDataAsset();
		private readonly AnimationState m_State = new AnimationState();
		private Skeleton m_Skeleton;

		public SkeletonDataAsset SkeletonDataAsset
		{
			get { return m_Asset; }
		}

		public Skeleton Skeleton
		{
			get { return m_Skeleton ?? (m_Skeleton = new Skeleton(m_Asset.GetSkeletonData(true))); }
		}

		public AnimationState AnimationState
		{
			get { return m_State; }
		}
	}

	/// <summary>A skeleton shown on the UI.</summary>
	public class SkeletonGraphic : MaskableGraphic
	{
		private readonly SkeletonDataAsset m_Asset = new SkeletonDataAsset();
		private readonly AnimationState m_State = new AnimationState();
		private Skeleton m_Skeleton;

		public SkeletonDataAsset SkeletonDataAsset
		{
			get { return m_Asset; }
		}

		public Skeleton Skeleton
		{
			get { return m_Skeleton ?? (m_Skeleton = new Skeleton(m_Asset.GetSkeletonData(true))); }
		}

		public AnimationState AnimationState
		{
			get { return m_State; }
		}
	}
}

namespace Spine.Unity.Modules.AttachmentTools
{
	/// <summary>Skin editing helpers.</summary>
	public static class SkinUtilities
	{
		public static void RemoveAttachment(this Skin skin, int slotIndex, string keyName)
		{
			skin.m_Attachments.Remove(new KeyValuePair<int, string>(slotIndex, keyName));
		}
	}
}
