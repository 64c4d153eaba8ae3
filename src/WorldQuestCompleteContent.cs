/*
 * A pop-up for a finished world quest in challenge copy mode. It plays the completion sound on
 * Open. In SetData it sets the quest sprites, the description and a grid of reward icons built
 * from the reward values and items. Awake keeps it across scene loads, and OnDestroy hides any
 * item tip.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WorldQuestCompleteContent : EffectAnimator
{
    public UISprite spQuestType;
    public UISprite spQuestIcon;
    public UILabel txtDesc;

    public UIGrid gridOuter;

    List<ItemIcon> listCacheItems = new List<ItemIcon>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete, false, string.Empty, 1f, -1, string.Empty);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    void OnDestroy()
    {
        Tip.Hide();
    }

    public void SetData(WorldQuest wq, List<GameValue> listValues, List<Destiny.Game.Item> listItems)
    {
        mAnimator.Play("In");

        if (wq.QuestMode == WorldQuestBaseMode.ChallengeCopy)
        {
            spQuestIcon.spriteName = "wQuest_1";
            spQuestType.spriteName = "labelImage_16";

            var copy = wq.CopyData;
            // Without copy data the sprites are set, but the description and rewards keep their
            // previous content.
            if (copy == null)
            {
                return;
            }

            txtDesc.text = string.Format(TranslationHelper.Translate("Msg_SJRWWCTCTS"), wq.Data.Name);

            renewReward(listValues, listItems);
        }
    }

    void renewReward(List<GameValue> valueList, List<Destiny.Game.Item> rewardList)
    {
        // index is shared by both loops, so item icons follow the value icons in the grid. With
        // values A 100, HeroExp 50 and B 0 plus two items, slots 0 to 2 hold A and the two items.
        int index = 0;

        for (int i = 0; i < valueList.Count; i++)
        {
            if (valueList.Get(i).Value <= 0)
                continue;

            GameValue value = valueList.Get(i);
            if (value.Type == GameValueType.HeroExp)
                continue;

            ItemIcon ins = _getRewardItem(index);
            ins.SetGameValue(value);
            ins.NeedNum = true;

            index++;
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            ItemIcon ins = _getRewardItem(index);
            ins.SetData(rewardList.Get(i));
            ins.NeedNum = true;

            index++;
        }

        gridOuter.Reposition();
    }

    ItemIcon _getRewardItem(int index)
    {
        ItemIcon ins = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/RewardItemIcon", gridOuter.transform);
        ins.ShowTip = true;
        ins.NeedNum = true;

        return ins;
    }
}
