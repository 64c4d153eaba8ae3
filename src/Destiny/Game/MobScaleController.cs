/*
 * Animates a unit's uniform scale toward the product of all active status multipliers, one fixed
 * step per executor turn. SetData adds, updates or removes one status's multiplier, then
 * recomputes the destination and direction. Execute calls Do, which moves the current scale 0.1
 * toward the destination and clamps on arrival. The original scale is taken from the x component
 * in Awake. Once the scale steps back to exactly that value, the component destroys itself, which
 * also removes its executor registration.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    public class MobScaleController : MonoBehaviour, IExecutable
    {
        private const float step = 0.1f;
        private Transform myTransform;
        private float curScale;
        private float destScale;
        private float originalScale;
        private bool isAdd;

        /// <summary>
        /// Keyed by status ID. Each value multiplies the original scale.
        /// </summary>
        private Dictionary<int, float> dictStatusIDToScales; 

        void Awake()
        {
            myTransform = transform;
            curScale = myTransform.localScale.x;
            destScale = curScale;
            originalScale = curScale;
            dictStatusIDToScales = new Dictionary<int, float>();
            GameControl.Instance.CoreExecutor.AddExecutable(this);
        }

        private void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        private float GetDestScale()
        {
            // With no entries, the result is the original scale itself, which lets Do recognise
            // the return and self-destroy. For example, original 1 with multipliers 1.5 and 2
            // gives 3.
            float scale = originalScale;
            foreach (var scalepair in dictStatusIDToScales)
            {
                scale *= scalepair.Value;
            }

            return scale;
        }

        /// <summary>
        /// 重新设置
        /// </summary>
        /// <param name="pDestScale">相对原始scale的倍数(目标倍数/当前倍数&gt;=1?pDestScale/curScale:1/(curScale/pDestScale))</param>
        /// <param name="statusID"></param>
        public void SetData(float pDestScale, int statusID)
        {
            // A scale of 1 means removal. An unknown ID clears the single remaining entry, and is
            // ignored while several remain.
            if (pDestScale == 1)
            {
                if (dictStatusIDToScales.Count == 0)
                {
                    return;
                }

                if (dictStatusIDToScales.ContainsKey(statusID))
                {
                    dictStatusIDToScales.Remove(statusID);
                }
                else
                {
                    if (dictStatusIDToScales.Count == 1)
                    {
                        dictStatusIDToScales.Clear();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                if (dictStatusIDToScales.ContainsKey(statusID))
                {
                    dictStatusIDToScales[statusID] = pDestScale;
                }
                else
                {
                    dictStatusIDToScales.Add(statusID, pDestScale);
                }
            }

            // The direction is fixed here rather than on each step, so Do clamps against the
            // destination in just one direction.
            destScale = GetDestScale();

            if (destScale > curScale)
            {
                isAdd = true;
            }
            else
            {
                isAdd = false;
            }
        }

        void Do()
        {
            if (curScale != destScale)
            {
                if (isAdd)
                {
                    // Overshoot is clamped to the destination. For example, going from 1 toward
                    // 1.25, the steps give 1.1, 1.2 and then 1.25.
                    curScale += step;
                    if (curScale >= destScale)
                    {
                        curScale = destScale;
                    }
                }
                else
                {
                    curScale -= step;
                    if (curScale <= destScale)
                    {
                        curScale = destScale;
                    }
                }
                // Multiplying Vector3.one by the scale makes all axes equal, even if the original
                // scale was not uniform.
                myTransform.localScale = Vector3.one * curScale;

                // This check is reached only on turns when the scale moved. Landing exactly on the
                // original value ends the component.
                if (curScale == originalScale)
                {
                    Destroy(this);
                }
            }
        }

        private bool pausing = true;
        #region IExecutable接口现实
        /// <summary>
        /// 游戏暂停时是否要暂停
        /// </summary>
        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public virtual void Pause()
        {
            
        }

        public virtual void Execute(int turn)
        {
            Do();
        }

        public virtual void TimeScale(float t)
        {
        }
        #endregion
    }
}
