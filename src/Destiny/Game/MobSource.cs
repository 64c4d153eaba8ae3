/*
 * Protobuf-net table row for a mob, such as a hero, monster or NPC body: attribute and growth
 * tables, abilities, sounds, voices, skill timing and order, energy settings and battle flags,
 * keyed by MobID through ISource. Lists are initialized inline, so a freshly built or read mob
 * never starts with null lists. Its look comes from a MobModelSource row found through
 * SourceCache: Model always uses MobModelID, while GetModel may pick a random id from
 * RandomModelList instead.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A mob (hero, monster or NPC body): its attributes, abilities, sounds and battle behaviour.
    /// </summary>
    [ProtoContract]
    public class MobSource : ILanguage, ISource
    {
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MobID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Icon { get; set; }

        [ProtoMember(5)]
        public List<TagText> TextList { get; set; } = new List<TagText>();

        [ProtoMember(6)]
        public List<RankAttributeValue> AttributeTable { get; set; } = new List<RankAttributeValue>();

        [ProtoMember(7)]
        public List<RankAttributeValue> GrowthAttributeTable { get; set; } = new List<RankAttributeValue>();

        [ProtoMember(8)]
        public List<MobAbility> AbilityList { get; set; } = new List<MobAbility>();

        [ProtoMember(9)]
        public int MobModelID { get; set; }

        [ProtoMember(10)]
        public List<MobSound> MobSoundList { get; set; } = new List<MobSound>();

        [ProtoMember(11)]
        public int InitSkillInterval { get; set; }

        [ProtoMember(12)]
        public List<int> SkillOrder { get; set; } = new List<int>();

        [ProtoMember(13)]
        public int AttackEnergy { get; set; }

        [ProtoMember(14)]
        public int HpToEnergy { get; set; }

        [ProtoMember(15)]
        public float NormalDamageRadio { get; set; }

        [ProtoMember(16)]
        public List<int> RandomModelList { get; set; } = new List<int>();

        [ProtoMember(17)]
        public DamageType AttackType { get; set; }

        [ProtoMember(18)]
        public float ModelScale { get; set; }

        [ProtoMember(19)]
        public string PreName { get; set; }

        [ProtoMember(20)]
        public EliteType EnemyEliteType { get; set; }

        [ProtoMember(21)]
        public bool HasSkill { get; set; }

        [ProtoMember(22)]
        public NormalAttackEnum NormalAttackTarget { get; set; }

        [ProtoMember(23)]
        public Race RaceType { get; set; }

        [ProtoMember(24)]
        public RowMode Row { get; set; }

        [ProtoMember(25)]
        public int Hatred { get; set; }

        [ProtoMember(26)]
        public List<MobVoice> MobVoiceList { get; set; } = new List<MobVoice>();

        [ProtoMember(27)]
        public bool NoTaunted { get; set; }

        [ProtoMember(28)]
        public bool NoShake { get; set; }

        [ProtoMember(29)]
        public bool IsSummonNoDie { get; set; }

        public int SourceID
        {
            get { return MobID; }
            set { MobID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }

        public MobModelSource Model
        {
            // Always gives the row for MobModelID, even when RandomModelList has entries; only
            // GetModel uses the random list.
            get { return SourceCache<MobModelSource>.GetSource(MobModelID); }
        }

        /// <summary>
        /// The model to show: one drawn at random from RandomModelList when it has any, else Model.
        /// </summary>
        public MobModelSource GetModel()
        {
            if (RandomModelList.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to Count - 1. With RandomModelList [101, 205, 330], Range(0, 3) gives 0, 1 or
                // 2, and the model is 101, 205 or 330. Each call draws again, so two calls may
                // return different models; keep the result if the same model must be used
                // throughout.
                return SourceCache<MobModelSource>.GetSource(RandomModelList[UnityEngine.Random.Range(0, RandomModelList.Count)]);
            }
            return Model;
        }
    }
}
