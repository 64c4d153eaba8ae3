/*
 * A pet that rides on an owner mob. Each move it copies the owner's position and rotation, mirrors
 * its walking, takes the owner's target, and dies once the owner is missing, dead or destroyed.
 */
using UnityEngine;

namespace Destiny.Game
{
	// 在Mob的基础长下添加跟随逻辑
	public class FollowController : MobController
	{
        private MobController _owner;

        public MobController OwnerMob
        {
            get { return _owner; }
            set
            {
                _owner = value;
                // Setting OwnerMob renames the pet after its owner.
                this.name = _owner.name + "_pet";
            }
        }

        private void Awake()
        {
            // Unlike the other mob controllers, no GUID name is set here; the name comes from
            // OwnerMob.
            this.AwakeInit();
            bNull = true;
        }

        public override void Reset()
        {
            base.Reset();
        }

		protected override void Move()
		{
            if (OwnerMob == null || OwnerMob.State == MobActionState.Die || OwnerMob.State == MobActionState.Destroy)
            {
                Die(true);
            }
            if (this.State == MobActionState.Die || this.State == MobActionState.CastSkill)
            {
                return;
            }
            if (hasStoryWhenDead)
            {
                return;
            }
            myTransform.position = OwnerMob.transform.position;
            myTransform.rotation = OwnerMob.transform.rotation;
            // Walks when the owner walks; otherwise it idles unless it is attacking or casting.
            if (OwnerMob.State == MobActionState.Walk)
            {
                this.State = MobActionState.Walk;
            }
            else if (this.State != MobActionState.Atk && this.State != MobActionState.CastSkill)
            {
                this.State = MobActionState.Idle;
            }
            if (GameControl.Instance.state != GameState.Story)
            {
                this.GetAtkTarget();
            }
		}

        protected override void ChooseTargetByDistance(int type = 0)
        {
            // Ignores distance and the type argument; the pet always shares the owner's
            // destTarget.
            destTarget = OwnerMob.destTarget;
        }

        protected override void Attack()
        {
            // No attack while in the Run state.
            if (this.State == MobActionState.Run)
            {
                return;
            }
            base.Attack();
        }
	}
}
