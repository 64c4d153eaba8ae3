/*
 * Sets the name and description text of a quest update popup. For an unfinished quest the
 * description comes from its first unfinished objective, or from its brief when it has a single
 * objective or none. For a finished quest it describes what comes next, using the first follow-up
 * quest's first objective or the quest's own brief. When the follow-up ends its chain, it shows
 * that follow-up's completion text instead. A quest with no follow-ups shows its own completion
 * text. Any empty completion text falls back to the translated "Msg_RWYWC" message.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Linq;
using UnityEngine;

public class MapQuestUpdateItem : MapQuestItemBase
{
    public UISprite spriteIcon;
    public UILabel NameTxt;

    public UILabel DescTxt;

    public override void SetData(object obj)
    {
        base.SetData(obj);

        QuestProgress progress = (QuestProgress)obj;
        if (progress == null) return;

        NameTxt.text = progress.Data.Name;

        if (!progress.HasComplete)
        {
            if (progress.ObjectiveList.Count > 1)
            {
                // Progress entries are matched to quest definitions by objective code. If no
                // definition shares the unfinished entry's code, the description is cleared.
                ProgressObjective tempObject = progress.ObjectiveList.Where(t => !t.IsComplete).ToList().Get(0);
                if (tempObject != null)
                {
                    Objective tempObjective = progress.Data.ObjectiveList.Find(t => t.GetCode() == tempObject.Code);
                    DescTxt.text = tempObjective == null ? string.Empty : tempObjective.Text;
                }
            }
            else
            {
                DescTxt.text = progress.Data.Brief;
            }
            // The early return means the code below runs only for quests that are already
            // complete.
            return;
        }

        if (progress.Data.NextQuestList.Count > 0)
        {
            if (!progress.HasComplete && progress.Data.CompleteRequirement.Count > 0)
            {
                if (progress.Data.ObjectiveList.Count > 0)
                {
                    Objective tempObjective = progress.Data.ObjectiveList.Get(0);
                    DescTxt.text = tempObjective.Text;
                }
                else
                {
                    DescTxt.text = progress.Data.Brief;
                }

            }
            else
            {
                // Only the first listed follow-up quest decides the text.
                QuestSource tempSource = SourceCache<QuestSource>.GetSource(progress.Data.NextQuestList.Get(0));
                if (tempSource != null)
                {
                    // A follow-up that has its own next quests is introduced by its first
                    // objective, or by this quest's brief when it has no objectives.
                    if (tempSource.NextQuestList.Count > 0)
                    {
                        if (tempSource.ObjectiveList.Count > 0)
                        {
                            Objective tempObjective = tempSource.ObjectiveList.Get(0);
                            DescTxt.text = tempObjective.Text;
                        }
                        else
                        {
                            DescTxt.text = progress.Data.Brief;
                        }
                    }
                    else
                    {
                        // A follow-up that ends the chain shows its completion text. When that
                        // text is empty, the translated message is used instead.
                        DescTxt.text = (tempSource.CompleteText == string.Empty) ? (string.Empty + TranslationHelper.Translate("Msg_RWYWC") + string.Empty) : tempSource.CompleteText;
                    }
                }
                else
                {
                    DescTxt.text = progress.Data.Brief;
                }
            }
        }
        else
        {
            // With no follow-up quests, this quest's own completion text is shown, with the same
            // translated fallback.
            DescTxt.text = (progress.Data.CompleteText == string.Empty) ? (string.Empty + TranslationHelper.Translate("Msg_RWYWC") + string.Empty) : progress.Data.CompleteText;
        }
    }
}
