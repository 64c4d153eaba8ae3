/*
 * Builds battle projectiles. CreateBullet chooses a launch point from the shooter, makes a game
 * object for the requested bullet kind, and attaches and configures the matching controller from
 * the optional arguments. It then fills in the shared target, origin, damage and layer data and
 * registers the bullet with the core executor and the battle facade's Bullet category. Most kinds
 * instantiate a cached model at the launch point. The lightning kind spawns a fixed effect, and
 * the two multi-effect kinds start from an empty object that receives the model name as an effect
 * path. PreLoad warms the asset cache for a bullet model before it is needed.
 */
using System;
using UnityEngine;
using Destiny.Framework;
namespace Destiny.Game
{
    class BulletFactory
    {
        #region CreateBullet
        /// <summary>
        /// Returns the configured controller, or null when des is missing for any kind other than
        /// collider, or when a no-target bullet's model is not in the cache. Arguments a kind does
        /// not read are ignored. For example, distance is the travel length for no-target bullets,
        /// the total distance for collider and multi-effect kinds, and the value passed to
        /// SetModifierG for up-down bullets. vecDes defaults to the zero vector and is used as the
        /// aim point only when des is null.
        /// </summary>
        public static BulletBaseController CreateBullet(Transform ori, Transform des, int bulletID, FacadeCategoryEnum Category, BattleDamage damage
            , string bulletModelName = "", int distance = 0, int hitTimes = -1
            , int speed = 10, MobController bulletFrom = null, int fromPos = 1
            , bool attackPath = false, float range = 3, int delayTurn = 0, Vector3 vecDes = new Vector3()
            , string effectHit = ""
            )
        {
            // Collider bullets are the only kind that may fly without a target transform; they
            // take their aim point from vecDes further down.
            if (des == null && bulletID != BulletID.collider)
            {
                return null;
            }
            GameObject goBullet = null;
            BulletBaseController blt = null;
            Transform tranBuller;
            GameObject objModel;
            string bulletModelPath = bulletModelName;
            Quaternion quaAngle = Quaternion.identity;
            MobController mController = BattleHelper.GetMobController(ori);
            Transform tranFrom;
            // fromPos can move the launch point off the shooter's root. The bullet position uses
            // the mob's fire transform when it has one, the shield position uses a child named
            // "S", and any other value keeps ori. Everything below, including the origin position
            // and the layer, uses the adjusted ori.
            switch (fromPos)
            {
                case BulletFromPosition.bullet:
                    if (mController != null && mController.fire != null)
                    {
                        ori = mController.fire;
                    }
                    break;
                case BulletFromPosition.shield:
                    tranFrom = ModelHelper.FindChindTransformByName(mController.transform, "S");
                    if (tranFrom != null)
                    {
                        ori = tranFrom.transform;
                    }
                    break;
                default:
                    break;
            }
            switch (bulletID)
            {
                // Common bullets instantiate the cached model at the launch point with identity
                // rotation and get a speed and a turn delay.
                case BulletID.common:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletController>();
                    blt.SetSpeed(speed);
                    blt.SetDelay(delayTurn);
                    BattleSyncManager.LogD("create bullet:", bulletModelPath, " ", ori.position);
                    break;
                // Lightning spawns a fixed effect asset and is given no speed or delay.
                case BulletID.lightning:
                    goBullet = AssetFactory.CreateFromSpawn("Region1/Battle/Effect/Lightning");
                    blt = goBullet.AddComponent<LightningBulletController>();
                    break;
                case BulletID.noTarget:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    // This is the only kind that checks for a missing model and returns null
                    // before instantiating.
                    if (objModel == null)
                    {
                        return null;
                    }
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletNoTargetController>();
                    BulletNoTargetController noTargetCtrl = blt as BulletNoTargetController;
                    noTargetCtrl.distance = distance;
                    noTargetCtrl.HitTimes = hitTimes;
                    blt.SetSpeed(speed);
                    break;
                case BulletID.curve:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletCurveController>();
                    blt.SetSpeed(speed);
                    blt.SetDelay(delayTurn);
                    break;
                case BulletID.return1:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<ReturnBulletController>();
                    blt.SetSpeed(speed);
                    ReturnBulletController returnBlt = blt.GetComponent<ReturnBulletController>();
                    returnBlt.AttackPath = attackPath;
                    returnBlt.Range = range;
                    // Kinds that hit an area set damage.IsRange here. damage is stored into
                    // blt.Damage after the switch, so the flag travels with the bullet.
                    damage.IsRange = true;
                    break;
                case BulletID.path:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletPathController>();
                    blt.SetSpeed(speed);
                    BulletPathController pathBlt = blt.GetComponent<BulletPathController>();
                    pathBlt.AttackPath = attackPath;
                    pathBlt.HitTimes = hitTimes;
                    pathBlt.Range = range;
                    pathBlt.SetDelay(delayTurn);
                    damage.IsRange = true;
                    break;
                case BulletID.upDown:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    BulletUpDownController upDownController = tranBuller.gameObject.AddComponent<BulletUpDownController>();
                    // For up-down bullets, distance is passed to SetModifierG instead of being
                    // used as a travel length.
                    upDownController.SetModifierG(distance);
                    upDownController.SetSpeed(speed);
                    upDownController.SetDelay(delayTurn);
                    blt = upDownController;
                    break;
                case BulletID.collider:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletColliderController>();
                    BulletColliderController colliderController = blt as BulletColliderController;
                    colliderController.TotalDistance = distance;
                    colliderController.HitTimes = hitTimes;
                    colliderController.Range = range;
                    blt.SetSpeed(speed);
                    blt.SetDelay(delayTurn);
                    damage.IsRange = true;
                    break;
                case BulletID.multiEffect:
                    // No model is instantiated here. An empty object named "bullet" is created at
                    // the world origin and the model name goes to EffectPath instead. hitTimes
                    // becomes CreateTimes and HitTimes starts at 0, and AttackEveryTimes is false.
                    tranBuller = (new GameObject("bullet")).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletMultiEffectController>();
                    BulletMultiEffectController multiEffectController = blt as BulletMultiEffectController;
                    multiEffectController.TotalDistance = distance;
                    multiEffectController.HitTimes = 0;
                    multiEffectController.CreateTimes = hitTimes;
                    multiEffectController.AttackEveryTimes = false;
                    multiEffectController.Range = range;
                    multiEffectController.EffectPath = bulletModelPath;
                    multiEffectController.SetSpeed(speed);
                    multiEffectController.SetDelay(delayTurn);
                    damage.IsRange = true;
                    break;
                case BulletID.noCloseTarget:
                    objModel = AssetFactory.GetGameObjectFromCache(bulletModelPath);
                    tranBuller = (GameObject.Instantiate(objModel, ori.position, quaAngle) as GameObject).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletNoCloseTargetController>();
                    blt.SetSpeed(speed);
                    BulletNoCloseTargetController noCloseTargetCtrl = blt as BulletNoCloseTargetController;
                    noCloseTargetCtrl.AttackPath = attackPath;
                    noCloseTargetCtrl.HitTimes = hitTimes;
                    noCloseTargetCtrl.Range = range;
                    noCloseTargetCtrl.SetDelay(delayTurn);
                    damage.IsRange = true;
                    break;
                // Configured identically to multiEffect except that AttackEveryTimes is true.
                case BulletID.multiEffectAndAttack:
                    tranBuller = (new GameObject("bullet")).transform;
                    blt = tranBuller.gameObject.AddComponent<BulletMultiEffectController>();
                    BulletMultiEffectController multiEffectAndAttackController = blt as BulletMultiEffectController;
                    multiEffectAndAttackController.TotalDistance = distance;
                    multiEffectAndAttackController.HitTimes = 0;
                    multiEffectAndAttackController.CreateTimes = hitTimes;
                    multiEffectAndAttackController.AttackEveryTimes = true;
                    multiEffectAndAttackController.Range = range;
                    multiEffectAndAttackController.EffectPath = bulletModelPath;
                    multiEffectAndAttackController.SetSpeed(speed);
                    multiEffectAndAttackController.SetDelay(delayTurn);
                    damage.IsRange = true;
                    break;
                default: break;
            }

            // Shared setup for every kind starts here. The Category argument is stored on the
            // controller, but the facade registration below always uses the Bullet category.
            // effectHit becomes the hit effect path.
            blt.Category = Category;
            blt.effectPath = effectHit;

            if (des != null)
            {
                blt.TargetMob = BattleHelper.GetMobController(des);
            }
            // TargetMob is assigned before SetTargetList and SetTarget run. When des is null,
            // TargetMob stays unset and SetTarget receives null.
            blt.SetTargetList();
            blt.SetTarget(des);
            blt.SetOriginPosition(ori.position);
            // The aim point is the target's current position, or vecDes for a target-less collider
            // bullet.
            if (des != null)
            {
                blt.SetTargetPosition(des.position);
            }
            else
            {
                blt.SetTargetPosition(vecDes);
            }
            blt.UnitFrom = bulletFrom;
            blt.Damage = damage;
            // TargetMob is non-null only when des was given, so des.position is safe here.
            // bulletFrom may be null, so its id is only read when it is given.
            if (blt.TargetMob != null)
            {
                BattleSyncManager.LogD("create bullet des:", blt.TargetMob.MobModel.mobID, " ", des.position.ToString(), " ori:", ori.position, ",bulletID:", bulletID, ",From:", bulletFrom != null ? (object)bulletFrom.MobModel.mobID : "null", ",damage:", damage.Damage);
            }
            //设置子弹层级
            if (ori != null)
            {
                // The layer comes from ori after the fromPos adjustment, so a bullet fired from a
                // fire or shield point takes that child's layer.
                MobControllerHelper.ChangeLayer(ori.gameObject.layer, blt.transform);
            }
            // Registration with the executor and the facade is the last step, so every field above
            // is already set when the bullet is handed over.
            GameControl.Instance.CoreExecutor.AddExecutable(blt);
            BattleFacade.GetInstance().AddObserverToCategory(blt, FacadeCategoryEnum.Bullet);

            return blt;
        }

        /// <summary>
        /// The type argument is not read. Only the model path is requested from the asset cache
        /// with the flag set to true; it is the same path CreateBullet later loads for model-based
        /// kinds.
        /// </summary>
        public static void PreLoad(int type, string model)
        {
            string path = model;
            AssetFactory.GetGameObjectFromCache(path,true);
        }

        #endregion
    }
}
