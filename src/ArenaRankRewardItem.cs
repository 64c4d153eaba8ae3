// One rank bracket of the arena rules and its reward, shown as the ladder's reward rows are.
public class ArenaRankRewardItem : RankRewardItem
{
}
