using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// A status on a battle unit: who cast it, how long and how many times it stacks, and its
    /// effect chains by trigger.
    /// </summary>
    public class BattleStatus
    {
        public int StatusID;
        public int Level = 1;
        public int AbilityID;
        public int StoneID;
        public bool IsPassive;

        public MobController Owner;
        public MobController CasterUnit;
        public string CasterUnitID;
        public int CastMobID;
        public string CastName;
        public string GamerID;
        public FacadeCategoryEnum Category;
        public BattleDamage Damage;

        /// <summary>
        /// The turn it started on, and how many turns it lasts (-1: for ever).
        /// </summary>
        public int InitialDuration;
        public int Duration;
        public int PauseDuration;
        public int StackNumber;
        public int MaxStackNumber;
        public int Counter;
        public int AbsorbDamage;
        public int LastInnerCoolDown;
        public float LastRecordAttribute;
        public float offsetPara;

        /// <summary>
        /// The sides a halo works on.
        /// </summary>
        public List<FacadeCategoryEnum> HaloEffectTypeList = new List<FacadeCategoryEnum>();
        public List<MobController> SelectTargets = new List<MobController>();
        public List<MobController> HistoryTargets = new List<MobController>();
        public List<GameObject> ListEffect = new List<GameObject>();
        public List<string> ListSound = new List<string>();

        /// <summary>
        /// The effect chain that starts at each trigger (BattleTriggerType as int).
        /// </summary>
        public Dictionary<int, BattleEffect> BattleEffectList;

        public BattleStatus(int statusID)
        {
            StatusID = statusID;
            BattleEffectList = Data == null
                ? new Dictionary<int, BattleEffect>()
                : Data.EffectList.Clone().Initialize().ToDictionary(pair => (int)pair.Key, pair => pair.Value);
        }

        public BattleStatusSource Data
        {
            get { return SourceCache<BattleStatusSource>.GetSource(StatusID); }
        }

        public void SetLevel(int level)
        {
            Level = level;
        }

        /// <summary>
        /// Runs the chain of the trigger with this status as the cause; recordTargets keeps the
        /// targets in HistoryTargets.
        /// </summary>
        public void TriggerForInstance(BattleTriggerType type, MobController caster, BattleActionInstance instance, List<MobController> targets, bool recordTargets = true)
        {
            instance.Status = this;
            if (caster != null)
            {
                instance.CasterUnit = caster;
            }
            if (recordTargets && targets != null)
            {
                HistoryTargets.AddRange(targets);
            }
            BattleEffectList.Excute(type, targets, instance, 0);
        }
    }
}
