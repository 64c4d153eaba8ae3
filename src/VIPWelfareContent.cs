using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// VIP welfare window: the one-time pack (left) and the daily pack (right) of the gamer's VIP level.
/// </summary>
public class VIPWelfareContent : WindowBase
{
    public VIPLeftContent LeftContent;
    public VIPRightContent RightContent;

    public override IEnumerator Prepare(params object[] vars)
    {
        int level = LocalCache.Gamer.VIPData.Level;
        List<VIPRewardSource> list = SourceCache<VIPRewardSource>.GetSourceList();
        LeftContent.RenewOnceData(list.Find(t => t.Type == VIPRewardType.Once && t.VIPLevel == level));
        RightContent.RenewDailyData(list.Find(t => t.Type == VIPRewardType.Daily && t.VIPLevel == level), level);
        return base.Prepare(vars);
    }
}
