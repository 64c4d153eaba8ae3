// The maps' and quests' state: the town the gamer walks (0 when in none) and where it stands, the world quests; the world quests the server
// offers, the gamers standing in each town, the quests', guides', drama boxes', achievement points' and map chests' rewards;
// the gamer's escort and the zone's escorts with their rewards.
namespace GameServer
{
    public partial class Account
    {
        public int TownID;
        public double TownX, TownZ;
        // The day's world quests and how many were changed today.
        public Destiny.Game.GamerWorldQuestData WorldQuestData = new Destiny.Game.GamerWorldQuestData();
        // The escort the gamer runs (null when none) and its battle: the heroes chosen at its start, the node's battle entered.
        public Destiny.Game.NPCGuardData NPCGuard;
        public Destiny.Game.BattleInfo NPCGuardBattle;
    }

    public partial class PlayerState
    {
        // The world quests on offer, in order: a quest changed gives way to the first of them the gamer doesn't hold.
        public System.Collections.Generic.List<Destiny.Game.WorldQuest> WorldQuests = new System.Collections.Generic.List<Destiny.Game.WorldQuest>();
        // Town ID -> the gamers standing in it, each with the hero it walks with.
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.BattleGroupInfo>> TownGamers = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.BattleGroupInfo>>();
        // Quest ID -> the values and items its reward gives, and guide ID -> the guide's own reward, as QuestSource and
        // AdventureGuideSource have them.
        public System.Collections.Generic.Dictionary<int, Destiny.Game.QuestSource> QuestRewards = new System.Collections.Generic.Dictionary<int, Destiny.Game.QuestSource>();
        public System.Collections.Generic.Dictionary<int, Destiny.Game.AdventureGuideSource> GuideRewards = new System.Collections.Generic.Dictionary<int, Destiny.Game.AdventureGuideSource>();
        // Reward ID -> the achievement points' rewards (RewardSource rows of the Achievement type): the points each asks, what it gives.
        public System.Collections.Generic.Dictionary<int, Destiny.Game.RewardSource> AchievementRewards = new System.Collections.Generic.Dictionary<int, Destiny.Game.RewardSource>();
        // Chest ID -> the map's chests (MapChestSource rows): what each gives.
        public System.Collections.Generic.Dictionary<int, Destiny.Game.MapChestSource> MapChests = new System.Collections.Generic.Dictionary<int, Destiny.Game.MapChestSource>();
        // Escort ID -> the zone's escorts (NPCGuardSource rows: the path's nodes and their battles), and what each gives finished.
        public System.Collections.Generic.Dictionary<int, Destiny.Game.NPCGuardSource> NPCGuards = new System.Collections.Generic.Dictionary<int, Destiny.Game.NPCGuardSource>();
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.GameValue>> NPCGuardRewards = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.GameValue>>();
        // Town ID -> its drama quests' boxes (TownSource's QuestRewardList): the branch chains finished each opens, and what it gives.
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.TownDramaQuestReward>> TownDramaQuestRewards = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Destiny.Game.TownDramaQuestReward>>();
    }
}
