/*
 * Finds the HeroItem whose HeroID text equals param1, gives it an added NoviceClickTag with a
 * fresh GUID, and asks NoviceHelper to mask the UI around that tag. No NoviceEvent is posted here,
 * and when nothing matches it just returns.
 */
using System.Linq;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceMaskHero
    {
        /// <summary>
        /// 锁定一个列表里面的元素的某些字段，有的时候指定一个ID
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            HeroItem[] heros = GameObject.FindObjectsOfType<HeroItem>();
            if (heros == null)
            {
                return;
            }
            // The comparison is by string, so param1 must equal HeroID.ToString() exactly.
            HeroItem hero = heros.FirstOrDefault(a => { return a.HeroID.ToString() == param1; });
            if (hero == null)
            {
                return;
            }
            NoviceClickTag c = hero.gameObject.AddComponent<NoviceClickTag>();
            if (c == null)
            {
                return;
            }
            // A new GUID on every call gives this object a tag that no other NoviceClickTag
            // shares.
            c.Tag = System.Guid.NewGuid().ToString();
            NoviceAction act = new NoviceAction();
            act.Type = NoviceActionType.MaskUI;
            act.Param1 = c.Tag;
            act.Param2 = "0";
            act.Param3 = "1";
            NoviceHelper.Action_MaskUI(act);
        }
    }
}
