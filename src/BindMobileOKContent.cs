/*
 * A popup shown for the mobile-binding reward. It reports itself to WindowManager as an open popup
 * on enable and as closed on destroy, and plays the quest-complete sound when opened. RenewData
 * finds the first reward source of type BindMobile. It lays out its positive non-hero-exp values
 * and then all its items as icons under GridOuter, creating or reusing them by index, and
 * repositions the grid.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class BindMobileOKContent : EffectAnimator
{
    public UIGrid GridOuter;
    public ButtonBase btnConfirm;
    /// <summary>
    /// Pool of icons that CreateComponent reuses by index, so repeated fills do not create new
    /// icons for slots already made.
    /// </summary>
    List<ItemIcon> list_cache_item = new List<ItemIcon>();
    void Start()
    {
        btnConfirm.Label.text = TranslationHelper.Translate("Msg_QD");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
    }

    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
    }
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete, false, string.Empty, 1, -1, string.Empty);
    }

    public void RenewData()
    {
        renewReward();
    }

    private void renewReward()
    {
        List<RewardSource> sources = SourceCache<RewardSource>.GetSourceList();
        // Find returns the first BindMobile reward; if there is none, no icons are filled.
        RewardSource reward = sources.Find(t=>t.Type == RewardType.BindMobile);
        if (reward == null) return;
        List<GameValue> values = reward.RewardValueList;
        List<Item> items = reward.RewardItemList;

        int index = 0;
        for (int i = 0; i < values.Count; i++)
        {
            // Values of zero or less and hero exp are skipped without using a slot, because index
            // only advances for icons that are shown.
            if (CollectionHelper.Get(values, i).Value <= 0) continue;
            GameValue v = CollectionHelper.Get(values, i);
            if (v.Type == GameValueType.HeroExp) continue;
            ItemIcon icon = _getRewardItem(index);
            icon.SetGameValue(v);
            icon.NeedNum = true;
            index++;
        }
        for (int i = 0; i < items.Count; i++)
        {
            // Items are not filtered; each one takes the next slot after the values.
            ItemIcon icon = _getRewardItem(index);
            icon.SetData(CollectionHelper.Get(items, i));
            icon.NeedNum = true;
            index++;
        }

        GridOuter.Reposition();
    }

    private ItemIcon _getRewardItem(int index)
    {
        // Icons are made from the RewardItemIcon prefab under GridOuter, and every icon gets
        // tooltips on.
        ItemIcon icon = UnityHelper.CreateComponent(list_cache_item, index, "UI/Components/RewardItemIcon", GridOuter.transform);
        icon.ShowTip = true;
        return icon;
    }

}
