/*
 * Popup for a claimed online reward. It shows the first item, or the first game value if there is
 * no item, together with a tip giving the time left until the next online reward, or a fixed
 * message when there is no current reward.
 */
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

public class GetOnlineRewardContent : EffectAnimator
{
    public ItemIcon itemIcon;
    public UILabel txtName;
    public UILabel txtTips;
    public ButtonBase btnConfirm;

    void Start()
    {
        btnConfirm.Label.text = TranslationHelper.Translate("Msg_QD");
    }

    public void RenewData(List<Item> itemList, List<GameValue> valueList)
    {
        if (itemIcon == null)
        {
            // Without the icon widget the method returns early, so the name and tip are not
            // updated either.
            return;
        }

        Item item = itemList.Get(0);
        GameValue gv = valueList.Get(0);
        // An item takes precedence over a game value. If both are null, the icon and name keep
        // their previous contents.
        if (item != null)
        {
            itemIcon.SetData(item);
            itemIcon.NeedNum = true;
            itemIcon.ShowTip = true;
            txtName.text = item.Data.Name;
        }
        else if (gv != null)
        {
            itemIcon.SetGameValue(gv);
            itemIcon.NeedNum = true;
            txtName.text = TranslationHelper.Translate(gv.Type.EnumToString());
        }

        OnlineRewardSource source = ActivityUIHelper.GetCurrentOnlineReward();
        if (source == null)
        {
            txtTips.text = TranslationHelper.Translate("Msg_JRJLYQBWC");
        }
        else
        {
            // OnlineTime is converted from minutes to seconds before it is compared with
            // RewardOnlineTime. For example, 30 minutes with 1500 seconds online leaves 300
            // seconds.
            int seconds = source.OnlineTime * 60;
            int delta_time = seconds - LocalCache.Gamer.RewardOnlineTime;
            txtTips.text = string.Format(TranslationHelper.Translate("Msg_SJHKZCLQ"), TimeHelper.GetTimeText2(delta_time));
        }
    }
}
