/*
 * Turns battle DRAG events into clicks: when the event's third argument matches this item's GUID
 * name, DoClick is called for subclasses to override. Events are ignored in story state, and the
 * handler returns true on every path.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class ClickBaseController : BattleItemController
    {
        protected virtual void DoClick() { }

        #region 监听
        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (GameControl.Instance.state == GameState.Story)
            {
                return true;
            }
            // Unity's overloaded equality reports a destroyed object as null, so an item destroyed
            // while still subscribed ignores the event.
            if (this == null)
            {
                return true;
            }

            switch (evet.eventName)
            {
                case BattleEventEnum.DRAG:
                    if (!evet.args[2].Equals(name))
                    {
                        return true;
                    }
                    DoClick();
                    break;
            }
            return true;
        }
        #endregion
    }
}
