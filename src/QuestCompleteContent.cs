/*
 * Completion popup that shows the quest's name with a translated completed suffix and a row of
 * reward icons. SetData plays the In animation, looks the quest up in SourceCache and fills the
 * label and rewards. Reward icons come from a pool, and unused ones are hidden. The object
 * survives scene loads.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class QuestCompleteContent : EffectAnimator
{
    public UILabel TxtQuestName;

    public Transform RewardOuter;

    List<ItemIcon> list_cache_item = new List<ItemIcon>();

    protected override void Awake()
    {
        base.Awake();
        // Keeps the popup alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public override void Open()
    {
        base.Open();
        
        // Plays the quest-complete sound each time the popup opens.
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete, false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    void OnDestroy()
    {
        // Reward icons can show tips, so an open tip is hidden when the popup is destroyed.
        Tip.Hide();
    }

    public void SetData(int questID)
    {
        //播放开始
        mAnimator.Play("In");

        // Null for an unknown ID; the label then shows a translated unknown-quest message followed
        // by the raw ID.
        var source = SourceCache<QuestSource>.GetSource(questID);

        if (source != null)
        {
            TxtQuestName.text = source.Name + string.Empty + TranslationHelper.Translate("Msg_YWC") + string.Empty;
        }
        else
        {
            TxtQuestName.text = string.Empty + TranslationHelper.Translate("Msg_RWWZD") + string.Empty + questID;
        }

        if (source != null)
        {
            renewReward(source.RewardValueList, ItemHelper.ToItemList(source.RewardItemList, 1));
        }
        else
        {
            // With empty lists renewReward only hides every pooled icon and repositions the table.
            renewReward(new List<GameValue>(), new List<Item>());
        }


    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
    }

    void openDelay()
    {
    }
    /// <summary>
    /// Values fill the icon slots first, then items, sharing one running index. Example: values
    /// gold 100, HeroExp 50, gem 0 and two items give gold at 0 and the items at 1 and 2, and icons
    /// from 3 on are hidden.
    /// </summary>
    void renewReward(List<GameValue> valueList, List<Item> rewardList)
    {
        int index = 0;

        for (int i = 0; i < valueList.Count; i++)
        {
            // Zero or negative values get no icon.
            if (valueList.Get(i).Value <= 0)
            {
                continue;
            }
            GameValue mgValue = valueList.Get(i);

            // Hero experience is never shown as a reward icon.
            if (mgValue.Type == GameValueType.HeroExp)
            {
                continue;
            }

            ItemIcon item = _getRewardItem(index);
            item.SetGameValue(mgValue);
            item.NeedNum = true;

            index++;
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            ItemIcon item = _getRewardItem(index);
            item.SetData(rewardList.Get(i));
            item.NeedNum = true;

            index++;
        }

        // Hides pooled icons left over from a larger earlier reward set.
        for (int i = index; i < list_cache_item.Count; i++)
        {
            list_cache_item[i].gameObject.SetActive(false);
        }

        UnityHelper.RepositionUITable(RewardOuter.gameObject);
    }

    ItemIcon _getRewardItem(int index)
    {
        // Icons come from the list_cache_item pool by index; renewReward hides icons past the
        // current count, and a reused icon is shown again here.
        ItemIcon item = UnityHelper.CreateComponent(list_cache_item, index,
            "UI/Components/RewardItemIcon", RewardOuter);
        item.gameObject.SetActive(true);
        item.ShowTip = true;
        return item;
    }

    DepositGainContent _getDepositContent()
    {
        // Returns null unless the gamer info content exists and is active; otherwise the deposit
        // content is created under it.
        if (WindowManager.GamerInfoContent != null && WindowManager.GamerInfoContent.isActiveAndEnabled)
        {
            return UnityHelper.CreateContent<DepositGainContent>(this,
                "UI/Components/Common/DepositGainContent", WindowManager.GamerInfoContent.transform);
        }
        return null;
    }
}
