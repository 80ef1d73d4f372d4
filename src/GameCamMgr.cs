/*
 * Drives the gameplay camera rig. It records the starting pose for ResetCam, follows a target on x
 * and z in LateUpdate when following is on, and zooms relative to the starting orthographic size.
 * Shaking goes through CameraShaker: one persistent instance is created by the first StartShakeCam
 * and then retuned and faded, while ShakeExtraOnce adds one-off shakes on top. OnSingletonInit
 * must run first, since it finds the child camera and shaker that the zoom and extra shake use.
 */
using DG.Tweening;
using EZCameraShake;
using FastMobilePostProcessing;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameCamMgr : TMonoSingleton<GameCamMgr>
    {
        public Camera bgCam;
        
        /// <summary>
        /// Added to the target's position after y is set to 0, so by default the camera sits 0.5 up
        /// and 2 back on z from the target.
        /// </summary>
        [SerializeField] private Vector3 m_Offset = new Vector3(0f, 0.5f, -2f);
        
        /// <summary>
        /// Scaled by deltaTime to form the Lerp factor, which Vector3.Lerp clamps to 1. At 100 and
        /// 60 fps the factor is about 1.67, so the camera snaps onto the target each frame.
        /// </summary>
        [SerializeField] private float m_SmoothSpeed = 100f;
        
        [SerializeField] private Vector3 m_ShakeCamParams = new Vector3(2, 15, 0.1f);

        [SerializeField] 
        private Transform m_TrsCamTarget;

        [SerializeField]
        private FastMobileBloomDOF m_FastPostCamEff;

        private bool m_OpenFollow;

        private Camera m_Cam;

        public Camera gameplayCamera => m_Cam;

        public Vector3 camPosition
        {
            get { return transform.position; }
            set { transform.position = value;}
        }

        private CameraShaker m_Shaker;

        private CameraShakeInstance m_ShakeInstance;

        private Vector3 m_OriginPos;
        
        private Vector3 m_OriginRotate;

        /// <summary>
        /// Orthographic size captured at init; SmoothCam zooms as a multiple of it.
        /// </summary>
        private float m_BaseSize;

        public override void OnSingletonInit()
        {
            m_OriginPos = transform.position;
            m_OriginRotate = transform.eulerAngles;
            m_Cam = GetComponentInChildren<Camera>();
            m_Shaker = GetComponentInChildren<CameraShaker>();    
            m_BaseSize = m_Cam.orthographicSize;

            Log.i("InitCameraMgr");
            if (m_FastPostCamEff == null)
            {
                m_FastPostCamEff = GetComponentInChildren<FastMobileBloomDOF>();
            }
        }

        public void ResetCam()
        {
            transform.position = m_OriginPos;
            transform.eulerAngles = m_OriginRotate;
        }

        public void SetFollowState(bool state)
        {
            m_OpenFollow = state;
        }

        /// <summary>
        /// Runs after the frame's Update calls, so the camera uses the target's position for this
        /// frame.
        /// </summary>
        private void LateUpdate()
        {
            if (m_TrsCamTarget != null && m_OpenFollow)        
                transform.position = Vector3.Lerp(transform.position, 
                    new Vector3(m_TrsCamTarget.position.x , 0, m_TrsCamTarget.position.z) + m_Offset,
                    m_SmoothSpeed * Time.deltaTime);
        }

        /// <summary>
        /// 修改目标
        /// </summary>
        /// <param name="target"></param>
        public void SetTargeter(Transform target)
        {
            m_TrsCamTarget = target;
        }

        /// <summary>
        /// Marks the persistent shake for deletion once it goes inactive and drops the reference,
        /// so the next StartShakeCam creates a fresh instance.
        /// </summary>
        protected void CleanCam()
        {
            m_ShakeInstance.DeleteOnInactive = true;
            m_ShakeInstance = null;
        }

        public void AddCamTarget(Transform trsTarget)
        {
            m_TrsCamTarget = trsTarget;
        }

        /// <summary>
        /// With DeleteOnInactive off, the instance survives its fade-out. Later calls reuse it with
        /// new magnitude and roughness instead of stacking shakes.
        /// </summary>
        public void StartShakeCam(float magn = 0.1f , float rough = 5f , float fadeInTime = 0.2f)
        {
            if (m_ShakeInstance == null)
            {
                m_ShakeInstance = CameraShaker.Instance.StartShake(magn, rough, fadeInTime);
                m_ShakeInstance.DeleteOnInactive = false;
            }
            else
            {
                m_ShakeInstance.Magnitude = magn;
                m_ShakeInstance.Roughness = rough;
                m_ShakeInstance.StartFadeIn(fadeInTime);
            }

        }

        /// <summary>
        /// 关掉Cam抖动
        /// </summary>
        /// <param name="fadeOutTime"></param>
        public void StopShakeCam(float fadeOutTime = 0.2f)
        {
            // Does nothing before the first StartShakeCam has created the instance.
            if(m_ShakeInstance != null)
            {
                m_ShakeInstance.StartFadeOut(fadeOutTime);
            }
        } 

        /// <summary>
        /// Tweens to a multiple of the base size; for example, base 5 at rate 1.2 gives 6, and rate
        /// 1 restores the starting zoom.
        /// </summary>
        public void SmoothCam(float sizeRate, float duration = 0.3f)
        {
            if (m_Cam != null)
            {
                m_Cam.DOOrthoSize(m_BaseSize * sizeRate, duration);
            }
        }

        /// <summary>
        /// Fires an independent shake with equal fade-in and fade-out, using the shaker's default
        /// position and rotation influence.
        /// </summary>
        public void ShakeExtraOnce(float magn = 0.1f, float rough = 5f, float fadeTime = 0.2f)
        {
            CameraShakeInstance instance = CameraShaker.Instance.ShakeOnce(magn,rough,fadeTime,fadeTime);
            instance.PositionInfluence = m_Shaker.DefaultPosInfluence;
            instance.RotationInfluence = m_Shaker.DefaultRotInfluence;
        }
    }
}
