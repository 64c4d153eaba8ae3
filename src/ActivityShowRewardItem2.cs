/*
 * Shows a reward group's title and its game values and items in a pool of GameValueIcons. Values
 * come first and items fill the following slots; each loop stops at the first null slot. Slots
 * left unused are shrunk to zero scale.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class ActivityShowRewardItem2 : UnityEngine.MonoBehaviour
{
    public UILabel txtTitle;
    public List<GameValueIcon> valueList;
    public UIGrid gridRewardOuter;

    public void SetData(SpecialActivityGroup_UI reward_ui)
    {
        // Only a null group hides the row. A RewardID of 0 or a missing source returns with the
        // row shown and its previous content kept.
        if (reward_ui == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        UnityHelper.SetGOActive(this, true);
        RewardSource reward = reward_ui.Group.RewardID == 0 ? null : SourceCache<RewardSource>.GetSource(reward_ui.Group.RewardID);
        if (reward == null) return;
        txtTitle.text = reward.Name;
        // index is shared by both loops, so items start in the slot after the last value.
        int index = 0;

        int count = reward.RewardValueList.Count;
        for (int i = 0; i < count; i++)
        {
            GameValueIcon icon = CollectionHelper.Get(valueList, index);
            if (icon == null) break;
            icon.SetData(CollectionHelper.Get(reward.RewardValueList, i));
            icon.gameObject.transform.localScale = UnityEngine.Vector3.one;
            index++;
        }
        count = reward.RewardItemList.Count;
        for (int i = 0; i < count; i++)
        {
            GameValueIcon icon = CollectionHelper.Get(valueList, index);
            // This break ends only the item loop; index still marks where hiding the remaining
            // slots begins.
            if (icon == null) break;
            icon.SetData(CollectionHelper.Get(reward.RewardItemList, i));
            icon.gameObject.transform.localScale = UnityEngine.Vector3.one;
            index++;
        }

        count = valueList.Count;
        for (int i = index; i < count; i++)
        {
            GameValueIcon icon = CollectionHelper.Get(valueList, i);
            icon.gameObject.transform.localScale = UnityEngine.Vector3.zero;
        }
    }
}
