/*
 * Moves targets away from or toward the caster, or knocks them upward. DriveOff writes a
 * destination DriveOffVector and a DriveOffSpeed on each eligible target. Type 0 pushes it away
 * from the caster, and type 1 pulls it toward the caster until the two radii touch. DriveUp
 * attaches a DriveUpController carrying a height. Both skip null targets and bosses.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class DriveOff
    {
        public DriveOff()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            // The push distance, used by type 0.
            int pushDistance = methodValues.GetInt(0);
            int driveType= methodValues.GetInt(1);
            // Speed defaults to 20. Drive types other than 0 and 1 change nothing.
            float speed = methodValues.GetFloat(2, 20);
            if (targets == null || instance.CasterUnit == null)
            {
                return new BattleEffectResult();
            }
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                if (!(targets[i] is MobController))
                {
                    continue;
                }
                // A target that already has a non-zero destination keeps it, so a second drive
                // does not replace the first.
                if (targets[i].DriveOffVector != Vector3.zero)
                    continue;
                if (targets[i].MobModel.EliteType == EliteType.Boss)
                {
                    continue;
                }
                switch (driveType)
                {
                    case 0:
                        {
                            // Type 0 continues along the caster-to-target line. A target 4 units
                            // from the caster with pushDistance 6 gets a destination 10 units from
                            // the caster.
                            Vector3 dir = (targets[i].transform.position - instance.CasterUnit.transform.position).normalized;
                            targets[i].DriveOffVector = targets[i].transform.position + dir * pushDistance;
                            targets[i].DriveOffVector.y = 0.08332156f;
                            targets[i].DriveOffSpeed = speed;
                            break;
                        }
                    case 1:
                        {
                            Vector3 dir = (targets[i].transform.position - instance.CasterUnit.transform.position).normalized;
                            // Type 1 pulls the target back along the same line by the gap left
                            // after both radii. A distance of 10 with radii 1 and 1.5 moves it 7.5
                            // toward the caster. Units that overlap or touch are left alone.
                            float dis=TargetHelper.GetDistanceInBoundaryY(instance.CasterUnit.transform.position, targets[i].transform.position);
                            //目标触碰的位置
                            dis -= (instance.CasterUnit.MobModel.radius + targets[i].MobModel.radius);
                            if(dis>0)
                            {
                                targets[i].DriveOffVector = targets[i].transform.position - dir * dis;
                                targets[i].DriveOffVector.y = 0.08332156f;
                                targets[i].DriveOffSpeed = speed;
                            }
                            break;
                        }

                }
            }
            return new BattleEffectResult();
        }

    }
    //击飞到空中
    class DriveUp
    {
        public DriveUp()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            // Height defaults to 40.
            float height = methodValues.GetFloat(0,40);
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                if (!(targets[i] is MobController))
                {
                    continue;
                }
                if (targets[i].MobModel.EliteType == EliteType.Boss)
                {
                    continue;
                }
                DriveUpController die = targets[i].GetComponent<DriveUpController>();
                // The controller is added only when missing, so a target that already carries one
                // keeps its first height.
                if (die == null)
                {
                    die = targets[i].gameObject.AddComponent<DriveUpController>();
                    die.SetData(height);
                }
            }
            return new BattleEffectResult();
        }

    }
}
