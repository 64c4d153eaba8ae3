// The social part of the player state: the other players beside the test player (friends, chat partners, ladder leaders).
using System;
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        public List<OtherGamer> OtherGamers = new List<OtherGamer>();
        // The mails' templates (title, sender, body), sent with the mails that use them.
        public List<GameMailTemplate> MailTemplates = new List<GameMailTemplate>();
        // What was said on the world channel, oldest first.
        public List<ChatMessage> WorldChat = new List<ChatMessage>();
        public List<GuildDetailDisplay> Guilds = new List<GuildDetailDisplay>();
        // The basic roles (BasicRoleSource) whose heroes a gamer may lend.
        public List<int> LendableBasicRoles = new List<int> { 1, 2 };
        // The gold a new draw of the hire list costs (HireListContent's button).
        public int HireRefreshMoney = 2000;
        // The comments on heroes, gods, stones and copies.
        public List<Comment> Comments = new List<Comment>();
        // The guild points on the map, each with its holder and the guilds fighting for it.
        public List<GuildPointDisplay> GuildPoints = new List<GuildPointDisplay>();
        // The guilds' wishes for items and the battle replays their members shared, the guild's events.
        public List<GuildTreasuremapDonateMessage> GuildWishes = new List<GuildTreasuremapDonateMessage>();
        public List<GuildReplayMessage> GuildReplays = new List<GuildReplayMessage>();
        // The diamonds a guild point attack bought costs (CalculationSource's BuyAttackGuildPointRMB).
        public int GuildPointAttackBuyRMB = 50;
        // The reputation a won guild point attack takes from the holding guild.
        public int GuildPointWinReputation = 100;
        // The stronghold builds (GuildPointBuildSource): their prosperity, material, diamonds and reward.
        public List<GuildPointBuildSource> GuildPointBuilds = new List<GuildPointBuildSource> { new GuildPointBuildSource { GuildPointBuildID = 7400, Level = 1, Prosperity = 10, RMB = 20,
            MaterialList = new List<MaterialItem> { new MaterialItem { ItemID = 501, Number = 2 } }, RewardValueList = new List<MaterialItem> { new MaterialItem { ItemID = 2002, Number = 1 } } } };
        // A guild's founding price in diamonds, and the guild donations' prices and the guild coins each gives (GuildUIHelper's).
        public int GuildCreateRMB = 200;
        public List<GameValue> GuildDonateCosts = new List<GameValue> { new GameValue(GameValueType.Money, 50000), new GameValue(GameValueType.RMB, 30), new GameValue(GameValueType.RMB, 100) };
        public List<int> GuildDonateGains = new List<int> { 20, 60, 200 };
        // What binding another gamer's invite code gives (the ShareCodeBind row of RewardSource).
        public Reward ShareCodeBindReward = new Reward { RewardID = 7400, RewardValueList = new List<GameValue> { new GameValue(GameValueType.RMB, 50) } };
        // What the week's share gives (RewardSource row LocalCache.WeiXinShareRewardID), and the rewards for gamers bound to
        // the invite code (the ShareCodeBuddyLevelUp rows: RelatedValue, the gamers it asks for).
        public Reward WeeklyShareReward = new Reward { RewardID = 153, RewardValueList = new List<GameValue> { new GameValue(GameValueType.RMB, 20) } };
        public List<Reward> ShareBuddyRewards = new List<Reward> { new Reward { RewardID = 7401, RelatedValue = 1, RewardValueList = new List<GameValue> { new GameValue(GameValueType.Money, 1000) } } };
    }

    public partial class Account
    {
        // The contents of the mails whose ids are in Mails.
        public List<MailRecord> MailRecords = new List<MailRecord>();
        // The other players who are this gamer's friends, and those it sent friend points to today.
        public List<Guid> Friends = new List<Guid>();
        public List<Guid> FriendPointsSent = new List<Guid>();
        // The other players this gamer asked to be friends.
        public List<Guid> FriendApplications = new List<Guid>();
        // The other players who asked this gamer to be friends.
        public List<Guid> FriendApplicants = new List<Guid>();
        // The friends who sent this gamer friend points today, those it took, the points it holds toward the chest and
        // the chests it opened today.
        public List<Guid> FriendPointsReceived = new List<Guid>();
        public List<Guid> FriendPointsAccepted = new List<Guid>();
        public int RewardFriendPoint;
        public int RewardFriendPointChestTimes;
        // This gamer's title in its guild.
        public Title GuildTitle;
        // The guilds this gamer asked to join, and the guild coins it donated today and in all.
        public List<Guid> GuildApplications = new List<Guid>();
        public int GuildDailyDonation;
        public int GuildTotalDonation;
        public string Slogan = string.Empty;
        // The invite code of the gamer who invited this one, once bound.
        public string BoundShareCode = string.Empty;
        // The heads and auras (ItemSource's AvatarID) this gamer owns.
        public List<int> AvatarList = new List<int>();
        public List<int> AvatarAuraList = new List<int>();
        // The heroes this gamer lent out for others to hire, and its hire data.
        public List<ShadowHero> ShadowHeroes = new List<ShadowHero>();
        public GamerShadowHeroData ShadowHeroData = new GamerShadowHeroData();
        // The followers (FollowerSource) going with this gamer.
        public GamerFollowerData FollowerData = new GamerFollowerData();
        // The comments this gamer liked and disliked.
        public GamerCommentData CommentData = new GamerCommentData();
        // The red packets this gamer may open, each as this gamer sees it.
        public List<RedPacketDisplay> RedPackets = new List<RedPacketDisplay>();
        // The heroes (their IDs, comma-separated) defending the gamer's guild point, and its guild point battles.
        public string GuildPointDefenceHeroes = string.Empty;
        public List<GuildPointBattleRecord> GuildPointHistory = new List<GuildPointBattleRecord>();
        // The guild point attack the gamer is fighting, and the reputation its win changed (a pop-up made in the battle
        // would go with the battle's scene).
        public BattleInfo GuildPointBattle;
        public Destiny.Framework.Message GuildPointRepChange;
        // The friend fight the gamer took up (its id) and its side once entered.
        public string FriendFight = string.Empty;
        public BattleGroupInfo FriendFightGroup;
    }

    // Another player as the social screens show it.
    public class OtherGamer
    {
        public Guid GamerID;
        public string Name = string.Empty;
        public int Level;
        public int Fighting;
        public int Avatar;
        public string Slogan = string.Empty;
        public List<Hero> Heroes = new List<Hero>();
    }
}
