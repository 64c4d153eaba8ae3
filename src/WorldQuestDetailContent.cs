/*
 * A detail panel for one world quest: title, requirement, two condition lines, reward values and
 * reward items, plus buttons. The go-to handler opens the copy window at the quest's chapter.
 * Start wires the buttons and the translated headings. RenewData sets the title for any quest but
 * refills the rest only in challenge copy mode, reusing cached condition and item icons and hiding
 * leftovers.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class WorldQuestDetailContent : MonoBehaviour
{
    public UILabel txtTitle;
    public UILabel txtReqireTitle;
    public UILabel txtRequire;
    public UILabel txtConditionTitle;
    public UITable tableCondition;
    public List<WorldQuestCondition> listConditions = new List<WorldQuestCondition>();

    public UILabel txtRewardTitle;
    public UIGrid gridReward;
    public List<GameValueIcon> ListValueIcon;
    public UITable ValueTable;

    public UITable tableContent;

    public ButtonBase btnGuide;
    public ButtonBase btnGoTo;
    public UIGrid gridBtnOuter;

    List<ItemIcon> listCacheItems = new List<ItemIcon>();

    void Start()
    {
        UIEventListener.Get(btnGuide.gameObject).onClick = onGuideClick;
        UIEventListener.Get(btnGoTo.gameObject).onClick = onGoToClick;

        btnGuide.Label.text = TranslationHelper.Translate("Msg_RWZY");
        btnGoTo.Label.text = TranslationHelper.Translate("Msg_RWQW");
        txtReqireTitle.text = TranslationHelper.Translate("Msg_RWYQ");
        txtConditionTitle.text = TranslationHelper.Translate("Msg_XZTJ");
        txtRewardTitle.text = TranslationHelper.Translate("Msg_ZZJL");
    }

    /// <summary>
    /// Last quest passed to RenewData; onGoToClick reads its CopyID.
    /// </summary>
    WorldQuest mQuest;
    public void RenewData(WorldQuest quest)
    {
        this.mQuest = quest;
        txtTitle.text = quest.Data.Name;

        if (quest.QuestMode == WorldQuestBaseMode.ChallengeCopy)
        {
            // CopyData may be missing, as the completion pop-up also allows for.
            txtRequire.text = TranslationHelper.Translate("CompleteCopy") + (quest.CopyData != null ? "-" + quest.CopyData.Name : "");
            // Slot 0 holds the condition from QuestUIHelper, and slot 1 a fixed translated line.
            WorldQuestCondition item = _getConditionText(0);
            item.RenewData(QuestUIHelper.GetWorldQuestCondition(quest));

            item = _getConditionText(1);
            item.RenewData(TranslationHelper.Translate("Msg_WFTGSDWCRW"));

            tableCondition.Reposition();

            int len = ListValueIcon.Count;
            // The icon list has a fixed size: icon i shows reward value i and the rest are hidden.
            // For example, 3 icons and 2 values hide the third icon, and values beyond the icon
            // count are not shown.
            for (int i = 0; i < len; i++)
            {
                GameValueIcon icon = ListValueIcon.Get(i);
                if (quest.RewardValueList.Count > i)
                {
                    UnityHelper.SetGOActive(icon, true);
                    icon.SetData(quest.RewardValueList.Get(i));
                }
                else
                {
                    UnityHelper.SetGOActive(icon, false);
                }
            }
            ValueTable.Reposition();

            len = quest.RewardItemList.Count;

            int itemIndex = 0;
            for (int i = 0; i < len; i++)
            {
                ItemIcon icon = _getItemIcon(itemIndex);
                UnityHelper.SetGOActive(icon, true);
                icon.SetData(quest.RewardItemList.Get(i));
                itemIndex++;
            }

            len = listCacheItems.Count;
            // Cached item icons left over from an earlier quest with more items are hidden; 4
            // before and 2 now hides icons 2 and 3.
            for (int i = itemIndex; i < len; i++)
            {
                UnityHelper.SetGOActive(listCacheItems.Get(i), false);
            }

            gridReward.Reposition();

            // Repositioned after the inner tables and grid, so the outer layout is computed from
            // their updated sizes.
            tableContent.Reposition();
        }
    }

    void onGuideClick(GameObject go)
    {

    }

    void onGoToClick(GameObject go)
    {
        if (mQuest != null)
        {
            ChapterSource chap = CopyUIHelper.GetChapteByCopy(mQuest.CopyID);
            // A copy without a chapter opens the copy window with chapter 0.
            int chapID = chap == null ? 0 : chap.ChapterID;
            WindowManager.OpenWindow(WindowType.Copy, false, chapID);
        }
    }

    /// <summary>
    /// Gets or creates the cached icon for this slot under gridReward through
    /// UnityHelper.CreateComponent, and activates it.
    /// </summary>
    ItemIcon _getItemIcon(int index)
    {
        ItemIcon ins = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/ItemIcon", gridReward.transform);
        ins.NeedNum = true;
        ins.ShowTip = true;
        UnityHelper.SetGOActive(ins, true);
        return ins;
    }

    WorldQuestCondition _getConditionText(int index)
    {
        WorldQuestCondition ins = UnityHelper.CreateComponent(listConditions, index, "UI/Components/Quest/WorldQuestCondition", tableCondition.transform);
        UnityHelper.SetGOActive(ins, true);

        return ins;
    }
}
