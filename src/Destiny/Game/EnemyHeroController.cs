/*
 * An enemy hero that places itself on a formation grid of rows and columns. Its enemy index is
 * changed once per object: on the first Reset for non-summons, or otherwise on the first Move. The
 * formation offsets computed then feed InitHeroPos and story moves.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
    public class EnemyHeroController : EnemyController
    {
        private Vector3 firstVector;

        private Vector3 originalFirstVector;

        private Vector3 originalOffsetPos;

        private Vector3 offsetPos;

        protected bool hasChangePos;

        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
            this.firstVector = myTransform.position;
        }

        public override void Reset()
        {
            base.Reset();
            originalFirstVector = myTransform.position;
            originalOffsetPos = offsetPos;
            // hasChangePos makes this a one-time step; because it is already set afterward, Move
            // skips ChangeFormation for these mobs, and InitHeroPos applies the formation.
            if (!IsSummon && !hasChangePos)
            {
                hasChangePos = true;
                MobControllerHelper.ChangeEnemyIndex();
            }
        }

        public void InitHeroPos()
        {
            this.ChangeFormation();
            // ChangeFormation has just set originalFirstVector.x, so the hero lands on its
            // formation column.
            myTransform.position = originalFirstVector;
        }

        protected override void DoStoryInit()
        {
            base.DoStoryInit();
            // Only whole-group moves with ListData[3] equal to "0" are shifted into this hero's
            // own slot.
            if (curStep.Type == StepType.Mob_MoveAll && curStep.ListData[3] == "0")
            {
                vecStoryPos = UnitContainer.Instance.GetPosition(curStep.ListData[1]).Position;
                vecStoryPos.x += originalFirstVector.x;
                vecStoryPos.z += offsetPos.z;
            }
        }

        private void ChangeFormation()
        {
            // Column x offsets come from the enemy spacing table, indexed by row and then column.
            originalOffsetPos.x = UnitContainer.Instance.ControlColSpaceEnemy[RowIndex][ColIndex];
            // Rows are 3.5 units apart, e.g. row 2 sits at z -7.
            originalOffsetPos.z = -RowIndex * 3.5f;
            originalFirstVector.x = originalOffsetPos.x;
            // 改变firstVector
            firstVector.x = originalFirstVector.x + BattleCache.GetInstance().curMapIndex * 0;
            offsetPos.x = originalOffsetPos.x;
            offsetPos.z = MobControllerHelper.GetOffsetZByRow(
                MobSourceOriginal.Row,
                MobModel.BasicRoleID,
                RowIndex
                );

        }        

        protected override void Move()
        {
            if (!hasChangePos)
            {
                hasChangePos = true;
                MobControllerHelper.ChangeEnemyIndex();
                this.ChangeFormation();
            }
            base.Move();
        }
    }
}
