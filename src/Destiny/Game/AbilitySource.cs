using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Ability table: the skills heroes and mobs cast in battle.
    /// </summary>
    [ProtoContract]
    public class AbilitySource : ISource, ILanguage
    {
        public AbilitySource()
        {
            TextList = new List<TagText>();
            ModifierList = new List<int>();
            EffectList = new List<BattleEffect>();
            ModifyVarList = new List<ModifyVar>();
            ModifyEffectValueList = new List<ModifyEffectValue>();
            CanLearnBasicRoleList = new List<int>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AbilityID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public int Energy { get; set; }

        [ProtoMember(6)]
        public List<int> ModifierList { get; set; }

        [ProtoMember(7)]
        public List<BattleEffect> EffectList { get; set; }

        [ProtoMember(8)]
        public int RootID { get; set; }

        [ProtoMember(9)]
        public string Icon { get; set; }

        [ProtoMember(10)]
        public AbilityType Type { get; set; }

        [ProtoMember(11)]
        public SelectAIEnum SelectType { get; set; }

        [ProtoMember(12)]
        public int SelectAmount { get; set; }

        [ProtoMember(13)]
        public SelectTargerCampEnum SelectCamp { get; set; }

        [ProtoMember(14)]
        public float SelectRange { get; set; }

        [ProtoMember(15)]
        public string AlertRange { get; set; }

        [ProtoMember(16)]
        public float DamageRadio { get; set; }

        [ProtoMember(17)]
        public string OperatorEffectPath { get; set; }

        [ProtoMember(18)]
        public List<ModifyVar> ModifyVarList { get; set; }

        [ProtoMember(19)]
        public List<ModifyEffectValue> ModifyEffectValueList { get; set; }

        [ProtoMember(20)]
        public SelectOperatorEnum SelectOperator { get; set; }

        [ProtoMember(21)]
        public float ReadyTime { get; set; }

        [ProtoMember(22)]
        public float RangeShowTime { get; set; }

        [ProtoMember(23)]
        public int LearnLevel { get; set; }

        [ProtoMember(24)]
        public string ReadyEffectPath { get; set; }

        [ProtoMember(25)]
        public float ReadyEffectTime { get; set; }

        [ProtoMember(26)]
        public float OperatorEffectTime { get; set; }

        [ProtoMember(27)]
        public AbilityEffectType EffectType { get; set; }

        [ProtoMember(28)]
        public SummonEnum SummonType { get; set; }

        [ProtoMember(29)]
        public bool BattleCry { get; set; }

        [ProtoMember(30)]
        public string CastAI { get; set; }

        [ProtoMember(31)]
        public List<int> CanLearnBasicRoleList { get; set; }

        [ProtoMember(32)]
        public Rarity Rarity { get; set; }

        [ProtoMember(33)]
        public AbilityLearnType LearnType { get; set; }

        [ProtoMember(34)]
        public bool NoEffect { get; set; }

        [ProtoMember(35)]
        public bool NoStatisticAlone { get; set; }

        public int SourceID { get { return AbilityID; } set { AbilityID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "B".
        /// </summary>
        public string Brief
        {
            get { return TranslateHelper.LoadText(this, "B"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "BT".
        /// </summary>
        public string BriefText
        {
            get { return TranslateHelper.LoadText(this, "BT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "UTT".
        /// </summary>
        public string UITypeText
        {
            get { return TranslateHelper.LoadText(this, "UTT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "TTT".
        /// </summary>
        public string TipTypeText
        {
            get { return TranslateHelper.LoadText(this, "TTT"); }
        }

        // The ability's effect chains by trigger, copied so a battle may change them.
        public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get { return EffectList.Clone().Initialize(); } }
    }
}
