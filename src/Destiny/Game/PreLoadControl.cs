/*
 * Runs one persistent Unity component that fills typed ObjectPool caches with GameObjects built by
 * AssetBundleLoader, keyed by asset path, and hands them back out. Init sizes the pools.
 * PreLoadFromSource and the private Cache methods create objects ahead of use, and they skip their
 * work when CacheOpen of the pool is false. On a miss, the public Get methods create the object,
 * save it when caching is open and SaveModel succeeds, then return the pool's object. Effects
 * carry a group, so PreLoadBattleEffect can drop pooled entries of that group that are no longer
 * requested. A pet stone event reruns this for the current pet.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class PreLoadControl : MonoBehaviour
    {
        /// <summary>
        /// Backing field of the lazily created singleton. Only the Instance getter sets it; Awake
        /// does not.
        /// </summary>
        private static PreLoadControl _instance;

        /// <summary>
        /// The first access builds a GameObject named PreLoadControl and adds this component. Awake
        /// runs at once, so the host is kept across scene loads and bound to ClientNotifier before
        /// Instance returns.
        /// </summary>
        public static PreLoadControl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("PreLoadControl").AddComponent<PreLoadControl>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
            // Paired with Unbind in OnDestroy, so the binding lasts exactly as long as this
            // component.
            ClientNotifier.GetInstance().Bind(this);
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        /// <summary>
        /// Gives each pool type a size, from 1 for the zone map to 60 for effects. Every pool used
        /// in this class is sized here.
        /// </summary>
        public void Init()
        {
            ObjectPool<ZoneUnitObject>.Initialize(15);
            ObjectPool<ModelObject>.Initialize(30);
            ObjectPool<TowerObject>.Initialize(40);
            ObjectPool<BattleMapObject>.Initialize(4);
            ObjectPool<ZoneMapObject>.Initialize(1);
            ObjectPool<ZoneEffectObject>.Initialize(2);
            ObjectPool<UIObject>.Initialize(15);
            ObjectPool<EffectObject>.Initialize(60);
            ObjectPool<OtherObject>.Initialize(10);
        }

        /// <summary>
        /// 加载数据源
        /// </summary>
        /// <param name="list"></param>
        public void PreLoadFromSource(List<PreLoadSource> list)
        {
            // For every source, each path in ListPath is created at the origin and saved into the
            // pool chosen by source.Type, keyed by that path.
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                PreLoadSource source = list[i];

                for (int j = 0; j < source.ListPath.Count; j++)
                {
                    string path = source.ListPath[j].Path;

                    // Nine PreLoadType values are handled. A source of any other type loads
                    // nothing.
                    switch (source.Type)
                    {
                        case PreLoadType.BattleMap:
                            {
                                // This continue moves on to the next path of the same source
                                // rather than just leaving the switch. A closed pool therefore
                                // skips the source's paths one by one, and the same holds in every
                                // case below.
                                if (!ObjectPool<BattleMapObject>.CacheOpen())
                                {
                                    continue;
                                }
                                // The object is saved under its own asset path, which is the key
                                // that the matching Get method, here GetBattleMap, looks up first.
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<BattleMapObject>.SaveModel(path, new BattleMapObject(go));
                            }
                            break;
                        case PreLoadType.Effect:
                            {
                                if (!ObjectPool<EffectObject>.CacheOpen())
                                {
                                    continue;
                                }
                        
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                // Saved with the default group 0. PreLoadBattleEffect is only ever
                                // asked by its callers to prune groups 1 and 2, so these entries
                                // are not part of that pruning.
                                ObjectPool<EffectObject>.SaveModel(path, new EffectObject(go));
                            }
                            break;
                        case PreLoadType.Model:
                            {
                                if (!ObjectPool<ModelObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<ModelObject>.SaveModel(path, new ModelObject(go));
                            }
                            break;
                        case PreLoadType.Other:
                            {
                                if (!ObjectPool<OtherObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<OtherObject>.SaveModel(path, new OtherObject(go));
                            }
                            break;
                        case PreLoadType.Tower:
                            {
                                if (!ObjectPool<TowerObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<TowerObject>.SaveModel(path, new TowerObject(go));
                            }
                            break;
                        case PreLoadType.UI:
                            {
                                if (!ObjectPool<UIObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<UIObject>.SaveModel(path, new UIObject(go));
                            }
                            break;
                        case PreLoadType.ZoneEffect:
                            {
                                if (!ObjectPool<ZoneEffectObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<ZoneEffectObject>.SaveModel(path, new ZoneEffectObject(go));
                            }
                            break;
                        case PreLoadType.ZoneMap:
                            {
                                if (!ObjectPool<ZoneMapObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<ZoneMapObject>.SaveModel(path, new ZoneMapObject(go));
                            }
                            break;
                        case PreLoadType.ZoneUnit:
                            {
                                if (!ObjectPool<ZoneUnitObject>.CacheOpen())
                                {
                                    continue;
                                }
                                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                                ObjectPool<ZoneUnitObject>.SaveModel(path, new ZoneUnitObject(go));
                            }
                            break;
                    }
                }
            }
        }

        public void LoadGamerInitial() {
        }

        //预加载当前场景资源
        private void CacheZoneMap()
        {
            if (!ObjectPool<ZoneMapObject>.CacheOpen())
            {
                return;
            }

            int zoneID = LocalCache.Gamer.ZoneID;
            // With zone ID 3 the key is "Region3/Map/area", the same string GetZoneMap would be
            // called with.
            string path = "Region" + zoneID + "/Map/area";
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
            ObjectPool<ZoneMapObject>.SaveModel(path, new ZoneMapObject(go));
        }

        //预加载当前场景动态背景
        private void CacheZoneEffect() {
            if (!ObjectPool<ZoneEffectObject>.CacheOpen())
            {
                return;
            }

            int zoneID = LocalCache.Gamer.ZoneID;
            // Same layout as CacheZoneMap but with the effect suffix, for example
            // "Region3/Map/effect".
            string path = "Region" + zoneID + "/Map/effect";
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
            ObjectPool<ZoneEffectObject>.SaveModel(path, new ZoneEffectObject(go));
        }

        //初始化战斗阵型
        private void CacheFormation()
        {
            if (!ObjectPool<ZoneUnitObject>.CacheOpen())
            {
                return;
            }

            List<MobAbility> normalAbilities = null;
            for (int i = 0, imax = LocalCache.Gamer.FormationList.Count; i < imax; i++)
            {
                Formation formation = LocalCache.Gamer.FormationList[i];
                // Only Normal and Show formations are scanned. Other formation types contribute
                // neither models nor effects.
                if (formation.Type != FormationType.Normal && formation.Type != FormationType.Show)
                {
                    continue;
                }

                for (int j = 0, jmax = formation.HeroList.Count; j < jmax; j++)
                {
                    int heroId = formation.HeroList[j];
                    // IDs of 0 or above 1000 are passed over before any SourceCache lookup.
                    if (heroId == 0 || heroId > 1000)
                    {
                        continue;
                    }
                    //预载入数据源
                    HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroId);
                    MobSource mobData = heroSource.MobData;
                
                    // Turns the battle model path into the zone model path: "Battle/Unit/X"
                    // becomes "Model/X_Model".
                    string path = mobData.Model.Model.Replace("Battle/Unit/", "Model/") + "_Model";
                    GameObject go = ObjectPool<ZoneUnitObject>.GetGameObject(path, false, Vector3.zero);
                    // A new object is created only when the pool lookup returns nothing, so an
                    // existing pooled model for this path is left as it is.
                    if (!go)
                    {
                        GameObject goObj = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                        ObjectPool<ZoneUnitObject>.SaveModel(path, new ZoneUnitObject(goObj));

                    }
                

                    //装载技能特效
                    if (formation.Type == FormationType.Normal)
                    {
                        // Abilities are gathered only from Normal formations. Heroes found only in
                        // Show formations get a model but no preloaded ability effects.
                        if (normalAbilities == null)
                        {
                            normalAbilities = new List<MobAbility>();
                        }
                        normalAbilities.AddRange(mobData.AbilityList);
                    }
                }
            }

            // Stays null when no Normal-formation hero passed the filters. In that case group 1
            // effects are neither reloaded nor pruned.
            if (normalAbilities != null)
            {
                CacheMobAbilityEffect(normalAbilities);
            }
        }

        //缓存战斗UI
        private void CacheBattleUI()
        {
            if (!ObjectPool<UIObject>.CacheOpen())
            {
                return;
            }

            string path = "Battle/Common/InitPrefab/BattleUIRoot";
            // Created at y -40, unlike the other preloads, which use the origin.
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, -40f, 0f);
            ObjectPool<UIObject>.SaveModel(path, new UIObject(go));
        }

        //预缓存技能特效
        private void CacheMobAbilityEffect(List<MobAbility> listMobAbility)
        {
            if (!ObjectPool<EffectObject>.CacheOpen())
            {
                return;
            }

            //获得要添加的特效列表
            var listBattleEffect = new List<BattleEffect>();
            for (int i = 0, imax = listMobAbility.Count; i < imax; i++)
            {
                // FindEffectList fills the shared list, so the effects of every ability end up in
                // one batch for a single PreLoadBattleEffect call.
                BattleHelper.FindEffectList(listMobAbility[i].AbilityData.EffectList, listBattleEffect, null,  listMobAbility[i].AbilityID);
            }

            // Group 1 holds formation ability effects and CacheGodDestinyEffect uses group 2, so
            // each set is pruned independently of the other.
            PreLoadBattleEffect(listBattleEffect, 1);
        }

        /// <summary>
        /// 预加载命石及宠物天赋技能特效
        /// </summary>
        private void CacheGodDestinyEffect()
        {
            if (!ObjectPool<EffectObject>.CacheOpen())
            {
                return;
            }

            //获得要添加的特效列表
            List<BattleEffect> listBattleEffect = new List<BattleEffect>();
            // Each stone's ability is looked up in SourceCache by its AbilityID. Its effects go
            // into the same list as the pet's.
            List<Stone> listStone = LocalCache.Gamer.PetData.StoneList;

            for (int i = 0, imax = listStone.Count; i < imax; i++)
            {
                int id = listStone[i].Data.AbilityID;
                AbilitySource dataSource = SourceCache<AbilitySource>.GetSource(id);

                BattleHelper.FindEffectList(dataSource.EffectList, listBattleEffect, null, id);
            }

            //添加宠物天赋技能
            int petID = FormationHelper.GetFormationPet(LocalCache.Gamer, FormationType.Normal);
            
            // A pet ID of 0 falls back to 1. OnPetStoneRenew applies the same fallback, so both
            // pick the same pet.
            if(petID == 0)
            {
                petID = 1;
            }
            Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
            int abilityIDAttack = pet.Data.AbilityIDAttack;
            int abilityIDDefend = pet.Data.AbilityIDDefend;
            AbilitySource petAttackAbility = SourceCache<AbilitySource>.GetSource(abilityIDAttack);
            AbilitySource petDefenceAbility = SourceCache<AbilitySource>.GetSource(abilityIDDefend);

            // Both the attack ability and the defend ability of that pet contribute effects.
            BattleHelper.FindEffectList(petAttackAbility.EffectList, listBattleEffect, null, abilityIDAttack);
            BattleHelper.FindEffectList(petDefenceAbility.EffectList, listBattleEffect, null, abilityIDDefend);

            // Group 2 is rebuilt as a whole: PreLoadBattleEffect removes pooled group 2 effects
            // that are not in this new list.
            PreLoadBattleEffect(listBattleEffect, 2);
        }

        //预加载主界面UI
        private void CacheMainUI()
        {
            //预加载
            if (!ObjectPool<UIObject>.CacheOpen())
            {
                return;
            }

            //统一加载
            List<string> list = new List<string>();
            list.Add("UI/NGUIRoot");
            list.Add("UI/Components/Common/GamerInfoContent");
            list.Add("UI/Components/Common/SystemButtonContent");
            list.Add("UI/Components/Common/GamerChatContent");

            list.Add("UI/Components/Map/ZoneUIRoot");
            list.Add("UI/Components/Map/BottomUIRoot");
            list.Add("UI/Components/Map/MapMark");
            list.Add("UI/Components/Map/MapUnit");

            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                // Each entry is created at the origin and saved under its path, which is the key
                // GetUI looks up first.
                string path = list[i];
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                ObjectPool<UIObject>.SaveModel(path, new UIObject(go));
            }
        }

        private void CacheOther() {
            
        }

        /// <summary>
        /// 预加载filter里某些特定的特效
        /// </summary>
        /// <param name="list"></param>
        private void PreLoadBattleEffect(List<BattleEffect> list, int group)
        {
            // aList gathers base effect paths, and bList expands each of them into the three paths
            // that are actually loaded.
            List<string> aList = new List<string>();
            List<string> bList = new List<string>();

            //获得所有战斗特效
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                BattleEffect battleEffect = list[i];
                List<string> param = battleEffect.EffectValues;

                // Each handled effect ID reads fixed slots of EffectValues. 40 reads slots 0 and
                // 1, 10 reads slot 3, 17 and 23 read slot 0, and 55 maps slot 0 to an array of
                // paths. Any other ID adds nothing.
                switch (battleEffect.EffectID)
                {
                    case 40://添加投射物
                        {
                            aList.Add(param.GetString(0));
                            aList.Add(param.GetString(1));
                        }
                        break;

                    case 10://添加itemSkill
                        {
                            aList.Add(param.GetString(3));
                        }
                        break;

                    case 17://添加Buff
                        {
                            aList.Add(param.GetString(0));
                        }
                        break;
                    case 23:
                        {
                            aList.Add(param.GetString(0));
                        }
                        break;
                    case 55://添加Snake
                        {
                            // Every path in the array returned by DicMonoAssetPath is queued.
                            string[]bufList = AddMono.DicMonoAssetPath.Get(param.GetString(0), null);
                            for (int j = 0, jmax = bufList.Length; j < jmax; j++)
                            {
                                aList.Add(bufList[j]);
                            }
                        }
                        break;
                }
            }

            //添加模型
            for (int i = 0, imax = aList.Count; i < imax; i++)
            {
                string path = aList[i];
                // Each base path is tried as is and with the _m and _b suffixes: "fx/a" yields
                // "fx/a", "fx/a_m" and "fx/a_b".
                bList.Add(path);

                bList.Add(path + "_m");
                bList.Add(path + "_b");
            }

            // Starts as the pooled paths of this group. Each requested path is removed below, so
            // what remains are entries that are no longer wanted.
            List<string> delList = ObjectPool<EffectObject>.GetObjectPathListByGroup(group);

            //加载
            for (int i = 0, imax = bList.Count; i < imax; i++)
            {
                string path = bList[i];
                GameObject go = ObjectPool<EffectObject>.GetGameObject(path, false, Vector3.zero);

                // Objects already in the pool are kept and only misses are created. A variant that
                // produces no object is not saved.
                if (!go)
                {
                    GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);

                    if (gameObject != null)
                    {
                        ObjectPool<EffectObject>.SaveModel(path, new EffectObject(gameObject, null, group));
                    }
                }

                // Removed whether the path was found, created or failed to load. Example: group 2
                // holds A and B and the new request is A and C. C is created, delList ends as just
                // B, and B is removed from the pool.
                delList.Remove(path);
            }

            for (int i = 0, imax = delList.Count; i < imax; i++)
            {
                ObjectPool<EffectObject>.RemoveModel(delList[i]);
            }
        }

        #region 对外接口
        /// <summary>
        /// Takes an instance from the pool. On a miss it creates one at the origin and, if caching
        /// is open and SaveModel reports success, returns the pool's object for that path instead
        /// of the raw one. When caching is closed or saving fails, the newly created object is
        /// returned uncached.
        /// </summary>
        public GameObject GetZoneMap(string path)
        {
            GameObject go = ObjectPool<ZoneMapObject>.GetGameObject(path, true, Vector3.zero);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);

                bool isCache = ObjectPool<ZoneMapObject>.CacheOpen()
                    ? ObjectPool<ZoneMapObject>.SaveModel(path, new ZoneMapObject(gameObject))
                    : false;

                go = !isCache ? gameObject : ObjectPool<ZoneMapObject>.GetGameObject(path, true, Vector3.zero);
            } 
            return go;
        }

        public GameObject GetZoneEffect(string path)
        {
            // Same lookup, create, save and re-fetch sequence as GetZoneMap, here for the zone
            // effect pool.
            GameObject go = ObjectPool<ZoneEffectObject>.GetGameObject(path, true, Vector3.zero);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);

                bool isCache = ObjectPool<ZoneEffectObject>.CacheOpen()
                    ? ObjectPool<ZoneEffectObject>.SaveModel(path, new ZoneEffectObject(gameObject))
                    : false;

                go = !isCache ? gameObject : ObjectPool<ZoneEffectObject>.GetGameObject(path, true, Vector3.zero);
            }
            return go;
        }

        public GameObject GetTowerModel(string path)
        {
            // Same sequence as GetZoneMap, for the tower pool.
            GameObject go = ObjectPool<TowerObject>.GetGameObject(path, true, Vector3.zero);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);

                bool isCache = ObjectPool<TowerObject>.CacheOpen()
                    ? ObjectPool<TowerObject>.SaveModel(path, new TowerObject(gameObject))
                    : false;

                go = !isCache ? gameObject : ObjectPool<TowerObject>.GetGameObject(path, true, Vector3.zero);
            }
            return go;
        }

        public GameObject GetZoneUnitModel(string path)
        {
            // Same sequence as GetZoneMap, for the zone unit pool that CacheFormation fills.
            GameObject go = ObjectPool<ZoneUnitObject>.GetGameObject(path, true, Vector3.zero);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);
                bool isCache = ObjectPool<ZoneUnitObject>.CacheOpen()
                    ? ObjectPool<ZoneUnitObject>.SaveModel(path, new ZoneUnitObject(gameObject))
                    : false;

                go = !isCache
                    ? gameObject
                    : ObjectPool<ZoneUnitObject>.GetGameObject(path, true, Vector3.zero);
            }
            return go;
        }

        /// <summary>
        /// Like GetZoneMap, but pos is passed both to the pool lookup and to creation.
        /// </summary>
        public GameObject GetUI(string path, Vector3 pos = default(Vector3))
        {
            GameObject go = ObjectPool<UIObject>.GetGameObject(path, true, pos);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, pos.x, pos.y, pos.z);

                bool isCache = ObjectPool<UIObject>.CacheOpen()
                    ? ObjectPool<UIObject>.SaveModel(path, new UIObject(gameObject))
                    : false;

                go = !isCache ? gameObject : ObjectPool<UIObject>.GetGameObject(path, true, pos);
                // Only objects obtained on the miss path are activated here. A pool hit is
                // returned in whatever state the pool gives it.
                go.SetActive(true);
            }
            return go;
        }

        public GameObject GetBattleMap(string path)
        {
            // Same sequence as GetZoneMap, for the battle map pool.
            GameObject go = ObjectPool<BattleMapObject>.GetGameObject(path, true, Vector3.zero);
            if (!go)
            {
                GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject(path, 0f, 0f, 0f);

                bool isCache = ObjectPool<BattleMapObject>.CacheOpen()
                    ? ObjectPool<BattleMapObject>.SaveModel(path, new BattleMapObject(gameObject))
                    : false;

                go = !isCache ? gameObject : ObjectPool<BattleMapObject>.GetGameObject(path, true, Vector3.zero);
            }
            return go;
        }

        /// <summary>
        /// Unlike the other getters, a miss clones a template from AssetFactory at the given
        /// position with no rotation. A missing template logs the path and returns null.
        /// </summary>
        public GameObject GetBattleModel(string path, Vector3 position)
        {
            GameObject go = ObjectPool<ModelObject>.GetGameObject(path, true, position);
            if (!go)
            {
                var goInstance = AssetFactory.GetGameObjectFromCache(path, false);
                if (goInstance == null)
                {
                    Logger.Log("创建单位路径有问题：" + path);
                    return null;
                }
                var target = Object.Instantiate(goInstance, position, Quaternion.identity) as GameObject;

                bool isCache = ObjectPool<ModelObject>.CacheOpen()
                    ? ObjectPool<ModelObject>.SaveModel(path, new ModelObject(target), false, true)
                    : false;

                go = !isCache ? target : ObjectPool<ModelObject>.GetGameObject(path, true, position);
            }
            return go;
        }

        /// <summary>
        /// Only reads the effect pool. Nothing is created on a miss, so only effects that were
        /// preloaded through PreLoadFromSource or PreLoadBattleEffect are returned.
        /// </summary>
        public GameObject GetBattleEffect(string path, Vector3 position)
        {
            GameObject go = ObjectPool<EffectObject>.GetGameObject(path, true, position);
            return go;
        }

        /// <summary>
        /// 判断对象缓存中是否有对象的缓存
        /// </summary>
        /// <param name="type"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CheckHasGameObject(PreLoadType type, string path)
        {
            // Only Effect and UI are checked; any other type returns false. Assigning a GameObject
            // to a bool uses Unity's implicit conversion, which is true for an existing object
            // that has not been destroyed.
            bool find = false;
            switch (type)
            {
                case PreLoadType.Effect:
                    {
                        find = ObjectPool<EffectObject>.GetGameObject(path, false, Vector3.zero);
                    }
                    break;

                case PreLoadType.UI:
                    {
                        find = ObjectPool<UIObject>.GetGameObject(path, false, Vector3.zero);
                    }
                    break;
            }

            return find;
        }
        #endregion

        #region 事件接口
        [Observer(GameLogType.GamerFormationRenew)]
        public void OnFomationRenew(GameEvent evt)
        {
            var type = (FormationType)evt.GetInt(0);
            if (type != FormationType.Normal && type != FormationType.Show)
                return;

        
        }

        [Observer(GameLogType.PetStoneRenew)]
        public void OnPetStoneRenew(GameEvent evt)
        {
            // The first event argument is compared with the current Normal-formation pet ID, with
            // 0 treated as 1. Only a match rebuilds the group 2 effects.
            int index = (int)evt.getArgs()[0];

            int petID = FormationHelper.GetFormationPet(LocalCache.Gamer, FormationType.Normal);

            if (petID == 0)
            {
                petID = 1;
            }

            if (index == petID)
            {
                CacheGodDestinyEffect();
            }
        }
        #endregion
    }
}
