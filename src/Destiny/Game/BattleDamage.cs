namespace Destiny.Game
{
    /// <summary>
    /// One change of a unit's HP: damage (negative) or healing (positive), how it was rolled and
    /// where it came from, for the hit itself and for the battle statistics.
    /// </summary>
    public class BattleDamage
    {
        public int Damage;
        public DamageType Type;
        public AbilityType HurtAbilityType;

        /// <summary>
        /// The attacker's model, whose attributes the defender's formulas read.
        /// </summary>
        public MobModel DamageFrom;

        public int HitChance;
        public int CriticalChance;
        public float CriticalRatio;
        public float DamageIncrease_Percent;
        public float RangeDamageIncrease_Percent;
        public int Penetration;
        public int IgnoreDefendPercent;

        // A change that is not rolled (a heal, a set HP) lands; only the hit's roll misses.
        public bool IsHit = true;
        public bool IsCritical;
        public bool IsRange;
        public bool IsNormalAttack;
        public bool IsNormalAttack_Statistic;
        public bool IsVampire;
        public bool Kill;
        public bool DirectHurt;
        public bool DirectHeal;
        public bool NoChangeHurt;
        public bool ShowFloatHp;

        /// <summary>
        /// The ability or status that made it; -1 keeps it out of the statistics.
        /// </summary>
        public int AbilityID;
        public int AbilityIDAssist;
        public int Level;
        public int StoneID;
        public int StoneIDTo;

        public string GamerIDFrom;
        public int MobIDFrom;
        public string NameFrom;
        public string GamerIDTo;
        public int MobIDTo;

        public bool IsHeal
        {
            get { return Damage > 0; }
        }

        public BattleDamage Clone()
        {
            return (BattleDamage)MemberwiseClone();
        }

        /// <summary>
        /// Credits the damage to the status that caused it, else to the cast ability, and to the caster.
        /// </summary>
        public void SetAbilityIDorStatusID(BattleActionInstance instance)
        {
            if (instance.Status != null)
            {
                AbilityID = instance.Status.StatusID;
                Level = instance.Status.Level;
                StoneID = instance.Status.StoneID;
            }
            else if (instance.CastAbility != null)
            {
                AbilityID = instance.CastAbility.AbilityID;
                Level = instance.CastAbility.Level;
                StoneID = instance.CastAbility.StoneID;
            }
            GamerIDFrom = instance.GamerID;
            MobIDFrom = instance.MobID;
            NameFrom = instance.CastName;
        }

        public void SetNoStatistic()
        {
            AbilityID = -1;
            IsNormalAttack_Statistic = false;
        }

        /// <summary>
        /// The damage a summon deals: its owner's damage scaled by the summon's force.
        /// </summary>
        public int ChangeDamageBySummonUnit(float summonForce)
        {
            return (int)(Damage * summonForce);
        }
    }
}
