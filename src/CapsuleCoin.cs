/*
 * Keeps a capsule coin's saved record in step with its transform. Init either creates and
 * registers a new CapsuleCoinData and launches the body, or adopts saved data without force.
 * Update then copies position and local rotation into that record each frame.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class CapsuleCoin : MonoBehaviour
    {
        [SerializeField]
        private Rigidbody m_RigBody;
        private CapsuleCoinData m_CapCoinData;

        public void Init(CapsuleCoinData capCoinData = null)
        {
            if (capCoinData == null)
            {
                m_CapCoinData = new CapsuleCoinData();
                DataClassHandler<GameData>.data.AddCapsuleCoin(m_CapCoinData);
                // Only new capsules are pushed, with an impulse of 60 along local forward;
                // restored ones keep where they were saved.
                m_RigBody.AddRelativeForce(Vector3.forward * 60f, ForceMode.Impulse);
            }
            else
            {
                m_CapCoinData = capCoinData;
            }
        }

        private void OnCollisionEnter(Collision other)
        {
            
        }

        private void Update()
        {
            if (m_CapCoinData != null)
            {
                // Runs every frame, with no pause check, once data exists.
                m_CapCoinData.UpdatePos(transform.position, transform.localEulerAngles);
            }
        }
    }
}
