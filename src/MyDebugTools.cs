/*
 * Polls each frame for a press of the Q key.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class MyDebugTools : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
            }
        }
    }
}
