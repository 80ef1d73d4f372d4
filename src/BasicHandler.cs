/*
 * Declares an empty class in the game namespace with no members.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class BasicHandler
    {
       
    }
}
