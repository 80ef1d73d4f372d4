/*
 * Defines an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CustomShaderFinder : MonoBehaviour
    {
    }
}
