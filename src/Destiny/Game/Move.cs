/*
 * Forces each non-null target toward a destination at a given speed (default 3) by setting
 * ForceMoveSpeed and ForceMoveDest. posType 0 sets speed 0 toward the origin, 1 heads for the
 * status owner's position, and any other value heads for the origin at the given speed.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using UnityEngine;

    internal class Move
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var posType = LinqHelper.GetInt(methodValues, 0);
            var moveSpeed = LinqHelper.GetFloat(methodValues, 1, 3);
            var pos = Vector3.zero;

            switch (posType)
            {
                case 0:
                    moveSpeed = 0;
                    break;

                case 1:
                    pos = instance.Status.Owner.transform.position;
                    break;
            }

            for (var i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }

                if (!(targets[i] is MobController))
                {
                    continue;
                }

                targets[i].ForceMoveSpeed = moveSpeed;
                // y is replaced with the same fixed value MarchForward uses, so only x and z come
                // from pos.
                pos.y = 8.332156E-02f;
                targets[i].ForceMoveDest = pos;
            }

            return new BattleEffectResult();
        }
    }
}
