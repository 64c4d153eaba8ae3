using System.Collections.Generic;
using System.IO;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	public static class SourceLoader
	{

    #region Load
    /// <summary>
    /// This is set after the first-load set and again after a full load. The full loads check
    /// hasFullLoad instead, so a later LoadSources or LoadSourcesSync without isForce still loads
    /// every table.
    /// </summary>
    public static bool hasLoad;
    private static bool hasFullLoad;
    /// <summary>
    /// 加载免执行的表
    /// </summary>
    public static void LoadFirstLoadSource()
    {
        // This returns once any loader has run. It also skips the first-load tables when a full
        // load has already filled them.
        if (hasLoad) { return; }

        // These few tables use the new format first. Per the notes below, the loading tip table is
        // needed by the loading pages, and the hero table is needed for checking related tables.
        LoadSourceFromFile<SoundSource>(true);
        LoadSourceFromFile<SoundConfigSource>(true);
        LoadSourceFromFile<BattleConfigSource>(true);
        LoadSourceFromFile<LoadingTipSource>(true); //LoadManager 和 GameLoadProgressPage 页面需要显示图给玩家, 需要先加载
        LoadSourceFromFile<MobSource>(true);
        LoadSourceFromFile<FashionSource>(true);
        LoadSourceFromFile<HeroSource>(true); //大部分表都与英雄表有关，所以为了检查与此相关的表发现的错误，此处优先读取HeroSource
        hasLoad = true;

    }

    /// <summary>
    /// 加载免执行的表
    /// </summary>
    public static System.Collections.IEnumerator LoadSources(bool isForce = false, bool isReload = false)
    {
        // isForce reloads every table even after a full load. isReload is not read here.
        if (hasFullLoad && !isForce) { yield break; }

        // Loading tips and heroes are read before anything else in the full load, ahead of the
        // first progress step. This matches the reasons given for them in LoadFirstLoadSource.
        LoadSourceFromFile<LoadingTipSource>(true); //LoadManager 和 GameLoadProgressPage 页面需要显示图给玩家, 需要先加载
        LoadSourceFromFile<HeroSource>(true); //大部分表都与英雄表有关，所以为了检查与此相关的表发现的错误，此处优先读取HeroSource
        // Progress is only reported while a LoadManager load is running, so this coroutine can
        // also run outside the loading screen. yield return null hands one frame back between
        // groups of tables, so the screen can redraw.
        if (LoadManager.IsLoading) { LoadManager.SetProgress(6); } yield return null;

        LoadSourceFromFile<AbilitySource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(7); } yield return null;

        LoadSourceFromFile<BattleStatusSource>(true);
        LoadSourceFromFile<EffectSource>(true); //战斗内VFX（特效）
        LoadSourceFromFile<ItemSource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(8); } yield return null;

        LoadSourceFromFile<MobModelSource>(true);
        LoadSourceFromFile<MobSource>(true);
        LoadSourceFromFile<BattleSource>(true);
        LoadSourceFromFile<CampaignSource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(9); } yield return null;

        LoadSourceFromFile<StorySource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(10); } yield return null;

        LoadSourceFromFile<BattleRuleSource>(true);
        LoadSourceFromFile<QuestSource>(true);
        LoadSourceFromFile<ExpSource>(true);
        LoadSourceFromFile<PetSource>(true);
        LoadSourceFromFile<SoundSource>(true);
        LoadSourceFromFile<SoundConfigSource>(true);
        LoadSourceFromFile<BattleConfigSource>(true);
        LoadSourceFromFile<ZoneSource>(true);
        LoadSourceFromFile<AdventureQuestGroupSource>(true);
        LoadSourceFromFile<AdventureQuestSource>(true);
        LoadSourceFromFile<AdventurePositionSource>(true);
        LoadSourceFromFile<TechnologySource>(true);
        LoadSourceFromFile<MoneyHouseSource>(true);
        LoadSourceFromFile<FeatureSource>(true);
        LoadSourceFromFile<ShopSource>(true);
        LoadSourceFromFile<SmithySource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(11); } yield return null;

        LoadSourceFromFile<EventSource>(true);
        LoadSourceFromFile<ThreadSource>(true);
        LoadSourceFromFile<LifeChartSource>(true);
        LoadSourceFromFile<ChapterSource>(true);
        LoadSourceFromFile<CopySource>(true);
        LoadSourceFromFile<StoneSource>(true);
        LoadSourceFromFile<StoneGroupSource>(true);
        LoadSourceFromFile<RoleSource>(true);
        LoadSourceFromFile<BasicRoleSource>(true);
        LoadSourceFromFile<AcademySource>(true);
        LoadSourceFromFile<NoviceSource>(true);
        LoadSourceFromFile<SystemLockSource>(true);
        LoadSourceFromFile<ReputationSource>(true);
        LoadSourceFromFile<AirshipSource>(true);
        LoadSourceFromFile<VentureLicenceSource>(true);

        LoadSourceFromFile<ExploreSource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(12); } yield return null;

        LoadSourceFromFile<TownSource>(true);
        LoadSourceFromFile<SecretLandSource>(true);
        LoadSourceFromFile<MealSource>(true);
        LoadSourceFromFile<MealBuffSource>(true);
        LoadSourceFromFile<MapChestSource>(true);
        LoadSourceFromFile<RewardSource>(true);
        LoadSourceFromFile<BubbleSource>(true);
        LoadSourceFromFile<NPCSource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(13); } yield return null;

        LoadSourceFromFile<MobAttributeSource>(true);
        LoadSourceFromFile<MijingZoneSource>(true);
        LoadSourceFromFile<VIPBuySource>(true);
        LoadSourceFromFile<VIPRewardSource>(true);
        LoadSourceFromFile<TreasuremapSource>(true);
        LoadSourceFromFile<TreasuremapEventSource>(true);
        LoadSourceFromFile<SpecialActivitySource>(true);
        LoadSourceFromFile<ItemDropGroupSource>(true);
        LoadSourceFromFile<NPCGuardSource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(14); } yield return null;

        LoadSourceFromFile<MiJingSource>(true);
        LoadSourceFromFile<MijingMapSource>(true);
        LoadSourceFromFile<MiJingRoomSource>(true);
        LoadSourceFromFile<CanteenHearthSource>(true);
        LoadSourceFromFile<ZoneStorySource>(true);
        LoadSourceFromFile<MailTemplateSource>(true);

        LoadSourceFromFile<HeroEntanglementSource>(true);

        LoadSourceFromFile<RuneSource>(true);
        LoadSourceFromFile<RuneSuitSource>(true);
        LoadSourceFromFile<DialogueImgSource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(15); } yield return null;

        LoadSourceFromFile<VoidTestSource>(true);
        LoadSourceFromFile<AbilityCastAISource>(true);
        LoadSourceFromFile<MoJingSource>(true);
        LoadSourceFromFile<MoJingSuitSource>(true);
        LoadSourceFromFile<MoJingPrefixSource>(true);
        LoadSourceFromFile<GirlSource>(true);
        LoadSourceFromFile<WorldQuestSource>(true);
        LoadSourceFromFile<OnlineRewardSource>(true);
        LoadSourceFromFile<LevelInvestmentSource>(true);
        LoadSourceFromFile<SpecialShopSource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(16); } yield return null;

        LoadSourceFromFile<PreLoadSource>(true);

        LoadSourceFromFile<GroupSource>(true);
        LoadSourceFromFile<FashionSource>(true);
        LoadSourceFromFile<AdventureGuideSource>(true);
        LoadSourceFromFile<OnceRMBGiftSource>(true);
        LoadSourceFromFile<AstrologySource>(true);
        LoadSourceFromFile<WantedSource>(true);
        LoadSourceFromFile<SciamachySource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(17); } yield return null;

        LoadSourceFromFile<LotterySource>(true);
        LoadSourceFromFile<MoJingPrefixGroupSource>(true);
        LoadSourceFromFile<SpecialActivityCollectionSource>(true);
        LoadSourceFromFile<RankingMatchScuffleSource>(true);

        LoadSourceFromFile<DailyActivitySource>(true);
        LoadSourceFromFile<CalculationSource>(true);

        LoadSourceFromFile<ShareSource>(true);
        LoadSourceFromFile<FollowerSource>(true);
		LoadSourceFromFile<CollectionSource>(true);

        if (LoadManager.IsLoading) { LoadManager.SetProgress(18); } yield return null;
        LoadSourceFromFile<NoticeSource>(true);
        LoadSourceFromFile<CommentSource>(true);
        LoadSourceFromFile<GuildPointSource>(true);
        LoadSourceFromFile<GuildPointBuildSource>(true);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(19); } yield return null;

        // The flag is set before the language is applied, so the tables count as loaded even if
        // the language step is not reached.
        hasLoad = true;
        hasFullLoad = true;
		
        Logger.Log("设置语言");
        // The language is always set to Traditional Chinese after the tables are loaded. It does
        // not depend on any setting read here.
        LanguageManager.SetLanguage(LanguageType.zhTW);
        if (LoadManager.IsLoading) { LoadManager.SetProgress(20); } yield return null;
    }

    /// <summary>
    /// This does the same work as LoadSources but in one frame, with no progress reports. It uses
    /// only the old Data format, because useNewWay is false for every table. Its order differs from
    /// LoadSources: HeroSource comes after ItemSource here.
    /// </summary>
    public static void LoadSourcesSync(bool isForce = false)
    {
        if (hasFullLoad && !isForce)
        {
            return;
        }

        LoadSourceFromFile<SoundSource>(false);
        LoadSourceFromFile<SoundConfigSource>(false);
        LoadSourceFromFile<BattleConfigSource>(false);
        LoadSourceFromFile<LoadingTipSource>(false); //LoadManager 和 GameLoadProgressPage 页面需要显示图给玩家, 需要先加载
        LoadSourceFromFile<MobModelSource>(false);
        LoadSourceFromFile<MobSource>(false);
        LoadSourceFromFile<AbilitySource>(false);
        LoadSourceFromFile<BattleStatusSource>(false);
        LoadSourceFromFile<EffectSource>(false); //战斗内VFX（特效）
        LoadSourceFromFile<ItemSource>(false);
        LoadSourceFromFile<HeroSource>(false);
        LoadSourceFromFile<BattleSource>(false);
        LoadSourceFromFile<CampaignSource>(false);
        LoadSourceFromFile<StorySource>(false);

        LoadSourceFromFile<BattleRuleSource>(false);
        LoadSourceFromFile<QuestSource>(false);
        LoadSourceFromFile<ExpSource>(false);
        LoadSourceFromFile<PetSource>(false);
        LoadSourceFromFile<ZoneSource>(false);
        LoadSourceFromFile<AdventureQuestGroupSource>(false);
        LoadSourceFromFile<AdventureQuestSource>(false);
        LoadSourceFromFile<AdventurePositionSource>(false);
        LoadSourceFromFile<TechnologySource>(false);
        LoadSourceFromFile<MoneyHouseSource>(false);
        LoadSourceFromFile<FeatureSource>(false);
        LoadSourceFromFile<ShopSource>(false);
        LoadSourceFromFile<SmithySource>(false);

        LoadSourceFromFile<EventSource>(false);
        LoadSourceFromFile<ThreadSource>(false);
        LoadSourceFromFile<LifeChartSource>(false);
        LoadSourceFromFile<ChapterSource>(false);
        LoadSourceFromFile<CopySource>(false);
        LoadSourceFromFile<StoneSource>(false);
        LoadSourceFromFile<StoneGroupSource>(false);
        LoadSourceFromFile<RoleSource>(false);
        LoadSourceFromFile<BasicRoleSource>(false);
        LoadSourceFromFile<AcademySource>(false);
        LoadSourceFromFile<NoviceSource>(false);
        LoadSourceFromFile<SystemLockSource>(false);
        LoadSourceFromFile<ReputationSource>(false);
        LoadSourceFromFile<AirshipSource>(false);
        LoadSourceFromFile<VentureLicenceSource>(false);
        LoadSourceFromFile<ExploreSource>(false);

        LoadSourceFromFile<TownSource>(false);
        LoadSourceFromFile<SecretLandSource>(false);
        LoadSourceFromFile<MealSource>(false);
        LoadSourceFromFile<MealBuffSource>(false);
        LoadSourceFromFile<MapChestSource>(false);
        LoadSourceFromFile<RewardSource>(false);
        LoadSourceFromFile<BubbleSource>(false);
        LoadSourceFromFile<NPCSource>(false);

        LoadSourceFromFile<MobAttributeSource>(false);
        LoadSourceFromFile<MijingZoneSource>(false);
        LoadSourceFromFile<VIPBuySource>(false);
        LoadSourceFromFile<VIPRewardSource>(false);
        LoadSourceFromFile<TreasuremapSource>(false);
        LoadSourceFromFile<TreasuremapEventSource>(false);
        LoadSourceFromFile<SpecialActivitySource>(false);
        LoadSourceFromFile<ItemDropGroupSource>(false);
        LoadSourceFromFile<NPCGuardSource>(false);

        LoadSourceFromFile<MiJingSource>(false);
        LoadSourceFromFile<MijingMapSource>(false);
        LoadSourceFromFile<MiJingRoomSource>(false);
        LoadSourceFromFile<CanteenHearthSource>(false);
        LoadSourceFromFile<ZoneStorySource>(false);
        LoadSourceFromFile<MailTemplateSource>(false);

        LoadSourceFromFile<HeroEntanglementSource>(false);

        LoadSourceFromFile<RuneSource>(false);
        LoadSourceFromFile<RuneSuitSource>(false);
        LoadSourceFromFile<DialogueImgSource>(false);

        LoadSourceFromFile<VoidTestSource>(false);
        LoadSourceFromFile<AbilityCastAISource>(false);
        LoadSourceFromFile<MoJingSource>(false);
        LoadSourceFromFile<MoJingSuitSource>(false);
        LoadSourceFromFile<MoJingPrefixSource>(false);
        LoadSourceFromFile<GirlSource>(false);
        LoadSourceFromFile<WorldQuestSource>(false);
        LoadSourceFromFile<OnlineRewardSource>(false);
        LoadSourceFromFile<LevelInvestmentSource>(false);
        LoadSourceFromFile<SpecialShopSource>(false);

        LoadSourceFromFile<PreLoadSource>(false);

        LoadSourceFromFile<GroupSource>(false);
        LoadSourceFromFile<FashionSource>(false);
        LoadSourceFromFile<AdventureGuideSource>(false);
        LoadSourceFromFile<OnceRMBGiftSource>(false);
        LoadSourceFromFile<AstrologySource>(false);
        LoadSourceFromFile<WantedSource>(false);
        LoadSourceFromFile<SciamachySource>(false);

        LoadSourceFromFile<LotterySource>(false);
        LoadSourceFromFile<MoJingPrefixGroupSource>(false);
        LoadSourceFromFile<SpecialActivityCollectionSource>(false);
        LoadSourceFromFile<RankingMatchScuffleSource>(false);

        LoadSourceFromFile<DailyActivitySource>(false);
        LoadSourceFromFile<CalculationSource>(false);

        LoadSourceFromFile<ShareSource>(false);
        LoadSourceFromFile<FollowerSource>(false);
		LoadSourceFromFile<CollectionSource>(false);

        LoadSourceFromFile<NoticeSource>(false);
        LoadSourceFromFile<CommentSource>(false);
        LoadSourceFromFile<GuildPointSource>(false);
        LoadSourceFromFile<GuildPointBuildSource>(false);

        hasLoad = true;
        hasFullLoad = true;

        Logger.Log("设置语言");
        LanguageManager.SetLanguage(LanguageType.zhTW);
    }

    #endregion

    /// <summary>
    /// 检测资源是否存在，不存在就从asset加载
    /// </summary>
    private static void LoadSourceFromFileNotOverride<T>() where T : ISource, new()
    {
        // A table counts as present when its cache holds at least one entry. An empty table is
        // loaded again on every call.
        if (SourceCache<T>.GetSourceList().Count() > 0)
        {
            return;
        }

        LoadSourceFromFile<T>();
    }

    /// <summary>
    /// Tables are located by the type name. With useNewWay set, the loader tries
    /// "Data1/&lt;Name&gt;" and falls back to "Data/&lt;Name&gt;", which is deserialized straight
    /// to List&lt;T&gt;. Without it, only the Data path is read.
    /// </summary>
    private static void LoadSourceFromFile<T>(bool useNewWay = false) where T : ISource, new()
    {
        // The type name is used both as the file name and as the custom method suffix, so renaming
        // a table type means renaming both.
        string name = typeof(T).Name;

        List<T> result = null;

        // This loop runs at most once. Each branch leaves through break, so break works as an
        // early exit from the new-format attempt. When the Data1 file is missing, useNewWay is
        // cleared so the Data path below runs instead.
        while (useNewWay)
        {
            string newPath = "Data1/" + name;
            var bytes = UpdateManager.GetUpdateFileData(newPath);

            if (bytes == null)
            {
                Logger.Log(newPath + " is null");
                useNewWay = false;
                break;
            }

            // The new format is parsed by a method on SourceLoader_Custom whose name is
            // "LoadSource_" plus the type name. Each table type loaded this way needs a public
            // method of exactly that name that returns List<T>. Otherwise the lookup yields null
            // and the Invoke call throws.
            var method = typeof(SourceLoader_Custom).GetMethod("LoadSource_" + name);
            // A new SourceLoader_Custom is built for every table, with Application.dataPath passed
            // to its constructor. The cast assumes the invoked method returns a List<T> of the
            // same T.
            result = (List<T>)method.Invoke(new SourceLoader_Custom(Application.dataPath), new object[] { bytes });

            break;
        }

        if (!useNewWay)
        {
            string path = "Data/" + name;
            var bytes = UpdateManager.GetUpdateFileData(path);
            if (bytes == null)
            {
                Logger.Log(path + " is null");
                // When the file is missing in the old format too, the method returns before
                // touching the cache. The earlier contents of SourceCache<T>, if any, are kept as
                // they were.
                return;
            }

#if UNITY_EDITOR
            if (name == "AbilityCastAISource")
            {
                File.WriteAllBytes(Application.dataPath + "/../2.bytes", bytes);
            }
#endif

            //先一次性全部加载进来
            result = SerializationHelper.Deserialize<List<T>>(bytes);
        }


        //对每一个item都做初始化
        Dictionary<int, T> allSource = new Dictionary<int, T>();
        for (int i = 0, cnt = result.Count; i < cnt; i++)
        {
            T t = result[i];
            // Each entry is keyed by its SourceID, and Dictionary.Add throws on a duplicate key. A
            // table with two entries sharing an ID stops the whole load, and entries already
            // initialized are never cached.
            allSource.Add(t.SourceID, t);
            // Initialize runs in file order, right after each entry is added. An entry's
            // Initialize can see only the entries that came before it in this table, not the later
            // ones.
            t.Initialize();
        }

        //加到缓存池
        SourceCache<T>.RemoveAll();
        SourceCache<T>.InitializeSourceTable(allSource);
    }

    /// <summary>
    /// This only deserializes the bytes and returns the list. It does not initialize entries or
    /// touch the cache.
    /// </summary>
    public static List<T> LoadProtoSourceFromBytes<T>(byte[] bytes) where T : ISource, new()
    {
        // The bytes must hold a serialized List<T> in the same form that the Data path uses.
        return SerializationHelper.Deserialize<List<T>>(bytes);
    }
}
}
