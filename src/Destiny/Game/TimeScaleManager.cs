/*
 * Holds a single helper that puts Unity's global time scale back to normal speed.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class TimeScaleManager 
    {
        /// <summary>
        /// 将时间系数还原
        /// </summary>
        internal static void ResetTimeScaleToOne() {
            Time.timeScale = 1;
        }
    }
}
