/*
 * Spins a reel about its local x axis: RollSlotByRotations zeroes y and z, tweens x to 45 × rot
 * plus ten full turns over 2 s with OutQuart easing, then reports rot to RollSlotMgr.
 */
using Qarth;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class RollController : MonoBehaviour
    {
        [SerializeField]
        private Transform trans;

        float angle = 45;


        public void RollSlotByRotations(int rot)
        {
            trans.localEulerAngles = new Vector3(trans.localEulerAngles.x, 0, 0);
            trans.DOLocalRotate(new Vector3(angle * rot + 3600, 0, 0), 2, RotateMode.FastBeyond360)
                .SetEase(Ease.OutQuart).OnComplete(() =>
                {
                    TMonoSingleton<RollSlotMgr>.S.SetResult(rot);
                });
        }
    }
}
