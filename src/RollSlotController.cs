/*
 * Scrolls a vertical strip of reward sprites, one per TDRollRewardTable row, upward inside a
 * sprite mask, and moves each sprite that leaves the top to the bottom of the strip. m_MoveDis is
 * the distance still to travel: Roll keeps topping it up, and Stop adds the distance from the last
 * result to the requested one. When it runs out, Update halts and ReturnZero snaps the nearest
 * sprite to y = 0, then sends that sprite's index to RollSlotMgr.SetResult.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using Qarth;

namespace SydaTia.Game
{
    public class RollSlotController : MonoBehaviour
    {
        public List<Transform> sprites = new List<Transform>();
        private Transform lastSprite;

        private int indexResetPos;
        private float m_Speed;
        private bool m_StartRoll = true;
        private ResLoader m_Loader;
        private float m_SizeY;
        private int m_ResultId;
        private int m_LastResultId;
        private float m_MoveDis = 0;
        private bool m_Init = false;

        public void Init()
        {
            m_Loader = ResLoader.Allocate("RollSlot");
            for (int i = 0; i < TDRollRewardTable.count; i++)
            {
                GameObject obj = new GameObject();
                var sprite = obj.AddMissingComponent<SpriteRenderer>();
                sprite.sprite = m_Loader.LoadSync(TDRollRewardTable.GetData(i).spriteName) as Sprite;
                sprite.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                obj.transform.SetParent(transform);
                m_SizeY = sprite.bounds.size.y;
                // Each sprite sits m_SizeY below the one before it, starting at y = 0.
                obj.transform.localPosition = new Vector3(0, -m_SizeY * i, 0);
                obj.transform.localEulerAngles = Vector3.zero;
                sprites.Add(obj.transform);
            }

            lastSprite = sprites[sprites.Count - 1];

            m_Init = true;
        }

        public void Roll()
        {
            // Adds one full cycle of travel and starts the strip at speed 10.
            m_MoveDis += m_SizeY * sprites.Count;
            m_StartRoll = true;
            m_Speed = 10;
        }

        public void Stop(int result)
        {
            m_ResultId = result; 
            // A result lower than the last one adds a negative amount, which shortens the
            // remaining travel.
            m_MoveDis += m_SizeY * (m_ResultId - m_LastResultId);
            m_StartRoll = false;
        }

        private void Update()
        {
            if (!m_Init)
                return;

            if (m_MoveDis < 0)
            {
                m_Speed = 0;
                this.StartCoroutine(ReturnZero());
                m_MoveDis = 0;
            }

            if (m_StartRoll == true)
            {
                if (m_MoveDis < 0.2f)
                {
                    // While rolling, the budget is topped up by a full cycle before it can run
                    // out, so the strip keeps spinning until Stop.
                    m_MoveDis += m_SizeY * sprites.Count;
                }
            }
            if (m_Speed > 0)
            {
                // At speed 10 the sprites rise 0.1 per frame, matching the 0.1 taken from
                // m_MoveDis, so the budget counts the distance moved.
                m_MoveDis -= 0.1f;
            }
            for (int i = 0; i < sprites.Count; i++)
            {
                sprites[i].transform.localPosition += new Vector3(0, 0.01f, 0) * m_Speed;
            }



            // A sprite more than one height above the centre moves just below the current last
            // sprite and becomes the last, which keeps the strip continuous. indexResetPos cycles
            // through the list because sprites leave the top in list order.
            if (sprites[indexResetPos].localPosition.y > m_SizeY)
            {
                sprites[indexResetPos].localPosition = new Vector3(lastSprite.localPosition.x,
         lastSprite.localPosition.y - m_SizeY, lastSprite.localPosition.z);
                lastSprite = sprites[indexResetPos];
                indexResetPos++;
                if (indexResetPos >= sprites.Count)
                {
                    indexResetPos = 0;
                }
            }
        }

        IEnumerator ReturnZero()
        {
            float dis = 100;
            int id = 0;

            // dis starts at 100 as a sentinel; the loop picks the sprite closest to y = 0 and
            // keeps its signed offset.
            for (int i = 0; i < sprites.Count; i++)
            {
                if (Mathf.Abs(sprites[i].localPosition.y) < Mathf.Abs(dis))
                {
                    dis = sprites[i].localPosition.y;
                    id = i;
                    m_LastResultId = i;
                }
            }

            // Every sprite moves by a tenth of that offset per step, about ten steps, until the
            // chosen one is within 0.01 of zero.
            while (Mathf.Abs(sprites[id].localPosition.y) > 0.01f)
            {
                yield return new WaitForSeconds(0.001f);

                for (int j = 0; j < sprites.Count; j++)
                {
                    sprites[j].localPosition -= new Vector3(0, dis / 10, 0);
                }
            }
            TMonoSingleton<RollSlotMgr>.S.SetResult(m_LastResultId);
        }
    }
}
