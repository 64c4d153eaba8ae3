/*
 * Throws a mob straight up at a given initial speed and lets it fall back under constant gravity,
 * with its navigation paused for the flight. SetData records the start point and stops navigation.
 * Each Execute from the core executor advances the elapsed time by one turn's duration and places
 * the mob at the start point plus the current height. When the height returns to zero or below,
 * navigation restarts, the mob snaps back to the start, and the component removes itself.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 简称dup
    /// 垂直向上移动的控制器，初速度+重力
    /// </summary>
    public class DriveUpController : MonoBehaviour, IExecutable
    {
        private Transform myTransform;
        private MobController mob;

        private const float g = 500;
        private float speed;
        private int state;

        private Vector3 originalPos;

        private bool dying;

        private float passTime;
        /// <summary>
        /// Awake sets this to 250, so height is speed·t − 250·t². For example, a speed of 500 peaks
        /// at 250 when t is 1 and lands at t 2.
        /// </summary>
        private float gdiv2;

        private Vector3 destPos;

        private bool pausing = true;
        #region IExecutable 接口实现
        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public void Pause()
        {

        }

        public void Execute(int turn)
        {
            // Destroy is deferred, so this flag stops movement in any calls that still arrive
            // before the component is gone.
            if (dying)
            {
                return;
            }

            if (this == null || mob == null || myTransform == null)
            {
                return;
            }

            passTime += TurnManager.TIME_PERTURN;

            float d = speed * passTime - gdiv2 * passTime * passTime;
            Vector3 m = Vector3.up * d;
            var destPos = originalPos + m;

            myTransform.position = destPos;

            //到达指定位置
            if (d <= 0)
            {
                if (mob.nav != null)
                {
                    mob.nav.ReStart();
                }

                myTransform.position = originalPos;
                dying = true;
                Destroy(this);
            }
        }

        public virtual void TimeScale(float t)
        {
        }
        #endregion
        private void Awake()
        {
            myTransform = transform;
            mob = GetComponent<MobController>();
            // Registration here pairs with removal in OnDestroy, so the executor stops calling
            // once the component is destroyed.
            GameControl.Instance.CoreExecutor.AddExecutable(this);

            gdiv2 = 250;
        }

        private void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void SetData(float pSpeed)
        {
            if (dying)
            {
                return;
            }

            if (this == null || mob == null || myTransform == null)
            {
                return;
            }

            speed = pSpeed;
            // The start point is taken here rather than in Awake, so each SetData restarts the arc
            // from wherever the mob stands.
            originalPos = myTransform.position;

            if (mob.nav != null)
            {
                mob.nav.Stop();
            }

            passTime = 0;
            state = 0;
        }
    }
}
