/*
 * Holds a reference to an OK button; OnShow does nothing.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideWordItem : MonoBehaviour
    {
        public Button buttonOk;
        public void OnShow()
        {
        }
    }
}
