/*
 * Applies server replies about the player's own account to the shared LocalCache record, then
 * passes each reply on through MessageHelper.NotifyAll, sometimes with a GameEvent that carries
 * derived values. Each static method handles one reply and reads its fields by fixed position from
 * the message's typed slots (Str, Int, Bool, Dat, Dbl, Obj); Obj entries are byte arrays
 * deserialized into game types. Create is the only handler that builds LocalCache.Gamer when it is
 * null, and most other handlers write into it with no null check. GamerInfoQuery loads the full
 * profile, and the remaining handlers patch single parts of it. GamerInfoQuery and
 * OnQueryServerTime both resync the client clock offset against the server time.
 */
using System;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 刑天只处理控制消息
/// 所有逻辑消息都需要交给游戏逻辑层处理
/// 刑天作为游戏本身的一个小部分，只处理关于刑天或者控制信息
/// </summary>
public class GamerDispatcher
{
    /// <summary>
    /// 创建新角色
    /// 设备没有存档信息
    /// 所以我们随机产生一个用户名
    /// </summary>
    /// <param name="msg"></param>
    public static void Create(Message msg)
    {
        // Builds an empty LocalGamer only when none is cached, so the writes below always have a
        // target and a gamer that already exists is reused rather than replaced.
        if (LocalCache.Gamer == null)
        {
            LocalCache.Gamer = new LocalGamer();
        }

        // Str slots are read by position: 0 is the user name, 1 the token and 2 the gamer name.
        // Changing the order on either side would put values into the wrong fields.
        LocalCache.Gamer.UserName = msg.Str.Get<string>(0);//随机产生的用户名
        LocalCache.Gamer.Token = msg.Str.Get<string>(1);
        LocalCache.Gamer.GamerName = msg.Str.Get<string>(2);

        GameLogType type = (GameLogType)msg.Type;

        GameEvent e = new GameEvent();
        // Listeners get the raw message with a null event, so they must read anything they need
        // from the message or from LocalCache.
        MessageHelper.NotifyAll(msg, null);
    }

