/*
 * Spawns and configures battle visual effects. CreateEffect rewrites the prefab path for the
 * configured effect quality and then picks a source per show type. It prefers a preloaded instance
 * from PreLoadControl; otherwise it spawns from the BattleSpawn pool, or from BattleSpawnParent
 * when a parent is given. It then applies turn duration, layer and skill-control registration.
 * DestroyEffect returns an instance to whichever of the two pools matches its parent.
 * GetEffectPath picks a size-variant suffix, and PreLoad warms the base, "_m" and "_b" variants of
 * a path.
 */
using System;
using UnityEngine;
using PathologicalGames;
using Destiny.Framework;
namespace Destiny.Game
{
    class EffectFactory
    {
        #region CreateEffect
        /// <summary>
        /// Returns null when effect level 0 disables effects, when the asset cannot be found, or
        /// for a show type that produces nothing, such as MaskSkill or an unlisted type. A
        /// durationTurn of zero or less keeps the prefab's own lifetime. The layer applies to the
        /// effect and all its children.
        /// </summary>
        public static Transform CreateEffect(BattleEffectShowType type, Vector3 pos, string prefabName,int layer=LayerID.Default, int durationTurn = -1, float scale = 1.0f, Transform parentTrans = null, bool useEffectLevel = true)
        {
            UnityEngine.Object prefabObject;
            SpawnPool objSpawnPool;
            string path;
            Transform skillEffect = null;
            #region 通过特效精确度配置调整路径
            // The rewrite runs before the level-0 check, and at level 0 the method returns null
            // before any lookup. Passing useEffectLevel false skips both, so the effect is shown
            // at every quality level.
            if (useEffectLevel)
            {
                prefabName = CheckEffectLevel(prefabName);
                if (BattleSetting.BattleEffectLevel == 0)
                    return null;
            }
            #endregion
            switch (type)
            {
                case BattleEffectShowType.BeHurt:
                    // An empty or null name falls back to a fixed default hit effect.
                    if (string.IsNullOrEmpty(prefabName))
                    {
                        path = "Region1/Battle/Effect/CFX_Hit_B Blue";
                    }
                    else
                    {
                        path = prefabName;
                    }
                    prefabObject = AssetFactory.GetGameObjectFromCache(path);
                    if (prefabObject == null)
                    {
                        return null;
                    }
                    objSpawnPool = PoolManager.Pools["BattleSpawn"];
                    skillEffect = objSpawnPool.Spawn(prefabObject as GameObject, pos, Quaternion.identity);
                    break;
                case BattleEffectShowType.MaskSkill:
                    break;
                case BattleEffectShowType.GeneralDead:
                    path = "Region1/Battle/Effect/dead/dead_001";
                    prefabObject = AssetFactory.GetGameObjectFromCache(path);
                    if (prefabObject == null)
                    {
                        return null;
                    }
                    objSpawnPool = PoolManager.Pools["BattleSpawn"];
                    skillEffect = objSpawnPool.Spawn(prefabObject as GameObject, pos, Quaternion.identity);
                    break;
                case BattleEffectShowType.Effect:
                     if (string.IsNullOrEmpty(prefabName))
                    {
                        path = "Region1/Battle/Effect/CFX_Hit_B Blue";
                    }
                    else
                    {
                        path = prefabName;
                    }
                     // A copy held by PreLoadControl is preferred over the pool. When a parent is
                     // given, the copy is reparented and centred on it.
                     if (PreLoadControl.Instance.CheckHasGameObject(PreLoadType.Effect, path))
                     {
                         GameObject objEffect = PreLoadControl.Instance.GetBattleEffect(path, pos);
                         if (objEffect == null)
                         {
                             return null;
                         }
                         skillEffect = objEffect.transform;
                         if (parentTrans != null)
                         {
                             skillEffect.parent = parentTrans;
                             if (skillEffect != null)
                             {
                                 skillEffect.localPosition = Vector3.zero;
                             }
                         }
                     }
                     else
                     {
                         prefabObject = AssetFactory.GetGameObjectFromCache(path);
                         if (prefabObject == null)
                         {
                             return null;
                         }
                         // Parented effects come from a separate pool. DestroyEffect depends on
                         // this: an effect whose parent is not the BattleSpawn pool object is
                         // despawned through BattleSpawnParent.
                         if (parentTrans == null)
                         {
                             objSpawnPool = PoolManager.Pools["BattleSpawn"];
                             skillEffect = objSpawnPool.Spawn(prefabObject as GameObject, pos, Quaternion.identity);
                         }
                         else
                         {
                             objSpawnPool = PoolManager.Pools["BattleSpawnParent"];
                             skillEffect = objSpawnPool.Spawn(prefabObject as GameObject, pos, Quaternion.identity, parentTrans);
                             if (skillEffect != null)
                             {
                                 skillEffect.localPosition = Vector3.zero;
                             }
                         }
                     }
                    break;
                case BattleEffectShowType.AbilityEffect:
                    // Unlike Effect, AbilityEffect has no fallback path and ignores parentTrans.
                    path = prefabName;
                    if (PreLoadControl.Instance.CheckHasGameObject(PreLoadType.Effect, path))
                    {
                        GameObject objEffect = PreLoadControl.Instance.GetBattleEffect(path, pos);
                        if (objEffect == null)
                        {
                            return null;
                        }
                        skillEffect = objEffect.transform;
                    }
                    else
                    {
                        prefabObject = AssetFactory.GetGameObjectFromCache(path);
                        if (prefabObject == null)
                        {
                            return null;
                        }
                        objSpawnPool = PoolManager.Pools["BattleSpawn"];
                        skillEffect = objSpawnPool.Spawn(prefabObject as GameObject, pos, Quaternion.identity);
                    }
                    break;
                default:
                    break;
            }
            if (skillEffect == null)
            {
                return null;
            }
            // Only a positive durationTurn resets the auto-destruct component's turn count, and
            // only when the effect has that component.
            if (durationTurn > 0)
            {
                CFX_AutoDestructShuriken effectState = skillEffect.GetComponent<CFX_AutoDestructShuriken>();
                if (effectState != null)
                {
                    effectState.ResetTurn(durationTurn);
                }
            }

            AssetFactory.ChangeLayerWithChildren(skillEffect.gameObject, layer);

            // While a skill is in progress, the skill control changes the effect's layer after the
            // layer set above. Every effect is also registered with the skill control whenever one
            // exists.
            if (GameControl.Instance.SkillControl != null)
            {
                if (GameControl.Instance.SkillControl.IsSkilling)
                {
                    GameControl.Instance.SkillControl.ChangeLayer(skillEffect.gameObject);
                }
                GameControl.Instance.SkillControl.AddEffect(skillEffect);
            }
            // A ParticleScaler on the instance is removed immediately before the effect is
            // returned.
            ParticleScaler ps = skillEffect.GetComponent<ParticleScaler>();
            if (ps != null)
                GameObject.DestroyImmediate(ps);
            return skillEffect;
        }
        #endregion

