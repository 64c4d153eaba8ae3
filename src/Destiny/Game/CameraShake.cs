using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Shakes the main camera around its rest position for a while.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        /// <summary>
        /// Where the camera rests; a shake ends there.
        /// </summary>
        public Vector3 originalposition;

        private float timeLeft;
        private float distance;
        private int shakesLeft;

        /// <summary>
        /// Shakes the camera by up to shakeDistance, for times frames or duration seconds. A new
        /// shake starts from the camera's place unless keepPosition.
        /// </summary>
        public void Shake(float duration, int state, float shakeDistance, float decay, float speed, int times, bool keepPosition)
        {
            if (Camera.main == null)
            {
                return;
            }
            if (!IsShaking() && !keepPosition)
            {
                originalposition = Camera.main.transform.position;
            }
            timeLeft = duration;
            distance = shakeDistance;
            shakesLeft = times;
        }

        public bool IsShaking()
        {
            return shakesLeft > 0;
        }

        public void StopShake()
        {
            shakesLeft = 0;
            if (Camera.main != null)
            {
                Camera.main.transform.position = originalposition;
            }
        }

        void Update()
        {
            if (!IsShaking())
            {
                return;
            }
            timeLeft -= Time.deltaTime;
            shakesLeft--;
            if (shakesLeft <= 0 || timeLeft < 0)
            {
                StopShake();
                return;
            }
            Camera.main.transform.position = originalposition + new Vector3(Random.Range(-distance, distance), Random.Range(-distance, distance), 0);
        }
    }
}
