// Stand-in for FastMobilePostProcessing's FastMobileBloomDOF: the camera's bloom and depth-of-field effect; nothing is drawn.
using UnityEngine;

namespace FastMobilePostProcessing
{
	/// <summary>Bloom and depth of field on a camera.</summary>
	public class FastMobileBloomDOF : MonoBehaviour
	{
	}
}
