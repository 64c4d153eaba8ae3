/*
 * Stretches this object from one transform toward another each frame: it sits at the start, faces
 * the end, and its Z scale is the distance minus 0.4 times the offset from SetData. If either end
 * is missing or destroyed, the object deactivates itself.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
    public class LineRendererControl : MonoBehaviour
    {
        Transform tranFrom;
        Transform tranDest;
        Transform _Line;
        float offset;

        void Awake()
        {
            _Line = transform;
        }

        public void SetData(Transform start, Transform end, float pOffset)
        {
            if (start == null || end == null)
            {
                gameObject.SetActive(false);
                return;
            }
            // Example: pOffset 5 gives offset 2, so endpoints 10 units apart give a Z scale of 8.
            offset = pOffset * 0.4f;
            tranFrom = start;
            tranDest = end;
            _Line.localScale = new Vector3(0, 0, 0);
        }

        void Update()
        {
            if (tranDest == null || tranFrom == null)
            {
                gameObject.SetActive(false);
                return;
            }
            float dis = Vector3.Distance(tranDest.position, tranFrom.position);
            _Line.position = tranFrom.position;
            _Line.LookAt(tranDest.position);
            _Line.localScale = new Vector3(1, 1, dis - offset);
        }
    }
}
