/*
 * Static helpers that turn cached player activity data into status codes and checks for the
 * activity UI. Both status methods return 1 when a finished entry's reward can be claimed and -1
 * when it counts as already collected. They return -2 when an unfinished charge-type objective's
 * TriggerValue is below the elapsed days plus one, and 0 otherwise or when any input piece is
 * null. The other methods test daily progress and rewards against LocalCache, read buff effect
 * values, and fold the per-group collected check over every daily quest.
 */
using System;
using System.Linq;

using Destiny.Framework;
using Destiny.Game;

public static class ThemeActivityHelper
{
    // 验证主题活动状态
    public static int GetThemeSpecialActivityStatus(ThemeActivityProgress_UI progressUIData)
    {
        if (progressUIData == null || progressUIData.Progress == null || progressUIData.Group == null
            || progressUIData.Objective == null || progressUIData.Activity == null)
        {
            return 0;
        }

        // 进度是否已激活
        if (ActivityUIHelper.IsSpecialActivityProgressDone(progressUIData.Progress))
        {
            // 是否可领取
            if (RewardHelper.IsRewardCanGet(progressUIData.Group.RewardID))
            {
                return 1;
            }
            // 是否可以领取完成
            if (RewardHelper.IsRewardGetted(progressUIData.Group.RewardID))
            {
                return -1;
            }
        }
        else
        {
            // 激活时间，激活完成
            var days = Convert.ToInt32((TimeHelper.Now.GetTodayZero() - LocalCache.Gamer.SpecialActivityData.DailyChargeRMBStartDate).TotalDays);
            var objective = progressUIData.Activity.Data.ObjectiveList.Find(t => t.Group == progressUIData.Progress.Group);
            if (objective != null)
            {
                if (objective.TriggerType == ObjectiveTriggerType.DailyTotalCharge || objective.TriggerType == ObjectiveTriggerType.ActivityChargeAny)
                {
                    if (objective.TriggerValue < days + 1)
                    {
                        return -2;
                    }
                }
            }
        }

        return 0;
    }

    // 验证每日奇遇
    public static int GetDailyActivityStatus(DailyActivityQuest_UI questUIData)
    {
        if (questUIData == null || questUIData.Progress == null || questUIData.Group == null
            || questUIData.Objective == null)
        {
            return 0;
        }

        // 进度是否已激活
        if (questUIData.Progress.IsDailyActivityComplete())
        {
            // 是否可领取
            if (IsDailyActivityReward(questUIData.Group))
            {
                return 1;
            }

            // 是否可以领取完成
            if (IsDailyActivityGetted(questUIData.Group))
            {
                return -1;
            }
        }
        else
        {
            // 激活时间，激活完成
            var days = Convert.ToInt32((TimeHelper.Now.GetTodayZero() - LocalCache.Gamer.SpecialActivityData.DailyChargeRMBStartDate).TotalDays);
            var objective = questUIData.Progress.Data.ObjectiveList.Find(t => t.Group == questUIData.Progress.Group);
            if (objective != null)
            {
                if (objective.TriggerType == ObjectiveTriggerType.DailyTotalCharge || objective.TriggerType == ObjectiveTriggerType.ActivityChargeAny)
                {
                    if (objective.TriggerValue < days + 1)
                    {
                        return -2;
                    }
                }
            }
        }

        return 0;
    }

    // 验证 progress是否完成
    public static bool IsDailyActivityComplete(this DailyActivityProgress progress)
    {
        // An empty objective list counts as complete, because All is true when there are no
        // elements. A null progress does not count as complete.
        return progress != null && progress.ObjectiveList.All(t => t.IsComplete);
    }
    // 验证 group 是否领取
    public static bool IsDailyActivityReward(this DailyActivityGroup group)
    {
        var progress = LocalCache.Gamer.DailyActivityData.ProgressList.Find(t => t.Group == group.Group);
        if (progress == null)
        {
            return false;
        }

        // True only when the group's progress exists, has no objectives left, and RewardList
        // already holds the group's RewardID.
        return progress.ObjectiveList.Count == 0 && LocalCache.Gamer.DailyActivityData.RewardList.Has(t => t.RewardID == group.RewardID);
    }
    // 验证 group 是否领取完成
    public static bool IsDailyActivityGetted(DailyActivityGroup group)
    {
        // A group whose RewardID is 0 never counts as collected.
        if (group.RewardID == 0)
        {
            return false;
        }

        var progress = LocalCache.Gamer.DailyActivityData.ProgressList.Find(t => t.Group == group.Group);
        if (progress == null)
        {
            return false;
        }

        // This is the opposite test on RewardList: no objectives remain and the RewardID is absent
        // from the list.
        return progress.ObjectiveList.Count == 0 && !LocalCache.Gamer.DailyActivityData.RewardList.Has(t => t.RewardID == group.RewardID);
    }

    // 验证Buff
    public static int GetBuffValue(this LocalGamer gamer, DailyActivityBuffType buffType)
    {
        var source = SourceCache<DailyActivitySource>.GetSource(gamer.DailyActivityData.DailyActivityID);
        if (source == null)
        {
            return -1;
        }

        // 激活buff
        if (gamer.DailyActivityData.BuffType == buffType)
        {
            var buff = source.BuffList.Find(b => b.Type == buffType && b.Level == gamer.DailyActivityData.BuffLevel);
            return buff == null ? -1 : buff.EffectValue;
        }

        // 固定buff
        if (gamer.DailyActivityData.ExtraBuffType == buffType)
        {
            var buff = source.BuffList.Find(b => b.Type == buffType && b.Level == -1);
            return buff == null ? -1 : buff.EffectValue;
        }

        return -1;
    }

    // 是否全部完成
    public static bool IsDailyActivityAllDone()
    {
        var datas = LocalCache.Gamer.DailyActivityData.ProgressList.Select(t => new DailyActivityQuest_UI(t)).ToList();

        // An empty progress list yields true. Once a group fails, && skips the remaining checks;
        // for example, groups that are collected, not collected and collected give false.
        var flag = true;
        for (int i = 0, count = datas.Count; i < count; i++)
        {
            var q = datas.Get(i);
            flag = flag && IsDailyActivityGetted(q.Group);
        }

        return flag;
    }
}
