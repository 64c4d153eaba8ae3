/*
 * Models one combat unit's stats and runs its side of the damage, healing and rage formulas. Stats
 * are read through GetAttribute, which resolves an AttributeType from AttributeTable. It goes
 * through AttributeHelper when BasicRoleID is positive, and reads the enum's integer key
 * otherwise. An attack starts on the attacker: CastAttack or CastNormalAttack packs damage, hit
 * and crit values into a BattleDamage whose DamageFrom points back at the attacker. The target's
 * VictimTakingDamage then changes that object in place, and healing uses the matching pair
 * CastHeal and VictimTakingHeal. Rating values are divided by ReductionCoefficient, so
 * CalculateReductionCoefficient has to run before those methods.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	[Serializable]
	public class MobModel
	{
		
		public int mobID;
		
		public string unitTag;
		
		public string SystemUniqueTag;
		
		public int Hatred;

		public Rarity rarity;

		public int rank;

		public int level;
		
		public int star;

		public float radius;

		public float ModelHeight;
		
		public int BasicRoleID;

		public DamageType AtkType;
		
		public EliteType EliteType;
		
		public string GamerID;

		public float RageAddPerTurn;
		
		/// <summary>
		/// Fraction of rage carried between AddRagePerTurn calls. Starting from 0, each call leaves
		/// it in the range [0,1).
		/// </summary>
		private float rageDecimal;

		public bool RecordHP;

		public float ModelSize;
		
		/// <summary>
		/// When true, AddRagePerTurn returns false at once and changes neither rage nor the carried
		/// fraction.
		/// </summary>
		public bool StopAddRange;

		public int CacheAbsorbDamage;
		
		public int AbilityLevel;

		public MobSource CurrentMobSource;

		public string LastCastAbilityName;

		public DamageType DTAbsorb;
		
		public int FashionID = 0;

		/// <summary>
		/// Divisor for the hit, dodge, crit and vampire ratings. Its default is 0, so
		/// CalculateReductionCoefficient must set it before any method divides by it.
		/// </summary>
		public float ReductionCoefficient;


		/// <summary>
		/// Keyed by the integer value of AttributeType. GetAttribute reads it directly only when
		/// BasicRoleID is not positive.
		/// </summary>
		public Dictionary<int, AttributeValue> AttributeTable =
			new Dictionary<int, AttributeValue>();

		public MobSource Data
		{
			get
			{
				// Looked up from SourceCache by mobID on every access and never stored on the
				// model.
				return SourceCache<MobSource>.GetSource(mobID);
			}
		}

		public string MobKey
		{
			get
			{
				// Joins mobID and GamerID with an underscore, e.g. mobID 1001 and GamerID "p1"
				// give "1001_p1".
				return mobID + "_" + GamerID;
			}
		}



		/// <summary>
		/// 计算削属系数
		/// </summary>
		public void CalculateReductionCoefficient()
		{
			//战斗配置表数据
			BattleConfigSource configData = SourceCache<BattleConfigSource>.GetSource(1);

			// Without battle config row 1 the coefficient is 1, which leaves ratings unscaled.
			// Otherwise it grows with level above ReductionLevel and never drops below 1:
			// ReductionPercent 0.02, ReductionLevel 10 and level 30 give 1.4, while level 5 gives
			// 0.9, which is raised to 1.
			if (configData == null)
				this.ReductionCoefficient = 1;
			else
				this.ReductionCoefficient = Mathf.Max(1, 1f + configData.ReductionPercent * (this.level - configData.ReductionLevel));
		}

		/// <summary>
		/// 加怒气
		/// </summary>
		public bool AddRage(int rg,MobController mob)
		{
			return false;
		}
		/// <summary>
		/// 充满怒气
		/// </summary>
		public void RecoverRageToFull()
		{
			// Sets Rage straight to the current MaxRage. Unlike AddRagePerTurn, it does not fire
			// UnitRageFull.
			MobAttributeHelper.SetAttributeValue(this, AttributeType.Rage, this.GetAttribute(AttributeType.MaxRage));
		}
		/// <summary>
		/// 每回合增加怒气
		/// </summary>
		/// <returns></returns>
		public bool AddRagePerTurn(MobController mob)
		{
			// Each guard below returns false with rage and the carried fraction left alone: gain
			// blocked, a cooldown-driven caster, locked abilities, no per-turn gain, or a unit
			// with no skill.
			if (StopAddRange)
				return false;
			//
			if (mob is CastAbilityByCDController)
				return false;
			//
			if (mob.LockAbility)
				return false;
			//
			if (RageAddPerTurn <= 0f)
				return false;
			if (!Data.HasSkill)
				return false;
			int oldValue = GetAttribute(AttributeType.Rage);
			// The integer part is added now and the fraction goes into rageDecimal. With
			// RageAddPerTurn 2.5, the first turn adds 2 and carries 0.5; the second adds 3 and
			// carries 0.
			int newValue = (int)RageAddPerTurn;
			rageDecimal += RageAddPerTurn - newValue;

			//怒气浮点数进1逻辑(新)
			if(rageDecimal >= 1)
			{
				newValue++;
				rageDecimal--;
			}
			newValue += oldValue;
			//装备部分暂时不管，先来处理技能增加暂时的怒气上限
			int maxRage = GetAttribute(AttributeType.MaxRage);
			// Stored rage is capped at MaxRage, but newValue keeps the uncapped sum for the test
			// below.
			MobAttributeHelper.SetAttributeValue(this, AttributeType.Rage, Math.Min(newValue, maxRage));
            // UnitRageFull fires, and true is returned, only on the turn rage crosses from below
            // MaxRage to at or above it. A unit that was already full gets false.
            if (oldValue < maxRage && newValue >= maxRage)
            {
				BattleAbilityHelper.Trigger(mob, BattleTriggerType.UnitRageFull);
				return true;
            }
            return false;
		}
		
		public int GetAttribute(AttributeType type)
		{
			AttributeValue av = null;
			// A positive BasicRoleID sends the lookup through AttributeHelper with that role;
			// otherwise the raw table entry is used. A missing entry yields 0.
			if (BasicRoleID > 0)
			{
				av = AttributeHelper.GetAttributeValueByType(AttributeTable, type, BasicRoleID);
			}
			else
			{
				av = AttributeTable.Get((int)type, null);
			}
			return av != null ? AttributeHelper.Calculate(av, 0d) : 0;
		}

		public int GetAttribute(int type)
		{
			// Casts the integer to AttributeType, so it takes the same keys AttributeTable uses.
			return GetAttribute((AttributeType)type);
		}


#region 攻击

		/// <summary>
		/// 释放技能攻击
		/// </summary>
		public BattleDamage CastAttack(DamageType type)
		{
			int physicalAttack = GetAttribute(AttributeType.PhysicalAttack);
			int spellAttack = GetAttribute(AttributeType.SpellAttack);
			// Damage is based on the larger of physical and spell attack.
			int attack = physicalAttack <= spellAttack ? spellAttack : physicalAttack;
			
			// Ratings are divided by ReductionCoefficient before the flat chance is added:
			// HitRating 300 with coefficient 1.5 adds 200 to the 10000 base.
			int hitChance = 10000 + Mathf.RoundToInt(GetAttribute(AttributeType.HitRating) / ReductionCoefficient)
			                + GetAttribute(AttributeType.HitChance);
			int critical = 100 + Mathf.RoundToInt(GetAttribute(AttributeType.CriticalRating) / ReductionCoefficient)
			               + GetAttribute(AttributeType.CriticalChance);

			// Records the raw attack for this mob and GamerID before any modifier is applied.
			BattleVerifyDataRecord.GetInstance().RecordDamage(mobID, GamerID, attack);
			BattleDamage info = new BattleDamage();
			info.Damage = attack;
			info.HitChance = hitChance;
			info.CriticalChance = critical;
			// Percent attributes are read as ten-thousandths: CriticalDamage_Percent 5000 gives a
			// ratio of 1.5 + 0.5 = 2.0.
			info.CriticalRatio = 1.5f + GetAttribute(AttributeType.CriticalDamage_Percent) * 0.0001f;
			info.DamageIncrease_Percent = GetAttribute(AttributeType.IncreaseDamage_Percent) * 0.0001f;
			info.RangeDamageIncrease_Percent = GetAttribute(AttributeType.IncreaseRangeDamage_Percent) * 0.0001f;
			info.Penetration = GetAttribute(AttributeType.PhysicalPenetration);
			info.IgnoreDefendPercent = GetAttribute(AttributeType.IgnoreDefendPercent);
			info.DamageFrom = this;
			info.Type = type;
			return info;
		}
		/// <summary>
		/// 普通攻击
		/// </summary>
		/// <returns></returns>
		public BattleDamage CastNormalAttack()
		{
			// Uses AtkType as the damage type and scales by the source's NormalDamageRadio.
			// Convert.ToInt32 rounds to nearest with ties to even, so 1000 × 1.25 gives 1250.
			BattleDamage info = CastAttack(this.AtkType);
			info.Damage = Convert.ToInt32(info.Damage * this.Data.NormalDamageRadio);
			// Marks the damage so VictimTakingDamage runs its dodge check.
			info.IsNormalAttack = true;
			info.IsNormalAttack_Statistic = true;
			return info;
		}

		/// <summary>
		/// 目标受到伤害
		/// </summary>
		public void VictimTakingDamage(BattleDamage info, bool hasCritical)
		{
			// Runs on the target and changes info in place, in this order: dodge, crit, defence,
			// flat reduction, attacker bonuses, per-element adjustments, then percentage and range
			// multipliers. Each step works on the result of the ones before it.
			float victimFactor = 0.001f;
			float extraFactor = 1f;
			int defend = this.GetAttribute(info.Type == DamageType.Physical
			                               ? AttributeType.PhysicalDefend
			                               : AttributeType.SpellDefend);
			//穿透
			defend -= info.Penetration;
			// Penetration is subtracted and the result floored at 0, then IgnoreDefendPercent
			// removes a share of what remains. Defend 800, penetration 200 and IgnoreDefendPercent
			// 2500 give 600 × 0.75 = 450.
			if (defend < 0)
			{
				defend = 0;
			}
			defend = Mathf.FloorToInt(defend * (1 - info.IgnoreDefendPercent * 0.0001f));
			//目标闪避
			if (info.IsNormalAttack && info.HitChance > 0)
			{
				// Only normal attacks with a positive hit chance can be dodged. The target's dodge
				// rating, scaled by its own coefficient, plus its flat dodge chance is subtracted;
				// a miss zeroes damage and returns before any later step.
				info.HitChance -= (Mathf.RoundToInt(this.GetAttribute(AttributeType.DodgeRating)
				                                    / this.ReductionCoefficient)
				                   + GetAttribute(AttributeType.DodgeChance));
				if (!MathHelper.HasChance(info.HitChance))
				{
					///未命中
					info.Damage = 0;
					info.IsHit = false;
					return;
				}
			}
			info.IsHit = true;
			//暴击
			if (hasCritical)
			{
				// The caller decides the crit. The ratio is applied first and
				// ReduceTakenCriticalDamage is subtracted after it, so 1000 at ratio 2.0 against
				// 300 gives 1700.
				info.Damage = (int)(info.Damage * info.CriticalRatio - this.GetAttribute(AttributeType.ReduceTakenCriticalDamage));
				info.IsCritical = true;
			}
			//防御
			if (info.Type != DamageType.God)
			{
				// Defence removes d/(1+d) of the damage, with d = defend × 0.001: defend 1000
				// halves it and defend 500 removes a third. God damage skips this step.
				float value = (defend * victimFactor) / (1 + defend * victimFactor);
				info.Damage = (int)(extraFactor * info.Damage * (1 - value));
			}
			//无视防御伤害减免
			if (info.Type != DamageType.God)
			{
				// Physical damage uses the physical flat reduction; every other type uses the
				// magic one.
				int noDefendDmg = GetAttribute(info.Type == DamageType.Physical
				                               ? AttributeType.NoDefend_PhysicalDamage_Reduce
				                               : AttributeType.NoDefend_MagicDamage_Reduce);
				info.Damage -= noDefendDmg;
			}
			int damageIncreaseValue = 0;
			if(info.DamageFrom != null)
			{
            	// Adds the attacker's flat bonus. The target's BasicRoleID decides which of the
            	// attacker's attributes is read.
            	damageIncreaseValue = info.DamageFrom.GetAttribute(BasicRoleID > 0 ? AttributeType.MobDamageIncreaseValue : AttributeType.QTEDamageIncreaseValue);
            	info.Damage += damageIncreaseValue;
			}
			int typeIncreaseValue = 0;
			if(info.DamageFrom != null)
			{
				// Adds the attacker's per-element flat bonus. God and any type not listed add
				// nothing.
				switch(info.Type)
				{
					case DamageType.Physical:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreasePhysicalDamage);break;
					case DamageType.Fire:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Fire);break;
					case DamageType.Ice:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Ice);break;
					case DamageType.Lightning:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Lightning);break;
					case DamageType.Storm:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Storm);break;
					case DamageType.Earth:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Earth);break;
					case DamageType.Light:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Light);break;
					case DamageType.Darkness:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Darkness);break;
					case DamageType.Toxic:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Toxic);break;
					case DamageType.Mystique:typeIncreaseValue = info.DamageFrom.GetAttribute(AttributeType.IncreaseSpellDamage_Mystique);break;

				}
				info.Damage += typeIncreaseValue;
			}
			int typeDamageConst = 0;
			int typeDamageConstPercent = 0;
			// Each element case first subtracts the target's flat element reduction. It then adds
			// the target's element percentage of the already reduced damage.
			switch (info.Type)
			{
				case DamageType.Fire:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Fire);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Fire);
					// Example: 1000 damage with a flat reduction of 100 leaves 900, and a percent
					// of 1000 then adds 90, for 990.
					typeDamageConst = (int)(info.Damage * (typeDamageConstPercent * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break; 
				case DamageType.Ice:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Ice);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Ice);
					typeDamageConst = (int)(info.Damage * (typeDamageConstPercent * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Lightning:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Lightning);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Lightning);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Lightning) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Storm:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Storm);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Storm);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Storm) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Earth:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Earth);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Earth);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Earth) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Light:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Light);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Light);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Light) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Darkness:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Darkness);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Darkness);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Darkness) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
				case DamageType.Toxic:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Toxic);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Toxic);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Toxic) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;

				case DamageType.Mystique:
				    // 部位常数减免伤害
					typeDamageConst = -this.GetAttribute(AttributeType.ReduceSpellDamage_Mystique);
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					typeDamageConst = 0;
					typeDamageConstPercent = this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Mystique);
					typeDamageConst = (int)(info.Damage * (this.GetAttribute(AttributeType.IncreaseSpellDamagePercent_Mystique) * 0.0001f));
					info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConst);
					break;
			}
			//增伤比例
			info.Damage = (int)(info.Damage * (1 + info.DamageIncrease_Percent));
			//通用伤害百分比减免伤害
			typeDamageConstPercent = 0;
			// Physical damage uses the physical percent reduction; every other type, God included,
			// uses the spell one. The value is capped at 8000.
			int ReduceDamagePercent = GetAttribute(info.Type == DamageType.Physical
			                                       ? AttributeType.ReducePhysicalDamage_Percent
			                                       : AttributeType.ReduceSpellDamage_Percent);
			if (ReduceDamagePercent > 8000) 
            {
				ReduceDamagePercent = 8000;
			}
			// 1000 damage with the capped 8000 gives an adjustment of -800, leaving 200. For God
			// damage the negative adjustment is dropped.
			typeDamageConstPercent = (int)(info.Damage * (-0.0001f * ReduceDamagePercent));
			info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConstPercent);
			//范围技能计算独占增伤 减伤
			if (info.IsRange)
			{
				// Range attacks apply the attacker's range bonus, then the target's range percent
				// reduction, after all general steps.
				info.Damage = (int)(info.Damage * (1 + info.RangeDamageIncrease_Percent));
				int reduceRangeDamagePercent = GetAttribute(AttributeType.ReduceRangeDamage_Percent);
				typeDamageConstPercent = (int)(info.Damage * (-0.0001f * reduceRangeDamagePercent));
				info.Damage += GetAddDamageExceptGodType(info.Type, typeDamageConstPercent);
			}
		}

		/// <summary>
		/// 获取除神圣伤害外的其他增加的伤害
		/// </summary>
		/// <returns></returns>
		public int GetAddDamageExceptGodType(DamageType type, int damage)
		{
			// Drops only negative adjustments on God damage. Positive values, and every other
			// type, pass through unchanged.
			if (damage < 0 && type == DamageType.God)
				return 0;
			return damage;
		}
		

		public int GetVampireValue(int damage)
		{
			float value = 0;
			// Lifesteal fraction is taken from the scaled rating in bands with falling slopes. A
			// rating of 100 gives 0.1, 300 gives 0.2 + 100 × 0.0005 = 0.25, and 2900 or more gives
			// a flat 0.75.
			int real = Mathf.RoundToInt(GetAttribute(AttributeType.VampireRating)
			                            / this.ReductionCoefficient);
			if (real < 200)
			{
				value = 0.001f * real;
			}
			else if (real < 400)
			{
				value = 0.2f + (real - 200) * 0.0005f;
			}
			else if (real < 600)
			{
				value = 0.3f + (real - 400) * 0.0003f;
			}
			else if (real < 800)
			{
				value = 0.35f + (real - 600) * 0.0001f;
			}
			else if (real < 2900)
			{
				value = 0.38f + (real - 800) * 0.0001f;
			}
			else
			{
				value = 0.75f;
			}
			// The cast truncates toward zero, so a fraction of 0.25 on 1001 damage returns 250.
			return (int)(value * damage);
		}
#endregion
		
#region 治疗
		/// <summary>
		/// 施法治疗行为
		/// </summary>
		/// <returns>治疗信息</returns>
		public BattleDamage CastHeal(int initHealHp = 0, bool noCalAttack = false)
		{
			// initHealHp is the starting amount. Unless noCalAttack is set, the larger attack stat
			// and IncreaseHealing are added to it, and crit chance is scaled as in CastAttack.
			int healHp = initHealHp;
			int critical = 100 + Mathf.RoundToInt(GetAttribute(AttributeType.CriticalRating)
			                                      / this.ReductionCoefficient)
			                   + GetAttribute(AttributeType.CriticalChance);
			if (!noCalAttack)
			{
				int physicalAttack = GetAttribute(AttributeType.PhysicalAttack);
				int spellAttack = GetAttribute(AttributeType.SpellAttack);
				int attack = physicalAttack <= spellAttack ? spellAttack : physicalAttack;
				healHp += attack;
				healHp += GetAttribute(AttributeType.IncreaseHealing);
			}
			BattleVerifyDataRecord.GetInstance().RecordDamage(mobID, GamerID, healHp);
			BattleDamage info = new BattleDamage();
			info.Damage = healHp;
			info.CriticalChance = critical;
			info.DamageFrom = this;
			return info;
		}
		/// <summary>
		/// 目标收到治疗行为
		/// </summary>
		public void VictimTakingHeal(BattleDamage info, bool ignoreReduceHeal = false, bool noCalAttack = false)
		{
			// Heal crits use this fixed 1.5 multiplier, not a CriticalRatio.
			float extraFactor = 1.5f;
			if (!noCalAttack)
			{
				// Adds the target's flat bonus to healing it receives. Like the attack part in
				// CastHeal, it is skipped when noCalAttack is set.
				int increaseHealingValue = this.GetAttribute(AttributeType.HealingIncreaseTaken);
				info.Damage += increaseHealingValue;
			}
			
			//计算伤害减免
			if (!ignoreReduceHeal)
			{
				int reduceHeal = this.GetAttribute(AttributeType.ReduceHeal_Percent);
				// ReduceHeal_Percent is read as ten-thousandths, so 2000 turns 1000 into 800.
				info.Damage = (int)(info.Damage * (1 - 0.0001f * reduceHeal));
			}
			// The heal crit is rolled here on the target, after its ReduceTakenCriticalChance
			// lowers the chance; a crit turns 800 into 1200.
			info.CriticalChance -= this.GetAttribute(AttributeType.ReduceTakenCriticalChance);
			//暴击
			if (MathHelper.HasChance(info.CriticalChance)) {
				info.Damage = (int)(info.Damage * extraFactor);
				info.IsCritical = true;
			}
		}
#endregion;
	}
}
