/*
 * Wraps the panel's local position into the box between MinXY and MaxXY by shifting one full span
 * per axis, and matches each shift in the clip offset.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class LoopScrollViewEndless:MonoBehaviour
    {
        public Vector2 MinXY;
        public Vector2 MaxXY;
        private Transform myTrans;
        private UIPanel panel;
        private void Awake()
        {
            myTrans = this.transform;
            panel = GetComponent<UIPanel>();
        }

        public void Update()
        {
            //左边界限制
            if (myTrans.localPosition.x < MinXY.x)
            {
                // With MinXY.x -100 and MaxXY.x 100, an x of -110 becomes 90; at most one shift
                // per axis per frame.
                myTrans.localPosition += new Vector3(MaxXY.x - MinXY.x, 0);
            }
            //右边界限制
            if (myTrans.localPosition.x > MaxXY.x)
            {
                myTrans.localPosition -= new Vector3(MaxXY.x - MinXY.x, 0);
            }
            //下面界限制
            if (myTrans.localPosition.y < MinXY.y)
            {
                myTrans.localPosition += new Vector3(0, MaxXY.y - MinXY.y);
            }
            //上面界限制
            if (myTrans.localPosition.y > MaxXY.y)
            {
                myTrans.localPosition -= new Vector3(0, MaxXY.y - MinXY.y);
            }
            // The clip offset stays the negative of the position, so the clip area does not move
            // in the parent's space.
            panel.clipOffset = -myTrans.localPosition;
        }


    }
}
