using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Runs a battle's set-up steps (maps, preloads, units, abilities) and adds and removes its
    /// units; the units themselves are held by UnitContainer, BattleFacade and the CoreExecutor.
    /// </summary>
    public static class BattleManager
    {
        private static readonly List<GameObject> listMap = new List<GameObject>();

        private static CoreExecutor Executor
        {
            get { return GameControl.Instance == null ? null : GameControl.Instance.CoreExecutor; }
        }

        public static void PauseGame()
        {
            if (Executor != null) Executor.Pause();
        }

        public static void ResumeGame()
        {
            if (Executor != null) Executor.Resume();
        }

        /// <summary>
        /// Resets the battle's per-run state before anything of it is loaded.
        /// </summary>
        public static void InitBattleDataByType()
        {
            BattleCache cache = BattleCache.GetInstance();
            // A battle the server sent (-1) is the first battle of its copy or campaign.
            if (cache.CurrentBattleID == -1)
            {
                CopySource copy = SourceCache<CopySource>.GetSource(cache.BattleInfo.Var.CopyID);
                CampaignSource campaign = cache.BattleInfo.Type == BattleType.Campaign ? SourceCache<CampaignSource>.GetSource(cache.BattleInfo.Var.CampaignID) : null;
                List<int> battles = campaign != null ? campaign.BattleList : copy != null ? copy.BattleList : null;
                cache.CurrentBattleID = battles != null && battles.Count > 0 ? battles[0] : cache.BattleInfo.BattleID;
            }
            // Mode 1 is the walking map of a town: its NPCs' stories, no chests, no pause.
            if (cache.BattleInfo.Type == BattleType.Town) cache.BattleMode = 1;
            cache.IsPVPData = cache.IsPVP;
            cache.Events.Clear();
            cache.TimeCounter.Clear();
            cache.VarTable.Clear();
            cache.DiedMyUnitCount = 0;
            cache.DiedEnemyUnitCount = 0;
            cache.CurrentDeadMonsterAmount = 0;
            cache.DicDeadMobIDAmount.Clear();
        }

        public static void ClearLastBattle()
        {
            BattleFacade.GetInstance().Clear();
            UnitContainer.Instance.Clear();
            BattleStatisticControl.Instance.Clear();
            for (int i = 0; i < listMap.Count; i++)
            {
                if (listMap[i] != null) Object.Destroy(listMap[i]);
            }
            listMap.Clear();
        }

        /// <summary>
        /// The battle's walls and positions in the scene's containers, then the unit container that finds them.
        /// </summary>
        public static void InitBeforeBattleMap()
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            MapFactory.CreateMap(source.MapDataType, source.MapScreenCount, GameObject.Find("Wall").transform, GameObject.Find("Position").transform, source.MapScreenStart);
            UnitContainer.Instance.Init();
        }

        /// <summary>
        /// Preloads the effects of the battle's own table row.
        /// </summary>
        public static void PreloadGeneralAsset()
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            if (source != null && source.EffectList != null) PreLoadBattleEffectList(source.EffectList);
        }

        public static void PreloadUIAsset()
        {
            PreLoadControl.Instance.GetUI("Battle/Common/InitPrefab/BattleUIRoot", new Vector3(0, -40, 0)).SetActive(false);
        }

        /// <summary>
        /// Preloads the model of the battle's monster at index and gathers its abilities' effects;
        /// true once the index is past the last monster.
        /// </summary>
        public static bool PreloadBattleUnit(List<BattleEffect> listPreload, int index)
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            if (source == null || source.MonsterSpawnList == null || index >= source.MonsterSpawnList.Count) return true;
            PreloadMob(SourceCache<MobSource>.GetSource(source.MonsterSpawnList[index].MobID), listPreload);
            return false;
        }

        private static void PreloadMob(MobSource mob, List<BattleEffect> listPreload)
        {
            MobFactory.PreLoad(mob.MobID);
            for (int i = 0; i < mob.AbilityList.Count; i++)
            {
                BattleHelper.FindEffectList(mob.AbilityList[i].AbilityData.EffectList, listPreload, null, mob.AbilityList[i].AbilityID);
            }
        }

        /// <summary>
        /// Preloads one hero (groupIndex, heroIndex) per call and moves the indexes on; true when
        /// all heroes are done.
        /// </summary>
        public static bool PreloadHeroAsset(List<BattleEffect> listPreload, ref int groupIndex, ref int heroIndex)
        {
            List<BattleGroupInfo> groups = BattleCache.GetInstance().BattleInfo.GroupList;
            if (groupIndex >= groups.Count) return true;
            List<BattleHeroInfo> heroes = groups[groupIndex].HeroInfoList;
            if (heroIndex >= heroes.Count)
            {
                groupIndex++;
                heroIndex = 0;
                return groupIndex >= groups.Count;
            }
            PreloadMob(SourceCache<HeroSource>.GetSource(heroes[heroIndex].HeroID).MobData, listPreload);
            heroIndex++;
            return false;
        }

        public static void PreLoadBattleEffectList(List<BattleEffect> listPreload)
        {
            for (int i = 0; i < listPreload.Count; i++)
            {
                PreLoadBattleEffect(listPreload[i]);
            }
        }

        /// <summary>
        /// Puts the effect's first asset (its path parameter) in the effect pool.
        /// </summary>
        public static void PreLoadBattleEffect(BattleEffect effect)
        {
            string path = effect.EffectValues.GetString(0);
            if (!string.IsNullOrEmpty(path) && path.Contains("/")) PreLoadControl.Instance.GetBattleEffect(path, Vector3.zero).SetActive(false);
        }

        /// <summary>
        /// Creates the battle's maps from its table row and the paths along them; false when the battle has no row.
        /// </summary>
        public static bool LoadBattle()
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            if (source == null) return false;
            for (int i = 0; i < source.BattleMapList.Count; i++)
            {
                listMap.Add(PreLoadControl.Instance.GetBattleMap(source.BattleMapList[i].MapPath));
            }
            GameControl.Instance.FindPaths();
            SetBattleScreenData(0);
            return true;
        }

        public static void UIInit()
        {
            UnitContainer.Instance.SetBoundary();
        }

        /// <summary>
        /// Creates every hero of every group, group 1 facing up the field and group 2 down it.
        /// </summary>
        public static void InitBattleUnit()
        {
            List<BattleGroupInfo> groups = BattleCache.GetInstance().BattleInfo.GroupList;
            for (int i = 0; i < groups.Count; i++)
            {
                BattleGroupInfo group = groups[i];
                bool mine = group.Group == BattleCache.GetInstance().MyGroup;
                FacadeCategoryEnum category = mine ? FacadeCategoryEnum.Hero : FacadeCategoryEnum.Enemy;
                Vector3 angle = mine ? Vector3.zero : new Vector3(0, 180, 0);
                for (int j = 0; j < group.HeroInfoList.Count; j++)
                {
                    Vector3 pos = new Vector3((j - group.HeroInfoList.Count / 2) * 3.5f, 0, mine ? -8 : 8);
                    MobController unit = AddUnit(group, pos, angle, group.HeroInfoList, category, group.Pet, group.HeroInfoList[j].HeroID, group.AttributeList, group.EntanglementList);
                    // Group 1's heroes and the others', for the result screens (as BattleStatisticControl.Initailize models them).
                    if (unit == null) continue;
                    Dictionary<string, BattleHeroDataModel> heroes = group.Group == 1 ? BattleCache.GetInstance().BattleHeroDict : BattleCache.GetInstance().BattleEnemyDict;
                    heroes[unit.MobModel.MobKey] = new BattleHeroDataModel { HeroInfo = group.HeroInfoList[j], MobID = SourceCache<HeroSource>.GetSource(group.HeroInfoList[j].HeroID).MobID };
                }
            }
        }

        /// <summary>
        /// Counts the units of each side for the battle's statistics, places the heroes and has the camera follow them.
        /// </summary>
        public static void StatisticAndPos()
        {
            BattleStatisticControl.Instance.Initailize();
            UnitContainer.Instance.FindPosition();
            // The camera follows the heroes' anchor.
            GameControl.Instance.cameraFollow.SetTarget(GameControl.Instance.heroAnchor.transform);
        }

        /// <summary>
        /// The battle's win and lose rules, its stories, its choose dialogues and its monsters' waves, from its table row.
        /// </summary>
        public static void InitStory()
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            BattleRuleFactory.CreateBattleRule(source.BattleRuleID);
            BattleCache.GetInstance().CurrentDialogueIDList = new List<int>(source.DialogueList);
            StoryManager.Instance.Init();
            ChooseDialogueManager.Init(source);
            BattleWaveManager.Init(source.MonsterSpawnList);
            BattleCache.GetInstance().CanUseSkillManual = BattleCache.GetInstance().StoryID == 0;
        }

        /// <summary>
        /// Starts the battle: every unit runs its abilities' battle start chains.
        /// </summary>
        public static void ApplyAbility()
        {
            List<BaseController> all = UnitContainer.Instance.GetControllerAll();
            for (int i = 0; i < all.Count; i++)
            {
                MobController mob = all[i] as MobController;
                if (mob != null) TriggerMobAbilityStart(mob);
            }
        }

        public static void TriggerMobAbilityStart(MobController mob)
        {
            for (int i = 0; i < mob.AbilityList.Count; i++)
            {
                mob.AbilityList[i].TriggerStart(mob);
            }
        }

        /// <summary>
        /// Creates the unit, and with addToTurns lets the turn loop drive it.
        /// </summary>
        public static BaseController CreateUnit(BattleUnitData data, int index = 0, AnimateType defaultAnimator = AnimateType.Idle,
            bool triggerStart = false, bool addToTurns = true, bool veiled = false)
        {
            BaseController unit = MobFactory.CreateBattleUnit(data, index, data.MobID, defaultAnimator);
            if (unit == null) return null;
            MobController created = unit as MobController;
            if (created != null)
            {
                created.InitData(data);
                // The unit's AI sets itself up from its data.
                created.Reset();
            }
            if (addToTurns && Executor != null) Executor.AddExecutable(unit);
            if (created != null && veiled) created.HideModel();
            if (created != null && triggerStart) TriggerMobAbilityStart(created);
            return unit;
        }

        /// <summary>
        /// Creates the hero heroID of the group at pos.
        /// </summary>
        public static MobController AddUnit(BattleGroupInfo group, Vector3 pos, Vector3 angle, List<BattleHeroInfo> heroInfoList, FacadeCategoryEnum category,
            BattlePetInfo pet, int heroID, List<AttributeValue> attributeList, List<HeroEntanglement> entanglementList)
        {
            BattleHeroInfo hero = heroInfoList.Find(info => info.HeroID == heroID);
            MobSource mob = SourceCache<HeroSource>.GetSource(heroID).MobData;
            BattleUnitData data = new BattleUnitData();
            data.id = group.GamerID + "_" + heroID;
            data.unitTag = data.id;
            data.SystemUniqueTag = data.id + BattleCache.GetInstance().UnitTagSuffix;
            data.loadPath = mob.Model.Model;
            data.MobID = mob.MobID;
            data.level = hero == null ? group.Level : hero.Level;
            data.rank = hero == null ? 0 : hero.Rank;
            data.category = category;
            data.originalCategory = category;
            // In a town, another gamer's hero is that gamer walking there (OtherPlayersControl moves it).
            bool town = BattleCache.GetInstance().BattleInfo.Type == BattleType.Town;
            data.ai = string.IsNullOrEmpty(group.GamerID) || group.GamerID == LocalCache.Gamer.GamerID ? AIEnum.Controllable : town ? AIEnum.OtherPlayer : AIEnum.EnemyHero;
            // It stands among the neutral units (as BattleSyncManager places another gamer of the player's side), to which
            // OperationListener hands a press on it.
            if (data.ai == AIEnum.OtherPlayer) data.category = data.originalCategory = FacadeCategoryEnum.Neutral;
            data.position = pos;
            data.rotation = angle;
            data.scale = Vector3.one * mob.ModelScale;
            data.Height = mob.Model.ModelHeight;
            MobController unit = CreateUnit(data) as MobController;
            if (unit != null) unit.GamerID = group.GamerID;
            if (unit is OtherPlayerController) (unit as OtherPlayerController).InitGamer(BattleCache.GetInstance().ListGamerTownDisplay.Find(display => display.GamerID.ToString() == group.GamerID), true);
            return unit;
        }

        /// <summary>
        /// Takes the unit out of the battle: its category, the event observers and the turn loop.
        /// </summary>
        public static void RemoveUnit(BaseController unit, bool isDead = false, bool isBullet = false)
        {
            if (!isBullet) UnitContainer.Instance.RemoveControllerFromCategory(unit, isDead);
            BattleFacade.GetInstance().RemoveObserverFromCategory(unit, unit.Category);
            if (Executor != null) Executor.RemoveExecutable(unit);
        }

        /// <summary>
        /// The unit casts its ability as soon as it can.
        /// </summary>
        public static void TryUseAbility(MobController unit)
        {
            unit.needCastSkill = true;
        }

        /// <summary>
        /// Moves the battle's screen to the map (its first screen unless one is given).
        /// </summary>
        public static void SetBattleScreenData(int mapIndex, int screen = -1, bool moveWalls = false)
        {
            BattleSource source = BattleCache.GetInstance().CurrentBattleSource;
            if (source == null || mapIndex >= source.BattleMapList.Count) return;
            BattleCache.GetInstance().CurrentScreen = screen >= 0 ? screen : source.BattleMapList[mapIndex].ScreenStart;
            if (moveWalls) UnitContainer.Instance.SetWallToPosByScreen();
        }

        public static void ClearAllTelepporterDirection()
        {
            foreach (List<TeleporterClickController> list in BattleCache.GetInstance().DicMapIndexToTeleporterFrom.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].SetShownDirection(false);
                }
            }
        }

        public static void MapChestRewarded(int chestID)
        {
            if (!LocalCache.Gamer.RewardedMapChestList.Contains(chestID)) LocalCache.Gamer.RewardedMapChestList.Add(chestID);
        }
    }
}
