/*
 * Converts lists of ten record types (smithy, sound config, sound, special activity collection,
 * special activity, special shop, stone group, stone, story and system lock) to and from a flat
 * binary form, with one LoadSource_ and one SaveSource_ method per type. Every method first calls
 * Reset and then works through the shared buff and pos fields, reading with rint, rstring, rbool
 * and rfloat or writing with the write overloads. Each payload starts with a record count, and
 * each record's fields follow in a fixed order, with every nested list written as a count followed
 * by its items. A Load method can only decode bytes whose layout matches the Save method for the
 * same type. Because buff and pos are instance state, calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
        /// <summary>
        /// Rebuilds SmithySource records from buf. It reads the record count, then for each record
        /// it reads five scalar fields and four count-prefixed lists, in exactly the order
        /// SaveSource_SmithySource writes them.
        /// </summary>
        public List<SmithySource> LoadSource_SmithySource(byte[] buf)
        {
            // Reset runs before buff and pos are assigned, so whatever Reset does to those fields
            // is overridden by the two assignments that follow.
            this.Reset();
            this.buff = buf;
            // Reading starts at offset zero, so the first value read is the record count that the
            // Save method writes first.
            this.pos = 0;
            List<SmithySource> re = new List<SmithySource>();
            // The loop runs count times. A count of zero or a negative count leaves it unrun and
            // returns an empty list, not null.
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                // entry starts as null but the inner block always assigns it before re.Add, so the
                // result never contains null records.
                SmithySource entry = null;
                {
                    SmithySource source = new SmithySource();
                    // The field order from here down is the wire layout. Moving, adding or
                    // removing a read here without the matching change in SaveSource_SmithySource
                    // shifts every later value and misreads the rest of the buffer.
                    source.SourceVersion = this.rint();
                    source.SmithyID = this.rint();
                    source.Name = this.rstring();
                    source.ShopRefreshTime = this.rint();
                    source.ShopRefreshCost = this.rint();
                    // Each list is created even when its count is zero, so loaded records never
                    // carry a null list, even when the saved record had one.
                    source.TextList = new List<Destiny.Framework.TagText>();
                    // Each nested list is preceded by its own count, read just before its items.
                    // For example, a count of 2 followed by two Tag/Text string pairs yields two
                    // TagText entries.
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    source.ShopGroupList = new List<int>();
                    int groupCount = this.rint();
                    for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                    {
                        // Shop group entries are bare ints with no per-item structure, so a count
                        // of 2 followed by 3 and 7 gives ShopGroupList {3, 7}.
                        source.ShopGroupList.Add(this.rint());
                    }
                    source.ReserveItemList = new List<ReserveItem>();
                    int reserveCount = this.rint();
                    for (int reserveIndex = 0; reserveIndex < reserveCount; reserveIndex++)
                    {
                        ReserveItem reserveEntry = null;
                        {
                            ReserveItem reserve = new ReserveItem();
                            reserve.ItemID = this.rint();
                            reserve.Duration = this.rint();
                            // The int is cast to GameValueType without any range check. C# accepts
                            // any int in an enum cast, so an unknown stored value comes through as
                            // an unnamed enum value.
                            reserve.CostType = (GameValueType)this.rint();
                            reserve.CostValue = this.rint();
                            reserve.DropGroupID = this.rint();
                            // Booleans are read with rbool, which pairs with the write(bool)
                            // overload that the Save side picks for IsSpecial and ForbidFast.
                            reserve.IsSpecial = this.rbool();
                            reserve.UseNumber = this.rint();
                            reserve.ForbidFast = this.rbool();
                            reserveEntry = reserve;
                        }
                        source.ReserveItemList.Add(reserveEntry);
                    }
                    // The queue list is the last part of a smithy record, so the next record's
                    // SourceVersion begins right after the final RequireTechID.
                    source.QueueList = new List<SystemQueueConfig>();
                    int queueCount = this.rint();
                    for (int queueIndex = 0; queueIndex < queueCount; queueIndex++)
                    {
                        SystemQueueConfig queueEntry = null;
                        {
                            SystemQueueConfig queue = new SystemQueueConfig();
                            queue.Order = this.rint();
                            queue.RequireLevel = this.rint();
                            queue.RMB = this.rint();
                            queue.RequireTechID = this.rint();
                            queueEntry = queue;
                        }
                        source.QueueList.Add(queueEntry);
                    }
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SmithySource records into a new byte array whose layout LoadSource_SmithySource
        /// reads back. Writing a record with TextList null, ShopGroupList {3, 7}, an empty
        /// ReserveItemList and QueueList null emits the five scalar fields and then 0, 2, 3, 7, 0,
        /// 0.
        /// </summary>
        public byte[] SaveSource_SmithySource(List<SmithySource> sourcelist)
        {
            this.Reset();
            // A new 12 MiB (12 × 1024 × 1024 bytes) scratch buffer is allocated on every call.
            // Only the part that was written is returned.
            this.buff = new byte[12582912];
            // The count comes straight from sourcelist.Count, so a null sourcelist throws here,
            // and a null element throws when its first field is read.
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SmithySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SmithyID);
                this.write(source.Name);
                this.write(source.ShopRefreshTime);
                this.write(source.ShopRefreshCost);
                // A null list is written as count 0. It loads back as an empty list, so null and
                // empty cannot be told apart after a round trip.
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    // The count is taken once and written before the items, so the loader knows
                    // how many entries to read. Changing the list during the loop would break that
                    // pairing.
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                if (source.ShopGroupList == null)
                {
                    this.write(0);
                }
                else
                {
                    int groupCount = source.ShopGroupList.Count;
                    this.write(source.ShopGroupList.Count);
                    for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                    {
                        this.write(source.ShopGroupList[groupIndex]);
                    }
                }

                if (source.ReserveItemList == null)
                {
                    this.write(0);
                }
                else
                {
                    int reserveCount = source.ReserveItemList.Count;
                    this.write(source.ReserveItemList.Count);
                    for (int reserveIndex = 0; reserveIndex < reserveCount; reserveIndex++)
                    {
                        ReserveItem reserve = source.ReserveItemList[reserveIndex];
                        this.write(reserve.ItemID);
                        this.write(reserve.Duration);
                        // CostType is cast to int so the int overload of write is chosen, matching
                        // the int read and cast in the loader.
                        this.write((int)reserve.CostType);
                        this.write(reserve.CostValue);
                        this.write(reserve.DropGroupID);
                        // Which write overload runs depends on the field's static type. Changing
                        // IsSpecial or ForbidFast to another type would change the bytes written
                        // and break the loader.
                        this.write(reserve.IsSpecial);
                        this.write(reserve.UseNumber);
                        this.write(reserve.ForbidFast);
                    }
                }

                if (source.QueueList == null)
                {
                    this.write(0);
                }
                else
                {
                    int queueCount = source.QueueList.Count;
                    this.write(source.QueueList.Count);
                    for (int queueIndex = 0; queueIndex < queueCount; queueIndex++)
                    {
                        SystemQueueConfig queue = source.QueueList[queueIndex];
                        this.write(queue.Order);
                        this.write(queue.RequireLevel);
                        this.write(queue.RMB);
                        this.write(queue.RequireTechID);
                    }
                }
            }
            // The result length is the final pos, so the array holds exactly the bytes written and
            // none of the unused scratch space.
            var re = new byte[this.pos];
            // BlockCopy copies the first pos bytes from buff into re, starting at offset zero in
            // both arrays.
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SoundConfigSource records. Each record has three scalar fields followed by two
        /// count-prefixed lists, the trigger configs and then the battle map configs.
        /// </summary>
        public List<SoundConfigSource> LoadSource_SoundConfigSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SoundConfigSource> re = new List<SoundConfigSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SoundConfigSource entry = null;
                {
                    // SourceVersion, SoundConfigID and Name come first, in the same order as the
                    // first three writes in SaveSource_SoundConfigSource.
                    SoundConfigSource source = new SoundConfigSource();
                    source.SourceVersion = this.rint();
                    source.SoundConfigID = this.rint();
                    source.Name = this.rstring();
                    source.ConfigList = new List<SoundConfig>();
                    int configCount = this.rint();
                    for (int configIndex = 0; configIndex < configCount; configIndex++)
                    {
                        SoundConfig configEntry = null;
                        {
                            SoundConfig config = new SoundConfig();
                            // Each trigger config is read as an int type, an int sound ID and a
                            // string parameter. The int is cast to SoundTriggerType without a
                            // range check.
                            config.Type = (SoundTriggerType)this.rint();
                            config.SoundID = this.rint();
                            config.Param = this.rstring();
                            configEntry = config;
                        }
                        source.ConfigList.Add(configEntry);
                    }
                    // The battle map list follows right after the last trigger config, so a wrong
                    // trigger count would shift the start of this list.
                    source.BattleMapConfigList = new List<BattleMapSoundConfig>();
                    int mapCount = this.rint();
                    for (int mapIndex = 0; mapIndex < mapCount; mapIndex++)
                    {
                        BattleMapSoundConfig mapEntry = null;
                        {
                            BattleMapSoundConfig mapConfig = new BattleMapSoundConfig();
                            // Each battle map entry is read as a path string and then a sound ID,
                            // which is the reverse of the trigger config order, where the int type
                            // comes first.
                            mapConfig.MapPath = this.rstring();
                            mapConfig.SoundID = this.rint();
                            mapEntry = mapConfig;
                        }
                        source.BattleMapConfigList.Add(mapEntry);
                    }
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SoundConfigSource records in the layout LoadSource_SoundConfigSource expects.
        /// Each nested list gets a count and then its entries, and a null list is written as count
        /// 0.
        /// </summary>
        public byte[] SaveSource_SoundConfigSource(List<SoundConfigSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SoundConfigSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SoundConfigID);
                this.write(source.Name);
                // A null ConfigList writes only 0, so the loader immediately moves on to the
                // battle map count.
                if (source.ConfigList == null)
                {
                    this.write(0);
                }
                else
                {
                    int configCount = source.ConfigList.Count;
                    this.write(source.ConfigList.Count);
                    for (int configIndex = 0; configIndex < configCount; configIndex++)
                    {
                        SoundConfig config = source.ConfigList[configIndex];
                        // The trigger type is written as an int, which pairs with the enum cast on
                        // load.
                        this.write((int)config.Type);
                        this.write(config.SoundID);
                        this.write(config.Param);
                    }
                }

                // The same null-as-zero rule applies to BattleMapConfigList. It loads back as an
                // empty list.
                if (source.BattleMapConfigList == null)
                {
                    this.write(0);
                }
                else
                {
                    int mapCount = source.BattleMapConfigList.Count;
                    this.write(source.BattleMapConfigList.Count);
                    for (int mapIndex = 0; mapIndex < mapCount; mapIndex++)
                    {
                        BattleMapSoundConfig mapConfig = source.BattleMapConfigList[mapIndex];
                        // The path string goes before the sound ID, which must stay in step with
                        // the reads in the loader.
                        this.write(mapConfig.MapPath);
                        this.write(mapConfig.SoundID);
                    }
                }
            }
            // The output is trimmed to pos bytes, as in the other Save methods.
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SoundSource records, which have no nested lists. Each record is eight values
        /// read in a fixed order: version, ID, four strings split around IsLoop and Volume, then
        /// the two cue strings.
        /// </summary>
        public List<SoundSource> LoadSource_SoundSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SoundSource> re = new List<SoundSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SoundSource entry = null;
                {
                    SoundSource source = new SoundSource();
                    source.SourceVersion = this.rint();
                    source.SoundID = this.rint();
                    source.Name = this.rstring();
                    source.SoundPath = this.rstring();
                    // IsLoop is read as a bool between SoundPath and Volume. Its position must
                    // match the write order in SaveSource_SoundSource.
                    source.IsLoop = this.rbool();
                    source.Volume = this.rint();
                    // CueSheet and CueName are the last two values of a record, so the next
                    // record's SourceVersion follows them directly.
                    source.CueSheet = this.rstring();
                    source.CueName = this.rstring();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SoundSource records as eight values each, in the order LoadSource_SoundSource
        /// reads them. There are no count prefixes inside a record because none of its fields is a
        /// list.
        /// </summary>
        public byte[] SaveSource_SoundSource(List<SoundSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SoundSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SoundID);
                this.write(source.Name);
                this.write(source.SoundPath);
                // IsLoop goes through the bool write overload, and Volume through the int one.
                // Swapping these two lines would make the loader misread both values.
                this.write(source.IsLoop);
                this.write(source.Volume);
                this.write(source.CueSheet);
                this.write(source.CueName);
            }
            // The result length equals the number of bytes written for the record count and all
            // records.
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SpecialActivityCollectionSource records. Unlike the smithy layout, scalar
        /// fields are placed between the lists: Icon and BackgroudImage after TextList, ShopID
        /// between the activity and shop lists, and ExchangeItemID at the end.
        /// </summary>
        public List<SpecialActivityCollectionSource> LoadSource_SpecialActivityCollectionSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SpecialActivityCollectionSource> re = new List<SpecialActivityCollectionSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SpecialActivityCollectionSource entry = null;
                {
                    SpecialActivityCollectionSource source = new SpecialActivityCollectionSource();
                    source.SourceVersion = this.rint();
                    source.SpecialActivityCollectionID = this.rint();
                    source.Name = this.rstring();
                    source.TextList = new List<Destiny.Framework.TagText>();
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    // Icon and BackgroudImage come right after the text entries, so their position
                    // depends on the text count being read correctly.
                    source.Icon = this.rstring();
                    source.BackgroudImage = this.rstring();
                    source.SpecialActivityList = new List<int>();
                    int activityCount = this.rint();
                    for (int activityIndex = 0; activityIndex < activityCount; activityIndex++)
                    {
                        // The activity list holds bare ints. A count of 3 followed by 10, 11 and
                        // 12 gives SpecialActivityList {10, 11, 12}.
                        source.SpecialActivityList.Add(this.rint());
                    }
                    // ShopID is a single int placed between the two int lists. It is not part of
                    // either list.
                    source.ShopID = this.rint();
                    source.SpecialShopList = new List<int>();
                    int shopCount = this.rint();
                    for (int shopIndex = 0; shopIndex < shopCount; shopIndex++)
                    {
                        source.SpecialShopList.Add(this.rint());
                    }
                    // ExchangeItemID is the last value of a record. The next record, if any,
                    // starts right after it.
                    source.ExchangeItemID = this.rint();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SpecialActivityCollectionSource records, placing the scalar fields between the
        /// lists in the same spots as LoadSource_SpecialActivityCollectionSource. Each list is
        /// written as a count and then its items, with null written as 0.
        /// </summary>
        public byte[] SaveSource_SpecialActivityCollectionSource(List<SpecialActivityCollectionSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SpecialActivityCollectionSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SpecialActivityCollectionID);
                this.write(source.Name);
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                // These two strings are written after the text block. Writing them before it would
                // make the loader read them as the text count.
                this.write(source.Icon);
                this.write(source.BackgroudImage);
                // A null SpecialActivityList writes 0, and ShopID follows straight after.
                if (source.SpecialActivityList == null)
                {
                    this.write(0);
                }
                else
                {
                    int activityCount = source.SpecialActivityList.Count;
                    this.write(source.SpecialActivityList.Count);
                    for (int activityIndex = 0; activityIndex < activityCount; activityIndex++)
                    {
                        this.write(source.SpecialActivityList[activityIndex]);
                    }
                }

                // ShopID is written after the activity list and before the shop list, matching the
                // loader's order.
                this.write(source.ShopID);
                if (source.SpecialShopList == null)
                {
                    this.write(0);
                }
                else
                {
                    int shopCount = source.SpecialShopList.Count;
                    this.write(source.SpecialShopList.Count);
                    for (int shopIndex = 0; shopIndex < shopCount; shopIndex++)
                    {
                        this.write(source.SpecialShopList[shopIndex]);
                    }
                }

                // ExchangeItemID closes each record in the output.
                this.write(source.ExchangeItemID);
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SpecialActivitySource records. Each record has three scalars, four
        /// count-prefixed lists (texts, objectives, groups and effects, where each effect carries
        /// its own inner list of strings) and seven trailing scalars.
        /// </summary>
        public List<SpecialActivitySource> LoadSource_SpecialActivitySource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SpecialActivitySource> re = new List<SpecialActivitySource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SpecialActivitySource entry = null;
                {
                    SpecialActivitySource source = new SpecialActivitySource();
                    source.SourceVersion = this.rint();
                    source.SpecialActivityID = this.rint();
                    source.Name = this.rstring();
                    source.TextList = new List<Destiny.Framework.TagText>();
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    source.ObjectiveList = new List<Objective>();
                    int objectiveCount = this.rint();
                    for (int objectiveIndex = 0; objectiveIndex < objectiveCount; objectiveIndex++)
                    {
                        Objective objectiveEntry = null;
                        {
                            Objective objective = new Objective();
                            objective.Group = this.rint();
                            // Each objective is read as six values: the group int, the trigger
                            // type cast to ObjectiveTriggerType, the trigger value, the code
                            // string, the max status and the parameter string.
                            objective.TriggerType = (ObjectiveTriggerType)this.rint();
                            objective.TriggerValue = this.rint();
                            objective.Code = this.rstring();
                            objective.MaxStatus = this.rint();
                            objective.Param = this.rstring();
                            objectiveEntry = objective;
                        }
                        source.ObjectiveList.Add(objectiveEntry);
                    }
                    source.GroupList = new List<SpecialActivityGroup>();
                    int groupCount = this.rint();
                    for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                    {
                        SpecialActivityGroup groupEntry = null;
                        {
                            // Each group entry is three ints, read in the order Group, RewardID,
                            // RankSize.
                            SpecialActivityGroup activityGroup = new SpecialActivityGroup();
                            activityGroup.Group = this.rint();
                            activityGroup.RewardID = this.rint();
                            activityGroup.RankSize = this.rint();
                            groupEntry = activityGroup;
                        }
                        source.GroupList.Add(groupEntry);
                    }
                    source.EffectList = new List<Destiny.Framework.GameEffect>();
                    int effectCount = this.rint();
                    for (int effectIndex = 0; effectIndex < effectCount; effectIndex++)
                    {
                        Destiny.Framework.GameEffect effectEntry = null;
                        {
                            Destiny.Framework.GameEffect effect = new Destiny.Framework.GameEffect();
                            effect.Group = this.rint();
                            effect.Order = this.rint();
                            effect.EffectID = this.rint();
                            // EffectValues is a list nested inside each effect, with its own count
                            // read after EffectID. For example, an effect stored as 1, 2, 5, then
                            // a count of 2 and two strings, gets Group 1, Order 2, EffectID 5 and
                            // two values.
                            effect.EffectValues = new List<string>();
                            int valueCount = this.rint();
                            for (int valueIndex = 0; valueIndex < valueCount; valueIndex++)
                            {
                                effect.EffectValues.Add(this.rstring());
                            }
                            effectEntry = effect;
                        }
                        source.EffectList.Add(effectEntry);
                    }
                    // Seven scalars follow the effect list, with bools, ints, an enum and a string
                    // mixed together. Their order must mirror the tail of
                    // SaveSource_SpecialActivitySource.
                    source.IsRepeatable = this.rbool();
                    source.MaxRewardNumber = this.rint();
                    source.IsDisplay = this.rbool();
                    // The activity type is read as an int and cast to SpecialActivityType without
                    // a range check.
                    source.Type = (SpecialActivityType)this.rint();
                    source.AutoReward = this.rbool();
                    source.Icon = this.rstring();
                    source.IsFromCollection = this.rbool();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SpecialActivitySource records in the layout LoadSource_SpecialActivitySource
        /// reads, including a nested count-prefixed string list inside each effect.
        /// </summary>
        public byte[] SaveSource_SpecialActivitySource(List<SpecialActivitySource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SpecialActivitySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SpecialActivityID);
                this.write(source.Name);
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                // A null ObjectiveList is written as 0. Otherwise each objective is written as six
                // values, with the trigger type cast to int.
                if (source.ObjectiveList == null)
                {
                    this.write(0);
                }
                else
                {
                    int objectiveCount = source.ObjectiveList.Count;
                    this.write(source.ObjectiveList.Count);
                    for (int objectiveIndex = 0; objectiveIndex < objectiveCount; objectiveIndex++)
                    {
                        Objective objective = source.ObjectiveList[objectiveIndex];
                        this.write(objective.Group);
                        this.write((int)objective.TriggerType);
                        this.write(objective.TriggerValue);
                        this.write(objective.Code);
                        this.write(objective.MaxStatus);
                        this.write(objective.Param);
                    }
                }

                // Group entries are written as three ints each, in the same order the loader reads
                // them.
                if (source.GroupList == null)
                {
                    this.write(0);
                }
                else
                {
                    int groupCount = source.GroupList.Count;
                    this.write(source.GroupList.Count);
                    for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                    {
                        SpecialActivityGroup activityGroup = source.GroupList[groupIndex];
                        this.write(activityGroup.Group);
                        this.write(activityGroup.RewardID);
                        this.write(activityGroup.RankSize);
                    }
                }

                // Effects hold a second level of nesting. Each effect writes Group, Order and
                // EffectID, and then a count and its value strings.
                if (source.EffectList == null)
                {
                    this.write(0);
                }
                else
                {
                    int effectCount = source.EffectList.Count;
                    this.write(source.EffectList.Count);
                    for (int effectIndex = 0; effectIndex < effectCount; effectIndex++)
                    {
                        Destiny.Framework.GameEffect effect = source.EffectList[effectIndex];
                        this.write(effect.Group);
                        this.write(effect.Order);
                        this.write(effect.EffectID);
                        // A null EffectValues inside an effect is also written as count 0. The
                        // loader turns it into an empty list on that effect.
                        if (effect.EffectValues == null)
                        {
                            this.write(0);
                        }
                        else
                        {
                            int valueCount = effect.EffectValues.Count;
                            this.write(effect.EffectValues.Count);
                            for (int valueIndex = 0; valueIndex < valueCount; valueIndex++)
                            {
                                this.write(effect.EffectValues[valueIndex]);
                            }
                        }
                    }
                }

                // The trailing scalars are written after the last effect, and Type is cast to int
                // to match the loader's enum cast.
                this.write(source.IsRepeatable);
                this.write(source.MaxRewardNumber);
                this.write(source.IsDisplay);
                this.write((int)source.Type);
                this.write(source.AutoReward);
                this.write(source.Icon);
                this.write(source.IsFromCollection);
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SpecialShopSource records. Cash is read with rfloat and is the only float in
        /// any layout here. The remaining fields are scalars, enums, strings and three
        /// count-prefixed lists (rewards, refresh values and display tabs).
        /// </summary>
        public List<SpecialShopSource> LoadSource_SpecialShopSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SpecialShopSource> re = new List<SpecialShopSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SpecialShopSource entry = null;
                {
                    SpecialShopSource source = new SpecialShopSource();
                    source.SourceVersion = this.rint();
                    source.SpecialShopID = this.rint();
                    source.Name = this.rstring();
                    source.TextList = new List<Destiny.Framework.TagText>();
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    // Cash is read with rfloat because the Save side passes a float to write.
                    // Changing Cash's type changes which overload runs and breaks the layout.
                    source.Cash = this.rfloat();
                    source.RewardList = new List<ItemReward>();
                    int rewardCount = this.rint();
                    for (int rewardIndex = 0; rewardIndex < rewardCount; rewardIndex++)
                    {
                        ItemReward rewardEntry = null;
                        {
                            ItemReward reward = new ItemReward();
                            // Each reward is four values: ItemID, Number, ValueType (cast from int
                            // to GameValueType) and Group.
                            reward.ItemID = this.rint();
                            reward.Number = this.rint();
                            reward.ValueType = (GameValueType)this.rint();
                            reward.Group = this.rint();
                            rewardEntry = reward;
                        }
                        source.RewardList.Add(rewardEntry);
                    }
                    source.ChargeIndex = this.rint();
                    // RefreshType and ShopTag are two enums stored as ints and cast back with no
                    // range check.
                    source.RefreshType = (SpecialShopRefreshType)this.rint();
                    source.ShopTag = (SpecialShopTag)this.rint();
                    // ShowTime, StartTime and EndTime are read as plain strings. No parsing
                    // happens here.
                    source.ShowTime = this.rstring();
                    source.StartTime = this.rstring();
                    source.EndTime = this.rstring();
                    source.MaxTimes = this.rint();
                    source.Icon = this.rstring();
                    // RefreshValue is a count-prefixed int list that comes right after Icon.
                    source.RefreshValue = new List<int>();
                    int refreshCount = this.rint();
                    for (int refreshIndex = 0; refreshIndex < refreshCount; refreshIndex++)
                    {
                        source.RefreshValue.Add(this.rint());
                    }
                    // Order sits between the two int lists, so a wrong RefreshValue count would
                    // make Order be read from the wrong place.
                    source.Order = this.rint();
                    source.DisplayTabs = new List<int>();
                    int tabCount = this.rint();
                    for (int tabIndex = 0; tabIndex < tabCount; tabIndex++)
                    {
                        source.DisplayTabs.Add(this.rint());
                    }
                    // The record ends with three bools and then the Rank int.
                    source.IsAdvance = this.rbool();
                    source.IsLimit = this.rbool();
                    source.IsHot = this.rbool();
                    source.Rank = this.rint();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SpecialShopSource records in the order LoadSource_SpecialShopSource reads them,
        /// with Cash written through the float overload and all enums cast to int.
        /// </summary>
        public byte[] SaveSource_SpecialShopSource(List<SpecialShopSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SpecialShopSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SpecialShopID);
                this.write(source.Name);
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                // Cash is a float, so the float overload of write is chosen, pairing with rfloat
                // on load.
                this.write(source.Cash);
                // A null RewardList is written as 0. Otherwise each reward is written as four
                // values, with ValueType cast to int.
                if (source.RewardList == null)
                {
                    this.write(0);
                }
                else
                {
                    int rewardCount = source.RewardList.Count;
                    this.write(source.RewardList.Count);
                    for (int rewardIndex = 0; rewardIndex < rewardCount; rewardIndex++)
                    {
                        ItemReward reward = source.RewardList[rewardIndex];
                        this.write(reward.ItemID);
                        this.write(reward.Number);
                        this.write((int)reward.ValueType);
                        this.write(reward.Group);
                    }
                }

                this.write(source.ChargeIndex);
                // The enum casts pick the int overload so that the loader's rint calls line up.
                this.write((int)source.RefreshType);
                this.write((int)source.ShopTag);
                this.write(source.ShowTime);
                this.write(source.StartTime);
                this.write(source.EndTime);
                this.write(source.MaxTimes);
                this.write(source.Icon);
                // A null RefreshValue writes 0, and Order follows immediately.
                if (source.RefreshValue == null)
                {
                    this.write(0);
                }
                else
                {
                    int refreshCount = source.RefreshValue.Count;
                    this.write(source.RefreshValue.Count);
                    for (int refreshIndex = 0; refreshIndex < refreshCount; refreshIndex++)
                    {
                        this.write(source.RefreshValue[refreshIndex]);
                    }
                }

                this.write(source.Order);
                // The same null-as-zero rule applies to DisplayTabs. It reloads as an empty list.
                if (source.DisplayTabs == null)
                {
                    this.write(0);
                }
                else
                {
                    int tabCount = source.DisplayTabs.Count;
                    this.write(source.DisplayTabs.Count);
                    for (int tabIndex = 0; tabIndex < tabCount; tabIndex++)
                    {
                        this.write(source.DisplayTabs[tabIndex]);
                    }
                }

                // The three bools and Rank close the record, in the order the loader expects.
                this.write(source.IsAdvance);
                this.write(source.IsLimit);
                this.write(source.IsHot);
                this.write(source.Rank);
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds StoneGroupSource records. Each record has three scalars and one count-prefixed
        /// list of stone entries.
        /// </summary>
        public List<StoneGroupSource> LoadSource_StoneGroupSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<StoneGroupSource> re = new List<StoneGroupSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                StoneGroupSource entry = null;
                {
                    StoneGroupSource source = new StoneGroupSource();
                    source.SourceVersion = this.rint();
                    source.StoneGroupID = this.rint();
                    source.Name = this.rstring();
                    source.StoneList = new List<RandomStone>();
                    int stoneCount = this.rint();
                    for (int stoneIndex = 0; stoneIndex < stoneCount; stoneIndex++)
                    {
                        RandomStone stoneEntry = null;
                        {
                            RandomStone stone = new RandomStone();
                            // Each stone entry is three ints, read in the order StoneID, Chance,
                            // Level. The values are stored as read and are not checked or
                            // normalized here.
                            stone.StoneID = this.rint();
                            stone.Chance = this.rint();
                            stone.Level = this.rint();
                            stoneEntry = stone;
                        }
                        source.StoneList.Add(stoneEntry);
                    }
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes StoneGroupSource records. Each record is written as version, ID and name, then
        /// the stone count, then three ints per stone.
        /// </summary>
        public byte[] SaveSource_StoneGroupSource(List<StoneGroupSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                StoneGroupSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.StoneGroupID);
                this.write(source.Name);
                // A null StoneList is written as 0 and reloads as an empty list.
                if (source.StoneList == null)
                {
                    this.write(0);
                }
                else
                {
                    int stoneCount = source.StoneList.Count;
                    this.write(source.StoneList.Count);
                    for (int stoneIndex = 0; stoneIndex < stoneCount; stoneIndex++)
                    {
                        RandomStone stone = source.StoneList[stoneIndex];
                        // The order StoneID, Chance, Level must match the reads in
                        // LoadSource_StoneGroupSource.
                        this.write(stone.StoneID);
                        this.write(stone.Chance);
                        this.write(stone.Level);
                    }
                }
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds StoneSource records. TextList sits after the first five fields, TraitList comes
        /// after ten more scalars, and ten final scalars follow it, with five enum fields cast from
        /// ints along the way.
        /// </summary>
        public List<StoneSource> LoadSource_StoneSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<StoneSource> re = new List<StoneSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                StoneSource entry = null;
                {
                    StoneSource source = new StoneSource();
                    source.SourceVersion = this.rint();
                    source.StoneID = this.rint();
                    source.Name = this.rstring();
                    source.Icon = this.rstring();
                    // Type is cast from int to StoneType, and Rarity, EffectType, GearType and
                    // TempType are handled the same way further down. None of these casts checks
                    // the range.
                    source.Type = (StoneType)this.rint();
                    source.TextList = new List<Destiny.Framework.TagText>();
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    // Ten scalar fields are read between the text list and the trait list. Their
                    // order has to match the Save side one for one.
                    source.AbilityID = this.rint();
                    source.Rarity = (Rarity)this.rint();
                    source.Cooldown = this.rint();
                    source.Fighting = this.rint();
                    source.EffectType = (StoneEffectType)this.rint();
                    source.DecomposeCoin = this.rint();
                    source.FragmentItemID = this.rint();
                    source.FragmentItemNumber = this.rint();
                    source.InnerCD = this.rint();
                    source.Chance = this.rint();
                    source.TraitList = new List<StoneTrait>();
                    int traitCount = this.rint();
                    for (int traitIndex = 0; traitIndex < traitCount; traitIndex++)
                    {
                        StoneTrait traitEntry = null;
                        {
                            StoneTrait trait = new StoneTrait();
                            // Each trait is read as an Order int and then two strings, the name
                            // and the text.
                            trait.Order = this.rint();
                            trait.TraitName = this.rstring();
                            trait.TraitText = this.rstring();
                            traitEntry = trait;
                        }
                        source.TraitList.Add(traitEntry);
                    }
                    // Ten scalar fields follow the trait list, ending with RootID. The single bool
                    // among them, HasPassive, comes just before TempType.
                    source.GearType = (StoneGearType)this.rint();
                    source.PetID = this.rint();
                    source.GainEnergy = this.rint();
                    source.SoundID = this.rint();
                    source.Order = this.rint();
                    source.AbilityLevelRatio = this.rint();
                    source.FirstUpgradeLevel = this.rint();
                    source.HasPassive = this.rbool();
                    source.TempType = (StoneTempType)this.rint();
                    source.RootID = this.rint();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes StoneSource records in the order LoadSource_StoneSource reads them, with every
        /// enum cast to int and both lists written with count prefixes.
        /// </summary>
        public byte[] SaveSource_StoneSource(List<StoneSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                StoneSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.StoneID);
                this.write(source.Name);
                this.write(source.Icon);
                // Type is cast to int here, and the same is done for Rarity, EffectType, GearType
                // and TempType, so each is written through the int overload.
                this.write((int)source.Type);
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                this.write(source.AbilityID);
                this.write((int)source.Rarity);
                this.write(source.Cooldown);
                this.write(source.Fighting);
                this.write((int)source.EffectType);
                this.write(source.DecomposeCoin);
                this.write(source.FragmentItemID);
                this.write(source.FragmentItemNumber);
                this.write(source.InnerCD);
                this.write(source.Chance);
                // A null TraitList is written as 0. Otherwise each trait is written as an Order
                // int and then the name and text strings.
                if (source.TraitList == null)
                {
                    this.write(0);
                }
                else
                {
                    int traitCount = source.TraitList.Count;
                    this.write(source.TraitList.Count);
                    for (int traitIndex = 0; traitIndex < traitCount; traitIndex++)
                    {
                        StoneTrait trait = source.TraitList[traitIndex];
                        this.write(trait.Order);
                        this.write(trait.TraitName);
                        this.write(trait.TraitText);
                    }
                }

                this.write((int)source.GearType);
                this.write(source.PetID);
                this.write(source.GainEnergy);
                this.write(source.SoundID);
                this.write(source.Order);
                this.write(source.AbilityLevelRatio);
                this.write(source.FirstUpgradeLevel);
                // HasPassive is the only bool in a stone record, and it uses the bool write
                // overload.
                this.write(source.HasPassive);
                this.write((int)source.TempType);
                // RootID is the last value of a record.
                this.write(source.RootID);
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds StorySource records. Each record has four scalars, a text list, the BattleID
        /// int, and a step list in which every step carries its own count-prefixed list of strings.
        /// </summary>
        public List<StorySource> LoadSource_StorySource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<StorySource> re = new List<StorySource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                StorySource entry = null;
                {
                    StorySource source = new StorySource();
                    source.SourceVersion = this.rint();
                    source.StoryID = this.rint();
                    // StoryExID is read right after StoryID, before Name. This is the only layout
                    // here with two IDs at its start.
                    source.StoryExID = this.rint();
                    source.Name = this.rstring();
                    source.TextList = new List<Destiny.Framework.TagText>();
                    int textCount = this.rint();
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText textEntry = null;
                        {
                            Destiny.Framework.TagText text = new Destiny.Framework.TagText();
                            text.Tag = this.rstring();
                            text.Text = this.rstring();
                            textEntry = text;
                        }
                        source.TextList.Add(textEntry);
                    }
                    // BattleID sits between the text list and the step list.
                    source.BattleID = this.rint();
                    source.StepList = new List<Step>();
                    int stepCount = this.rint();
                    for (int stepIndex = 0; stepIndex < stepCount; stepIndex++)
                    {
                        Step stepEntry = null;
                        {
                            Step step = new Step();
                            // Each step is read as a type int cast to StepType, a nested string
                            // list, a WithNext bool and a Comment string. For example, 2, a count
                            // of 1, one string, a bool and a string together make one step with a
                            // single ListData entry.
                            step.Type = (StepType)this.rint();
                            step.ListData = new List<string>();
                            int dataCount = this.rint();
                            for (int dataIndex = 0; dataIndex < dataCount; dataIndex++)
                            {
                                step.ListData.Add(this.rstring());
                            }
                            step.WithNext = this.rbool();
                            step.Comment = this.rstring();
                            stepEntry = step;
                        }
                        source.StepList.Add(stepEntry);
                    }
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes StorySource records in the layout LoadSource_StorySource reads, including a
        /// count-prefixed string list inside each step.
        /// </summary>
        public byte[] SaveSource_StorySource(List<StorySource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                StorySource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.StoryID);
                // StoryExID is written in second position after the version, matching the loader.
                this.write(source.StoryExID);
                this.write(source.Name);
                if (source.TextList == null)
                {
                    this.write(0);
                }
                else
                {
                    int textCount = source.TextList.Count;
                    this.write(source.TextList.Count);
                    for (int textIndex = 0; textIndex < textCount; textIndex++)
                    {
                        Destiny.Framework.TagText text = source.TextList[textIndex];
                        this.write(text.Tag);
                        this.write(text.Text);
                    }
                }

                this.write(source.BattleID);
                // A null StepList is written as 0. Otherwise each step is written as its type, its
                // data list, WithNext and Comment.
                if (source.StepList == null)
                {
                    this.write(0);
                }
                else
                {
                    int stepCount = source.StepList.Count;
                    this.write(source.StepList.Count);
                    for (int stepIndex = 0; stepIndex < stepCount; stepIndex++)
                    {
                        Step step = source.StepList[stepIndex];
                        this.write((int)step.Type);
                        // A null ListData inside a step is also written as count 0 and reloads as
                        // an empty list on that step.
                        if (step.ListData == null)
                        {
                            this.write(0);
                        }
                        else
                        {
                            int dataCount = step.ListData.Count;
                            this.write(step.ListData.Count);
                            for (int dataIndex = 0; dataIndex < dataCount; dataIndex++)
                            {
                                this.write(step.ListData[dataIndex]);
                            }
                        }

                        // WithNext and Comment come after the step's data list, so the loader
                        // reads them once the nested count has been used up.
                        this.write(step.WithNext);
                        this.write(step.Comment);
                    }
                }
            }
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }

        /// <summary>
        /// Rebuilds SystemLockSource records, which have no lists. Each record is nine values,
        /// including two enums cast from ints and a single bool.
        /// </summary>
        public List<SystemLockSource> LoadSource_SystemLockSource(byte[] buf)
        {
            this.Reset();
            this.buff = buf;
            this.pos = 0;
            List<SystemLockSource> re = new List<SystemLockSource>();
            int count = this.rint();
            for (int i = 0; i < count; i++)
            {
                SystemLockSource entry = null;
                {
                    SystemLockSource source = new SystemLockSource();
                    source.SourceVersion = this.rint();
                    source.SystemLockID = this.rint();
                    source.Name = this.rstring();
                    // Type and ConditionType are cast from ints to SystemType and
                    // SystemUnLockCondition with no range check.
                    source.Type = (SystemType)this.rint();
                    source.ConditionType = (SystemUnLockCondition)this.rint();
                    // ConditionParam is a raw string. It is not parsed or checked against
                    // ConditionType here.
                    source.ConditionParam = this.rstring();
                    source.Icon = this.rstring();
                    source.BtnGuide = this.rbool();
                    // Order is the last value of a record, and it follows the BtnGuide bool.
                    source.Order = this.rint();
                    entry = source;
                }
                re.Add(entry);
            }
            return re;
        }

        /// <summary>
        /// Encodes SystemLockSource records as nine values each, with both enums cast to int. No
        /// count prefixes appear inside a record.
        /// </summary>
        public byte[] SaveSource_SystemLockSource(List<SystemLockSource> sourcelist)
        {
            this.Reset();
            this.buff = new byte[12582912];
            int count = sourcelist.Count;
            this.write(count);
            for (int i = 0; i < count; i++)
            {
                SystemLockSource source = sourcelist[i];
                this.write(source.SourceVersion);
                this.write(source.SystemLockID);
                this.write(source.Name);
                // The enum casts to int keep the written layout in step with the rint reads in
                // LoadSource_SystemLockSource.
                this.write((int)source.Type);
                this.write((int)source.ConditionType);
                this.write(source.ConditionParam);
                this.write(source.Icon);
                this.write(source.BtnGuide);
                this.write(source.Order);
            }
            // Only the written part of the 12 MiB scratch buffer is copied out and returned.
            var re = new byte[this.pos];
            System.Buffer.BlockCopy(this.buff, 0, re, 0, this.pos);
            return re;
        }
    }
}
