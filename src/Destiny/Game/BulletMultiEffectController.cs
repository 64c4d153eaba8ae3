/*
 * Extends the straight collider bullet so that it drops a ground effect at evenly spaced points
 * along its flight, optionally letting mobs be hit again after each drop.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class BulletMultiEffectController : BulletColliderController
    {
        public string EffectPath;

        public int CreateTimes;

        private float createDistance;

        private int nextCreateTimes;

        public bool AttackEveryTimes;

        public override void SetTargetList()
        {
            base.SetTargetList();
            if (CreateTimes > 1)
            {
                // The spacing puts the first drop at the start and the last at TotalDistance:
                // TotalDistance 10 with 3 drops gives 5, so effects appear at 0, 5 and 10.
                createDistance = TotalDistance / (CreateTimes - 1);
            }
            else
            {
                createDistance = TotalDistance;
            }
            nextCreateTimes = 0;
        }

        protected override void Do()
        {
            base.Do();
            // At most one effect is created per turn, so a step longer than the spacing yields
            // fewer effects than CreateTimes.
            if(curDistance>=createDistance*nextCreateTimes)
            {
                Vector3 position = myTransform.position;
                position.y = 0;
                Transform tran=EffectFactory.CreateEffect(BattleEffectShowType.Effect, position, EffectPath, 0, 45,1,null);
                tran.localEulerAngles = this.transform.localEulerAngles;
                nextCreateTimes++;

                if (AttackEveryTimes)
                {
                    // Clearing the hit list lets every mob be struck again after each drop.
                    listHasAttacked.Clear();
                }
            }
        }
    }
}
