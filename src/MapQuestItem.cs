/*
 * Fills a map quest popup with the quest name and a coloured "done/total" count. For drama-branch
 * quests the total is the number of quest sources with a non-negative SourceVersion that share the
 * root quest ID, and done is the chain order plus one. Plain drama quests show 0/1, and other
 * quest types leave the count label untouched.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;

public class MapQuestItem : MapQuestItemBase
{
    public UISprite QuestIcon;

    public UILabel NameTxt;

    public UILabel ObjectiveNum;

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
        // QuestChainOrder is treated as zero-based, so a quest at order 2 in a five-quest chain
        // shows 3/5.
        var completeNum = progress.Data.QuestChainOrder + 1;
        ObjectiveNum.text = string.Format("[FDC200]{0}[-][A2FF00]/{1}[-]", completeNum, totalNum);
    }
    private void renewDramaData(QuestProgress progress)
    {
        ObjectiveNum.text = "[FDC200]0[-][A2FF00]/1[-]";
    }

}
