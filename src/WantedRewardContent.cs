/*
 * Runs the popup that lists a bounty's rewards: the target mob's name above a grid of item icons.
 * Awake keeps the popup alive across scene loads. OnEnable reports a popup window opening to
 * WindowManager, and OnDestroy reports it closing before notifying listeners. RenewData fills the
 * grid from the item list and anchors the grid according to how many icons it holds.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;
using UnityEngine;


public class WantedRewardContent : EffectAnimator
{
    public UILabel txtName;

    public UIGrid GridOuter;

    private List<ItemIcon> listCacheItem = new List<ItemIcon>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if(WindowManager.OnWindowOpenOrClose!=null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
    }

    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        // Destroying the popup sends a GainRewardContentClose notice with no data to every listener.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GainRewardContentClose, null);
    }

    public void RenewData(int wantedID, List<Item> itemList)
    {
        WantedSource source = SourceCache<WantedSource>.GetSource(wantedID);

        // The name label is shown only when the WantedID resolves to a source entry.
        UnityHelper.SetGOActive(this.txtName, source != null);

        if (source != null)
        {
            this.txtName.text = source.MobData.Name;
        }

        {
            int count = itemList.Count;
            // Icons are requested by index from the pool, one per item, and each is set to show
            // its count.
            for (int i = 0; i < count; i++)
            {
                var item = this._getRewardItem(i);
                item.SetData(CollectionHelper.Get(itemList, i));
                item.NeedNum = true;
            }

            this.renewGridPivot(count);
            GridOuter.Reposition();
        }
    }

    private void renewGridPivot(int count)
    {
        // Fifteen or more icons are anchored at the top with the grid raised to y = 180, so rows
        // grow downward; fewer icons are centered at the origin.
        if (count >= 15)
        {
            this.GridOuter.pivot = UIWidget.Pivot.Top;
            this.GridOuter.transform.localPosition = new Vector3(0f,180f,0f);
        }
        else
        {
            this.GridOuter.pivot = UIWidget.Pivot.Center;
            this.GridOuter.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        
    }

    /// <summary>
    /// 获取列表物品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private ItemIcon _getRewardItem(int index)
    {
        ItemIcon item = UnityHelper.CreateComponent<ItemIcon>(listCacheItem, index, "UI/Components/RewardItemIcon", GridOuter.transform);
        item.ShowTip = true;
        return item;
    }
}