    /// <summary>
    /// 创建玩家成功
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerCreated(Message msg)
    {
        // Str slots here run name then ID, which is the reverse of GamerInfoQuery. The cache is
        // written before the SDK calls below, so ChangeNickName gets the name that was just
        // stored.
        LocalCache.Gamer.GamerName = msg.Str.Get<string>(0);
        LocalCache.Gamer.GamerID = msg.Str.Get<string>(1);
        // The SDK is told in this order: entering the server, then creating the gamer, then the
        // nickname.
        SDK.Instance.EnterServer();//进入服务器
        SDK.Instance.CreateGamer();//上传角色创建信息
        SDK.Instance.ChangeNickName(LocalCache.Gamer.GamerName, true);

    }
    /// <summary>
    /// 查询玩家信息
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerInfoQuery(Message msg)
    {
        //恢复心跳消息的发送
        LocalCache.StopHeartBeat = false;

        // Str slots 0 to 6, Int slots 0 to 38, Bool 0 to 2 and Dat 0 to 6 are mapped one to one
        // onto cache fields. Inserting or removing a slot shifts every field after it.
        LocalCache.Gamer.GamerID = msg.Str.Get<string>(0);
        LocalCache.Gamer.GamerName = msg.Str.Get<string>(1);
        LocalCache.Gamer.UniqueCode = msg.Str.Get<string>(2);
        LocalCache.Gamer.Version = msg.Str.Get<string>(3);
        //需要保存的一些界面信息
        LocalCache.ClosedWindowList = msg.Str.GetListInt(4, ",");

        LocalCache.Gamer.UserName = msg.Str.Get<string>(5);

        // Slot 6 is read as a Guid, unlike the plain strings before it.
        LocalCache.Gamer.MiJingData.CurrentMiJingID = msg.Str.GetGuid(6);

        LocalCache.Gamer.Gender = msg.Int.Get<int>(0);
        LocalCache.Gamer.Level = msg.Int.Get<int>(1);
        LocalCache.Gamer.Exp = msg.Int.Get<int>(2);
        LocalCache.Gamer.Energy = msg.Int.Get<int>(3);
        LocalCache.Gamer.Money = msg.Int.Get<int>(4);
        LocalCache.Gamer.RMB = msg.Int.Get<int>(5);
        LocalCache.Gamer.ForgeCoin = msg.Int.Get<int>(6);
        LocalCache.Gamer.PvPToken = msg.Int.Get<int>(7);
        // Slot 8 is read twice. A zero avatar is replaced with 10, and any other value is stored
        // as received.
        LocalCache.Gamer.Avatar = msg.Int.Get<int>(8) == 0 ? 10 : msg.Int.Get<int>(8);    //开发用规避空指针
        LocalCache.Gamer.AvatarAura = msg.Int.Get<int>(9);
        LocalCache.Gamer.ZoneID = msg.Int.Get<int>(10);
        LocalCache.Gamer.AirshipID = msg.Int.Get<int>(11);
        LocalCache.Gamer.Fighting = msg.Int.Get<int>(12);
        LocalCache.Gamer.DailyBuyMoneyTimes = msg.Int.Get<int>(13);
        LocalCache.Gamer.DailyBuyEnergyTimes = msg.Int.Get<int>(14);
        LocalCache.Gamer.SmithyData.TotalReserveTimes = msg.Int.Get<int>(15);
        LocalCache.Gamer.GuildCoin = msg.Int.Get<int>(16);
        LocalCache.Gamer.StoneCoin = msg.Int.Get<int>(17);
        LocalCache.Gamer.DailyQuestPoint = msg.Int.Get<int>(18);
        LocalCache.Gamer.VoidTestCoin = msg.Int.Get<int>(19);
        // Slot 20 goes to LocalCache itself and not to the gamer record, even though it sits among
        // the gamer's integers.
        LocalCache.ServerWebPort = msg.Int.Get<int>(20);
        LocalCache.Gamer.ForgeCoinBlue = msg.Int.Get<int>(21);
        LocalCache.Gamer.ForgeCoinPurple = msg.Int.Get<int>(22);
        LocalCache.Gamer.TechCoin = msg.Int.Get<int>(23);
        LocalCache.Gamer.ReputationCoin = msg.Int.Get<int>(24);
        LocalCache.Gamer.RewardOnlineTime = msg.Int.Get<int>(25);
        LocalCache.Gamer.LoginDays = msg.Int.Get<int>(26);
        LocalCache.Gamer.AchievementPoint = msg.Int.Get<int>(27);
        LocalCache.Gamer.RankingPoint = msg.Int.Get<int>(28);
        LocalCache.Gamer.OmnesFragment = msg.Int.Get<int>(29);
        LocalCache.Gamer.PowerSource = msg.Int.Get<int>(30);
        LocalCache.Gamer.FashionCoin = msg.Int.Get<int>(31);
        LocalCache.Gamer.ExtraData.ModifyNameTimes = msg.Int.Get<int>(32);
        LocalCache.Gamer.TechModule = msg.Int.Get<int>(33);
        LocalCache.Gamer.TechBreakCoin = msg.Int.Get<int>(34);
        LocalCache.Gamer.SmithyCoin = msg.Int.Get<int>(35);
        LocalCache.Gamer.CanteenCoin = msg.Int.Get<int>(36);
        LocalCache.Gamer.AirshipTranportTimes = msg.Int.Get<int>(37);
        LocalCache.Gamer.ShareRewardID = msg.Int.Get<int>(38);

        LocalCache.Gamer.HasCreated = msg.Bool.Get<bool>(0);
        LocalCache.Gamer.HasNewMail = msg.Bool.Get<bool>(1);
        LocalCache.Gamer.HasBindMobile = msg.Bool.Get<bool>(2);
        
        // The server time and the local Unity clock are captured together so that later code can
        // work out the current server time from elapsed realtime.
        LocalCache.ServerDateTime = msg.Dat.Get<DateTime>(0);
        LocalCache.Gamer.NextVIPBuyTime = msg.Dat.Get<DateTime>(1);
        LocalCache.ClientStartTime = Time.realtimeSinceStartup;
        // Offset is server time minus local wall-clock time, in seconds. For example, a server at
        // 12:00:30 and a device at 12:00:00 gives 30, and a device that runs ahead gives a
        // negative value.
        LocalCache.ClientOffsetTime = (LocalCache.ServerDateTime - DateTime.Now).TotalSeconds;

        LocalCache.Gamer.CreatedTime = msg.Dat.Get<DateTime>(2);
        LocalCache.Gamer.NextEnergyRestoreTime = msg.Dat.Get<DateTime>(3);
        LocalCache.Gamer.NextAirshipTransportTime = msg.Dat.Get<DateTime>(4);
        LocalCache.Gamer.NextChangeNameDate = msg.Dat.Get<DateTime>(5);
        LocalCache.Gamer.NextShareRewardTime = msg.Dat.Get<DateTime>(6);

        // The 29 Obj slots are deserialized in order. If one of them throws, the exception is
        // logged and every later slot in this block is skipped, so those fields keep whatever they
        // held before.
        try
        {
            LocalCache.Gamer.Passport = msg.Obj.Get<byte[]>(0).Deserialize<Passport>();
            LocalCache.Gamer.ItemList = msg.Obj.Get<byte[]>(1).Deserialize<List<Item>>();
            LocalCache.Gamer.HeroList = msg.Obj.Get<byte[]>(2).Deserialize<List<Hero>>();
            LocalCache.Gamer.PetData = msg.Obj.Get<byte[]>(3).Deserialize<GamerPetData>();
            
            // Quest progress and history are both taken from the same deserialized quest object,
            // which is also stored whole as QuestData.
            GamerQuestData q = msg.Obj.Get<byte[]>(4).Deserialize<GamerQuestData>();
            LocalCache.Gamer.QuestData = q;
            LocalCache.Gamer.QuestList = q.ProgressList;
            LocalCache.Gamer.QuestHistoryList = q.QuestHistory;
            
            LocalCache.Gamer.CampaignHistoryList = msg.Obj.Get<byte[]>(5).Deserialize<List<CampaignHistory>>();
            LocalCache.Gamer.FormationList = msg.Obj.Get<byte[]>(6).Deserialize<List<Formation>>();
            LocalCache.Gamer.AcademyData = msg.Obj.Get<byte[]>(7).Deserialize<GamerAcademyData>();
            LocalCache.Gamer.WikiList = msg.Obj.Get<byte[]>(8).Deserialize<List<Wiki>>();
            LocalCache.ServerShopList = msg.Obj.Get<byte[]>(9).Deserialize<List<ServerShop>>();
            // Mail IDs and notices are not stored on the gamer but handed to MailHelper and
            // NoticeManager.
            MailHelper.RenewMailIDList(msg.Obj.Get<byte[]>(10).Deserialize<List<Guid>>());

            NoticeManager.RenewAllNotice(msg.Obj.Get<byte[]>(11).Deserialize<List<GameNotice>>());
            LocalCache.OperateConfirmList = msg.Obj.Get<byte[]>(12).Deserialize<List<OperateConfirmType>>();
            LocalCache.Gamer.RewardList = msg.Obj.Get<byte[]>(13).Deserialize<List<Reward>>();
            LocalCache.Gamer.RewardHistoryList = msg.Obj.Get<byte[]>(14).Deserialize<List<RewardHistory>>(); 
            LocalCache.Gamer.SignData = msg.Obj.Get<byte[]>(15).Deserialize<GamerSignData>();
            LocalCache.Gamer.MissionHistoryList = msg.Obj.Get<byte[]>(16).Deserialize<List<MissionHistory>>();
            LocalCache.Gamer.SecretLandData = msg.Obj.Get<byte[]>(17).Deserialize<GamerSecretLandData>();
            LocalCache.Gamer.RewardedMapChestList = msg.Obj.Get<byte[]>(18).Deserialize<List<int>>();
            LocalCache.Gamer.HeroData = msg.Obj.Get<byte[]>(19).Deserialize<GamerHeroData>();
            LocalCache.Gamer.UnlockRoomList = msg.Obj.Get<byte[]>(20).Deserialize<List<int>>();
            LocalCache.Gamer.VIPData = msg.Obj.Get<byte[]>(21).Deserialize<GamerVIPData>();
            LocalCache.Gamer.GuildData = msg.Obj.Get<byte[]>(22).Deserialize<GamerGuildData>();
            LocalCache.Gamer.OnlineRewardData = msg.Obj.Get<byte[]>(23).Deserialize<GamerOnLineRewardData>();
            LocalCache.Gamer.GroupList = msg.Obj.Get<byte[]>(24).Deserialize<List<FormationGroup>>();
            LocalCache.Gamer.AdventureGuideData = msg.Obj.Get<byte[]>(25).Deserialize<GamerAdventureGuideData>();
            LocalCache.Gamer.CurListAstrology = msg.Obj.Get<byte[]>(26).Deserialize<List<Astrology>>();
            LocalCache.Gamer.CurrentSpecialActivityCollectionIDList = msg.Obj.Get<byte[]>(27).Deserialize<List<int>>();

            LocalCache.Gamer.CollectionList = msg.Obj.Get<byte[]>(28).Deserialize<List<Collection>>();
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }

        // Runs only after the deserialization block so that each hero in the newly loaded list
        // gets its attributes recomputed. Any exception here, including a null HeroList, is
        // swallowed without logging.
        try
        {
            for (int i = 0; i < LocalCache.Gamer.HeroList.Count; i++)
            {
                Hero hero = LocalCache.Gamer.HeroList[i];
                HeroHelper.RenewAttribute(hero);
            }
        }
        catch
        {
        }
        

        GameLogType type = (GameLogType)msg.Type;
        GameEvent evt = new GameEvent();
        // Listeners are notified only after the whole profile and the hero attributes are in
        // place, and client logging starts after that.
        MessageHelper.NotifyAll(msg, evt);
        ClientLogManager.StartLog();
    }
    /// <summary>
    /// 更名返回
    /// 客户端直接在这里根据返回，存储数据，尽快修复客户端显示
    /// </summary>
    /// <param name="msg"></param>
    public static void ChangeNameReturn(Message msg)
    {
        // Name, rename count, created flag and next rename date each come from slot 0 of their own
        // typed list.
        LocalCache.Gamer.GamerName = msg.Str.Get<string>(0);
        LocalCache.Gamer.ExtraData.ModifyNameTimes = msg.Int.Get<int>(0);
        LocalCache.Gamer.HasCreated = msg.Bool.Get<bool>(0);
        LocalCache.Gamer.NextChangeNameDate = msg.Dat.Get<DateTime>(0);
        // A success message is shown locally before listeners and the SDK are told.
        UIManager.ShowTransMessage("Msg_EditSuccess", false);

        GameLogType type = (GameLogType)msg.Type;
        MessageHelper.NotifyAll(msg, null);
        //及更新sdk的角色名称
        SDK.Instance.ChangeNickName(LocalCache.Gamer.GamerName, false);
        //发自己定义的角色事件---完成进新手
        SDK.Instance.NoviceOver();
    }
    /// <summary>
    /// 体力恢复
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerEnergyRestore(Message msg)
    {
        // The energy value and the next restore time are replaced together, so the countdown
        // matches the new amount.
        int energy = msg.Int.Get<int>(0);
        DateTime next = msg.Dat.Get<DateTime>(0);
        LocalCache.Gamer.Energy = energy;
        LocalCache.Gamer.NextEnergyRestoreTime = next;
        MessageHelper.NotifyAll(msg,null);
    }
    /// <summary>
    /// 更换头像
    /// </summary>
    /// <param name="msg"></param>
    public static void ChangeAvtarReturn(Message msg)
    {
        // Stores the avatar exactly as received. The zero-to-10 substitution in GamerInfoQuery is
        // not applied here.
        LocalCache.Gamer.Avatar = msg.Int.Get<int>(0);
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 更换头像光环
    /// </summary>
    /// <param name="msg"></param>
    public static void ChangeAvtarAuraReturn(Message msg)
    {
        // Stores the aura from Int slot 0 as received, with no check against the unlocked aura
        // list.
        LocalCache.Gamer.AvatarAura = msg.Int.Get<int>(0);
        MessageHelper.NotifyAll(msg, null);     
    }
    /// <summary>
    /// 获得经验
    /// </summary>
    /// <param name="msg"></param>
    public static void GainExp(Message msg)
    {
        // Int slots hold the new level, old level, old exp and max level. Current exp comes
        // separately from the Dbl list.
        int level = msg.Int.Get<int>(0);
        int oldLevel = msg.Int.Get<int>(1);
        int oldExp = msg.Int.Get<int>(2);
        int maxLevel = msg.Int.Get<int>(3);
        // The double is cast to int, which drops any fractional part. For example, 1520.9 becomes
        // 1520.
        int exp = (int)msg.Dbl.Get<double>(0);

        LocalCache.Gamer.Level = level;
        LocalCache.Gamer.Exp = exp;
        // Levels gained, worked out from the value just stored. For example, a new level of 12 and
        // an old level of 10 give 2, and a level that does not change gives 0.
        int addLevel = LocalCache.Gamer.Level - oldLevel;
        GameEvent e = new GameEvent();
        // Six arguments are added in this order: level, old level, old exp, max level, exp and
        // levels gained.
        e.addArgs(level);
        e.addArgs(oldLevel);
        e.addArgs(oldExp);
        e.addArgs(maxLevel);
        e.addArgs(exp);
        e.addArgs(addLevel);
        MessageHelper.NotifyAll(msg, e);
        // The SDK level-up report and the level ladder refresh run only when the reported old
        // level is above zero. An old level of 0 or below still updates the cache and notifies
        // listeners.
        if (oldLevel > 0)
        {
            SDK.Instance.GamerLevelUp();

            RankClientCache.RenewLevelLadder(LocalCache.Gamer);
        }
    }
    /// <summary>
    /// 存储阵型
    /// </summary>
    /// <param name="msg"></param>
    public static void FormationRenew(Message msg)
    {
        // The received formation is matched to a local one by its Type. If none exists, a new one
        // with that Type is appended and then filled in.
        Formation f = msg.Obj.Get<byte[]>(0).Deserialize<Formation>();
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, f.Type);
        if (formation == null)
        {
            formation = new Formation() { Type = f.Type };
            LocalCache.Gamer.FormationList.Add(formation);
        }
        // Copies fields onto the cached instance instead of swapping it, so anything already
        // holding that formation sees the new heroes, pet and indexes.
        formation.HeroList = f.HeroList;
        formation.PetID = f.PetID;
        formation.AttackIndex = f.AttackIndex;
        formation.DefenceIndex = f.DefenceIndex;
        formation.WantGroupID = f.WantGroupID;

        GameEvent e = new GameEvent();
        // The event carries only the formation type as an int, so listeners look up the formation
        // themselves.
        e.addArgs((int)f.Type);
        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 存储阵型组
    /// </summary>
    /// <param name="msg"></param>
    public static void GroupRenew(Message msg)
    {
        // Groups are matched by GroupID.
        FormationGroup fg = msg.Obj.Get<byte[]>(0).Deserialize<FormationGroup>();
        FormationGroup group = FormationGroupHelper.GetFormationGroup(LocalCache.Gamer, fg.GroupID);
        // When no local group has this ID, the received group object is appended to the list.
        // Otherwise only the hero list of the existing group is overwritten.
        if (group == null)
        {
            group = new FormationGroup() { GroupID = fg.GroupID };
            LocalCache.Gamer.GroupList.Add(fg);
        }
        else
        {
            group.HeroList = fg.HeroList;
        }
        GameEvent e = new GameEvent();
        // The event carries the deserialized group as received, whichever branch ran.
        e.addArgs(fg);
        MessageHelper.NotifyAll(msg, e);       
    }
    /// <summary>
    /// 玩家操作提示
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerOperateConfirmList(Message msg)
    {
        // Replaces the whole confirmation list, so entries missing from the reply are dropped.
        List<OperateConfirmType> list = msg.Obj.Get<byte[]>(0).Deserialize<List<OperateConfirmType>>();
        LocalCache.OperateConfirmList = list;
        MessageHelper.NotifyAll(msg, null);
    }

    /// <summary>
    /// 玩家签到查询
    /// </summary>
    /// <param name="msg"></param>
    public static void QuerySign(Message msg)
    {
        // Replaces the sign reward list and then lets RewardHelper refresh from the stored list
        // before listeners are notified.
        List<DailySignReward> list = msg.Obj.Get<byte[]>(0).Deserialize<List<DailySignReward>>();
        LocalCache.Gamer.SignRewardList = list;
        RewardHelper.RenewSignReward(LocalCache.Gamer.SignRewardList);
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 玩家签到
    /// </summary>
    /// <param name="msg"></param>
    public static void Sign(Message msg)
    {
        int dailyTimes = msg.Int.Get<int>(0);
        int frequency  = msg.Int.Get<int>(1);
        int index = msg.Int.Get<int>(2);
        DateTime time = msg.Dat.Get<DateTime>(0);
        //添加本月签到天数
        LocalCache.Gamer.SignData.DailySignRewardTimes = dailyTimes;
        LocalCache.Gamer.SignData.MonthlySignTimes = frequency;
        LocalCache.Gamer.SignData.LastSignTime = time;
        LocalCache.Gamer.SignData.SignIndexList.Add(index);

        GameEvent e = new GameEvent();
        // Listeners get the signed index as the only argument.
        e.addArgs(index);
        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 玩家战力变化
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerFightingChange(Message msg)
    {
        int newValue = msg.Int.Get<int>(0);
        bool triggerTip = msg.Bool.Get<bool>(0);
        // The old value has to be read before it is overwritten, or the change would always be
        // zero.
        int oldValue = LocalCache.Gamer.Fighting;
        LocalCache.Gamer.Fighting = newValue;
        //发送变化数据，界面获取后显示飘红文字
        GameEvent e = new GameEvent();
        // Arguments are the change, the old value and the tip flag. For example, 1200 going to
        // 1500 gives 300, and a drop gives a negative change.
        e.addArgs(newValue - oldValue);
        e.addArgs(oldValue);
        e.addArgs(triggerTip);

        // The fighting ladder is refreshed on every change, whether or not the tip is shown.
        RankClientCache.RenewFightingLadder(LocalCache.Gamer);

        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 玩家购买银币
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerBuyMoney(Message msg)
    {
        int dailyTimes = msg.Int.Get<int>(0);
        // The reward list is only passed to listeners and never stored. Only the daily purchase
        // count goes into the cache.
        List<BuyMoneyReward> list = msg.Obj.Get<byte[]>(0).Deserialize<List<BuyMoneyReward>>();

        LocalCache.Gamer.DailyBuyMoneyTimes = dailyTimes;


        GameEvent e = new GameEvent();
        e.addArgs(list);
        e.addArgs(dailyTimes);

        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 玩家解锁送货房间返回
    /// </summary>
    /// <param name="msg"></param>
    public static void UnlockRoomReturn(Message msg)
    {
        int index = msg.Int.Get<int>(0);
        // Appends the room index with no duplicate check.
        LocalCache.Gamer.UnlockRoomList.Add(index);

        MessageHelper.NotifyAll(msg, null);

    }
    /// <summary>
    /// 获取新手提醒
    /// </summary>
    /// <param name="msg"></param>
    public static void OnFiveDaysQuery(Message msg)
    {
        //五日登陆礼包
        List<QuestProgress> list = msg.Obj.Get<byte[]>(0).Deserialize<List<QuestProgress>>();
        // The novice quest list, reward days and expiry come from Obj 0, Int 0 and Dat 0. The
        // activity count comes from Int 1.
        LocalCache.Gamer.NoviceQuestList = list;
        LocalCache.Gamer.NoviceRewardDays = msg.Int.Get<int>(0);
        LocalCache.Gamer.NoviceQuestExpireTime = msg.Dat.Get<DateTime>(0);

        // 活动奖励
        int hasRewardedFiveDaysNum = msg.Int.Get<int>(1);
        LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum = hasRewardedFiveDaysNum;



        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// Updates only the five-day reward count from Int slot 0 and then notifies. The quest list and
    /// expiry stay as they were.
    /// </summary>
    public static void OnFiveQuestReward(Message msg)
    {
        int hasRewardedFiveDaysNum = msg.Int.Get<int>(0);
        LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum = hasRewardedFiveDaysNum;

        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// Replaces the slogan with Str slot 0 and notifies with no event.
    /// </summary>
    public static void GamerSloganChange(Message msg)
    {
        string value = msg.Str.Get<string>(0);
        LocalCache.Gamer.Slogan = value;
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 用户激活头像
    /// </summary>
    /// <param name="msg"></param>

    public static void GamerAddAvatar(Message msg)
    {
        int aID = msg.Int.Get<int>(0);
        // Appends the avatar ID with no duplicate check.
        LocalCache.Gamer.AvatarList.Add(aID);
        MessageHelper.NotifyAll(msg, null);

    }
    /// <summary>
    /// 用户激活光环
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerAddAura(Message msg)
    {
        int aID = msg.Int.Get<int>(0);
        // Appends the aura ID with no duplicate check.
        LocalCache.Gamer.AvatarAuraList.Add(aID);
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 玩家简要展示的查询
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerSimpleDisplayQuery(Message msg)
    {
        List<GamerSimpleDisplay> list = msg.Obj.Get<byte[]>(0).Deserialize<List<GamerSimpleDisplay>>();
        // A null list returns at once, so listeners are not notified for that reply.
        if (list == null)
        {
            return;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            //这里两个ChatCache存储器存储的都是对方的资料而非自己
            //打包后客户端会一次性接收到所有可以显示的玩家的信息列表
            //接收后列表按照ID分离，同屏玩家数据存在ChatCache，组队频道的数据存在TeamChatCache
            ChatCache.Instance.AddGamerDisplay(list.Get<GamerSimpleDisplay>(i));
            TeamChatCache.Instance.AddGamerDisplay(list.Get<GamerSimpleDisplay>(i));

        }
        //重新渲染个人信息
        ChatCache.Instance.RenewGamerDisplay();
        TeamChatCache.Instance.RenewGamerDisplay();
        MessageHelper.NotifyAll(msg, null);
        
    }
    /// <summary>
    /// 玩家的执照
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerLicenceDisplayQuery(Message msg)
    {
        // The gamer ID and slogan come from Str slots, and the social profile and hero displays
        // come from Obj slots. All of them are packed into one display object.
        string gamerID = msg.Str.Get<string>(0);
        string slogan = msg.Str.Get<string>(1);
        SocialGamer gamer = msg.Obj.Get<byte[]>(0).Deserialize<SocialGamer>();
        List<HeroDisplay> list = msg.Obj.Get<byte[]>(1).Deserialize<List<HeroDisplay>>();
        GamerLicenceDisplay display = new GamerLicenceDisplay()
        {
            GamerID = gamerID,
            Slogan = slogan,
            SocialGamer = gamer,
            ListHeroDisplay = list,
        };

        // Stored in ChatCache under the gamer ID, which becomes the key for later lookups.
        ChatCache.Instance.AddGamerLicenece(gamerID, display);
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 获得奖励
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerGainReward(Message msg)
    {
        DepositType t = (DepositType)msg.Int.Get<int>(0);
        List<Item> items = msg.Obj.Get<byte[]>(0).Deserialize<List<Item>>();
        List<GameValue> values = msg.Obj.Get<byte[]>(1).Deserialize<List<GameValue>>();

        // Only the CopyChest deposit type keeps its items and values in LocalCache. Every type
        // still sends them to listeners in the event.
        if (t == DepositType.CopyChest)
        {
            LocalCache.ListCopyTreasureValues = values;
            LocalCache.ListCopyTreasureItems = items;
        }

        // Arguments are items, values and then the deposit type.
        GameEvent e = new GameEvent();
        e.addArgs(items);
        e.addArgs(values);
        e.addArgs(t);
        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 服务器时间查询
    /// </summary>
    /// <param name="msg"></param>
    public static void OnQueryServerTime(Message msg)
    {
        // Resyncs the clock the same way GamerInfoQuery does, using Unity realtime and the
        // server-minus-local offset in seconds.
        DateTime time = msg.Dat.Get<DateTime>(0);
        LocalCache.ServerDateTime = time;
        LocalCache.ClientStartTime = Time.realtimeSinceStartup;
        LocalCache.ClientOffsetTime = (LocalCache.ServerDateTime - DateTime.Now).TotalSeconds;
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 没有秘境了
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerHasNoMiJing(Message msg)
    {
        // Guid.Empty marks that there is no current MiJing.
        LocalCache.Gamer.MiJingData.CurrentMiJingID = Guid.Empty;
        MessageHelper.NotifyAll(msg, null);
    }
    /// <summary>
    /// 玩家得到在线奖励
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerOnlineRewardGet(Message msg)
    {
        // Reward data and the online time are stored. The items, values and get count are only
        // passed on in the event.
        GamerOnLineRewardData data = msg.Obj.Get<byte[]>(0).Deserialize<GamerOnLineRewardData>();
        List<Item> items = msg.Obj.Get<byte[]>(1).Deserialize<List<Item>>();
        List<GameValue> values = msg.Obj.Get<byte[]>(2).Deserialize<List<GameValue>>();
        int onlineRewardTime = msg.Int.Get<int>(0);
        int getTimes = msg.Int.Get<int>(1);
        LocalCache.Gamer.OnlineRewardData = data;
        LocalCache.Gamer.RewardOnlineTime = onlineRewardTime;

        GameEvent e = new GameEvent();
        e.addArgs(items);
        e.addArgs(values);
        e.addArgs(getTimes);
        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 用户分享和领取奖励了
    /// </summary>
    /// <param name="msg"></param>
    public static void GamerShareReward(Message msg)
    {
        // The share reward ID and the next share time are updated together, and listeners get an
        // empty event.
        LocalCache.Gamer.ShareRewardID = msg.Int.Get<int>(0);
        LocalCache.Gamer.NextShareRewardTime = msg.Dat.Get<DateTime>(0);


        GameEvent e = new GameEvent();
        MessageHelper.NotifyAll(msg, e);   
    }
    /// <summary>
    /// 分享回放成功了
    /// </summary>
    /// <param name="msg"></param>
    public static void ReplayShareSuccess(Message msg)
    {
        // No state changes; listeners only get an empty event.
        GameEvent e = new GameEvent();
        MessageHelper.NotifyAll(msg, e);
    }
    /// <summary>
    /// 得到了收藏的新奖品
    /// </summary>
    /// <param name="msg"></param>
    public static void CollectionAdd(Message msg)
    {
        // A null collection or one whose CollectionID is already in the list returns without
        // notifying listeners, so a duplicate add is ignored.
        Collection collection = msg.Obj.Get<byte[]>(0).Deserialize<Collection>();

        if (collection == null)
        {
            return;
        }

        if (CollectionHelper.Has<Collection>(LocalCache.Gamer.CollectionList, c => c.CollectionID == collection.CollectionID))
        {
            return;
        }

        // Appended only after both checks above have passed, so each CollectionID appears once
        // through this path.
        LocalCache.Gamer.CollectionList.Add(collection);

        GameEvent e = new GameEvent();
        e.addArgs(collection);
        MessageHelper.NotifyAll(msg, e);
    }
}
