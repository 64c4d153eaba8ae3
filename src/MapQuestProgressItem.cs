/*
 * Fills a map quest progress popup with a name, a count label, a segmented progress bar and a row
 * of divider lines laid out in lineGrid. For drama-branch quests it counts every quest source with
 * a non-negative SourceVersion in the same root chain, and marks as done those that are rewarded
 * or complete. It splits GridWidth into that many cells and shows one divider fewer than the
 * segment count. Drama quests get a single full-width segment with no dividers.
 */
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;

public class MapQuestProgressItem : MapQuestItemBase
{
    public UILabel NameTxt;

    public UILabel ObjectiveNum;

    public ProgressBar PBFragment;

    public int GridWidth = 308;

    public UIGrid lineGrid;

    public List<GameObject> listLine;

    public override void SetData(object obj)
    {
        QuestProgress progress = (QuestProgress)obj;
        if (progress == null) return;

        NameTxt.text = progress.Data.Name;

        if (progress.Data.Type == QuestType.DramaBranch)
        {
            renewDramaBranchData(progress);
        }
        else if (progress.Data.Type == QuestType.Drama)
        {
            renewDramaData(progress);
        }
    }

    private void renewDramaBranchData(QuestProgress progress)
    {
        List<QuestSource> tempList = SourceCache<QuestSource>.GetSourceList().Where(t => t.SourceVersion >= 0).Where(t => t.RootQuestID == progress.Data.RootQuestID).ToList();
        var totalNum = tempList.Count;
        // A chain quest counts as done once it is either rewarded or complete.
        var completeNum = tempList.Count(t=>QuestHelper.HasRewardedQuest(t.QuestID) || QuestHelper.IsQuestComplete(t.QuestID)); 

        if (totalNum > 0)
        {
            // Integer division: with the default width 308 and four quests each cell is 77. With
            // no matching quests the full width is used, which avoids dividing by zero.
            lineGrid.cellWidth = GridWidth / totalNum;
        }
        else
        {
            lineGrid.cellWidth = GridWidth;
        }

        for (int i = 0; i < listLine.Count; i++)
        {
            // Divider i is shown only when i + 1 < total, so four quests light dividers 0 to 2:
            // three separators between four segments.
            NGUITools.SetActive(listLine.Get(i).gameObject, totalNum > (i + 1));
        }

        lineGrid.Reposition();

        PBFragment.SetValue(completeNum, totalNum);
        // A finished chain is shown entirely in green, and a partial one shows the done count in
        // yellow.
        if (completeNum == totalNum)
        {
            ObjectiveNum.text = string.Format("[A2FF00]{0}/{1}[-]", completeNum, totalNum);
        }
        else
        {
            ObjectiveNum.text = string.Format("[FDC200]{0}[-][A2FF00]/{1}[-]", completeNum, totalNum);
        }
    }

    private void renewDramaData(QuestProgress progress)
    {
        lineGrid.cellWidth = GridWidth;
        for (int i = 0; i < listLine.Count; i++)
        {
            NGUITools.SetActive(listLine.Get(i).gameObject, false);
        }
        lineGrid.Reposition();
        // The bar fills only when the quest is complete, but the label always reads 1/1.
        PBFragment.SetValue(progress.HasComplete ? 1 : 0);
        ObjectiveNum.text = "[A2FF00]1/1[-]";
    }
}
