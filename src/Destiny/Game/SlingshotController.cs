/*
 * Battle controller with no per-turn work whose event handler branches on DRAG and RELEASE but
 * takes no action for either, returning true for every event.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class SlingshotController : BaseController
    {
        public SlingshotController()
        {

        }

        public override void Execute(int turn)
        {
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            switch (evet.eventName)
            { 
                case BattleEventEnum.DRAG:
                    break;
                case BattleEventEnum.RELEASE:
                    break;
            }

            return true;
        }
    }
}
