/*
 * Presses a guide target for the user. It looks for the index-th live NoviceClickTag (index from
 * param2) whose Tag equals param1 and triggers it with the move time in param3. If none is found,
 * it falls back to active BoxColliders named param1, adds a NoviceClickTag to the index-th one and
 * presses that. A NoviceEvent is posted here only when both searches fail.
 */
using System.Linq;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NovicePress
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            var clickTagList = NoviceClickTag.AllTagList;

            int index = 0;
            int.TryParse(param2, out index);

            float movetime = 0;
            float.TryParse(param3, out movetime);

            bool foundout = false;

            for (int i = 0; i < clickTagList.Count; i++)
            {
                NoviceClickTag c = clickTagList[i];

                if (c == null)
                {
                    continue;
                }
                if (c.Tag != param1)
                {
                    continue;
                }
                // index counts down over matching tags only: with param2 "1", the first match is
                // skipped and the second is pressed.
                if (index > 0)
                {
                    index--;
                    continue;
                }
                else
                {
                    c.TriggerPress(movetime);
                    foundout = true;
                    break;
                }
            }

            //没找到继续找按钮
            if (!foundout)
            {

                NoviceClickTag objout = null;

                var objs = GameObject.FindObjectsOfType<BoxCollider>().ToList();
                //找到符合名字的对象
                var outs = objs.Where(a => { return a.name == param1; }).ToList();
                // The fallback also counts only name matches: with two colliders named param1 and
                // index 2, nothing is found.
                if (outs.Count > index)
                {
                    //自动给他动态添加一个组件
                    objout = outs[index].gameObject.AddComponent<NoviceClickTag>();
                }

                if (objout == null)
                {
                    ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                    return;
                }

                objout.TriggerPress(movetime);
            }
        }
    }
}
