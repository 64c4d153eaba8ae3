/*
 * Holds per-action battle state and several plain data records. A BattleActionInstance carries the
 * caster, ability, targets, variables and damage for one action, and it derives its identity
 * fields from the caster whenever CasterUnit is set. UseDestinyInfo, BattleEvent and the statistic
 * classes only hold fields. Statistics are grouped first by gamer ID and then by mob ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Destiny.Framework;
namespace Destiny.Game
{
	public class BattleActionInstance
	{
		/// <summary>
		/// This is static, so its counts are shared by every action instance rather than kept per
		/// action.
		/// </summary>
		public static Dictionary<int, int> LoopTriggerTimes = new Dictionary<int, int>();
		private MobController _castUnit;



		public MobController CasterUnit
		{
			get
			{
				return _castUnit;
			}
			// Setting the caster also fills MobID, GamerID and CastName, preferring the owner's
			// values. An OwnerMobID of 0 or less, or of exactly 260, falls back to the model's
			// mobID. Assigning null throws on the first dereference.
			set
			{
				_castUnit = value;
				if (_castUnit.OwnerMobID > 0 && _castUnit.OwnerMobID != 260)
				{
					MobID = _castUnit.OwnerMobID;
				}
				else
				{
					MobID = _castUnit.MobModel.mobID;
				}
				if(!string.IsNullOrEmpty(_castUnit.OwnerGamerID))
				{
					GamerID = _castUnit.OwnerGamerID;
				}
				else
				{
					GamerID = _castUnit.GamerID;
				}
				if(string.IsNullOrEmpty(_castUnit.OwnerName))
				{
					CastName = _castUnit.name;
				}
				else
				{
					CastName = _castUnit.OwnerName;
				}
			}
		}
		public BattleAbility CastAbility;
		public Dictionary<BattleVar, object> VarTable = new Dictionary<BattleVar, object>();
		public List<MobController> RemoveTargetList = new List<MobController>();
		public List<MobController> TargetList = new List<MobController>();
		public int EffectStackNumber;
		public BattleStatus Status;
		public BattleDamage damage;
		public Transform Destination;
		public int EffectTriggerTimes;
		public Vector3 Direction;

		public int MobID = 0;
		public string CastName;
		string gamerID;
		public string GamerID
		{
			get
			{
				if(string.IsNullOrEmpty(gamerID))
				{
					gamerID = LocalCache.Gamer.GamerID;
				}
				return gamerID;
			}
			// An empty value is replaced at once by the local gamer's ID, so the getter only falls
			// back again if that ID was empty too.
			set
			{
				gamerID = value;
				if(string.IsNullOrEmpty(gamerID))
				{
					gamerID = LocalCache.Gamer.GamerID;
				}
			}
		}
		public UseDestinyInfo DestinyInfo;

		public bool inStory;
		public int ActionTriggerTimes;

		public BattleActionInstance()
		{
			VarTable = new Dictionary<BattleVar, object>();
			RemoveTargetList = new List<MobController>();
		}



		/// <summary>
		/// Only the caster, ability and status are copied, plus a separate copy of the damage.
		/// Targets, VarTable, direction and counters start fresh. Assigning CasterUnit reruns its
		/// setter, so MobID, GamerID and CastName are derived again.
		/// </summary>
		public BattleActionInstance Clone()
		{
			BattleActionInstance clone = new BattleActionInstance();
			clone.CasterUnit = CasterUnit;
			clone.CastAbility = CastAbility;
			clone.Status = Status;
			if (damage != null)
			{
				clone.damage = damage.Clone();
			}
			return clone;
		}
	}
	public class UseDestinyInfo
	{
		public int Index;
		public StoneEffectType EffectType;
		public int StoneID;
	}

	public class BattleEvent
	{
		public BattleEventEnum eventName;
		public object[] args;
		public BattleEvent(BattleEventEnum eT, params object[] arg)
		{
			eventName = eT;
			args = arg;
		}
	}

	public class BattleStatisticModel
	{
		public Dictionary<string, BattleStatisticGroup> DictGamerToGroup = new Dictionary<string, BattleStatisticGroup>();
	}

	public class BattleStatisticGroup
	{
		public string GamerID;
		public int Damage;
		public int Heal;
		public int Hurt;
		public int BuffCount;
		public int BreakCount;
		public int DispelCount;
		public int BuffTime;
		public int GetHeal;
		public Dictionary<int, BattleHeroDataModel> DictMobIDToHero = new Dictionary<int, BattleHeroDataModel>();
		public BattleGodDataModel DestinyData = new BattleGodDataModel();
	}
}
