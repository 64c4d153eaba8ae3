/*
 * Protobuf-net table row for a mob's look in battle: model, bullet and hit models, animation
 * effects, events, repeats and sings, weapons, extra effects, and sizes such as radius, collider
 * change and model height. It is keyed by MobModelID through ISource. MobSource reaches it either
 * through its own MobModelID or through an id drawn from its RandomModelList, so several mobs can
 * share one row.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Mob model table: model, animation and effect settings of a mob.
    /// </summary>
    [ProtoContract]
    public class MobModelSource : ISource, ILanguage
    {
        public MobModelSource()
        {
            TextList = new List<TagText>();
            AnimateEffectList = new List<AnimateEffect>();
            AnimateEventList = new List<AnimateEvent>();
            WeaponList = new List<WeaponConfig>();
            AnimateRepeatList = new List<AnimateRepeat>();
            AnimateSingList = new List<AnimateSing>();
            // All seven lists are created here, so a model row with no entries for any of them
            // still gives empty lists to iterate.
            EffectList = new List<EffectConfig>();
        }

        /// <summary>
        /// Tags 1 to 21 identify fields in serialized data; a new field needs an unused number, and
        /// renumbering breaks existing data.
        /// </summary>
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MobModelID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Model { get; set; }

        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6)]
        public List<AnimateEffect> AnimateEffectList { get; set; }

        [ProtoMember(7)]
        public List<AnimateEvent> AnimateEventList { get; set; }

        [ProtoMember(8)]
        public int MaskTurn { get; set; }

        [ProtoMember(9)]
        public string BulletModel { get; set; }

        [ProtoMember(10)]
        public int NormalAttackNum { get; set; }

        [ProtoMember(11)]
        public bool GeneralDeadAnimate { get; set; }

        [ProtoMember(12)]
        public string TakenAttackModel { get; set; }

        [ProtoMember(13)]
        public List<WeaponConfig> WeaponList { get; set; }

        [ProtoMember(14)]
        public List<AnimateRepeat> AnimateRepeatList { get; set; }

        [ProtoMember(15)]
        public List<AnimateSing> AnimateSingList { get; set; }

        [ProtoMember(16)]
        public List<EffectConfig> EffectList { get; set; }

        [ProtoMember(17)]
        public float Radius { get; set; }

        [ProtoMember(18)]
        public bool ShadowFollow { get; set; }

        [ProtoMember(19)]
        public float ColliderModify { get; set; }

        [ProtoMember(20)]
        public float ModelHeight { get; set; }

        [ProtoMember(21)]
        public string CriticalEffect { get; set; }

        public int SourceID { get { return MobModelID; } set { MobModelID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
