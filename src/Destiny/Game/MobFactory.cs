/*
 * Turns a mob table ID into a live battle unit in two steps. CreateUnit fills a BattleUnitData
 * from the MobSource, optional FashionSource and MobModelSource rows and hands it to
 * BattleManager.CreateUnit. CreateBattleUnit takes such a data object, gets a pooled or pre-built
 * model, adds a collider, attaches the MobController subclass chosen by the AI value, and
 * registers the unit with BattleFacade and UnitContainer. PreLoad and PreLoadModel fill the model
 * pool and the weapon asset cache ahead of time, so models can be taken from PreLoadControl rather
 * than loaded mid-battle.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class MobFactory : MonoBehaviour
    {
        #region 创建怪物及英雄
        /// <summary>
        /// 第一步：创建怪物或英雄
        /// </summary>
        /// <param name="mobid">怪物ID</param>
        /// <param name="tag">怪物标签</param>
        /// <param name="pos">怪物位置</param>
        /// <param name="rotation">方向</param>
        /// <param name="level">等级 0为默认</param>
        /// <param name="rank">军团序列 0为默认</param>
        /// <param name="ai">Ai类别</param>
        /// <param name="category">阵地类型</param>
        /// <param name="scale">缩放</param>
        /// <param name="mapIndex">出生位置在第多少屏</param>
        /// <param name="npcID">对话NPC类型 需要读取</param>
        /// <param name="fashionID">外观表ID，有些构建需要读取</param>
        public static BaseController CreateUnit(int mobid, string tag, Vector3 pos, Vector3 rotation, int level, int rank, AIEnum ai, FacadeCategoryEnum category, Vector3 scale, int mapIndex, int npcID, int fashionID)
        {
            BattleUnitData source = new BattleUnitData();
            // A fresh GUID per call later becomes the GameObject name, so units from the same mob
            // ID get distinct names.
            source.id = System.Guid.NewGuid().ToString();//唯一ID
            source.MobID = mobid;//怪物表id
            source.unitTag = tag;

            // The battle-wide suffix from BattleCache is appended to the caller's tag; tag "A"
            // with suffix "_2" gives "A_2".
            source.SystemUniqueTag = tag + BattleCache.GetInstance().UnitTagSuffix + "";

            MobSource mobSource = SourceCache<MobSource>.GetSource(mobid);
            MobModelSource modelSource;

            // fashionID 0 means the mob's own model. Any other value swaps in the model named by
            // that fashion row, while MobSource still supplies ModelScale.
            if (fashionID == 0)
            {
                modelSource = mobSource.GetModel();//怪物模型id
            }
            else
            {
                FashionSource fash = SourceCache<FashionSource>.GetSource(fashionID);
                modelSource = SourceCache<MobModelSource>.GetSource(fash.MobModelID);
            }
            

            source.loadPath = modelSource.Model;//模型路径
            source.ColliderModify = modelSource.ColliderModify;//碰撞的偏移

            source.position = pos;//位置
            source.rotation = rotation;//方向
            source.level = level;//等级
            source.rank = rank;//军团序列
            source.Height = modelSource.ModelHeight;//模型体积（数据无用）

            // The caller's scale is multiplied by the table's ModelScale factor; (1,1,1) with
            // ModelScale 1.5 gives (1.5,1.5,1.5).
            source.scale = scale * mobSource.ModelScale;//缩放比例

            source.stopPlayVoice = true;//不播放声音
            source.mapIndex = mapIndex;//所在第多少屏
            source.npcid = npcID;//NPC ID
            source.ai = ai;//AI
            source.category = category;//阵地
            // Both category fields start equal; CreateBattleUnit copies each onto the controller
            // separately.
            source.originalCategory = category;

            source.AbilityLevel = level;//技能等级
            BaseController mob = BattleManager.CreateUnit(source, 0, AnimateType.Idle);//Battle创建  初始化的时候不按特效
            return mob;
        }
        #endregion
        #region 创建战斗用的模型
        /// <summary>
        /// 第二步：创建战斗时用的模型
        /// </summary>
        /// <param name="source"></param>
        /// <param name="index"></param>
        /// <param name="mobID"></param>
        /// <param name="defaultAnimator"></param>
        public static BaseController CreateBattleUnit(BattleUnitData source, int index, int mobID, AnimateType defaultAnimator = AnimateType.Idle)
        {
            //Tips:原使用AssetBundleLoader.getInstance().CreateGameObject，但在创建时模型立即加载，会经常出现卡的情况，在战斗过程中和出生时连续创建即会出现，故采用PRELoad预加载时，创建提前
            GameObject ownerPrefab = source.initedUnit;
            // A model already in initedUnit is used as is, keeping its own position and rotation.
            // Otherwise a model is taken by path with the .prefab extension stripped, then
            // activated and placed at source.position.
            if (source.initedUnit == null)
            {
                ownerPrefab = PreLoadControl.Instance.GetBattleModel(source.loadPath.Replace(".prefab", string.Empty), source.position);
                ownerPrefab.SetActive(true);
                // Arena battles force a fixed ground height, and the change is written back into
                // source.position.
                if(BattleCache.GetInstance().BattleMode == (int)BattleMode.ARENABATTLE)
                {
                    source.position.y = 0.08332156f;
                }
                ownerPrefab.transform.position = source.position;
                ownerPrefab.transform.rotation = Quaternion.identity;
            }
            // A zero scale means no override and leaves the model's own scale. The boxed
            // comparison uses Vector3.Equals, so only an exact zero counts.
            if (!object.Equals(source.scale, Vector3.zero))
            {
                ownerPrefab.transform.localScale = source.scale;
            }


            float modelSize = 0f;
            // Colliders are generated only when all four tests pass: the unit is not a Destiny or
            // God unit, the path has no EmptyUnit, and the model has no capsule or box collider
            // yet. Otherwise modelSize stays 0 and is stored as such on MobModel.ModelSize.
            if (source.ai != AIEnum.DestinyUnit && source.ai != AIEnum.GodUnit
                && source.loadPath.IndexOf("EmptyUnit") == -1
                && ownerPrefab.GetComponent<CapsuleCollider>() == null
                && ownerPrefab.GetComponent<BoxCollider>() == null)
            {
                modelSize = MobControllerHelper.AddColliderByModel(ownerPrefab, source.ColliderModify);
            }

            ownerPrefab.name = source.id;
            ownerPrefab.transform.eulerAngles = source.rotation;


            #region 特效处理 如果缩放需要，则缩放
            // Particles under a child named EF are scaled by the x component only, so non-uniform
            // scales still give uniform particle scaling. An x of 1 and a zero scale skip this.
            if (source.scale.x != 1f && !object.Equals(source.scale, Vector3.zero))
            {
                Transform tran = ModelHelper.FindChindTransformByName(ownerPrefab.transform, "EF");
                if (tran != null)
                {
                    ParticleScaler scaler = tran.GetComponent<ParticleScaler>();
                    if (scaler == null)
                    {
                        scaler = tran.gameObject.AddComponent<ParticleScaler>();
                    }
                    scaler.particleScale = source.scale.x;
                }
            }
            #endregion


            BaseController mob = null;

            // Monster is the default layer, and several AI branches below override it. The final
            // layer is also passed to the weapon attachment further down.
            ownerPrefab.layer = Layer.Monster;

            MobController controller;

            // Each AI value picks one MobController subclass. Unlisted values fall back to
            // EnemyController, and Specail also ends up with EnemyController through
            // SetBossAIController.
            switch (source.ai)
            {
                case AIEnum.Normal:
                    controller = ownerPrefab.AddComponent<EnemyController>();
                    break;
                // The OnlyMove variants reuse the hit-capable controllers with canHit turned off,
                // unlike MoveDownHitBack and MoveUpHitBack, which leave it as is.
                case AIEnum.OnlyMoveDown:
                    MoveDownHitController dhd = ownerPrefab.AddComponent<MoveDownHitController>();
                    dhd.canHit = false;
                    controller = dhd;
                    break;
                case AIEnum.OnlyMoveUp:
                    MoveUpController upd = ownerPrefab.AddComponent<MoveUpController>();
                    upd.canHit = false;
                    controller = upd;
                    break;
                case AIEnum.MoveDownHitBack:
                    controller = ownerPrefab.AddComponent<MoveDownHitController>();
                    break;
                case AIEnum.MoveUpHitBack:
                    controller = ownerPrefab.AddComponent<MoveUpController>();
                    break;
                case AIEnum.DoNothing:
                    controller = ownerPrefab.AddComponent<DoNothingController>();
                    break;
                // StopRoad units are also registered in UnitContainer, keyed by their transform.
                case AIEnum.StopRoad:
                    StopRoadController st = ownerPrefab.AddComponent<StopRoadController>();
                    UnitContainer.Instance.AddStopRoadController(st.transform, st);
                    controller = st;
                    break;
                case AIEnum.Specail:
                    controller = SetBossAIController(ownerPrefab, mobID);
                    break;
                case AIEnum.StoryNPC:
                    StoryNPCController storyNPC = ownerPrefab.AddComponent<StoryNPCController>();
                    storyNPC.InitActionList(source.ActionList);
                    controller = storyNPC;
                    break;
                // Dialogue NPCs go on the NPC layer and receive the NPC ID. The two moving
                // dialogue variants are cast to NPCDialogueController to set that ID.
                case AIEnum.DialogueNPC:
                    ownerPrefab.layer = Layer.NPC;
                    controller = ownerPrefab.AddComponent<NPCDialogueController>();
                    (controller as NPCDialogueController).NpcID = source.npcid;
                    break;
                case AIEnum.WaitAndAttack:
                    controller = ownerPrefab.AddComponent<WaitAndAttackController>();
                    break;
                // Controllable heroes go on the NoMonster layer and carry source.offsetPosition.
                // ControllableNoAttack also sets StopAttack.
                case AIEnum.Controllable:
                    controller = ownerPrefab.AddComponent<HeroController>();
                    ownerPrefab.layer = Layer.NoMonster;
                    (controller as HeroController).offsetPos = source.offsetPosition;
                    break;
                case AIEnum.ControllableNoAttack:
                    controller = ownerPrefab.AddComponent<HeroController>();
                    controller.StopAttack = true;
                    ownerPrefab.layer = Layer.NoMonster;
                    (controller as HeroController).offsetPos = source.offsetPosition;
                    break;
                case AIEnum.MoveUpAndHit:
                    controller = ownerPrefab.AddComponent<MoveUpHitController>();
                    break;
                case AIEnum.DialogueMoveNPC:
                    ownerPrefab.layer = Layer.NPC;
                    controller = ownerPrefab.AddComponent<NPCDialogueMoveController>();
                    (controller as NPCDialogueController).NpcID = source.npcid;
                    break;
                case AIEnum.DialogueMoveLoopNPC:
                    ownerPrefab.layer = Layer.NPC;
                    controller = ownerPrefab.AddComponent<NPCDialogueLoopMoveController>();
                    (controller as NPCDialogueController).NpcID = source.npcid;
                    break;
                case AIEnum.DestinyUnit:
                    ownerPrefab.layer = Layer.EffectOverUI;
                    controller = ownerPrefab.AddComponent<DestinyUnitController>();
                    break;
                case AIEnum.GodUnit:
                    ownerPrefab.layer = Layer.EffectOverUI;
                    controller = ownerPrefab.AddComponent<GodUnitController>();
                    break;
                case AIEnum.Defend:
                    controller = ownerPrefab.AddComponent<DefendController>();
                    ownerPrefab.layer = Layer.NoMonster;
                    break;
                case AIEnum.EnemyHero:
                    controller = ownerPrefab.AddComponent<EnemyHeroController>();
                    ownerPrefab.layer = Layer.NoMonster;
                    break;
                case AIEnum.MoveToRandom:
                    controller = ownerPrefab.AddComponent<MoveRandomTargetController>();
                    break;
                case AIEnum.MoveUpHitStop:
                    controller = ownerPrefab.AddComponent<MoveUpHitStopController>();
                    break;
                case AIEnum.HitNeutral:
                    controller = ownerPrefab.AddComponent<HitNeutralController>();
                    break;
                case AIEnum.CastAbilityByCD:
                    controller = ownerPrefab.AddComponent<CastAbilityByCDController>();
                    break;
                case AIEnum.OtherPlayer:
                    controller = ownerPrefab.AddComponent<OtherPlayerController>();
                    break;
                case AIEnum.Follow:
                    controller = ownerPrefab.AddComponent<FollowController>();
                    break;
                case AIEnum.MoveOneScreen:
                    controller = ownerPrefab.AddComponent<MoveOneScreenController>();
                    break;
                case AIEnum.NPCFollower:
                    controller = ownerPrefab.AddComponent<NPCFollowerController>();
                    break;
                default:
                    controller = ownerPrefab.AddComponent<EnemyController>();
                    break;
            }
            controller.AI = source.ai;
            controller.index = index;
            controller.MobModel.EliteType = source.EliteType;
            controller.MobModel.ModelSize = modelSize;

            if (!source.HasShadow)
            {
                controller.DestroyShadow();
            }


            #region 数量统计及初始化
            // Controllable heroes get a running index from ControlUnitAmount in place of the index
            // argument: the first such hero gets 0, the next 1.
            if (source.ai == AIEnum.Controllable || source.ai == AIEnum.ControllableNoAttack)
            {
                controller.index = UnitContainer.Instance.ControlUnitAmount;
                UnitContainer.Instance.ControlUnitAmount++;
            }
            // HeroA_1 units are counted separately, whatever their AI.
            if (source.category == FacadeCategoryEnum.HeroA_1)
            {
                UnitContainer.Instance.ControlHeroAmount++;
            }
            #endregion

            controller.SetMapIndex(source.mapIndex);

            mob = controller;

            // The default animation is stored as its enum name string.
            controller.DefaultAnimateType = UnityHelper.EnumToString<AnimateType>(defaultAnimator);
			controller.IsLast = source.IsLast;

            MobSource tempMobSource = SourceCache<MobSource>.GetSource(mobID);
            // Weapons are attached from the mobID argument's table row, not from source.MobID or a
            // fashion model, using the layer chosen above.
            controller.AddMaterials(ModelHelper.AddWeaponByMobSource(tempMobSource.Model, ownerPrefab, ownerPrefab.layer));

            mob.Category = source.category;
            mob.OriginalCategory = source.originalCategory;
            // Units with mob ID 260 skip the category observer and the container registration and
            // are only kept in ListNullMobID.
            if (source.MobID != 260)
            {
                BattleFacade.GetInstance().AddObserverToCategory(mob, source.category);
                UnitContainer.Instance.AddControllerToCategory(mob, source.category, mobID, source.unitTag,source.SystemUniqueTag);
            }
            else
            {
                UnitContainer.Instance.ListNullMobID.Add(controller);
            }
			
			// The outline setting from LocalCache is applied after every part, weapons included,
			// is attached.
			ModelHelper.SetModelOutline (ownerPrefab,LocalCache.EnableOutline);
            return mob;
        }
        #endregion
        #region 模型预加载
        public static void PreLoad(int mobID)
        {
            MobSource source = SourceCache<MobSource>.GetSource(mobID);
            List<int> list = new List<int>();
            // The main model ID comes first, followed by any random variants. Each goes through
            // PreLoadModel, which skips ID 0.
            list.Add(source.MobModelID);
            list.AddRange(source.RandomModelList);
            for (int i = 0; i < list.Count; i++)
            {
                PreLoadModel(list[i]);
            }
        }

        public static void PreLoadModel(int mobModelID)
        {
            if (mobModelID == 0)
            {
                return;
            }
            MobModelSource modelSource = SourceCache<MobModelSource>.GetSource(mobModelID);
            string key = modelSource.Model.Replace(".prefab", string.Empty);

            // A fresh instance is made only when the model pool is enabled and has no entry for
            // the key. It is then offered to the pool, and if SaveModel refuses it, it is
            // destroyed at once.
            if (ObjectPool<ModelObject>.CacheOpen())
            {
                if (!ObjectPool<ModelObject>.GetGameObject(key))
                {
                    GameObject go = AssetFactory.GetGameObjectFromCache(key);
                    GameObject instantiatedGo = UnityEngine.Object.Instantiate(go) as GameObject;
                    ModelObject model = new ModelObject(instantiatedGo, null);
                    if (!ObjectPool<ModelObject>.SaveModel(key, model))
                    {
                        UnityEngine.Object.Destroy(instantiatedGo);
                        instantiatedGo = null;
                        model = null;
                    }
                }
            }

            // Weapon assets are loaded into AssetFactory's cache whether or not the pool is open;
            // the returned object is not kept.
            for (int i = 0; i < modelSource.WeaponList.Count; i++)
            {
                string weaponName = modelSource.WeaponList[i].WeaponName;//怪物仅更换武器  此DIC需要调用flush每次战斗结束释放
                AssetFactory.GetGameObjectFromCache(weaponName);
            }
        }
        #endregion
        #region 设置BossAI
        /// <summary>
        /// 设置BossAI
        /// </summary>
        private static MobController SetBossAIController(GameObject mob, int mobid)
        {
            // Every Specail unit receives a plain EnemyController.
            return mob.AddComponent<EnemyController>();
        }
        #endregion
    }
}