        /// <summary>
        /// 获得特效路径
        /// </summary>
        public static string GetEffectPath(string path, float modelSize)
        {
            // Both bounds of the medium band are inclusive. Example: 1.5 and 2.17 both give path +
            // "_m", 2.2 gives "_b", and 1.0 leaves the path unchanged. These suffixes match the
            // variants PreLoad warms.
            if (modelSize >= 1.27f && modelSize <= 2.17f)
            {
                path += "_m";
            }
            else if (modelSize > 2.17f)
            {
                path += "_b";
            }
            return path;
        }

        /// <summary>
        /// 删除特效
        /// </summary>
        public static void DestroyEffect(Transform effectTrans, Transform parentTran = null)
        {
            // The effect's parent decides the pool. If the parent is the BattleSpawn pool object,
            // the effect goes back there; otherwise it is despawned through BattleSpawnParent.
            // Plain Destroy is used only when the BattleSpawn lookup gives null. effectTrans must
            // have a parent.
            SpawnPool objSpawnPool = PoolManager.Pools["BattleSpawn"];
            if (objSpawnPool != null)
            {
                if (effectTrans.parent.gameObject != objSpawnPool.gameObject)
                    objSpawnPool = PoolManager.Pools["BattleSpawnParent"];
                if (objSpawnPool != null)
                    objSpawnPool.Despawn(effectTrans);
            }
            else
            {
                GameObject.Destroy(effectTrans.gameObject);
            }
        }
        /// <summary>
        /// 预加载技能相关
        /// </summary>
        public static void PreLoadGeneral()
        {
            // Each call goes through PreLoad, so every path also has its "_m" and "_b" variants
            // requested and the quality rewrite applied.
            EffectFactory.PreLoad("Region1/Battle/Effect/dead/dead_001");
            EffectFactory.PreLoad("Region1/Battle/Effect/light/baoqi");
            EffectFactory.PreLoad("Battle/Common/Effect/smoke_tianming");
            EffectFactory.PreLoad("Battle/Common/Effect/energy_ball");
            EffectFactory.PreLoad("Battle/Common/Effect/life_ball");
            EffectFactory.PreLoad("Battle/Common/Item/baoxiang");
            EffectFactory.PreLoad("Battle/Common/Item/C_Z_6_ef");
            EffectFactory.PreLoad("Battle/Common/UI/Components/BattlePrompt");
            EffectFactory.PreLoad("Battle/Common/UI/C_Z_1");
            EffectFactory.PreLoad("UI/Components/ItemIcon");
            EffectFactory.PreLoad("Region1/Battle/Effect/new/C_M_61_1");
            EffectFactory.PreLoad("Region1/Battle/Effect/new/C_E_22_1");
            EffectFactory.PreLoad("UI/AddBloodLabel");
            EffectFactory.PreLoad("UI/CritBloodLabel");
            EffectFactory.PreLoad("UI/MyCritBloodLabel");
            EffectFactory.PreLoad("UI/MyReduceBloodLabel");
            EffectFactory.PreLoad("UI/ReduceBloodLabel");
        }

