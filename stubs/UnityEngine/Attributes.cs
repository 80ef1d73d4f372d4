// Stand-in for Unity's script attributes: SerializeField and HideInInspector steer the wiring (Serialization.cs).
using System;

namespace UnityEngine
{
	/// <summary>Marks a private field as serialized.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>A serialized field the inspector does not show; it gets no placeholder.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>An inspector heading (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	/// <summary>A component type that AddComponent adds first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type type)
		{
			m_Type = type;
		}
	}
}
