/*
 * Builds secret-realm objects from asset bundle paths. CreateUnit picks a builder by type: -1
 * builds the player hero with a MijingPlayerController, known event types get a layer and a
 * matching controller, and other types are just instantiated. The private builders place, rotate
 * and scale the object, strip components that do not apply here, and add a collider when none
 * exists. Tombs and ornaments have their own builders.
 */
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;
using UnityEngine;
using Destiny.Mijing;

namespace Destiny.Mijing
{
	public class MijingUnitFactory
	{
        /// <summary>
        /// Every builder here receives isEdit false, so objects always come from asset bundles.
        /// fashionID only affects the player.
        /// </summary>
        public static GameObject CreateUnit(string strPath, int type, Vector3 pos, Vector3 angle, Vector3 scale, int fashionID = 0)
        {
            GameObject go = null;//create from the bundleconfig row file
         
            if (type == -1)
            {
                go = SetUnitData(false, strPath, pos, angle, scale, true, fashionID);
                if (type == -1)//主角
                {
                    go.AddComponent<MijingPlayerController>();
                }
            }
            else
            {
                Destiny.Game.MiJingEventType etype = (Destiny.Game.MiJingEventType)type;
                switch (etype)
                {
                    case Destiny.Game.MiJingEventType.Monster:
                        go = SetUnitData(false, strPath, pos, angle, scale, false);
                        // Blocking units go on ItemObstacle, the layer MijingUnitController passes
                        // to its navmesh agent's collider group; doors go on Item instead.
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingMonsterController>();
                        break;
                    case Destiny.Game.MiJingEventType.Door:
                        go = SetDoorData(false, strPath, pos, angle, scale);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.Item, false);
                        go.AddComponent<MijingDoorController>();
                        break;
                    case Destiny.Game.MiJingEventType.Chest:
                        go = SetData(false, strPath, pos, angle, scale);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingChestController>();
                        break;
                    case Destiny.Game.MiJingEventType.Mine:
                        go = SetData(false, strPath, pos, angle, scale);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingMineController>();
                        break;
                    case Destiny.Game.MiJingEventType.Gear:
                        go = SetData(false, strPath, pos, angle, scale);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingGearController>();
                        break;
                    case Destiny.Game.MiJingEventType.SequanceSummon:
                        go = SetData(false, strPath, pos, angle, scale);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingSequanceSummonController>();
                        break;
                    case Destiny.Game.MiJingEventType.NPC:
                        go = SetUnitData(false, strPath, pos, angle, scale, false);
                        Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);
                        go.AddComponent<MijingNpcController>();
                        break;
                    default:
                        // Unknown types get a bare object with no placement, parent, layer or
                        // controller.
                        go = AssetBundleLoader.getInstance().CreateGameObject(strPath);
                        break;
                }
            }

