/*
 * Runs the fight tab. Start registers onItemClick on every listed FightItem's GameObject.
 * RenewData refreshes all items, and RenewItemData refreshes one item of a given type so that a
 * single query response updates one entry. A click checks the matching system lock with true and
 * stops if it is locked. Otherwise it opens the copy, arena, treasure-map or secret-land window,
 * or for the void test it loads the void scene and sends a VoidTestQuery request.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;using Destiny.Game;
/// <summary>
/// 战需Tab
/// </summary>
public class FightTab : MonoBehaviour
{
    public List<FightItem> ListItems;

    void Start()
    {
        for (int i = 0, max = ListItems.Count; i < max; i++)
        {
            UIEventListener.Get(ListItems.Get(i).gameObject).onClick = onItemClick;
        }
    }

    public void RenewData()
    {
        for (int i = 0, max = ListItems.Count; i < max; i++)
        {
            ListItems.Get(i).RenewData();
        }
    }

    /// <summary>
    /// 刷新指定活动类型的项
    /// </summary>
    public void RenewItemData(FightActivityType type)
    {
        // Only the first item with this type is refreshed; no match does nothing.
        var item = ListItems.Find(t=>t.Type == type);
        if(item != null)
        {
           item.RenewData();
        }
    }

    private void onItemClick(GameObject go)
    {
        // Clicks from GameObjects lacking a FightItem are ignored.
        FightItem item = go.GetComponent<FightItem>();
        if(item == null)
        {
            return;
        }
        FightActivityType type = item.Type;
        // Activity types without a case here do nothing when clicked on this tab.
        switch(type)
        {
            case FightActivityType.Copy://副本
                if(SystemLockHelper.IsSystemLock(SystemType.Copy, true))
                {
                    return;
                }

                WindowManager.OpenWindow(WindowType.Copy);

                break;
            case FightActivityType.Arena://竞技场
                if (SystemLockHelper.IsSystemLock(SystemType.Arena, true))
                {
                    return;
                }

                WindowManager.OpenWindow(WindowType.Arena);
                break;
            case FightActivityType.Treasure://宝图
                if (SystemLockHelper.IsSystemLock(SystemType.Treasuremap, true))
                {
                    return;
                }
                WindowManager.OpenWindow(WindowType.Treasure);
                break;
            case FightActivityType.VoidTest://虚空
                if (SystemLockHelper.IsSystemLock(SystemType.VoidTest, true))
                {
                    return;
                }
                
                // The void test opens as a scene rather than a window, and a fresh VoidTestQuery
                // is requested together with the load.
                LoadManager.LoadScene(SceneType.VoidScene);
                ClientHelper.SendRequest(this, GameRequestType.VoidTestQuery);
                break;
            case FightActivityType.MiJing://秘境
                if (SystemLockHelper.IsSystemLock(SystemType.MiJing, true))
                {
                    return;
                }
                WindowManager.OpenWindow(WindowType.SecretLand);
                break;
        }
    }
}
