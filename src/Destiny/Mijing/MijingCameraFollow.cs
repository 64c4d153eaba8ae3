namespace Destiny.Mijing
{
    using UnityEngine;

    /// <summary>
    /// Keeps the secret realm camera at its distance from the player's unit as it walks.
    /// </summary>
    public class MijingCameraFollow : MonoBehaviour
    {
        private Transform target;
        private Vector3 offset;
        private float smooth;

        public void SetData(Transform follow, float followSmooth)
        {
            target = follow;
            smooth = followSmooth;
            offset = transform.position - follow.position;
        }

        void LateUpdate()
        {
            if (target == null) return;
            transform.position = Vector3.Lerp(transform.position, target.position + offset, Mathf.Min(1f, Time.deltaTime * smooth));
        }
    }
}