        /// <summary>
        /// Level 1 swaps the "/new/" and "/skills/" folders for their low variants. Level 0 returns
        /// an empty string, which callers treat as no effect. Any other level keeps the path.
        /// Example: ".../Effect/new/C_M_61_1" at level 1 becomes ".../Effect/new_low/C_M_61_1". A
        /// null path is returned unchanged at level 1.
        /// </summary>
        private static string CheckEffectLevel(string path)
        {
            if (BattleSetting.BattleEffectLevel == 1)
            {
                if (path == null)
                    return path;
                path = path.Replace("/new/", "/new_low/");
                path = path.Replace("/skills/", "/skills_low/");
                return path;
            }
            else if (BattleSetting.BattleEffectLevel == 0)
            {
                return string.Empty;
            } else {
                return path;
            }
        }
        public static void PreLoad(string path)
        {
            path = CheckEffectLevel(path);
            
            // At level 0 the path is empty here, so nothing is loaded.
            if (path == string.Empty)
                return;

            string preLoadPath = path;
            // Each of the three variants is requested from the asset cache only when
            // PreLoadControl does not already hold it.
            if (!PreLoadControl.Instance.CheckHasGameObject(PreLoadType.Effect, preLoadPath))
                AssetFactory.GetGameObjectFromCache(preLoadPath, true);
            preLoadPath = path;
            preLoadPath += "_m";
           if (!PreLoadControl.Instance.CheckHasGameObject(PreLoadType.Effect, preLoadPath))
                AssetFactory.GetGameObjectFromCache(preLoadPath, true);
           preLoadPath = path;
           preLoadPath += "_b";//大模型
           if (!PreLoadControl.Instance.CheckHasGameObject(PreLoadType.Effect, preLoadPath))
               AssetFactory.GetGameObjectFromCache(preLoadPath, true);
        }
    }
}
