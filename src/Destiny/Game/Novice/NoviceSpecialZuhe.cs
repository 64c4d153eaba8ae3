/*
 * Two steps for the hero-combination guide. The first sets the hire list's confirm-button cost
 * label to 0; the second sends a RefreshHireHeroListInNovice request through ClientHelper. Each
 * then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using System;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 组合武将指引专属，将酒馆可招募武将设置为0
    /// </summary>
    public class NoviceZuheSpecial1
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            HireListContent hireListContent = UnityEngine.Object.FindObjectOfType<HireListContent>();
            if(hireListContent!=null)
            {
                UILabel hireCanUseTxt = hireListContent.btnConfirm.transform.Find("Cost/Num").GetComponent<UILabel>();
                if (hireCanUseTxt!=null)
                {
                    // Only the label text changes; no count value behind it is touched here.
                    hireCanUseTxt.text="0";
                }
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    /// <summary>
    /// 组合武将指引专属，刷新酒馆
    /// </summary>
    public class NoviceZuheSpecial2
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // The notification follows straight after sending, without waiting for a reply.
            ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.RefreshHireHeroListInNovice);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
