using System;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// An expression bubble over a unit in a story: it shows for its time, then reports its story step finished and goes.
    /// </summary>
    public class BubbleExpressionControl : MonoBehaviour
    {
        public Func<int, int, bool, bool> StepFinishFun;
        public int StepIndex;

        private MobController mob;
        private float lastTime;

        public void SetData(MobController mobController, int expression, float time)
        {
            mob = mobController;
            lastTime = time;
        }

        void Update()
        {
            lastTime -= Time.deltaTime;
            if (lastTime > 0 && mob != null) return;
            if (StepFinishFun != null) StepFinishFun(StepIndex, -1, false);
            Destroy(gameObject);
        }
    }
}
