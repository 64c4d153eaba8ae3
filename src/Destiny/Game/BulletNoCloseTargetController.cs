/*
 * A path bullet that, when given its target, marks every other nearby mob as already hit so that
 * the path sweep skips them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 吃过的东西不会在吃
    /// </summary>
    public class BulletNoCloseTargetController : BulletPathController
    {
        public override void SetTarget(Transform pTarget)
        {
            base.SetTarget(pTarget);
            // Relies on listTargetCategory already being set, so SetTargetList must run before
            // SetTarget.
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false);
            int n = list.Count;
            for (int i = 0; i < n; i++)
            {
                if (list[i] == null)
                {
                    continue;
                }
                if (list[i].transform == pTarget)
                {
                    continue;
                }
                MobController mob = list[i] as MobController;
                if (mob == null)
                {
                    continue;
                }
                // Distance is measured on the ground plane between the bullet's current position
                // and the mob's centre, minus the mob's radius; a mob of radius 1 at 5.5 units
                // counts as close.
                Vector3 pos1 = transform.position;
                pos1.y = 0;
                Vector3 pos2 = list[i].transform.position;
                pos2.y = 0;

                float dist = Vector3.Distance(pos1, pos2);
                if (dist - mob.MobModel.radius <= 5f)
                {
                    listHasAttacked.Add(mob);
                }
            }
        }
    }
}
