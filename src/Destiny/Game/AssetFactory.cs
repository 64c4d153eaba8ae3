/*
 * Builds game objects from asset paths, using a prefab cache in
 * UnitContainer.Instance.DicGameObject that is keyed by path and filled from the asset bundle
 * loader the first time a path is missed. Battle objects and effects are spawned through the
 * PoolManager pool named "BattleSpawn" and returned with Despawn. The preload methods spawn an
 * instance and despawn it at once to warm that pool. BattlePrefabFactory maps range markers to
 * fixed prefab paths through CreateFromSpawn. BattleRuleFactory initialises BattleRuleManager and
 * fills it with win and lose rules built from a configured rule source.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using PathologicalGames;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Holds no state of its own; all calls share the path-keyed prefab cache and the "BattleSpawn"
    /// pool.
    /// </summary>
    static class AssetFactory
    {
        /// <summary>
        /// 预先克隆，主要优化战斗使用的一些对象
        /// </summary>
        public static void PreLoadToSpawn(string path, bool isPreLoad = false)
        {
            // Checks the cache first; on a miss it loads from the bundle loader, and only a
            // non-null result is added, so later calls for the same path hit the cache.
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            if (obj == null)
            {
                obj = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(path) as GameObject;
                if (obj != null)
                {
                    UnitContainer.Instance.DicGameObject.Add(path, obj);
                }
            }

            // The instance is spawned and immediately despawned, which leaves an inactive copy in
            // the pool for a later CreateFromSpawn of the same prefab to reuse.
            SpawnPool pool = PoolManager.Pools["BattleSpawn"];
            Transform tran = pool.Spawn(obj);
            Despawn(tran.gameObject);
        }


        /// <summary>
        /// 预先克隆特效，主要优化战斗使用的一些对象
        /// </summary>
        public static void PreLoadEffectToSpawn(string path)
        {
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            if (obj == null)
            {
                obj = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(path) as GameObject;
                if (obj != null)
                {
                    UnitContainer.Instance.DicGameObject.Add(path, obj);
                }
            }

            CFX_AutoDestructShuriken autoDestructScript = obj.GetComponent<CFX_AutoDestructShuriken>();

            // An effect whose auto-destruct script destroys rather than deactivates is not warmed.
            // CreateEffectFromSpawn instantiates such effects outside the pool, so a pooled copy
            // would not be used.
            if (autoDestructScript != null && !autoDestructScript.OnlyDeactivate)
            {
                return;
            }

            SpawnPool pool = PoolManager.Pools["BattleSpawn"];
            Transform tran = pool.Spawn(obj);
            Despawn(tran.gameObject);
        }

        /// <summary>
        /// 克隆对象池
        /// </summary>
        /// <param name="parent">父物体</param>
        public static GameObject CreateFromSpawn(string path, Transform parent = null)
        {
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            if (obj == null)
            {
                obj = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(path) as GameObject;
                if (obj != null)
                {
                    UnitContainer.Instance.DicGameObject.Add(path, obj);
                }
            }

            SpawnPool pool = PoolManager.Pools["BattleSpawn"];
            Transform tran;

            // With a parent, the spawn is placed under it and its local position is reset to the
            // parent's origin. Without one, it keeps the position the pool gives it.
            if (parent != null)
            {
                tran = pool.Spawn(obj, parent);
                tran.localPosition = Vector3.zero;
            }
            else
            {
                tran = pool.Spawn(obj);
            }

            return tran.gameObject;
        }


        /// <summary>
        /// 克隆对象池
        /// </summary>
        /// <param name="parent">父物体</param>
        public static GameObject CreateEffectFromSpawn(string path, Transform parent = null, 
                                                        float offsetX = 0, 
                                                        float offsetY = 0,
                                                        float offsetZ = 0)
        {
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            if (obj == null)
            {
                obj = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(path) as GameObject;
                if (obj != null)
                {
                    UnitContainer.Instance.DicGameObject.Add(path, obj);
                }
            }

            // A failed load is logged by its path and returns null instead of reaching the pool.
            if (obj == null)
            {
                Logger.Log(path);
                return null;
            }

            CFX_AutoDestructShuriken autoDestructScript = obj.GetComponent<CFX_AutoDestructShuriken>();

            if (autoDestructScript != null && !autoDestructScript.OnlyDeactivate)
            {
                // This branch returns a plain instance: the parent and the offsets are not
                // applied, and Despawn ignores the object because it was not spawned by the pool.
                return GameObject.Instantiate(obj) as GameObject;
            }

            SpawnPool pool = PoolManager.Pools["BattleSpawn"];
            Transform tran;

            if (parent != null)
            {
                tran = pool.Spawn(obj, parent);
                tran.localPosition = Vector3.zero;
            }
            else
            {
                tran = pool.Spawn(obj);
            }

            // Offsets are added after positioning. Under a parent, offsets (0, 1.5, 0) leave the
            // effect 1.5 units above the parent's origin. Without a parent, they shift whatever
            // local position the spawn produced.
            tran.localPosition += new Vector3(offsetX, offsetY, offsetZ);

            return tran.gameObject;
        }

        /// <summary>
        /// Tries three sources in order: the UI preload in PreLoadControl, then an instance of the
        /// cached prefab, then the bundle loader's own CreateGameObject. An omitted pos is
        /// Vector3.zero. Without a parent, pos acts as a position at creation. With a parent, it is
        /// reapplied as the local position after reparenting.
        /// </summary>
        public static GameObject CreateUIFromCache(string path, [Optional] Vector3 pos, Transform tranParent = null)
        {
            if (PreLoadControl.Instance.CheckHasGameObject(PreLoadType.UI, path))
            {
                GameObject go = PreLoadControl.Instance.GetUI(path, pos);
                if (go != null && tranParent != null)
                {
                    // Assigning transform.parent keeps the world position, so the local position
                    // is set again to place the object relative to the new parent.
                    go.transform.parent = tranParent;
                    go.transform.localPosition = pos;
                }
                return go;
            }

            //缓存中有，就是用缓存
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            // Unlike the pooled methods, this path never adds a loaded prefab to the cache. It
            // only reads the cache.
            if (obj != null)
            {
                GameObject go = (UnityEngine.Object.Instantiate(obj, pos, Quaternion.identity)) as GameObject;
                if (go != null && tranParent != null)
                {
                    go.transform.parent = tranParent;
                    go.transform.localPosition = pos;
                }
                return go;
            }

            {
                GameObject go = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject(path, pos.x, pos.y, pos.z); ;
                if (go != null && tranParent != null)
                {
                    go.transform.parent = tranParent;
                    go.transform.localPosition = pos;
                }
                return go;
            }
        }

        /// <summary>
        /// Returns the prefab itself, not an instance. A freshly loaded prefab is written to the
        /// cache with Renew only when isPreLoad is true. Otherwise it is returned uncached, and the
        /// next call loads it again.
        /// </summary>
        public static GameObject GetGameObjectFromCache(string path, bool isPreLoad = false)
        {
            //缓存中有，就是用缓存
            GameObject obj = UnitContainer.Instance.DicGameObject.Get(path);
            if (obj == null)
            {
                obj = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(path, null) as GameObject;

                //加载AB成功后，直接销毁实例
                if (obj != null)
                {

                    if (isPreLoad)
                    {
                        //销毁实例，因为是在预加载，只是将这个AB包给放入缓存即可
                        GameObject go = GameObject.Instantiate(obj);
                        // The throwaway instance is created and destroyed in the same call, so no
                        // object from this step remains in the scene.
                        GameObject.DestroyImmediate(go);

                        if (obj != null)
                        {
                            UnitContainer.Instance.DicGameObject.Renew(path, obj);
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// 打入对象池
        /// </summary>
        public static void Despawn(GameObject go)
        {
            SpawnPool pool = PoolManager.Pools["BattleSpawn"];

            // The IsSpawned check makes this a no-op for objects this pool did not spawn, such as
            // the plain instances from CreateEffectFromSpawn.
            if (pool.IsSpawned(go.transform))
            {
                pool.Despawn(go.transform);
            }
        }

        /// <summary>
        /// The root always receives the new layer, even if it was on exceptLayer. Children already
        /// on exceptLayer keep their layer. The default of -1 matches no Unity layer (0–31), so by
        /// default every child found is changed. GetComponentsInChildren without arguments skips
        /// inactive children, so their layers stay unchanged.
        /// </summary>
        public static void ChangeLayerWithChildren(GameObject go, int layer, int exceptLayer = -1)
        {
            if (go == null) return;
            Transform[] allChilds = go.GetComponentsInChildren<Transform>();
            go.layer = layer;
            for (int i = 0; i < allChilds.Length; i++)
            {
                if (allChilds[i].gameObject.layer != exceptLayer)
                {
                    allChilds[i].gameObject.layer = layer;
                }
            }
        }
    }

    class BattlePrefabFactory
    {
        public BattlePrefabFactory()
        { 
        }

        public static GameObject CreateGo(BattlePrefabEnum type)
        {
            GameObject go = null;

            // Each enum value maps to one fixed prefab path. Any other value leaves go null, which
            // is what the caller gets back.
            switch (type)
            {
                case BattlePrefabEnum.RedRange:
                    go = AssetFactory.CreateFromSpawn("Battle/Common/Item/RedRange");
                    break;
                case BattlePrefabEnum.WhiteRange:
                    go = AssetFactory.CreateFromSpawn("Battle/Common/Item/WhiteRange");
                    break;
                case BattlePrefabEnum.GreenRange:
                    go = AssetFactory.CreateFromSpawn("Battle/Common/Item/GreenRange");
                    break;
                case BattlePrefabEnum.RedRangeAlpha:
                    go = AssetFactory.CreateFromSpawn("Battle/Common/Item/RedRangeAlpha");
                    break;
                case BattlePrefabEnum.GreenRangeAlpha:
                    go = AssetFactory.CreateFromSpawn("Battle/Common/Item/GreenRangeAlpha");
                    break;
                default:
                    break;
            }

            return go;
        }
    }

    public class BattleRuleFactory
    {
        public BattleRuleFactory()
        {
        }

        /// <summary>
        /// Init runs before any rule is added. Win and lose conditions are converted in list order,
        /// each through SwitchBattleRuleEnum.
        /// </summary>
        public static void CreateBattleRule(int battleRuleID)
        {
            BattleRuleManager.Instance.Init();
            BattleRuleSource battleRuleSource = SourceCache<BattleRuleSource>.GetSource(battleRuleID);
            int count = battleRuleSource.WinConditionList.Count;
            for (int i = 0; i < count; i++)
            {
                BattleRuleCondition condition = battleRuleSource.WinConditionList[i];
                BattleRuleManager.Instance.AddWinBattleRule(SwitchBattleRuleEnum(condition));
            }
            count = battleRuleSource.LoseConditionList.Count;
            for (int i = 0; i < count; i++)
            {
                BattleRuleCondition condition = battleRuleSource.LoseConditionList[i];
                BattleRuleManager.Instance.AddLoseBattleRule(SwitchBattleRuleEnum(condition));
            }

            // When TimeOutMode is 1, the turn counter is reset to 0 after the rules are set up.
            if (BattleCache.GetInstance().TimeOutMode == 1)
            {
                BattleCache.GetInstance().TimeTurn = 0;
            }
        }

        private static BattleRuleBase SwitchBattleRuleEnum(BattleRuleCondition condition)
        {
            BattleRuleBase rule;
            // Rules are chosen by CounterID. The death-count ids, SpecialRuleCount,
            // HeroNPCAllDead, CJ4, CJ4_2 and any unlisted id all share BattleRuleBase. The two
            // run-top ids share one class and differ only in UnitType, Enemy or Neutral.
            switch (condition.CounterID)
            {
                case BattleRuleEnum.EnemyDeadCount:
                case BattleRuleEnum.HeroDeadCount:
                case BattleRuleEnum.NPCDeadCount:
                case BattleRuleEnum.SpecialRuleCount:
                case BattleRuleEnum.HeroNPCAllDead:
                    rule = new BattleRuleBase();
                    break;
                case BattleRuleEnum.EnemyRunCount:
                    rule = new BattleRuleRunUnit();
                    break;
                case BattleRuleEnum.EnemyRunTopCount:
                    rule = new BattleRuleRunTopUnit();
                    (rule as BattleRuleRunTopUnit).UnitType = FacadeCategoryEnum.Enemy;
                    break;
                case BattleRuleEnum.NPCRunTopCount:
                    rule = new BattleRuleRunTopUnit();
                    (rule as BattleRuleRunTopUnit).UnitType = FacadeCategoryEnum.Neutral;
                    break;
                case BattleRuleEnum.CJ4:
                    rule = new BattleRuleBase();
                    break;
                case BattleRuleEnum.CJ4_2:
                    rule = new BattleRuleBase();
                    break;
                case BattleRuleEnum.DropItem:
                    rule = new BattleRuleDropItem();
                    break;
                default:
                    rule = new BattleRuleBase();
                    break;
            }
            // Every rule, whichever class was chosen, is initialised from its own condition before
            // it is handed to the manager.
            rule.Init(condition);

            return rule;
        }
    }
}
