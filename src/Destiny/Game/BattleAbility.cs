using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// An ability a battle unit has, at a level: its effect chains by trigger, and the units it
    /// worked on.
    /// </summary>
    public class BattleAbility
    {
        public int AbilityID;
        public int Level = 1;
        public int StoneID;
        public bool IsPassive;
        public AnimateType AnimateType;
        public int NormalAmount;
        public int ReadyTurn;
        public bool CanStopInReady;
        public bool HasLastCanStop;
        public bool HasLastNoStop;

        /// <summary>
        /// The effect chain that starts at each trigger (BattleTriggerType as int).
        /// </summary>
        public Dictionary<int, BattleEffect> BattleEffectList;

        public List<MobController> SelectTargets = new List<MobController>();
        public List<MobController> HistoryTargets = new List<MobController>();

        /// <summary>
        /// The effect objects the ability shows while it lasts.
        /// </summary>
        public List<GameObject> EffectList = new List<GameObject>();

        public BattleAbility(int abilityID)
        {
            AbilityID = abilityID;
            // Each ability gets its own copy of the chains, so modifiers may change their values.
            BattleEffectList = Data == null
                ? new Dictionary<int, BattleEffect>()
                : Data.EffectList.Clone().Initialize().ToDictionary(pair => (int)pair.Key, pair => pair.Value);
        }

        public AbilitySource Data
        {
            get { return SourceCache<AbilitySource>.GetSource(AbilityID); }
        }

        public void SetLevel(int level)
        {
            Level = level;
        }

        /// <summary>
        /// Runs the chain of the trigger on the targets; recordTargets keeps them in HistoryTargets.
        /// </summary>
        public void Trigger(MobController caster, BattleActionInstance instance, BattleTriggerType type, List<MobController> targets, bool recordTargets = true)
        {
            if (instance == null)
            {
                instance = new BattleActionInstance();
            }
            if (caster != null)
            {
                instance.CasterUnit = caster;
            }
            if (instance.CastAbility == null)
            {
                instance.CastAbility = this;
            }
            if (recordTargets && targets != null)
            {
                HistoryTargets.AddRange(targets);
            }
            BattleEffectList.Excute(type, targets, instance, 0);
        }

        public void Trigger(MobController caster, BattleTriggerType type)
        {
            Trigger(caster, null, type, new List<MobController>());
        }

        /// <summary>
        /// Runs the ability's battle start chain for the unit.
        /// </summary>
        public void TriggerStart(MobController mob)
        {
            Trigger(mob, BattleTriggerType.BattleStart);
        }
    

        /// <summary>
        /// Set when the ability's cooldown is cut short so it casts at once.
        /// </summary>
        public bool CastImmediatly;

        /// <summary>
        /// Starts casting on the targets: the caster's current action becomes this ability's; false
        /// when there is no target. recordTargets keeps them in HistoryTargets.
        /// </summary>
        public bool Excute(MobController caster, List<MobController> targets, bool recordTargets)
        {
            if (targets == null || targets.Count == 0) return false;
            BattleActionInstance instance = new BattleActionInstance();
            instance.CasterUnit = caster;
            instance.CastAbility = this;
            caster.CurrentAction = instance;
            if (recordTargets) HistoryTargets.AddRange(targets);
            return true;
        }
    }
}
