/*
 * Keeps all of MoveDownHitController's hit-triggered fighting and quiet-turn timeout, but replaces
 * its destination with one unit below the top wall's z and switches collision off.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 向上移动控制器
    /// </summary>
    public class MoveUpController : MoveDownHitController
    {
        public MoveUpController()
        {
        }

        public override void Reset()
        {
            // base.Reset sets the downward target first, so the lines below must come after it.
            base.Reset();
            _Destination = myTransform.position;
            _Destination.z = UnitContainer.Instance.GetMaxWallPosZ() - 1;
            nav.SetVector(_Destination, false);
            destination = _Destination;
            nav.SetNeedCollider(false);
        }
    }
}
