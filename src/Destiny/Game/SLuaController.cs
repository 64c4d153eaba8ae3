/*
 * Battle controller with no per-turn behaviour that accepts every battle event without acting on
 * it, returning true from OnEvent.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class SLuaController : BaseController
    {
        public SLuaController()
        {

        }

        public override void Execute(int turn)
        {
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evt)
        {
            return true;
        }
    }
}
