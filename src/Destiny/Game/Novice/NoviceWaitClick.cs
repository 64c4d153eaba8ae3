/*
 * Waits for a mouse-button release or a timeout. Execute creates an object with this component and
 * may set the timeout in seconds from param1. Update ends the wait on whichever comes first by
 * destroying the object and posting a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceWaitClick : MonoBehaviour
    {
        /// <summary>
        /// 如果如果到这个点还没有点击。那么会强制存在当前点击
        /// </summary>
        private float _Timeout = 9999;

        public static void Execute(string param1, string param2, string param3, string param4)
        {
            GameObject go = new GameObject();
            NoviceWaitClick c = go.AddComponent<NoviceWaitClick>();

            if (!string.IsNullOrEmpty(param1))
            {
                // A non-numeric param1 makes TryParse write 0, which the check below turns back
                // into 9999. Negative values are reset the same way.
                float temp = 9999;

                float.TryParse(param1, out temp);
                if (temp <= 0)
                {
                    temp = 9999;
                }

                c._Timeout = temp;
            }
        }

        void Update()
        {
            // The countdown uses frame time: with param1 "3" and no click, the wait ends about
            // three seconds after Execute.
            _Timeout -= Time.deltaTime;

            // The else-if gives a click priority when both happen in one frame, so each frame
            // sends at most one notification.
            if (Input.GetMouseButtonUp(0))
            {
                GameObject.Destroy(this.gameObject);

                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
            else if (_Timeout < 0)
            {
                //新手点击超时
                GameObject.Destroy(this.gameObject);

                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
        }

    }
}
