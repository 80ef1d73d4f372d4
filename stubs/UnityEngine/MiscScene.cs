// Stand-in for Unity's UnityEngine.SceneManagement: the game imports the namespace but calls nothing in it; one scene only.
namespace UnityEngine.SceneManagement
{
	/// <summary>Scene loading (there is a single scene here).</summary>
	public static class SceneManager
	{
	}
}
