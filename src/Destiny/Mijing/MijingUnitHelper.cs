/*
 * Static helpers for the per-gamer unit lists in MijingCache.DictGamerIDToListUnits and for the
 * local gamer's record in MijingCache.DictGamerIDToData. One group chains active units into a
 * formation and moves every unit of a gamer to a named position, revealing hidden ones by who owns
 * them. A second group turns transforms, attaches selection effects and derives a reach radius
 * from colliders. The Check* methods compare requirement lists against the local gamer's event
 * history, heroes, roles and reward items. Each Check* method reads that record through the
 * dictionary indexer, so an entry for LocalCache.Gamer.GamerID must exist first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using UnityEngine;

namespace Destiny.Mijing
{
	/// <summary>
	/// Mijing单位（玩家、伙伴）辅助类
	/// </summary>
	public class MijingUnitHelper
	{
		/// <summary>
		/// 更改并重置编队目标点
		/// 进入房间、切换队员后调用
		/// </summary>
		/// <param name="gamerID"></param>
		/// <returns></returns>
		public static int ChangeFormationDest(string gamerID)
		{
			// Counts the units that received a formation slot; stays 0 when the gamer has no unit
			// list.
			int result = 0;

			if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(gamerID))
			{
				List<MijingPlayerController> listMpc = MijingCache.Instance.DictGamerIDToListUnits [gamerID];
				int count = listMpc.Count;
				Transform frontTrans = null;
				int seq = 0;

				// Each active unit follows the previous active one, and null or inactive entries
				// use no slot: for [A, inactive B, C], A gets (0, null), C gets (1, A.transform)
				// and the result is 2.
				for (int i = 0; i < count; i++)
				{
					if (listMpc [i] != null &&
					    listMpc [i].gameObject.activeSelf)
					{
						listMpc [i].ChangeFormationDest (seq, frontTrans);
						// The front transform is updated only after the call, so a unit is never
						// handed its own transform.
						frontTrans = listMpc [i].transform;
						seq++;
						result++;
					}
				}
			} 

			return result;
		}

		public static void ChangeHeroPosition (string gamerID, string pos)
		{
			// The position is looked up once, and every unit of the gamer is placed on the same
			// point and rotation before SetPosition runs.
			TransformData td = MijingHelper.GetPosition (pos);
			if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey (gamerID))
			{
				List<MijingPlayerController> listMpc = MijingCache.Instance.DictGamerIDToListUnits [gamerID];
				int count = listMpc.Count;

				for (int i = 0; i < count; i++)
				{
					if (listMpc [i] != null)
					{
						listMpc [i].transform.position = td.Position;
						listMpc [i].transform.localEulerAngles = td.EulerAngles;
						
						listMpc [i].SetPosition ();

							// Only units that are hidden are revealed. The local gamer's units
							// appear at once. Gamers listed in ListGamerIDGetToOtherRoom are
							// recorded in DictGamerIDToHasEnterRoom as false. All other gamers'
							// units are shown directly.
							if (!listMpc [i].gameObject.activeSelf)
							{
								if (gamerID == LocalCache.Gamer.GamerID)
								{
									listMpc [i].ShowPlayer (true);
								}
								else if (MijingCache.Instance.ListGamerIDGetToOtherRoom.Contains (gamerID))
								{
									// 进入其他房间则不立即显示，要等验证。
									listMpc [i].SetWaitToDoor (false);
									CollectionHelper.Add (MijingCache.Instance.DictGamerIDToHasEnterRoom, gamerID, false);
								}
								else
								{
									listMpc [i].SetWaitToDoor (false);
									listMpc [i].ShowPlayer (true);
								}
							}

						// Only the local gamer's units call SetSendMove, whether or not they were
						// hidden.
						if (gamerID == LocalCache.Gamer.GamerID)
						{
							listMpc [i].SetSendMove ();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 转身向目标
		/// </summary>
		/// <param name="v"></param>
		/// <param name="fromTrans"></param>
		public static void Turning(Vector3 v, Transform fromTrans, float deltaTime)
		{
			Vector3 dir = v - fromTrans.position;
			// Height is dropped so the turn is yaw only; offsets under 0.01 are skipped because
			// LookRotation has no defined result for a zero vector.
			dir.y = 0f;
			if (dir.magnitude > 0.01f)
			{
				Quaternion to = Quaternion.LookRotation (dir);
				float angle = Quaternion.Angle(fromTrans.rotation, to);

				if (angle == 0)
				{
					return;
				}

				// Within 5 degrees the rotation snaps to the target, so it does not creep toward
				// it over many frames.
				if(angle <= 5f)
				{
					fromTrans.rotation = to;
				}
				else
				{
					// Slerp covers the fraction t of the remaining angle, which is 800 * deltaTime
					// degrees, about 800 degrees per second. For 90 degrees at deltaTime 0.02, t
					// is about 0.18 and the unit turns 16 degrees. For 10 degrees, t is 1.6, which
					// Slerp clamps to 1, so the turn finishes.
					float t = 800 / angle * deltaTime;
					fromTrans.rotation = Quaternion.Slerp (fromTrans.rotation, to, t);
				}
			}
		}

		/// <summary>
		/// 立即转身向目标
		/// </summary>
		/// <param name="v"></param>
		/// <param name="fromTrans"></param>
		public static void TurnImmediately(Vector3 v, Transform fromTrans)
		{
			// Unlike Turning, the height difference is kept and there is no zero-length guard, so
			// a target above or below tilts the transform.
			Vector3 dir = v - fromTrans.position;
			Quaternion to = Quaternion.LookRotation (dir);
			fromTrans.rotation = to;
		}

		public static GameObject AddChooseEffect(Transform tran, int type, float radius = 1)
		{
			string path = string.Empty;

			// Types 0 to 3 select an effect prefab; any other value leaves path as string.Empty.
			switch(type)
			{
			case 0:
				path = "Battle/Common/Effect/npc_choose";
				break;
			case 1:
				path = "Battle/Common/Effect/SummonChoose";
				break;
			case 2:
				path = "Battle/Common/Effect/FriendChoose";
				break;
			case 3:
				path = "Battle/Common/Effect/EnemyChoose";
				break;
			}

			GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path, 0, 0, 0);
			go.transform.parent = tran;
			go.transform.localPosition = Vector3.zero;

			// With a capsule the effect scale is radius + 0.5 (radius 0.5 gives 1.0); without one
			// the radius argument is used, 1 by default.
			CapsuleCollider cc = tran.GetComponent<CapsuleCollider> ();
			go.transform.localScale = Vector3.one;
			if(cc != null)
			{
				go.transform.localScale = Vector3.one * (cc.radius + 0.5f);

				// In BattleMode 1 the collider radius is raised to at least 1, but only after the
				// effect scale was taken from the old radius.
				if (BattleCache.GetInstance ().BattleMode == 1
				    && cc.radius < 1) {
					cc.radius = 1;
				}
			}
			else
			{
				go.transform.localScale = Vector3.one * radius;
			}
			// World rotation is reset after parenting, so the effect ignores the parent's
			// rotation.
			go.transform.eulerAngles = Vector3.zero;

			return go;
		}

		public static float GetRadius (GameObject go)
		{
			// A capsule is checked first and gives radius + 0.5. A box gives half its size.x plus
			// 0.5, so size.x 2 yields 1.5. With neither collider the result is 0.
			float result = 0;
			CapsuleCollider cc = go.GetComponent<CapsuleCollider> ();
			if (cc != null) {
				result = cc.radius;
				result += 0.5f;
			} else {
				BoxCollider bc = go.GetComponent<BoxCollider> ();
				if (bc != null) {
					result = bc.size.x;
					result *= 0.5f;
					result += 0.5f;
				}
			}
			return result;
		}

		/// <summary>
		/// 校验事件触发需求
		/// </summary>
		/// <returns><c>true</c>, if require event was checked, <c>false</c> otherwise.</returns>
		/// <param name="requireEventTagList">事件需求列表</param>
		public static bool CheckRequireEvent (List<string> requireEventTagList)
		{
			// An empty list passes. Checking stops at the first tag missing from the event
			// history.
			bool result = true;

			MiJingGamer me = MijingCache.Instance.DictGamerIDToData [LocalCache.Gamer.GamerID];
			int count = requireEventTagList.Count;
			for (int i = 0; i < count; i++)
			{
				if (!me.EventHistoryList.Contains (requireEventTagList [i]))
				{
					result = false;
					break;
				}
			}

			return result;
		}
		
		/// <summary>
		/// 校验心魔触发需求
		/// </summary>
		/// <returns><c>true</c>, if require feature was checked, <c>false</c> otherwise.</returns>
		/// <param name="requireFeatureList">心魔需求列表</param>
		public static bool CheckRequireFeature (List<int> requireFeatureList)
		{
			bool result = true;
			
			MiJingGamer me = MijingCache.Instance.DictGamerIDToData [LocalCache.Gamer.GamerID];
			int count = requireFeatureList.Count;
			for (int i = 0; i < count; i++)
			{
				int featureID = requireFeatureList [i];
				// Each required feature must appear in at least one hero's initial feature list;
				// the heroes may differ per feature.
				if (!HasFeature(featureID, me.HeroDisplayList))
				{
					result = false;
					break;
				}
			}
			
			return result;
		}
		
		public static bool CheckRequireRole (List<MiJingRoleRequire> requireList)
		{
			MiJingGamer me = MijingCache.Instance.DictGamerIDToData [LocalCache.Gamer.GamerID];
			List<int> cudRoleIdList = me.RoleList;

			foreach (MiJingRoleRequire require in requireList)
			{
				// A Number above 0 requires at least that many copies of BasicRoleID in RoleList;
				// 0 or less requires none. With RoleList [3, 3, 5], {3, 2} passes and {5, 0}
				// fails.
				if(require.Number > 0)
				{
					int num = cudRoleIdList.Count (r => r == require.BasicRoleID);
					if (num < require.Number)
					{
						return false;
					}
				}
				else
				{
					int num = cudRoleIdList.Count (r => r == require.BasicRoleID);
					if (num > 0)
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool HasFeature (int featureID, List<HeroDisplay> listHero)
		{
			bool result = false;

			for (int i = 0; i < listHero.Count; i++)
			{
				HeroDisplay hd = listHero [i];
				// The life chart source is used without a null check.
				LifeChartSource lifecs = SourceCache<LifeChartSource>.GetSource (hd.Data.LifeChartID);
				if (lifecs.InitFeatureIDList.Contains(featureID))
				{
					result = true;
					break;
				}
			}

			return result;
		}
		
		/// <summary>
		/// 校验物品需求
		/// </summary>
		/// <returns><c>true</c>, if require item was checked, <c>false</c> otherwise.</returns>
		/// <param name="requireItemList">物品需求列表</param>
		public static bool CheckRequireItem (List<Item> requireItemList)
		{
			bool result = true;
			
			MiJingGamer me = MijingCache.Instance.DictGamerIDToData [LocalCache.Gamer.GamerID];
			int count = requireItemList.Count;
			for (int i = 0; i < count; i++)
			{
				Item item = requireItemList [i];
				bool flag = false;

				// A requirement is met only by a single entry with the same ItemID and enough
				// Number; amounts split across entries with the same ID are not added together.
				for (int j = 0; j < me.RewardItemList.Count; j++)
				{
					Item myitem = me.RewardItemList [j];
					if (myitem.ItemID == item.ItemID && myitem.Number >= item.Number)
					{
						flag = true;
						break;
					}
				}

				if (!flag)
				{
					result = false;
					break;
				}
			}
			
			return result;
		}

		public static bool CheckRequireSequance (List<SequanceSummon> requireSequance)
		{
			// Unlike the other checks, this is an OR: it is true if any sequence's tags are all in
			// the event history, and an empty list gives false.
			bool result = false;

			MiJingGamer me = MijingCache.Instance.DictGamerIDToData [LocalCache.Gamer.GamerID];
			int count = requireSequance.Count;
			for (int i = 0; i < count; i++)
			{
				SequanceSummon sq = requireSequance [i];
				result = CheckRequireEvent (sq.Sequace);
				if (result)
					break;
			}

			return result;
		}
	}
}
