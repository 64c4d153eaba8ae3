/*
 * Builds display models for mobs outside battle and attaches configured weapon prefabs to their
 * bones, with helpers for outline shaders, bone lookup, model paths and model size. CreateModel
 * resolves a MobModelSource from a mob or a fashion item and rewrites its battle prefab path to a
 * display-model path. It then takes the object from PreLoadControl, attaches weapons through
 * AddModelToModel, and sets parent, pose, layer, outline and default animation in that order.
 * Weapon attachment finds each bone with FindChindTransformByName, replaces any earlier child
 * named weapon_prefab and returns the new weapons' materials. The size helpers read renderer or
 * mesh bounds and fall back to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// MobModelSource工具函数
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// 创建角色模型--不是用在战斗表现上的模型
        /// 当fashionID为0的时候按照mobid来创建模型，如果传入时装的话，以时装上的模型信息来查找 
        /// </summary>
        /// <param name="mobid"></param>
        /// <param name="localPosition"></param>
        /// <returns></returns>
        public static GameObject CreateModel(int mobid, Vector3 localPosition, Transform parentTrans = null, int layer = 0, int fashionID = 0)
        {
            MobModelSource mobModelSource;
            // A fashionID of 0 uses the mob's own Model; any other value looks up the fashion and
            // then the MobModelSource named by its MobModelID.
            if (fashionID == 0)
            {
                mobModelSource = SourceCache<MobSource>.GetSource(mobid).Model;
            }
            else
            {
                FashionSource fashionSource = SourceCache<FashionSource>.GetSource(fashionID);          
               mobModelSource = SourceCache<MobModelSource>.GetSource(fashionSource.MobModelID);
            }
            
            return CreateModel(mobModelSource, localPosition, parentTrans, layer);

        }
        public static GameObject CreateModel(MobModelSource model, Vector3 localPosition, Transform parentTrans = null, int layer = 0)
        {
            //创建的模型是不带Collider的
            string modelPath = model.Model.Replace(".prefab", string.Empty).Replace("Battle/Unit/", "Model/")+ "_Model";

            // The path is the battle prefab path with ".prefab" removed, "Battle/Unit/" replaced
            // by "Model/" and "_Model" appended, so "Battle/Unit/Hero01.prefab" becomes
            // "Model/Hero01_Model".
            GameObject goModel = PreLoadControl.Instance.GetZoneUnitModel(modelPath);

            goModel.SetActive(true);
            // Local scale is captured before weapons are attached and the object is reparented,
            // then written back after reparenting; assigning transform.parent keeps the world
            // scale and would otherwise change the local value under a scaled parent.
            Vector3 scale = goModel.transform.localScale;
            ModelHelper.AddWeaponByMobSource(model, goModel, layer);

            if (parentTrans != null)
            {
                goModel.transform.parent = parentTrans;
            }

            goModel.transform.localPosition = localPosition;
            goModel.transform.localRotation = Quaternion.identity;

            goModel.transform.localScale = scale;

            // Layer 0 leaves layers unchanged; any other value moves every active descendant,
            // including the weapons just attached, to that layer.
            if (layer != 0)
            {
                Transform[] children = goModel.GetComponentsInChildren<Transform>();
                int i = 0, j = children.Length;
                for (; i < j; i++)
                {
                    children[i].gameObject.layer = layer;
                }
            }

            // Outline follows the global LocalCache.EnableOutline setting.
            ModelHelper.SetModelOutline(goModel, LocalCache.EnableOutline);
            AnimatorEx animatorEx = goModel.GetComponent<AnimatorEx>();
            if (animatorEx != null)
            {
                // Starts the model on its AnimatorEx default state when that component is on the
                // root object.
                animatorEx.Play(animatorEx.defaultState, false, true, false);
            }

            return goModel;
        }
        /// <summary>
        /// 手动设置模型中的可选择效果-置空则本地默认
        /// </summary>
        /// <param name="go">模型的顶层容器</param>
        /// <param name="needOutline">是否需要outline效果</param>
        public static void SetModelOutline(GameObject go, bool needOutline)
        {
            // Only the first material's shader name is tested, and then all of the renderer's
            // materials are switched. Turning outline off only matches names containing
            // "DestinyOutline", which "DestinyNoOutline" does not, so plain models are left alone;
            // the on branch likewise touches only no-outline shaders.
            if (needOutline)
            {
                Renderer[] modelRender = go.GetComponentsInChildren<Renderer>();
                   for(int i=0;i<modelRender.Length;i++)
                {
                    if (modelRender[i] != null && modelRender[i].material != null)
                    {
                        if(modelRender[i].material.shader.name.Contains("DestinyNoOutline"))
                        {
                            // In Unity, reading Renderer.materials hands back this renderer's own
                            // material instances, so the shader change applies to this model only.
                            for(int j=0;j<modelRender[i].materials.Length;j++)
                            {
                                modelRender[i].materials[j].shader = Shader.Find("Destiny/DestinyOutline");                               
                            }
                        }
                    }
                }
            }
            else
            {
                Renderer[] modelRender = go.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < modelRender.Length; i++)
                {
                    if (modelRender[i] != null && modelRender[i].material != null)
                    {
                        if (modelRender[i].material.shader.name.Contains("DestinyOutline"))
                        {
                            for (int j = 0; j < modelRender[i].materials.Length;j++ )
                                modelRender[i].materials[j].shader = Shader.Find("Destiny/DestinyNoOutline");
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// 将模型依附与另一个模型上 , 目前是用于武器添加
        /// </summary>
        public static Material[] AddWeaponByMobSource( MobModelSource modelSource,
            GameObject goModel, int layer, int randomSeed_Model = 0)
        {
            // Forwards to AddModelToModel with the child name "weapon_prefab", the same name later
            // searched for and destroyed when weapons are replaced.
            return AddModelToModel(modelSource, goModel, layer,"weapon_prefab");
        }


        /// <summary>
        /// 将模型依附与另一个模型上 , 目前是用于武器添加
        /// </summary>
        public static Material[] AddWeaponByMobModelSource(MobModelSource modelSource,
            GameObject goModel, int layer, int randomSeed_Model = 0)
        {
            // Same forwarding as AddWeaponByMobSource.
            return AddModelToModel(modelSource, goModel, layer,"weapon_prefab");
        }

        private static MobModelSource GetMobModelSourceByMobSource(MobSource mobSource)
        {
            // Returns whatever MobSource.GetModel gives.
            return mobSource.GetModel();
        }


        /// <summary>
        /// 将模型依附与另一个模型上 , 目前是用于武器添加
        /// </summary>
        /// <param name="list">武器配置列表</param>
        /// <param name="goModel"></param>
        /// <param name="layer"></param>
        public static Material[] AddModelToModel(List<WeaponConfig> list,
             GameObject goModel, int layer, string gameobjectName = "weapon_prefab")
        {
            // Gathers the materials of every weapon attached in this call; a null list yields an
            // empty array.
            List<Material> materialCache = new List<Material>();
            if (list == null)
            {
                return materialCache.ToArray();
            }
            for (int i = 0; i < list.Count; i++)
            {
                string boneName = list[i].ModelName;
                string resName = list[i].WeaponName;

                // Configs without a weapon resource name are skipped.
                if (string.IsNullOrEmpty(resName))
                {
                    continue;
                }


                Transform boneTrans = FindChindTransformByName(goModel.transform, boneName);

                // A missing bone stops the loop: the materials gathered so far are returned and
                // later configs are not attached.
                if (boneTrans == null)
                {
                    return materialCache.ToArray();
                }
                //如果有武器，需要先销毁以前的武器 -- 如果不存在 则判断为空
                Transform ModelInBone = boneTrans.transform.FindChild(gameobjectName);

                // DestroyImmediate removes the old weapon at once, so calling this again replaces
                // the weapon instead of leaving two children with the same name.
                if (ModelInBone != null)
                {
                    UnityEngine.Object.DestroyImmediate(ModelInBone.gameObject);
                }

                string tempRecourcePath = resName;
                // The asset from the bundle is cloned, and only the clone is attached to the bone.
                GameObject model = AssetBundleLoader.getInstance().GetLoadGameObject(tempRecourcePath, null) as GameObject;//直接从Bundle中加载
                model = GameObject.Instantiate(model) as GameObject;//将Bundle实例化
                
                model.transform.parent = boneTrans.transform;
                model.transform.localPosition = Vector3.zero;
                model.transform.localScale = Vector3.one;
                model.transform.localRotation = Quaternion.identity;
                // Only the weapon's root gets the layer here; when called from CreateModel, its
                // later layer loop also covers the weapon's children.
                model.layer = layer;
                // The fixed name is what the FindChild lookup above uses to find and replace this
                // weapon on the next call.
                model.name = gameobjectName;
                // Materials come from a MeshRenderer on the weapon root, or else from a
                // SkinnedMeshRenderer there; renderers on the weapon's children are not collected.
                MeshRenderer meshRenderer = model.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    materialCache.AddRange(meshRenderer.materials);
                }
                else
                {
                    SkinnedMeshRenderer smr = model.GetComponent<SkinnedMeshRenderer>();

                    if (smr != null)
                    {
                        materialCache.AddRange(smr.materials);
                    }
                }
            }
           
            return materialCache.ToArray();
        }

        private static Material[] AddModelToModel(MobModelSource modelSource,
           GameObject goModel, int layer, string gameobjectName)
        {
            // Uses the model source's WeaponList as the config list.
            return AddModelToModel(modelSource.WeaponList, goModel, layer, gameobjectName);
        }

        /// <summary>
        /// 在孩子中查找物体
        /// </summary>
        /// <param name="t"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Transform FindChindTransformByName(this Transform t, string name)
        {
            Transform targetTransform = null;
            // A direct child with the exact name is tried first; otherwise every active transform
            // under t, t itself included, is compared after trimming its name, and the first hit
            // in hierarchy order wins. Returns null when nothing matches; the name argument itself
            // is not trimmed.
            targetTransform = t.FindChild(name);
            if (targetTransform != null)
            {
                return targetTransform;
            }
            Transform[] children = t.GetComponentsInChildren<Transform>();
            int i = 0, j = children.Length;
            for (; i < j; i++)
            {
                if (children[i].name.Trim() == name)
                {
                    targetTransform = children[i];
                    break;

                }
            }
            return targetTransform;
        }


        /// <summary>
        /// 获得模型资源路径
        /// </summary>
        /// <param name="pathInSource">策划提供的资源地址</param>
        /// <returns></returns>
        public static  string GetNormalModelPath(string pathInSource)
        {
            // Applies the same rewrite as CreateModel without the "_Model" suffix, so
            // "Battle/Unit/Boss.prefab" gives "Model/Boss"; null or empty input is returned
            // unchanged.
            if (string.IsNullOrEmpty(pathInSource))
            {
                return pathInSource;
            }
            return pathInSource.Replace(".prefab", string.Empty).Replace("Battle/Unit/","Model/");
        }

        /// <summary>
        /// 获得模型世界坐标系下的半径
        /// </summary>
        /// <param name="model">模型的根节点</param>
        /// <returns></returns>
        public static float GetModelRadius(GameObject model, float colliderModify)
        {
            //优先半径
            SkinnedMeshRenderer[] skinnedRenderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();
            // The radius is the largest x extent, half the width of the world-space bounds, among
            // skinned renderers plus colliderModify: extents 0.4 and 0.7 with colliderModify 0.1
            // give 0.8. updateWhenOffscreen is turned on for each renderer before its bounds are
            // read and stays on afterwards.
            if (skinnedRenderers != null && skinnedRenderers.Length > 0)
            {
                int maxIndex = 0;
                float maxExtent = 0;
                int i = 0, j = skinnedRenderers.Length;
                for (; i < j; i++)
                {
                    skinnedRenderers[i].updateWhenOffscreen = true;
                    // The strict comparison keeps the earlier renderer on ties; if every extent is
                    // 0, index 0 is used and the result is just colliderModify.
                    if (maxExtent < skinnedRenderers[i].bounds.extents.x)
                    {
                        maxExtent = skinnedRenderers[i].bounds.extents.x;
                        maxIndex = i;
                    }
                }
                return skinnedRenderers[maxIndex].bounds.extents.x + colliderModify;
            }

            // Without skinned renderers the MeshFilters are used; mesh bounds are in the mesh's
            // local space, so object scale is not applied to them.
            MeshFilter[] meshFilters = model.GetComponentsInChildren<MeshFilter>();
            if (meshFilters != null && meshFilters.Length > 0)
            {
                int maxIndex = 0;
                float maxExtent = 0;
                int k = 0, l = meshFilters.Length;
                for (; k < l; k++)
                {
                    if (maxExtent < meshFilters[k].mesh.bounds.extents.x)
                    {
                        maxExtent = meshFilters[k].mesh.bounds.extents.x;
                        maxIndex = k;
                    }
                }

                return meshFilters[maxIndex].mesh.bounds.extents.x + colliderModify;
            }

          
            // A model with neither component gives 1, and colliderModify is not added.
            return 1f;
        }

        /// <summary>
        /// Mirrors GetModelRadius on the y axis without a modifier; extents.y is half the bounds
        /// height, so a skinned model 2 units tall gives 1.
        /// </summary>
        public static float GetModelHeight(GameObject model)
        {
            //优先半径
            SkinnedMeshRenderer[] skinnedRenderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (skinnedRenderers != null && skinnedRenderers.Length > 0)
            {
                int maxIndex = 0;
                float maxExtent = 0;
                int i = 0, j = skinnedRenderers.Length;
                for (; i < j; i++)
                {
                    skinnedRenderers[i].updateWhenOffscreen = true;
                    if (maxExtent < skinnedRenderers[i].bounds.extents.y)
                    {
                        maxExtent = skinnedRenderers[i].bounds.extents.y;
                        maxIndex = i;
                    }
                }
                return skinnedRenderers[maxIndex].bounds.extents.y;
            }

            MeshFilter[] meshFilters = model.GetComponentsInChildren<MeshFilter>();
            if (meshFilters != null && meshFilters.Length > 0)
            {
                int maxIndex = 0;
                float maxExtent = 0;
                int k = 0, l = meshFilters.Length;
                for (; k < l; k++)
                {
                    if (maxExtent < meshFilters[k].mesh.bounds.extents.y)
                    {
                        maxExtent = meshFilters[k].mesh.bounds.extents.y;
                        maxIndex = k;
                    }
                }

                return meshFilters[maxIndex].mesh.bounds.extents.y;
            }

            // Fallback of 1 when no skinned renderer or mesh filter is found.
            return 1f;
        }
    }
}
