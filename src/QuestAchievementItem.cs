/*
 * Fills an achievement list row with a quest name, one reward icon and amount, the first
 * objective's text and a progress bar. SetData accepts either a QuestProgress, which carries live
 * objective state, or an int quest ID, which is looked up in the quest source cache. Both routes
 * go through the same reward and objective helpers. Objective progress comes from the stored
 * questData when a matching objective code is found. Otherwise the bar uses the definition's own
 * value.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using UnityEngine;

public class QuestAchievementItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;

    public UILabel txtNum;

    public UILabel txtName;

    public UILabel txtDesc;

    public int QuestID;

    public ProgressBar PBObjective;

    private QuestProgress questData;
    public Action<int> OnRewardClick;

    public void SetData(object obj)
    {
        if (obj is QuestProgress)
        {
            questData = (QuestProgress)obj;
            if (questData == null)
                return;
            // QuestID records the source ID so the row can be identified later.
            QuestID = questData.SourceID;
            txtName.text = questData.Data.Name;
            renewRewardIcon(questData.Data);
            renewObjective(questData.Data);
        }
        else if (obj is int)
        {
            int questID = (int)obj;
            QuestSource questSource = SourceCache<QuestSource>.GetSource(questID);
            txtName.text = questSource.Name;
            renewRewardIcon(questSource);
            renewObjective(questSource);
        }
    }

    private void renewRewardIcon(QuestSource questData)
    {
        if (questData.RewardValueList.Count > 0)
        {
            // Rewards are sorted by descending Type and the first is shown. For example, given
            // types 1 and 3, the type-3 reward and its formatted value appear.
            GameValue tempGameValue = questData.RewardValueList.OrderByDescending(t => t.Type).FirstOrDefault();
            spIcon.spriteName = UIHelper.GetCostTypeSpriteName(tempGameValue.Type);
            txtNum.text = MathHelper.ToDigital(tempGameValue.Value);
        }
        else
        {
            // With no value rewards, the row falls back to the achievement point icon with an
            // empty amount.
            spIcon.spriteName = UIHelper.GetCostTypeSpriteName(GameValueType.AchievementPoint);
            txtNum.text = string.Empty;
        }
    }

    private void renewObjective(QuestSource questSource)
    {
        if (questSource == null) return;
        int tempCount = questSource.ObjectiveList.Count;
        if (tempCount > 0)
        {
            Objective objectiveSource = questSource.ObjectiveList.Get(0);
            // Only the first objective is shown, and its live state is found by matching codes in
            // the stored questData.
            ProgressObjective tempObjective = questData == null ? null : questData.ObjectiveList.Find(t => t.Code == objectiveSource.GetCode());
            txtDesc.text = objectiveSource.Text;
            if (tempObjective != null)
            {
                // The absolute value of the current count is used. For example, a count of 3 with
                // a maximum of 10 reads "3/10" and fills the bar to 0.3.
                int tempStatus = Math.Abs(QuestUIHelper.GetQuestObjectiveNum(tempObjective));
                int fullStatus = QuestUIHelper.GetQuestObjectiveMax(tempObjective);
                PBObjective.SetText(MathHelper.ToDigital(tempStatus) + "/" + MathHelper.ToDigital(fullStatus), tempStatus * 1f / fullStatus);
            }
            else
            {
                // Without live progress, both sides of the label use the definition value fetched
                // with argument 2, so the bar reads N/N.
                int tempStatus = QuestUIHelper.GetQuestObjectiveNum(objectiveSource, 2);
                PBObjective.SetText(MathHelper.ToDigital(tempStatus) + "/" + MathHelper.ToDigital(tempStatus), tempStatus * 1f / tempStatus);
            }
        }
    }

}
