/*
 * Draws one reward or item slot: an icon, an optional frame, a background chosen by rarity and an
 * optional count. SetRewardData and SetItemData take the look from the item's source entry, while
 * SetGameValue uses a currency sprite with common rarity. When NGUI sends OnPress, OnIconPress
 * receives the press state, the reward converted to an Item if one is set, the stored GameValue
 * and this object.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Core;

/// <summary>
/// 任务奖励ICon控制器
/// </summary>
public class QuestRewardIcon:MonoBehaviour
{
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite Icon;

    /// <summary>
    /// 边框
    /// </summary>
    public UISprite Frame;

    public UISprite ItemBottom;

    /// <summary>
    /// 数量
    /// </summary>
    public UILabel NumTxt;

    public System.Action<bool,Item,GameValue,GameObject> OnIconPress;

    public ItemReward Reward;
    public GameValue GameValue;

    void OnPress(bool isPress)
    {
        if (OnIconPress != null)
        { OnIconPress(isPress, Reward != null ? Reward .ToItem(): null,GameValue, this.gameObject); }
    }

    /// <summary>
    /// Expects the reward's item ID to have a source entry. The count is shown as the raw number.
    /// </summary>
    public void SetRewardData(ItemReward reward)
    {
        Reward = reward;
        var item = SourceCache<ItemSource>.GetSource(reward.ItemID);

        ItemUIHelper.SetItemAtlas(Icon, item);
        ItemUIHelper.SetItemIcon(Icon, item.Icon);
        if(Frame != null)
        {
            Frame.spriteName = ItemUIHelper.GetItemRarityBorder(item.Rarity);
        }
        
        ItemBottom.spriteName = ItemUIHelper.GetItemRarityBottom(item.Rarity);
        if (NumTxt != null) NumTxt.text = string.Empty + reward.Number;
    }

    /// <summary>
    /// Game values always use the common-rarity frame and background, and their count is formatted
    /// by MathHelper.ToDigital.
    /// </summary>
    public void SetGameValue(GameValue gamerValue)
    {
        GameValue = gamerValue;
        ItemUIHelper.SetItemIcon(Icon, UIHelper.GetCostTypeSpriteName(gamerValue.Type));
        if (Frame != null)
        {
            Frame.spriteName = ItemUIHelper.GetItemRarityBorder(Rarity.Common);
        }

        if(ItemBottom != null)
        ItemBottom.spriteName = ItemUIHelper.GetItemRarityBottom(Rarity.Common);
        if(NumTxt != null) NumTxt.text = MathHelper.ToDigital(gamerValue.Value);
    }

    /// <summary>
    /// Resets the local transform of the icon and the frame so that the given width and height are
    /// the size drawn.
    /// </summary>
    public void SetSize(int width,int height)
    {
        Icon.transform.localScale = Vector3.one;
        Icon.transform.localPosition = Vector3.zero;

        Icon.width = width;
        Icon.height = height;
        if (Frame != null)
        {
            Frame.transform.localScale = Vector3.one;
            Frame.transform.localPosition = Vector3.zero;
            Frame.width = width;
            Frame.height = height;
        }
    }

    /// <summary>
    /// Unlike SetRewardData, this leaves ItemBottom and the stored Reward untouched.
    /// </summary>
    public void SetItemData(Item item)
    {
        var source = SourceCache<ItemSource>.GetSource(item.ItemID);
        ItemUIHelper.SetItemAtlas(Icon, source);
        ItemUIHelper.SetItemIcon(Icon, source.Icon);
        if (Frame != null)
        {
            Frame.spriteName = UIHelper.GetItemRarityBorder(source.Rarity);
        }
        if (NumTxt != null) NumTxt.text = string.Empty + item.Number;
    }
    
}
