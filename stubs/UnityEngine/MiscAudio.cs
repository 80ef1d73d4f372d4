// Stand-in for Unity's AudioClip: a named sound asset (nothing is played).
namespace UnityEngine
{
	/// <summary>A sound asset, known by name.</summary>
	public class AudioClip : Object
	{
	}
}