            return go;
        }

        /// <summary>
        /// Parents the tomb under the root prefab when one exists, adds MijingTombController and
        /// places it at pos; calling Init with the gamer ID is left to the caller.
        /// </summary>
        public static GameObject CreateTomb(Vector3 pos)
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("Region2/Mijing/Event/Tomb");
            if(MijingCache.Instance.MijingPrefab != null)
            {
                go.transform.parent = MijingCache.Instance.MijingPrefab.transform;
            }

            go.AddComponent<MijingTombController>();

            // Toggling active around the move makes the components' OnEnable run with the object
            // already at pos.
            go.SetActive(false);
            go.transform.position = pos;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// If loading yields null, null is returned unchanged. Otherwise obstacle colliders become
        /// box colliders, the layer becomes ItemObstacle, and the object is placed. With a null
        /// parent it stays at the scene root.
        /// </summary>
        public static GameObject CreateOrnament(string strPath, Vector3 pos, Vector3 angle, Vector3 scale, Transform parent)  //非mob的自己根据mijinginfo来确定表现
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(strPath);
            if (go != null)
            {
                MijingHelper.ChangeObstacleToBoxCollider(go);
                Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.ItemObstacle, false);

                if(parent != null)
                {
                    go.transform.parent = parent;
                }

                go.SetActive(false);
                go.transform.position = pos;
                go.SetActive(true);
                go.transform.eulerAngles = angle;
                go.transform.localScale = scale;
            }

            return go;
        }

        /// <summary>
        /// Used for chests, mines, gears and sequence summons. isEdit loads from Resources instead
        /// of bundles. Unlike the door and unit builders, this one does not parent under the root
        /// prefab. A missing BoxCollider is added as a trigger and sized by the helper.
        /// </summary>
        private static GameObject SetData(bool isEdit, string path , Vector3 pos, Vector3 angle, Vector3 scale)
        {
            GameObject go;//create from the bundleconfig row file
            if (isEdit)
            {
                go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
            }
            else
            {
                go = AssetBundleLoader.getInstance().CreateGameObject(path);
            }

            go.SetActive(false);
            go.transform.position = pos;
            go.SetActive(true);
            go.transform.eulerAngles = angle;
            go.transform.localScale = scale;

            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = go.AddComponent<BoxCollider>();
                box.isTrigger = true;
                Destiny.Game.MobControllerHelper.SetMeshColliderRadius(go, 0f, box);
            }
            return go;
        }

        /// <summary>
        /// Like SetData, but the door is parented under the root prefab, and teleporter and explore
        /// click controllers and any Rigidbody are removed before CreateUnit adds
        /// MijingDoorController.
        /// </summary>
        private static GameObject SetDoorData(bool isEdit, string path, Vector3 pos, Vector3 angle, Vector3 scale)  //门
        {
            GameObject go;//create from the bundleconfig row file
            if (isEdit)
            {
                go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
            }
            else
            {
                go = AssetBundleLoader.getInstance().CreateGameObject(path);
            }


            if(MijingCache.Instance.MijingPrefab != null)
            {
                go.transform.parent = MijingCache.Instance.MijingPrefab.transform;
            }

            go.SetActive(false);
            go.transform.position = pos;
            go.SetActive(true);
            go.transform.eulerAngles = angle;
            go.transform.localScale = scale;

            Destiny.Game.TeleporterClickController controller = go.GetComponent<Destiny.Game.TeleporterClickController>();
            if (controller != null)
            {
                // DestroyImmediate removes the component at once, before the caller adds the door
                // controller.
                GameObject.DestroyImmediate(controller);
            }

            Destiny.Game.ItemExploreController Econtroller = go.GetComponent<Destiny.Game.ItemExploreController>();
            if (Econtroller != null)
            {
                GameObject.DestroyImmediate(Econtroller);
            }

            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = go.AddComponent<BoxCollider>();
                box.isTrigger = true;
                Destiny.Game.MobControllerHelper.SetMeshColliderRadius(go, 0f, box);
            }

            Rigidbody rigi = go.GetComponent<Rigidbody>();
            if (rigi != null)
            {
                GameObject.DestroyImmediate(rigi);
            }
            return go;
        }

        /// <summary>
        /// A numeric path is a mob ID. Its model, or the fashion's model when fashionID is
        /// non-zero, supplies the real asset path, the collider adjustment and the weapons. Any
        /// other path is used as is, with no weapons.
        /// </summary>
        private static GameObject SetUnitData(bool isEdit, string path , Vector3 pos, Vector3 angle, Vector3 scale, bool isHero, int fashionID = 0)
        {
            float colliderModifyValue = 0;
            List<Destiny.Game.WeaponConfig> weaponArray = null;
            int mobID;
            // A path such as "1001" parses and is resolved through MobSource 1001; a folder-style
            // path fails the parse.
            if (int.TryParse(path, out mobID))
            {
                var mobSource = Destiny.Framework.SourceCache<Destiny.Game.MobSource>.GetSource(mobID);

                Destiny.Game.MobModelSource model;//默认怪物的模型
                if (fashionID == 0)
                {
                    model = mobSource.GetModel();
                }
                else
                {
                    var fashion = Destiny.Framework.SourceCache<Destiny.Game.FashionSource>.GetSource(fashionID);
                    model = Destiny.Framework.SourceCache<Destiny.Game.MobModelSource>.GetSource(fashion.MobModelID);//时装的模型
                }

                path = model.Model;
                colliderModifyValue = model.ColliderModify;
                weaponArray = model.WeaponList;
            }
           
            GameObject go;//create from the bundleconfig row file
            if (isEdit)
            {
                go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
            }
            else
            {
                go = AssetBundleLoader.getInstance().CreateGameObject(path, pos.x, pos.y, pos.z);
            }

            if(MijingCache.Instance.MijingPrefab != null)
            {
                go.transform.parent = MijingCache.Instance.MijingPrefab.transform;
            }

            // The object stays inactive while components are stripped and colliders and weapons
            // are added, then it is activated once.
            go.SetActive(false);
            go.transform.position = pos;
            go.transform.eulerAngles = angle;
            go.transform.localScale = scale;

            RoleHpFloatUp upHp = go.GetComponent<RoleHpFloatUp>();
            if (upHp != null)
            {
                GameObject.DestroyImmediate(upHp);
            }

            RolePropertyItemUI tempProperty = go.GetComponentInChildren<RolePropertyItemUI>();
            if (tempProperty != null)
            {
                GameObject.DestroyImmediate(tempProperty);
            }
            

            // A collider is added only when the model has neither a capsule nor a box collider;
            // the last argument is 1.0 for the hero and 1.5 otherwise.
            if(go.GetComponent<CapsuleCollider>() == null && go.GetComponent<BoxCollider>() == null)
            {
                float value = 1.5f;
                if(isHero == true)
                {
                    value = 1.0f;
                }
                Destiny.Game.MobControllerHelper.AddColliderByModel(go, colliderModifyValue, value);
            }

            // Weapons and outline are only added to bundle-loaded objects.
            if (!isEdit)
            {
                Destiny.Game.ModelHelper.AddModelToModel(weaponArray, go, go.layer, "weapon_prefab");
                Destiny.Game.ModelHelper.SetModelOutline(go, LocalCache.EnableOutline);
            }
            go.SetActive(true);
            // The whole hierarchy goes to Default. CreateUnit then moves monsters and NPCs to
            // ItemObstacle, while the player stays on Default.
            Destiny.Game.UIHelper.ChangeLayerWithChildren(go, Layer.Default, false);
            go.transform.position = pos;
            go.transform.eulerAngles = angle;
            go.transform.localScale = scale;
            return go;
        }
	}
}
