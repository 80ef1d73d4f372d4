/*
 * Plain data holding two position strings for a guide.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class GuideInfo
    {
        public string Position1;
        public string Position2;
    }
}
