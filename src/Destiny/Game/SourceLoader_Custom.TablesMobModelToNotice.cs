/*
 * Converts lists of game table records (mob models, mobs, money houses, NPC guards, NPCs and
 * notices) to and from flat byte arrays, one record after another. Each save method calls Reset,
 * allocates a fresh 12582912-byte buff, writes a record count followed by every record's fields
 * and nested lists in a fixed order, then returns only the first pos bytes. Each load method calls
 * Reset, adopts the given array as buff, sets pos to 0, and reads values back with rint, rstring,
 * rdouble, rfloat and rbool in exactly the order the matching save wrote them. No field names or
 * tags are written next to the values, so a record's meaning depends entirely on position. Any
 * change to one side's field order must be made identically on the other side. All methods share
 * the instance fields buff and pos, so one call must finish before the next starts on the same
 * instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
        #region MobModelSource

        /// <summary>
        /// Serializes mob model records in the same style as the other save methods: a list count,
        /// then each record's scalars and nested lists in a fixed order. A null nested list and an
        /// empty one produce the same bytes. No reader for this layout is shown here, so any reader
        /// must consume the values in exactly the sequence written below.
        /// </summary>
        public Byte[] SaveSource_MobModelSource(List<MobModelSource> sourcelist)
        {
            // Reset runs before buff is replaced, so any state it clears is cleared before this
            // call starts writing into the new buffer.
            Reset();
            // 12582912 is 12 × 1024 × 1024, a fixed capacity. This method never grows the array,
            // so all serialized records together must fit in it.
            buff = new Byte[12582912];

            // The record count goes first so a reader knows how many records to read. An empty
            // sourcelist produces a stream that holds only this count of 0.
            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                MobModelSource source = sourcelist[i];
                // SourceVersion, MobModelID, Name and Model open every record, before any nested
                // list.
                write(source.SourceVersion);
                write(source.MobModelID);
                write(source.Name);
                write(source.Model);
                // A null list is written as count 0 with no elements. A reader cannot tell it
                // apart from an empty list.
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    // The count is read once for the loop bound and written once as the prefix.
                    // The reader uses that prefix to know how many Tag/Text pairs follow.
                    int count3 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                if (source.AnimateEffectList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.AnimateEffectList.Count;
                    write(source.AnimateEffectList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        AnimateEffect value = source.AnimateEffectList[n];
                        // Enum fields are stored as their int value, so renumbering enum members
                        // changes how data that was already saved reads back.
                        write((int)value.AnimatorName);
                        write(value.EffectPath);
                        write(value.BeginFrame);
                        write(value.DelayAction);
                        write(value.Transform);
                        write(value.Length);
                        write(value.EndAnimate);
                    }
                }
                if (source.AnimateEventList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.AnimateEventList.Count;
                    write(source.AnimateEventList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        AnimateEvent value = source.AnimateEventList[n];
                        write((int)value.AnimatorName);
                        write(value.Frame);
                    }
                }
                // These five scalars sit between the AnimateEventList and WeaponList blocks, so a
                // reader must consume them at exactly this point in the record.
                write(source.MaskTurn);
                write(source.BulletModel);
                write(source.NormalAttackNum);
                write(source.GeneralDeadAnimate);
                write(source.TakenAttackModel);
                if (source.WeaponList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.WeaponList.Count;
                    write(source.WeaponList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        // Each weapon entry is exactly two values, ModelName and then WeaponName.
                        // There is no per-entry length.
                        WeaponConfig value = source.WeaponList[n];
                        write(value.ModelName);
                        write(value.WeaponName);
                    }
                }
                if (source.AnimateRepeatList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.AnimateRepeatList.Count;
                    write(source.AnimateRepeatList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        AnimateRepeat value = source.AnimateRepeatList[n];
                        // Both AnimateRepeat and AnimateSing entries begin with Type, StartFrame
                        // and EndFrame. AnimateSing ends with a SingType int, while AnimateRepeat
                        // ends with RepeatTimes and Speed.
                        write((int)value.Type);
                        write(value.StartFrame);
                        write(value.EndFrame);
                        write(value.RepeatTimes);
                        write(value.Speed);
                    }
                }
                if (source.AnimateSingList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.AnimateSingList.Count;
                    write(source.AnimateSingList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        AnimateSing value = source.AnimateSingList[n];
                        write((int)value.Type);
                        write(value.StartFrame);
                        write(value.EndFrame);
                        write((int)value.SingType);
                    }
                }
                if (source.EffectList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count3 = source.EffectList.Count;
                    write(source.EffectList.Count);
                    for (int n = 0; n < count3; n++)
                    {
                        EffectConfig value = source.EffectList[n];
                        // Each effect entry writes Type as an int, followed by ModelPath, LastTurn
                        // and BindTransform.
                        write((int)value.Type);
                        write(value.ModelPath);
                        write(value.LastTurn);
                        write(value.BindTransform);
                    }
                }
                // These five scalars close each mob model record. The next record's SourceVersion
                // follows straight after CriticalEffect.
                write(source.Radius);
                write(source.ShadowFollow);
                write(source.ColliderModify);
                write(source.ModelHeight);
                write(source.CriticalEffect);
            }
            // buff is much larger than the data written, so only the bytes from index 0 up to pos
            // are copied into an exactly sized result. If pos is 0, the result is an empty array.
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }

        #endregion
        #region MobSource

        /// <summary>
        /// Rebuilds mob records from bytes produced by SaveSource_MobSource, reading each value in
        /// the order that method writes it. Every nested list on the result is a new non-null list,
        /// so a list saved as null comes back empty.
        /// </summary>
        public List<MobSource> LoadSource_MobSource(Byte[] buf)
        {
            Reset();
            // The caller's array is used directly as buff, so it is read in place, starting from
            // the position set on the next line.
            buff = buf;
            // pos is set to 0 after Reset, so reading always starts at the first byte of buf,
            // whatever state a previous call left behind.
            pos = 0;
            List<MobSource> list = new List<MobSource>();
            // The first value is the record count. A count of 0 or less skips the loop and returns
            // an empty list.
            int count = rint();
            for (int i = 0; i < count; i++)
            {
                MobSource item = null;
                // C# evaluates object-initializer assignments in the order they are written, so
                // these rint and rstring calls consume the stream as SourceVersion, MobID, Name,
                // Icon. That is the same order the save method writes them.
                item = new MobSource
                {
                    SourceVersion = rint(),
                    MobID = rint(),
                    Name = rstring(),
                    Icon = rstring(),
                    TextList = new List<Destiny.Framework.TagText>(),
                };
                // The count prefix for TextList is read only after the four leading scalars. Each
                // counted entry then takes two strings, Tag and Text.
                int count15 = rint();
                for (int c15 = 0; c15 < count15; c15++)
                {
                    Destiny.Framework.TagText itemc15 = null;
                    itemc15 = new Destiny.Framework.TagText
                    {
                        Tag = rstring(),
                        Text = rstring(),
                    };
                    item.TextList.Add(itemc15);
                }
                // The list is created before its count is read, so a count of 0 leaves an empty
                // list rather than null.
                item.AttributeTable = new List<RankAttributeValue>();
                int count16 = rint();
                for (int c16 = 0; c16 < count16; c16++)
                {
                    RankAttributeValue itemc16 = null;
                    // Each attribute entry is five values: an int cast to AttributeType, two
                    // doubles, then Flag and Rank. The enum cast does not check that the int names
                    // a defined member.
                    itemc16 = new RankAttributeValue
                    {
                        Type = (AttributeType)rint(),
                        Value = rdouble(),
                        PercentageValue = rdouble(),
                        Flag = rint(),
                        Rank = rint(),
                    };
                    item.AttributeTable.Add(itemc16);
                }
                // GrowthAttributeTable has the same five-value entry layout as AttributeTable and
                // follows it directly in the stream.
                item.GrowthAttributeTable = new List<RankAttributeValue>();
                int count17 = rint();
                for (int c17 = 0; c17 < count17; c17++)
                {
                    RankAttributeValue itemc17 = null;
                    itemc17 = new RankAttributeValue
                    {
                        Type = (AttributeType)rint(),
                        Value = rdouble(),
                        PercentageValue = rdouble(),
                        Flag = rint(),
                        Rank = rint(),
                    };
                    item.GrowthAttributeTable.Add(itemc17);
                }
                item.AbilityList = new List<MobAbility>();
                int count18 = rint();
                for (int c18 = 0; c18 < count18; c18++)
                {
                    MobAbility itemc18 = null;
                    // Each ability entry mixes readers in this order: int, enum int, int, float,
                    // string, int, then three bools. Changing a field's type on one side only
                    // would shift every value read after it.
                    itemc18 = new MobAbility
                    {
                        AbilityID = rint(),
                        Type = (AnimateType)rint(),
                        AutoUseInterval = rint(),
                        AbilityCD = rfloat(),
                        HpPercent = rstring(),
                        Index = rint(),
                        CanStop = rbool(),
                        HasLeadCanStop = rbool(),
                        HasLeadNoStop = rbool(),
                    };
                    item.AbilityList.Add(itemc18);
                }
                // MobModelID is a lone scalar between AbilityList and MobSoundList, matching where
                // SaveSource_MobSource places it.
                item.MobModelID = rint();
                item.MobSoundList = new List<MobSound>();
                int count20 = rint();
                for (int c20 = 0; c20 < count20; c20++)
                {
                    MobSound itemc20 = null;
                    itemc20 = new MobSound
                    {
                        Type = (SoundTriggerType)rint(),
                        ToMobID = rint(),
                        SoundID = rstring(),
                        Param = rstring(),
                    };
                    item.MobSoundList.Add(itemc20);
                }
                item.InitSkillInterval = rint();
                item.SkillOrder = new List<int>();
                // SkillOrder is a plain int list: a count, then that many ints. For example, the
                // stream 3, 101, 102, 103 yields [101, 102, 103].
                int count22 = rint();
                for (int c22 = 0; c22 < count22; c22++)
                {
                    item.SkillOrder.Add(rint());
                }
                // AttackEnergy, HpToEnergy and NormalDamageRadio are read between the SkillOrder
                // and RandomModelList blocks, in the same order they are written.
                item.AttackEnergy = rint();
                item.HpToEnergy = rint();
                item.NormalDamageRadio = rfloat();
                item.RandomModelList = new List<int>();
                int count24 = rint();
                for (int c24 = 0; c24 < count24; c24++)
                {
                    item.RandomModelList.Add(rint());
                }
                // This run of scalars is read one by one, with each enum-typed value stored as an
                // int in the stream.
                item.AttackType = (DamageType)rint();
                item.ModelScale = rfloat();
                item.PreName = rstring();
                item.EnemyEliteType = (EliteType)rint();
                item.HasSkill = rbool();
                item.NormalAttackTarget = (NormalAttackEnum)rint();
                item.RaceType = (Race)rint();
                item.Row = (RowMode)rint();
                item.Hatred = rint();
                // Each voice entry is three values: an enum int and two strings. There is no
                // ToMobID, unlike MobSound entries.
                item.MobVoiceList = new List<MobVoice>();
                int count30 = rint();
                for (int c30 = 0; c30 < count30; c30++)
                {
                    MobVoice itemc30 = null;
                    itemc30 = new MobVoice
                    {
                        Type = (VoiceTriggerType)rint(),
                        SoundID = rstring(),
                        Param = rstring(),
                    };
                    item.MobVoiceList.Add(itemc30);
                }
                // The three bools close each record. The next record's SourceVersion is read
                // straight after IsSummonNoDie.
                item.NoTaunted = rbool();
                item.NoShake = rbool();
                item.IsSummonNoDie = rbool();
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Writes mob records in the exact order that LoadSource_MobSource reads them. A null
        /// nested list is written as count 0, so it round-trips as an empty list.
        /// </summary>
        public Byte[] SaveSource_MobSource(List<MobSource> sourcelist)
        {
            Reset();
            buff = new Byte[12582912];

            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                MobSource source = sourcelist[i];
                write(source.SourceVersion);
                write(source.MobID);
                write(source.Name);
                write(source.Icon);
                // A null TextList writes only the count 0. The reader then creates an empty
                // TextList and reads no entries.
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count15 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count15; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // Writes the five values per attribute entry in the order the loader reads them:
                // Type as an int, Value, PercentageValue, Flag, Rank. For example, an
                // AttributeTable of two entries writes 2 followed by ten values.
                if (source.AttributeTable == null)
                {
                    write((int)0);
                }
                else
                {
                    int count16 = source.AttributeTable.Count;
                    write(source.AttributeTable.Count);
                    for (int n = 0; n < count16; n++)
                    {
                        RankAttributeValue value = source.AttributeTable[n];
                        write((int)value.Type);
                        write(value.Value);
                        write(value.PercentageValue);
                        write(value.Flag);
                        write(value.Rank);
                    }
                }
                if (source.GrowthAttributeTable == null)
                {
                    write((int)0);
                }
                else
                {
                    int count17 = source.GrowthAttributeTable.Count;
                    write(source.GrowthAttributeTable.Count);
                    for (int n = 0; n < count17; n++)
                    {
                        RankAttributeValue value = source.GrowthAttributeTable[n];
                        write((int)value.Type);
                        write(value.Value);
                        write(value.PercentageValue);
                        write(value.Flag);
                        write(value.Rank);
                    }
                }
                if (source.AbilityList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count18 = source.AbilityList.Count;
                    write(source.AbilityList.Count);
                    for (int n = 0; n < count18; n++)
                    {
                        // The write order here must stay in step with the MobAbility initializer
                        // in the loader, field for field.
                        MobAbility value = source.AbilityList[n];
                        write(value.AbilityID);
                        write((int)value.Type);
                        write(value.AutoUseInterval);
                        write(value.AbilityCD);
                        write(value.HpPercent);
                        write(value.Index);
                        write(value.CanStop);
                        write(value.HasLeadCanStop);
                        write(value.HasLeadNoStop);
                    }
                }
                // MobModelID is written between the AbilityList and MobSoundList blocks, which is
                // where the loader expects it.
                write(source.MobModelID);
                if (source.MobSoundList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count20 = source.MobSoundList.Count;
                    write(source.MobSoundList.Count);
                    for (int n = 0; n < count20; n++)
                    {
                        MobSound value = source.MobSoundList[n];
                        write((int)value.Type);
                        write(value.ToMobID);
                        write(value.SoundID);
                        write(value.Param);
                    }
                }
                write(source.InitSkillInterval);
                // SkillOrder [5, 7] is written as 2, 5, 7, while null is written as just 0.
                if (source.SkillOrder == null)
                {
                    write((int)0);
                }
                else
                {
                    int count22 = source.SkillOrder.Count;
                    write(source.SkillOrder.Count);
                    for (int n = 0; n < count22; n++)
                    {
                        int value = source.SkillOrder[n];
                        write(value);
                    }
                }
                write(source.AttackEnergy);
                write(source.HpToEnergy);
                // NormalDamageRadio is read back with rfloat, so the value passed here must be the
                // float that reader expects.
                write(source.NormalDamageRadio);
                if (source.RandomModelList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count24 = source.RandomModelList.Count;
                    write(source.RandomModelList.Count);
                    for (int n = 0; n < count24; n++)
                    {
                        int value = source.RandomModelList[n];
                        write(value);
                    }
                }
                // Enum fields in this run are cast to int to match the loader's (EnumType)rint()
                // reads.
                write((int)source.AttackType);
                write(source.ModelScale);
                write(source.PreName);
                write((int)source.EnemyEliteType);
                write(source.HasSkill);
                write((int)source.NormalAttackTarget);
                write((int)source.RaceType);
                write((int)source.Row);
                write(source.Hatred);
                // MobVoice entries write Type as an int, then SoundID and Param, matching the
                // three-value entry the loader reads.
                if (source.MobVoiceList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count30 = source.MobVoiceList.Count;
                    write(source.MobVoiceList.Count);
                    for (int n = 0; n < count30; n++)
                    {
                        MobVoice value = source.MobVoiceList[n];
                        write((int)value.Type);
                        write(value.SoundID);
                        write(value.Param);
                    }
                }
                // These final three bools end each mob record in the stream.
                write(source.NoTaunted);
                write(source.NoShake);
                write(source.IsSummonNoDie);
            }
            // Trims the oversized working buffer down to the bytes this call wrote, as the other
            // save methods do.
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }
        #endregion
        #region MoneyHouseSource

        /// <summary>
        /// Rebuilds money house records from the byte layout written by
        /// SaveSource_MoneyHouseSource. Reading follows the same pattern as the mob loader, and
        /// every nested list on the result is a new non-null list.
        /// </summary>
        public List<MoneyHouseSource> LoadSource_MoneyHouseSource(Byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<MoneyHouseSource> list = new List<MoneyHouseSource>();
            int count = rint();
            for (int i = 0; i < count; i++)
            {
                MoneyHouseSource item = null;
                // BG is a fifth leading string after Icon, so this record's header has one more
                // value than the mob header.
                item = new MoneyHouseSource
                {
                    SourceVersion = rint(),
                    HouseID = rint(),
                    Name = rstring(),
                    Icon = rstring(),
                    BG = rstring(),
                    TextList = new List<Destiny.Framework.TagText>(),
                };
                int count12 = rint();
                for (int c12 = 0; c12 < count12; c12++)
                {
                    Destiny.Framework.TagText itemc12 = null;
                    itemc12 = new Destiny.Framework.TagText
                    {
                        Tag = rstring(),
                        Text = rstring(),
                    };
                    item.TextList.Add(itemc12);
                }
                // RewardType and the two hero limit ints are read between TextList and
                // FeatureBuffList.
                item.RewardType = (GameValueType)rint();
                item.InitHeroLimitNumber = rint();
                item.MaxHeroLimitNumber = rint();
                item.FeatureBuffList = new List<FeatureBuff>();
                int count16 = rint();
                for (int c16 = 0; c16 < count16; c16++)
                {
                    FeatureBuff itemc16 = null;
                    // Each feature buff entry is seven values: two strings, an enum int, an int,
                    // another enum int, and two ints.
                    itemc16 = new FeatureBuff
                    {
                        Key = rstring(),
                        Icon = rstring(),
                        FeatureType = (FeatureType)rint(),
                        TechnologyRootID = rint(),
                        BuffType = (MoneyHouseBuffType)rint(),
                        BuffValue = rint(),
                        BuffDuration = rint(),
                    };
                    item.FeatureBuffList.Add(itemc16);
                }
                // Each required value entry is a pair: a GameValueType stored as an int, then an
                // int Value.
                item.RequireValueList = new List<GameValue>();
                int count23 = rint();
                for (int c23 = 0; c23 < count23; c23++)
                {
                    GameValue itemc23 = null;
                    itemc23 = new GameValue
                    {
                        Type = (GameValueType)rint(),
                        Value = rint(),
                    };
                    item.RequireValueList.Add(itemc23);
                }
                item.RequireItemList = new List<MaterialItem>();
                int count25 = rint();
                for (int c25 = 0; c25 < count25; c25++)
                {
                    // Each required item entry is three ints, with the last one cast to
                    // GameValueType.
                    MaterialItem itemc25 = null;
                    itemc25 = new MaterialItem
                    {
                        ItemID = rint(),
                        Number = rint(),
                        ValueType = (GameValueType)rint(),
                    };
                    item.RequireItemList.Add(itemc25);
                }
                // Two ints, three doubles and a final Order int close each record. The double
                // fields must be written as doubles on the save side to keep alignment.
                item.RequireGamerLevel = rint();
                item.RequireTechnologyID = rint();
                item.MaxStorageValue = rdouble();
                item.SingleValue = rdouble();
                item.MaxValuePerSecond = rdouble();
                item.Order = rint();
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Writes money house records in the exact field order that LoadSource_MoneyHouseSource
        /// reads them, with null nested lists written as count 0.
        /// </summary>
        public Byte[] SaveSource_MoneyHouseSource(List<MoneyHouseSource> sourcelist)
        {
            Reset();
            buff = new Byte[12582912];

            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                MoneyHouseSource source = sourcelist[i];
                write(source.SourceVersion);
                write(source.HouseID);
                write(source.Name);
                write(source.Icon);
                // BG follows Icon here because the loader reads five leading values per record.
                write(source.BG);
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count12 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count12; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // RewardType is cast to int to match the loader's (GameValueType)rint().
                write((int)source.RewardType);
                write(source.InitHeroLimitNumber);
                write(source.MaxHeroLimitNumber);
                if (source.FeatureBuffList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count16 = source.FeatureBuffList.Count;
                    write(source.FeatureBuffList.Count);
                    for (int n = 0; n < count16; n++)
                    {
                        // The order here matches the loader's FeatureBuff initializer: Key, Icon,
                        // FeatureType, TechnologyRootID, BuffType, BuffValue, BuffDuration.
                        FeatureBuff value = source.FeatureBuffList[n];
                        write(value.Key);
                        write(value.Icon);
                        write((int)value.FeatureType);
                        write(value.TechnologyRootID);
                        write((int)value.BuffType);
                        write(value.BuffValue);
                        write(value.BuffDuration);
                    }
                }
                if (source.RequireValueList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count23 = source.RequireValueList.Count;
                    write(source.RequireValueList.Count);
                    for (int n = 0; n < count23; n++)
                    {
                        // For example, a requirement with a given Type and Value 500 is written as
                        // the Type's int value followed by 500.
                        GameValue value = source.RequireValueList[n];
                        write((int)value.Type);
                        write(value.Value);
                    }
                }
                if (source.RequireItemList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count25 = source.RequireItemList.Count;
                    write(source.RequireItemList.Count);
                    for (int n = 0; n < count25; n++)
                    {
                        // The ValueType is written last and as an int, matching the loader's third
                        // read for each entry.
                        MaterialItem value = source.RequireItemList[n];
                        write(value.ItemID);
                        write(value.Number);
                        write((int)value.ValueType);
                    }
                }
                write(source.RequireGamerLevel);
                write(source.RequireTechnologyID);
                // These three values are read back with rdouble, in this order.
                write(source.MaxStorageValue);
                write(source.SingleValue);
                write(source.MaxValuePerSecond);
                write(source.Order);
            }
            // The returned array holds exactly the bytes written, which is the count prefix
            // followed by every record.
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }
        #endregion
        #region NPCGuardSource

        /// <summary>
        /// Rebuilds NPC guard records. This layout has a list nested two levels deep: each path
        /// node carries its own counted BattleList of ints.
        /// </summary>
        public List<NPCGuardSource> LoadSource_NPCGuardSource(Byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<NPCGuardSource> list = new List<NPCGuardSource>();
            int count = rint();
            for (int i = 0; i < count; i++)
            {
                NPCGuardSource item = null;
                // The header is an int, an int, a string, then NPCID as an int. Unlike the other
                // records, there is no Icon string here.
                item = new NPCGuardSource
                {
                    SourceVersion = rint(),
                    NPCGuardID = rint(),
                    Name = rstring(),
                    NPCID = rint(),
                    TextList = new List<Destiny.Framework.TagText>(),
                };
                int count11 = rint();
                for (int c11 = 0; c11 < count11; c11++)
                {
                    Destiny.Framework.TagText itemc11 = null;
                    itemc11 = new Destiny.Framework.TagText
                    {
                        Tag = rstring(),
                        Text = rstring(),
                    };
                    item.TextList.Add(itemc11);
                }
                // Type comes between TextList and PathNodeList and is read as an enum int.
                item.Type = (NPCGuardType)rint();
                item.PathNodeList = new List<NPCGuardNode>();
                int count14 = rint();
                for (int c14 = 0; c14 < count14; c14++)
                {
                    NPCGuardNode itemc14 = null;
                    // Each node starts with Tag. BattleList is created empty here and then filled
                    // by the inner loop before Time is read.
                    itemc14 = new NPCGuardNode
                    {
                        Tag = rstring(),
                        BattleList = new List<int>(),
                    };
                    // The inner count belongs to this node only. For example, node bytes Tag, 2,
                    // 7, 9, 30 give BattleList [7, 9] and Time 30.
                    int count26 = rint();
                    for (int c26 = 0; c26 < count26; c26++)
                    {
                        itemc14.BattleList.Add(rint());
                    }
                    // Time is read only after the whole BattleList, so it sits after the nested
                    // block in the stream.
                    itemc14.Time = rint();
                    item.PathNodeList.Add(itemc14);
                }
                // Fighting is the last value of each guard record.
                item.Fighting = rint();
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Writes NPC guard records to match LoadSource_NPCGuardSource, including the nested count
        /// prefix for each node's BattleList.
        /// </summary>
        public Byte[] SaveSource_NPCGuardSource(List<NPCGuardSource> sourcelist)
        {
            Reset();
            buff = new Byte[12582912];

            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                NPCGuardSource source = sourcelist[i];
                write(source.SourceVersion);
                write(source.NPCGuardID);
                write(source.Name);
                write(source.NPCID);
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count11 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count11; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // Type is written as an int between the TextList and PathNodeList blocks.
                write((int)source.Type);
                if (source.PathNodeList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count14 = source.PathNodeList.Count;
                    write(source.PathNodeList.Count);
                    for (int n = 0; n < count14; n++)
                    {
                        // For each node the order is Tag, BattleList count, the BattleList ints,
                        // then Time. A null BattleList writes only 0, and Time still follows it.
                        NPCGuardNode value = source.PathNodeList[n];
                        write(value.Tag);
                        if (value.BattleList == null)
                        {
                            write((int)0);
                        }
                        else
                        {
                            int count26 = value.BattleList.Count;
                            write(value.BattleList.Count);
                            // A separate index o is used because n is the index of the enclosing
                            // node loop.
                            for (int o = 0; o < count26; o++)
                            {
                                int value2 = value.BattleList[o];
                                write(value2);
                            }
                        }
                        write(value.Time);
                    }
                }
                // Fighting is written after all path nodes, matching the loader's final read.
                write(source.Fighting);
            }
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }
        #endregion
        #region NPCSource

        /// <summary>
        /// Rebuilds NPC records. This is the longest layout in the file, with many scalars between
        /// five counted lists. Each value must be read in the order SaveSource_NPCSource writes it.
        /// </summary>
        public List<NPCSource> LoadSource_NPCSource(Byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<NPCSource> list = new List<NPCSource>();
            int count = rint();
            for (int i = 0; i < count; i++)
            {
                NPCSource item = null;
                // The header is SourceVersion, NPCID, Name and MobID, so the fourth value is an
                // int, not a string.
                item = new NPCSource
                {
                    SourceVersion = rint(),
                    NPCID = rint(),
                    Name = rstring(),
                    MobID = rint(),
                    TextList = new List<Destiny.Framework.TagText>(),
                };
                int count12 = rint();
                for (int c12 = 0; c12 < count12; c12++)
                {
                    Destiny.Framework.TagText itemc12 = null;
                    itemc12 = new Destiny.Framework.TagText
                    {
                        Tag = rstring(),
                        Text = rstring(),
                    };
                    item.TextList.Add(itemc12);
                }
                // NPC records reuse the four-value MobSound entry layout used by mob records.
                item.MobSoundList = new List<MobSound>();
                int count13 = rint();
                for (int c13 = 0; c13 < count13; c13++)
                {
                    MobSound itemc13 = null;
                    itemc13 = new MobSound
                    {
                        Type = (SoundTriggerType)rint(),
                        ToMobID = rint(),
                        SoundID = rstring(),
                        Param = rstring(),
                    };
                    item.MobSoundList.Add(itemc13);
                }
                // This run mixes ints, strings and floats. For example,
                // RequireCompleteObjectiveHidden is a string between two int quest fields, so the
                // save side must write it as a string at that point.
                item.Type = (NPCType)rint();
                item.TagName = rstring();
                item.TownID = rint();
                item.ZoneID = rint();
                item.RequireAcceptQuestVisible = rint();
                item.RequireCompleteQuestHidden = rint();
                item.RequireAcceptQuestHidden = rint();
                item.RequireCompleteObjectiveHidden = rstring();
                item.ScaleRadio = rfloat();
                item.Rotation = rfloat();
                item.RequireCompleteQuestVisible = rint();
                item.TransportZoneID = rint();
                item.TransportTagName = rstring();
                item.CopyChapterID = rint();
                item.SelectRangeModify = rfloat();
                // StartDramaList and EndDramaList share one five-value entry layout and are read
                // back to back.
                item.StartDramaList = new List<AreaNPCDrama>();
                int count22 = rint();
                for (int c22 = 0; c22 < count22; c22++)
                {
                    AreaNPCDrama itemc22 = null;
                    itemc22 = new AreaNPCDrama
                    {
                        PlayOrder = rint(),
                        DramaType = (AreaDramaType)rint(),
                        Param1 = rstring(),
                        Param2 = rstring(),
                        Param3 = rstring(),
                    };
                    item.StartDramaList.Add(itemc22);
                }
                // EndDramaList's count is read right after the last StartDramaList entry.
                item.EndDramaList = new List<AreaNPCDrama>();
                int count23 = rint();
                for (int c23 = 0; c23 < count23; c23++)
                {
                    AreaNPCDrama itemc23 = null;
                    itemc23 = new AreaNPCDrama
                    {
                        PlayOrder = rint(),
                        DramaType = (AreaDramaType)rint(),
                        Param1 = rstring(),
                        Param2 = rstring(),
                        Param3 = rstring(),
                    };
                    item.EndDramaList.Add(itemc23);
                }
                // TransportTownID and IsRedNameShow sit between the drama lists and
                // NormalTalkList.
                item.TransportTownID = rint();
                item.IsRedNameShow = rbool();
                item.NormalTalkList = new List<NPCNormalTalk>();
                int count26 = rint();
                for (int c26 = 0; c26 < count26; c26++)
                {
                    NPCNormalTalk itemc26 = null;
                    // Each talk entry stores QuestID as a string, followed by an enum int.
                    itemc26 = new NPCNormalTalk
                    {
                        QuestID = rstring(),
                        Type = (NPCNormalQuestType)rint(),
                    };
                    item.NormalTalkList.Add(itemc26);
                }
                // A string and a bool close each NPC record.
                item.RequireCompleteQuestObjectiveShow = rstring();
                item.IsNPCTurnDisable = rbool();
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Writes NPC records to match LoadSource_NPCSource, with null nested lists written as
        /// count 0.
        /// </summary>
        public Byte[] SaveSource_NPCSource(List<NPCSource> sourcelist)
        {
            Reset();
            buff = new Byte[12582912];

            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                NPCSource source = sourcelist[i];
                write(source.SourceVersion);
                write(source.NPCID);
                write(source.Name);
                write(source.MobID);
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count12 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count12; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                if (source.MobSoundList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count13 = source.MobSoundList.Count;
                    write(source.MobSoundList.Count);
                    for (int n = 0; n < count13; n++)
                    {
                        MobSound value = source.MobSoundList[n];
                        write((int)value.Type);
                        write(value.ToMobID);
                        write(value.SoundID);
                        write(value.Param);
                    }
                }
                // The scalar run starts with Type as an int. Its order and types must line up with
                // the loader's reads from item.Type through SelectRangeModify.
                write((int)source.Type);
                write(source.TagName);
                write(source.TownID);
                write(source.ZoneID);
                write(source.RequireAcceptQuestVisible);
                write(source.RequireCompleteQuestHidden);
                write(source.RequireAcceptQuestHidden);
                write(source.RequireCompleteObjectiveHidden);
                write(source.ScaleRadio);
                write(source.Rotation);
                write(source.RequireCompleteQuestVisible);
                write(source.TransportZoneID);
                write(source.TransportTagName);
                write(source.CopyChapterID);
                write(source.SelectRangeModify);
                // Each drama entry is written as PlayOrder, DramaType as an int, then the three
                // Param strings.
                if (source.StartDramaList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count22 = source.StartDramaList.Count;
                    write(source.StartDramaList.Count);
                    for (int n = 0; n < count22; n++)
                    {
                        AreaNPCDrama value = source.StartDramaList[n];
                        write(value.PlayOrder);
                        write((int)value.DramaType);
                        write(value.Param1);
                        write(value.Param2);
                        write(value.Param3);
                    }
                }
                if (source.EndDramaList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count23 = source.EndDramaList.Count;
                    write(source.EndDramaList.Count);
                    for (int n = 0; n < count23; n++)
                    {
                        AreaNPCDrama value = source.EndDramaList[n];
                        write(value.PlayOrder);
                        write((int)value.DramaType);
                        write(value.Param1);
                        write(value.Param2);
                        write(value.Param3);
                    }
                }
                // These two scalars come before the NormalTalkList block, matching the loader.
                write(source.TransportTownID);
                write(source.IsRedNameShow);
                if (source.NormalTalkList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count26 = source.NormalTalkList.Count;
                    write(source.NormalTalkList.Count);
                    for (int n = 0; n < count26; n++)
                    {
                        // QuestID is written before Type, which is the reverse of the enum-first
                        // order used by most other entries here.
                        NPCNormalTalk value = source.NormalTalkList[n];
                        write(value.QuestID);
                        write((int)value.Type);
                    }
                }
                // These two values end each NPC record in the stream.
                write(source.RequireCompleteQuestObjectiveShow);
                write(source.IsNPCTurnDisable);
            }
            // Only the written prefix of buff is returned.
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }
        #endregion
        #region NoticeSource

        /// <summary>
        /// Rebuilds notice records. Time values are read as plain strings and are not parsed in
        /// this method.
        /// </summary>
        public List<NoticeSource> LoadSource_NoticeSource(Byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<NoticeSource> list = new List<NoticeSource>();
            int count = rint();
            for (int i = 0; i < count; i++)
            {
                NoticeSource item = null;
                // The header is SourceVersion, NoticeID and Name, followed directly by the
                // TextList count.
                item = new NoticeSource
                {
                    SourceVersion = rint(),
                    NoticeID = rint(),
                    Name = rstring(),
                    TextList = new List<Destiny.Framework.TagText>(),
                };
                int count11 = rint();
                for (int c11 = 0; c11 < count11; c11++)
                {
                    Destiny.Framework.TagText itemc11 = null;
                    itemc11 = new Destiny.Framework.TagText
                    {
                        Tag = rstring(),
                        Text = rstring(),
                    };
                    item.TextList.Add(itemc11);
                }
                // ImgPath and the two time strings are read in a fixed order between TextList and
                // RedirectionList.
                item.ImgPath = rstring();
                item.StartTimeStr = rstring();
                item.EndTimeStr = rstring();
                item.RedirectionList = new List<Redirection>();
                int count15 = rint();
                for (int c15 = 0; c15 < count15; c15++)
                {
                    Redirection itemc15 = null;
                    // Each redirection entry is an enum int followed by ID as a string.
                    itemc15 = new Redirection
                    {
                        Type = (RedirectionType)rint(),
                        ID = rstring(),
                    };
                    item.RedirectionList.Add(itemc15);
                }
                // Type sits between RedirectionList and HideEventList.
                item.Type = (NoticeType)rint();
                item.HideEventList = new List<NoticeHideEvent>();
                int count18 = rint();
                for (int c18 = 0; c18 < count18; c18++)
                {
                    NoticeHideEvent itemc18 = null;
                    // Each hide event entry is a pair: an enum int, then an int Value.
                    itemc18 = new NoticeHideEvent
                    {
                        Type = (NoticeHideType)rint(),
                        Value = rint(),
                    };
                    item.HideEventList.Add(itemc18);
                }
                // HideEventList is the last block, so a notice record ends with its final hide
                // event, or with a count of 0 if it has none.
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Writes notice records in the exact order that LoadSource_NoticeSource reads them.
        /// </summary>
        public Byte[] SaveSource_NoticeSource(List<NoticeSource> sourcelist)
        {
            Reset();
            buff = new Byte[12582912];

            int count = sourcelist.Count;
            write(count);
            for (int i = 0; i < count; i++)
            {
                NoticeSource source = sourcelist[i];
                write(source.SourceVersion);
                write(source.NoticeID);
                write(source.Name);
                if (source.TextList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count11 = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int n = 0; n < count11; n++)
                    {
                        Destiny.Framework.TagText value = source.TextList[n];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // These three strings follow TextList. StartTimeStr and EndTimeStr are written as
                // given, with no formatting applied.
                write(source.ImgPath);
                write(source.StartTimeStr);
                write(source.EndTimeStr);
                // A null RedirectionList is written as 0 and comes back as an empty list.
                if (source.RedirectionList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count15 = source.RedirectionList.Count;
                    write(source.RedirectionList.Count);
                    for (int n = 0; n < count15; n++)
                    {
                        Redirection value = source.RedirectionList[n];
                        write((int)value.Type);
                        write(value.ID);
                    }
                }
                // Type is cast to int, and HideEventList is then the final block of each record.
                write((int)source.Type);
                if (source.HideEventList == null)
                {
                    write((int)0);
                }
                else
                {
                    int count18 = source.HideEventList.Count;
                    write(source.HideEventList.Count);
                    for (int n = 0; n < count18; n++)
                    {
                        NoticeHideEvent value = source.HideEventList[n];
                        write((int)value.Type);
                        write(value.Value);
                    }
                }
            }
            // The result holds every record up to the last hide event written, trimmed from the
            // fixed working buffer.
            Byte[] result = new Byte[pos];
            Buffer.BlockCopy(buff, 0, result, 0, pos);
            return result;
        }
        #endregion
    }
}
