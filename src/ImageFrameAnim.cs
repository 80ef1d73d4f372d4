/*
 * Steps an Image through a sprite array at a fixed frame rate, forward or backward, looping or
 * stopping once. Update does all the stepping; Play and ResetAndStop only set the flags and index
 * it reads, and cbOnSinglePlayFinished reports the end of a one-shot play.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    [RequireComponent(typeof(Image))]
    public class ImageFrameAnim : MonoBehaviour
    {
        public Sprite[] mSprites;
        public float mFrameRate = 30f;
        public bool mAutoPlay = true;
        public bool mLoop = false;
        public bool mReverse;

        private bool _mStartPlay = false;
        private int _mFrameIndex = 0;
        private float _mTimer = 0f;
        private Image _mImg;

        /// <summary>
        /// Gets true when a reverse one-shot play runs past the first frame, false when a forward
        /// one runs past the last.
        /// </summary>
        public Action<bool> cbOnSinglePlayFinished;
        private void Awake()
        {
            _mImg = GetComponent<Image>();
        }

        private void Start()
        {
            if (mAutoPlay)
            {
                _mStartPlay = true;
            }
        }

        private void Update()
        {
            if (_mStartPlay)
            {
                // At 30 frames per second the threshold is about 0.033 seconds; the timer resets
                // to 0 on each step, and the frame that steps adds no delta time.
                if (_mTimer > 1f / mFrameRate)
                {
                    _mFrameIndex += mReverse ? -1 : +1;
                    if (mLoop)
                    {
                        // Adding the length before the modulo keeps reverse looping in range,
                        // since C# % keeps the sign: -1 becomes Length - 1.
                        if (_mFrameIndex < 0)
                        {
                            _mFrameIndex += mSprites.Length;
                        }
                        _mFrameIndex = _mFrameIndex % mSprites.Length;
                    }
                    else
                    {
                        if (!mReverse && _mFrameIndex >= mSprites.Length)
                        {
                            _mTimer = 0f;
                            _mStartPlay = false;
                            if (cbOnSinglePlayFinished != null)
                            {
                                cbOnSinglePlayFinished(false);
                            }
                            return;
                        }
                        else if (mReverse && _mFrameIndex < 0)
                        {
                            _mTimer = 0f;
                            _mStartPlay = false;
                            if (cbOnSinglePlayFinished != null)
                            {
                                cbOnSinglePlayFinished(true);
                            }
                            return;
                        }
                    }
                    _mImg.sprite = mSprites[_mFrameIndex];
                    _mTimer = 0f;
                }
                else
                {
                    _mTimer += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// The frame index is not reset, so after a forward one-shot ends with the index at
        /// mSprites.Length, Play(true) steps back to the last sprite.
        /// </summary>
        public void Play(bool rev = false)
        {
            _mStartPlay = true;
            mReverse = rev;
        }

        public void ResetAndStop()
        {
            _mFrameIndex = 0;
            _mImg.sprite = mSprites[0];
            _mStartPlay = false;
        }
    }
}
