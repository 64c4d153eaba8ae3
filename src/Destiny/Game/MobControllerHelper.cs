/*
 * Static helpers for battle units, working through the UnitContainer singleton, Unity components
 * and the BattleSpawnParent pool. They cover story-death flags, despawning pooled effects, layer
 * changes and sizing colliders from the widest mesh. They also cover target search, facing and one
 * navigation step. ChangeEnemyIndex and ChangeHeroIndex give each unit a row and column and
 * rebuild the per-row counts and x positions stored on UnitContainer. The remaining helpers add
 * selection effects and filter target lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using System.Linq;
using PathologicalGames;

namespace Destiny.Game
{
    /// <summary>
    /// Mob 功能类
    /// </summary>
    public static class MobControllerHelper
    {
		/// <summary>
		/// Clears CannotDieInStory on each non-null controller returned for the category.
		/// </summary>
		public static void SetMobControlCanDie(FacadeCategoryEnum category)
		{
            List<BaseController> listMob = UnitContainer.Instance.GetControllerFromCategory(category,false,false,false,false);
            for (int i = 0, count = listMob.Count; i < count; i++)
            {
                if (listMob[i]==null)
                {
                    continue;
                }
                (listMob[i] as MobController).CannotDieInStory = false;
            }
		}
        /// <summary>
        /// Returns each child CFX_AutoDestructShuriken whose turn is above 0 to the pool, passing
        /// the mob's transform. The pool is looked up before the null check, so it must exist even
        /// when mob is null.
        /// </summary>
        public static void DespawnParticle(MobController mob)
        {
            SpawnPool pool = PoolManager.Pools["BattleSpawnParent"];

            //特效销毁
            if (mob!=null)
            {
                CFX_AutoDestructShuriken[] temp = mob.GetComponentsInChildren<CFX_AutoDestructShuriken>();
                for (int j = 0, count = temp.Length; j < count; j++)
                {
                    if (temp[j].turn>0)
                    {
                        pool.Despawn(temp[j].transform, mob.transform);
                    }
                }
            }
        }
        /// <summary>
        /// 改变MOB（包含所有子对象，如武器）的Layer
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="transParent"></param>
		public static void ChangeLayer(int layer, Transform transParent)
		{
			if (layer == Layer.Default)
			{	return;	}
            Transform[] childArray = transParent.gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0, count = childArray.Length; i < count; i++)
            {
                childArray[i].gameObject.layer = layer;
            }
        }

        /// <summary>
        /// Picks the MeshFilter with the widest x extent and makes the box a cube of that mesh's
        /// full x size. center.y is then set to half that size, so size 2 gives a center.y of 1.
        /// </summary>
        public static void SetMeshColliderRadius(GameObject go, float colliderModify, BoxCollider collider)
        {
            MeshFilter[] meshFilter = go.GetComponentsInChildren<MeshFilter>();
            if (meshFilter != null)
            {
                int meshIdx = 0;
                float maxExtentX = 0;
                for (int m = 0, count = meshFilter.Length; m < count; m++)
                {
                    if (maxExtentX < meshFilter[m].mesh.bounds.extents.x)
                    {
                        maxExtentX = meshFilter[m].mesh.bounds.extents.x;
                        meshIdx = m;
                    }
                }

                // With no filters, meshIdx stays 0 and this check skips sizing.
                if (meshFilter.Length > meshIdx)
                {
                    //碰撞器的大小
                    Vector3 sizeNew = Vector3.one * meshFilter[meshIdx].mesh.bounds.size.x;
                    //碰撞器的位置 
                    collider.size = sizeNew;
                    Vector3 center = collider.center;
                    //Y轴
                    center.y = collider.size.y / 2;
                    collider.center = center;
                }
            }
        }

        /// <summary>
        /// The same widest-extent pick over SkinnedMeshRenderers, whose bounds are in world space.
        /// The capsule radius becomes that half-width plus colliderModify. updateWhenOffscreen
        /// keeps each renderer's bounds following the animated pose.
        /// </summary>
        public static void SetColliderRadius(GameObject go, float colliderModify, CapsuleCollider collider)
        {
            SkinnedMeshRenderer[] modelMeshRenderer = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (modelMeshRenderer != null)
            {
                int meshIdx = 0;
                float maxExtentX = 0;
                for (int m = 0, count = modelMeshRenderer.Length; m < count; m++)
                {
                    modelMeshRenderer[m].updateWhenOffscreen = true;
                    if (maxExtentX < modelMeshRenderer[m].bounds.extents.x)
                    {
                        maxExtentX = modelMeshRenderer[m].bounds.extents.x;
                        meshIdx = m;
                    }
                }

                if (modelMeshRenderer.Length > meshIdx)
                {
                    collider.radius = modelMeshRenderer[meshIdx].bounds.extents.x + colliderModify;
                }
            }
        }
        /// <summary>
        /// 根据模型计算碰撞体大小
        /// </summary>
        /// <param name="go"></param>
        /// <param name="colliderModify"></param>
        /// <returns>返回碰撞体的的宽</returns>
		public static float AddColliderByModel(GameObject go, float colliderModify = 0,float size=1)
		{
			float diameter = 0;
            float goScale=go.transform.localScale.x;
            if (go.GetComponent<CapsuleCollider>() == null)
			{
				CapsuleCollider collider = go.AddComponent<CapsuleCollider>();
                SkinnedMeshRenderer[] modelMeshRenderer = go.GetComponentsInChildren<SkinnedMeshRenderer>();

                if (modelMeshRenderer != null && modelMeshRenderer.Length > 0)
				{
                    int meshIdx = 0;
                    float maxExtentX=0;
                    for(int m=0,count=modelMeshRenderer.Length; m<count; m++)
                    {
                        modelMeshRenderer[m].updateWhenOffscreen = true;
                        if (maxExtentX<modelMeshRenderer[m].bounds.extents.x)
                        {
                            maxExtentX = modelMeshRenderer[m].bounds.extents.x;
                            meshIdx=m;
                        }
                    }

                    // Dividing the world-space extent by the x scale converts it to local units.
                    // For example, extents.x 2 on scale 2 gives 0.5 plus colliderModify, which is
                    // then raised to at least size. The return value multiplies the radius back by
                    // the scale.
                    collider.radius = modelMeshRenderer[meshIdx].bounds.extents.x * 0.5f/goScale + colliderModify;
				    if (collider.radius < size)
				    {
					    collider.radius = size;
				    }
				    diameter = collider.radius * goScale;
                    // Height is the full world height in local units, with a floor of 4.
                    collider.height = modelMeshRenderer[meshIdx].bounds.extents.y * 2/goScale;
				    if (collider.height < 4)
				    {
					    collider.height = 4;
				    }
				    Vector3 temp = collider.center;
				    collider.center = temp;

				}
				else
				{
                    MeshFilter[] meshFilter = go.GetComponentsInChildren<MeshFilter>();
                    if (meshFilter!=null && meshFilter.Length > 0)
                    {
                        int meshIdx = 0;
                        float maxExtentX = 0;
                        for (int m = 0,count=meshFilter.Length; m<count; m++)
                        {
                            if (maxExtentX < meshFilter[m].sharedMesh.bounds.extents.x)
                            {
                                maxExtentX = meshFilter[m].sharedMesh.bounds.extents.x;
                                meshIdx = m;
                            }
                        }

                        // MeshFilter bounds are local and unscaled, so they size the collider as
                        // they are; the returned width is scaled back to world units like the
                        // skinned branch's.
                        diameter = meshFilter[meshIdx].sharedMesh.bounds.extents.x * 0.5f;
                        collider.radius = diameter + colliderModify;
                        if (collider.radius < size)
                        {
                            collider.radius = size;
                        }
                        diameter = collider.radius * goScale;
                        // Height is the mesh's full local height, again at least 4.
                        collider.height = meshFilter[meshIdx].sharedMesh.bounds.extents.y * 2;

                        if (collider.height < 4)
                        {
                            collider.height = 4;
                        }
                        Vector3 temp = collider.center;
                        collider.center = temp;
                    }
                    
				}
			}
			return diameter;
		}
        /// <summary>
        /// 距离最近的目标
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
		public static Transform FindNearestTarget(BaseController original)
		{
            Transform targetController = null;
			float distance = float.MaxValue;
            List<BaseController> enemyList = UnitContainer.Instance.GetControllerFromCategorys(original.listTargetCategory, false, false);
            for(int i=0,count=enemyList.Count;i<count;i++)
            {
                MobController mob = enemyList[i] as MobController;
                if (mob!=null && (!mob.CanBeAttacked || mob.State == MobActionState.Die || mob.State == MobActionState.Destroy))
                { continue; }
                float newDis=TargetHelper.GetDistanceInBoundaryY(original.transform.position, mob.transform.position) + mob.MobModel.radius;
				if (distance > newDis)
				{
                    distance = newDis;
					targetController = mob.transform;
				}
			}
			return targetController;
		}
        /// <summary>
        /// 朝向对象
        /// </summary>
		public static bool Turning(Transform from, Transform to)
		{
			Vector3 v3 = to.position - from.position;
            v3.y = 0; //保持垂直
			if (!Vector3.zero.Equals(v3))
			{
				Quaternion newPos = Quaternion.LookRotation(v3);
				float angle = Quaternion.Angle(from.rotation, newPos); //当前朝向(四元数到角度)
				if (angle == 0)
				{	return true;	}

				// Turns of 5 degrees or less snap.
				if (angle <= 5)
				{
					from.rotation = newPos;
					return true;
				}
				// The fraction works out to 26.67 / angle. At 40 degrees it is 0.667, which turns
				// about 26.7 degrees; the remaining 13.3 degrees give 2 on the next call, which
				// Slerp clamps to a full turn.
				float ctemp = 800 / angle * 2f / 60;
				from.rotation = Quaternion.Slerp(from.rotation, newPos, ctemp); //线性插值: 匀速转动
				return false;
			}
			return true;
		}
        /// <summary>
        /// 立即朝向对象
        /// </summary>
		public static void TurnImmediately(Transform from, Transform to)
		{
            // Applies the same flattened look rotation at once, and leaves the rotation alone when
            // the target is straight above or below.
            Vector3 v3 = to.position - from.position;
            v3.y = 0; //保持垂直
            if (v3.x == 0 && v3.z == 0)
            {	return;	}

			Quaternion newPos = Quaternion.LookRotation(v3);
            from.rotation = newPos;
		}
        /// <summary>
        /// 移动
        /// </summary>
        public static bool Move(NavMeshAgentExtend nav, Vector3 dest, float stopDistance, float speed,float timeScale)
        {
            nav.stopDistance = stopDistance;
            if (stopDistance == 0)
            {
                nav.SetVector(dest, false);
            }
            else
            {
                nav.SetVector(dest, true);
            }
            
            //唯一有个不太好的地方他会无条件取消stoppind 
            nav.speed = speed;
            nav.DoMove(TurnManager.TIME_PERTURN * timeScale,true);
            if (nav.isMoving)
            {   return true;    }
            return false;
        }
        /// <summary>
        /// 敌军阵型排序
        /// </summary>
		public static void ChangeEnemyIndex()
		{
            List<BaseController> enemyList = null;
            enemyList = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy,false,false);

            // Fresh arrays on each call, so only the units present now count. GetFormationRow must
            // return 0, 1 or 2 to index them.
            UnitContainer.Instance.ControlColAmountEnemy = new int[3];
            UnitContainer.Instance.ControlColSpaceEnemy = new List<float>[3];
            int enemyCount = enemyList.Count;
			int count = 0;
			for (int e = 0; e < enemyCount; e++)
			{
                EnemyHeroController model = enemyList[e] as EnemyHeroController;
				if (model != null)
				{
					model.index = count;
					count++;
                    int range=model.MobModel.GetAttribute(AttributeType.AttackRange);
                    model.RowIndex = BattleHelper.GetFormationRow(range);
                    model.ColIndex = UnitContainer.Instance.ControlColAmountEnemy[model.RowIndex];
                    UnitContainer.Instance.ControlColAmountEnemy[model.RowIndex] =
                    UnitContainer.Instance.ControlColAmountEnemy[model.RowIndex]+1;

				}
			}

			for (int row = 0; row < 3; row++)
			{
                    // Splits the span from FormationLeftStart to its mirror into count+1 gaps.
                    // With FormationLeftStart -6 and 3 units, colSpace is 3 and the positions are
                    // -3, 0 and 3; an empty row gets an empty list.
                    float colSpace = -BattleCache.GetInstance().FormationLeftStart * 2 / (UnitContainer.Instance.ControlColAmountEnemy[row] + 1);

					UnitContainer.Instance.ControlColSpaceEnemy[row] = new List<float>();
                  
					enemyCount = UnitContainer.Instance.ControlColAmountEnemy[row];
					for (int i = 0; i < enemyCount; i++)
					{
						float tempNew = BattleCache.GetInstance().FormationLeftStart + (i + 1) * colSpace;
						UnitContainer.Instance.ControlColSpaceEnemy[row].Add(tempNew);
					}
			}
            float leftDistance = 1.0f;
            float rightDistance = 1.2f;

            //如果中后排有相等的，则中排骑兵、枪兵靠边
            if ((UnitContainer.Instance.ControlColAmountEnemy[2] == UnitContainer.Instance.ControlColAmountEnemy[1])
                || (UnitContainer.Instance.ControlColAmountEnemy[1] == UnitContainer.Instance.ControlColAmountEnemy[0]))
            {
                if (UnitContainer.Instance.ControlColSpaceEnemy[1].Count > 0)
                {
                    int size = UnitContainer.Instance.ControlColSpaceEnemy[1].Count - 1;
                    UnitContainer.Instance.ControlColSpaceEnemy[1][0] =
                        UnitContainer.Instance.ControlColSpaceEnemy[1][0]- leftDistance;
                    UnitContainer.Instance.ControlColSpaceEnemy[1][size] =
                        UnitContainer.Instance.ControlColSpaceEnemy[1][size] + rightDistance;
                }
            }
            else if ((UnitContainer.Instance.ControlColAmountEnemy[2] == UnitContainer.Instance.ControlColAmountEnemy[0])
                && UnitContainer.Instance.ControlColSpaceEnemy[0].Count > 0)
            {
                int size = UnitContainer.Instance.ControlColSpaceEnemy[0].Count - 1;
                UnitContainer.Instance.ControlColSpaceEnemy[0][0] =
                    UnitContainer.Instance.ControlColSpaceEnemy[0][0] - leftDistance;
                UnitContainer.Instance.ControlColSpaceEnemy[0][size] =
                    UnitContainer.Instance.ControlColSpaceEnemy[0][size] + rightDistance;
            }
		}
        /// <summary>
        /// 我军排序
        /// </summary>
        public static void ChangeHeroIndex()
        {
            List<BaseController> enemyList = null;

            List<FacadeCategoryEnum> category = new List<FacadeCategoryEnum>();
            category.Add(FacadeCategoryEnum.Hero);
            category.Add(FacadeCategoryEnum.Neutral);
            category.Add(FacadeCategoryEnum.Neutral3);
            enemyList = UnitContainer.Instance.GetControllerFromCategorys(category,false,false);

            UnitContainer.Instance.ControlColAmountHero = new int[3];
            UnitContainer.Instance.ControlColSpaceHero = new List<float>[3];
            int enemyCount = enemyList.Count;
            int count = 0;
            for (int e = 0; e < enemyCount; e++)
            {
                HeroController model = enemyList[e] as HeroController;
                if (model != null)
                {
                    model.index = count;
                    count++;
                    int range = model.MobModel.GetAttribute(AttributeType.AttackRange);
                    model.RowIndex = BattleHelper.GetFormationRow(range);
                    model.ColIndex = UnitContainer.Instance.ControlColAmountHero[model.RowIndex];

                    UnitContainer.Instance.ControlColAmountHero[model.RowIndex] =
                    UnitContainer.Instance.ControlColAmountHero[model.RowIndex] + 1;

                }
            }

            for (int row = 0; row < 3; row++)
            {
                float colSpace = -BattleCache.GetInstance().FormationLeftStart * 2 / (UnitContainer.Instance.ControlColAmountHero[row] + 1);

                UnitContainer.Instance.ControlColSpaceHero[row] = new List<float>();

                enemyCount = UnitContainer.Instance.ControlColAmountHero[row];
                for (int i = 0; i < enemyCount; i++)
                {
                    float tempNew = BattleCache.GetInstance().FormationLeftStart + (i + 1) * colSpace;
                    UnitContainer.Instance.ControlColSpaceHero[row].Add(tempNew);
                }
            }
            float leftDistance = 1.0f;
            float rightDistance = 1.2f;

            //如果中后排有相等的，则中排骑兵、枪兵靠边
            if((UnitContainer.Instance.ControlColAmountHero[2] == UnitContainer.Instance.ControlColAmountHero[1])
                ||(UnitContainer.Instance.ControlColAmountHero[1] == UnitContainer.Instance.ControlColAmountHero[0]) )
            {
                if(UnitContainer.Instance.ControlColSpaceHero[1].Count>0)
                {
                    int size = UnitContainer.Instance.ControlColSpaceHero[1].Count - 1;
                    UnitContainer.Instance.ControlColSpaceHero[1][0] =
                        UnitContainer.Instance.ControlColSpaceHero[1][0] - leftDistance;
                    UnitContainer.Instance.ControlColSpaceHero[1][size] =
                        UnitContainer.Instance.ControlColSpaceHero[1][size] + rightDistance;
                }
            }
            else if((UnitContainer.Instance.ControlColAmountHero[2] == UnitContainer.Instance.ControlColAmountHero[0])
                && UnitContainer.Instance.ControlColSpaceHero[0].Count > 0)
            {
                int size = UnitContainer.Instance.ControlColSpaceHero[0].Count - 1;
                UnitContainer.Instance.ControlColSpaceHero[0][0] =
                    UnitContainer.Instance.ControlColSpaceHero[0][0] - leftDistance;
                UnitContainer.Instance.ControlColSpaceHero[0][size] =
                    UnitContainer.Instance.ControlColSpaceHero[0][size] + rightDistance;
            }
        }
        /// <summary>
        /// 大于等于条件下，采用小者间距
        /// </summary>
        /// <param name="row"></param>
        /// <param name="basicRoleID"></param>
        /// <param name="rowIndex"></param>
        /// <param name="isUp">上场为1，下场为2</param>
        /// <returns></returns>
        public static float GetOffsetZByRow(RowMode row, int basicRoleID,int rowIndex,int isUp = 0)
        {
            float offsetZ = 0;
            if (row == RowMode.FrontRow)
            {
                if (basicRoleID == 1)//骑兵去掉后边空隙一人
                {
                    offsetZ = (rowIndex * 3.5f+2)*isUp;
                }
                else
                {
                    offsetZ = (rowIndex * 3.5f - 0.5f)*isUp;
                }
            }
            else
            {
                offsetZ = (rowIndex * 3.5f)*isUp;
            }
            return offsetZ;
        }
        /// <summary>
        /// 添加特效
        /// </summary>
        /// <param name="type">0：NPC，1：可召唤，2：可选人，3：敌人</param>
        public static GameObject AddChooseEffect(Transform tran, int type, float radius = 1)
        {
            string prefabStr = string.Empty;
            // Types 0 to 5 each map to a prefab path; any other type leaves the path empty.
            switch (type)
            {
                case 0:
                    {
                        prefabStr = "Battle/Common/Effect/npc_choose";
                        break;
                    }
                case 1:
                    {
                        prefabStr = "Battle/Common/Effect/SummonChoose";
                        break;
                    }
                case 2:
                    {
                        prefabStr = "Battle/Common/Effect/FriendChoose";
                        break;
                    }
                case 3:
                    {
                        prefabStr = "Battle/Common/Effect/EnemyChoose";
                        break;
                    }
                case 4:
                    {
                        prefabStr = "Battle/Common/Effect/DestinyChooseGreen";
                        break;
                    }
                case 5:
                    {
                        prefabStr = "Battle/Common/Effect/DestinyChooseRed";
                        break;
                    }
            }
            GameObject effObj = AssetFactory.CreateFromSpawn(prefabStr, tran);
            CapsuleCollider col = tran.GetComponent<CapsuleCollider>();
            effObj.transform.localScale = Vector3.one;
            if (col != null)
            {
                // In PVE1 this raises the unit's own collider radius to 1, which changes its hit
                // size as well as the ring.
                if (BattleCache.GetInstance().BattleMode == (int)BattleMode.PVE1 && col.radius < 1)
                {
                    col.radius = 1;
                }
                
                if (type == 4 || type == 5)
                {
                    // For example, radius 0.5 gives 1.13, which is raised to 2.
                    effObj.transform.localScale = Vector3.one * (col.radius * 2.263024f);
                    if (effObj.transform.localScale.x < 2)
                    {
                        effObj.transform.localScale = Vector3.one * 2;
                    }
                }
                else
                {
                    effObj.transform.localScale = Vector3.one * col.radius;
                }
            }
            else
            {
                effObj.transform.localScale = Vector3.one * radius;
            }
            effObj.transform.eulerAngles = Vector3.zero;
            // When tran belongs to a MobController, the effect and its path are handed to that
            // controller's AddAlwaysEffect.
            MobController ctrl = BattleHelper.GetMobController(tran);
            if (ctrl != null)
            {
                ctrl.AddAlwaysEffect(prefabStr, effObj);
            }
            return effObj;
        }
        /// <summary>
        /// 是否需要立刻朝向英雄
        /// </summary>
        public static bool NeedTurnToHero(UnityEngine.GameObject go)
        {
            // Returns true only for a model that has a SkinnedMeshRenderer and fewer than two
            // MeshRenderers whose names lack WEAPON in any letter case. Two non-weapon meshes give
            // false.
            bool needTurnToHero = false;
            var meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
            var childCount = meshRenderers.Length;
            for (int i = 0; i < meshRenderers.Length; i++)
            {   //防止因为长矛原因渲染成两个部分
                if (meshRenderers[i].name.ToUpper().IndexOf("WEAPON") >= 0)
                {   childCount--;   }
            }

            if (childCount >= 2 || go.GetComponentInChildren<SkinnedMeshRenderer>() == null)
            { needTurnToHero = false; }
            else
            { needTurnToHero = true; }
            return needTurnToHero;
        }
        /// <summary>
        /// 检查所有目标是否不能被攻击（不能会引起AI循环）
        /// </summary>
        public static bool CheckAllTargetCannotBeAttack(MobController mob)
        {
            // Null or non-MobController entries, and a null or empty list, all count as "no
            // attackable target". Any one living, attackable, non-invincible target ends the scan
            // with false.
            bool havNotBeAttackTarget = true;
            var list = UnitContainer.Instance.GetControllerFromCategorys(mob.listTargetCategory, false, false);
            if (list == null)
            {   return havNotBeAttackTarget;    }

            for (int i = 0, count = list.Count; i < count; i++)
            {
                if (list[i] == null)
                {   continue;   }
                var targetMob = list[i] as MobController;
                if (targetMob == null)
                {   continue;   }
                if (targetMob.State == MobActionState.Die || targetMob.State == MobActionState.Destroy)
                {   continue;   }

                if (false == targetMob.IsInvincible && targetMob.CanBeAttacked)
                {
                    havNotBeAttackTarget = false;
                    break;
                }
            }
            return havNotBeAttackTarget;
        }
        public static void RemoveNoSelectByFriend(List<BaseController> list)
        {
            if (list == null)
            {   return; }

            // Walks backward so RemoveAt does not shift entries that are still to be checked.
            // Drops nulls, non-MobControllers and mobs flagged NoSelectByFriend, changing the
            // caller's list in place.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == null)
                {   list.RemoveAt(i);    continue;   }

                var targetMob = list[i] as MobController;
                if (targetMob == null)
                {   list.RemoveAt(i);  continue;   }

                if (targetMob.NoSelectByFriend)
                {   list.RemoveAt(i);  continue;   }
            }
        }
    }
}
