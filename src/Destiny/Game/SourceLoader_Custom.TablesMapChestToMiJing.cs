/*
 * Converts lists of MapChest, Map, MealBuff, Meal, MiJingRoom, MijingMap and MiJing configuration
 * records to and from a flat byte stream. Every method first calls Reset and then works only
 * through the shared buff and pos fields, so one instance should run one call at a time. The Save
 * methods fill a fresh 12 MiB buffer with a record count followed by each record's fields in a
 * fixed order, prefix every nested list with its length, and return a copy trimmed to pos bytes.
 * The Load methods point buff at the caller's array, set pos to 0 and read the same sequence back,
 * so each field must sit at the same position in a Save method and its matching Load method.
 */
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    public partial class SourceLoader_Custom {
        /// <summary>
        /// Serializes the chest list as a record count, then per chest its scalars, its TextList,
        /// its reward values and its reward items, each list as a count followed by its entries. A
        /// null sourcelist fails at Count before anything is written.
        /// </summary>
        public byte[] SaveSource_MapChestSource(List<MapChestSource> sourcelist) {
            Reset();
            // Each call gets a new scratch buffer of 12 * 1024 * 1024 = 12,582,912 bytes, and only
            // its first pos bytes end up in the result.
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            // The leading count tells a reader how many records follow. An empty sourcelist
            // produces a result that holds only this count.
            write(cnt);
            for (int index = 0; index < cnt; index++) {
                // Records are written back to back with no separator or length per record, so a
                // reader finds where a record ends only by consuming its fields in exactly this
                // order.
                MapChestSource source = sourcelist[index];
                write(source.SourceVersion);
                write(source.MapChestID);
                write(source.Name);
                // A null TextList and an empty one both produce the same 0 count, so a reader
                // cannot tell them apart. Two tags would produce 2, then tag, text, tag, text.
                if (source.TextList == null) {
                    write(0);
                }
                else {
                    int cnt_TextList = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                        Destiny.Framework.TagText value = source.TextList[index_TextList];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // These scalar fields follow the whole TextList, so a wrong TextList count would
                // shift every one of them onto the wrong bytes.
                write(source.ZoneID);
                write(source.ZoneMapPosTag);
                write(source.TownID);
                write(source.TownBattlePos);
                write(source.ChestPath);
                // OpenType is stored as its numeric value rather than its name, so renumbering the
                // enum changes the meaning of data already saved.
                write((int)source.OpenType);
                write(source.RequireCompleteQuestID);
                write(source.RequireCompleteCampaignID);
                write(source.ItemDropGroupID);
                // Each GameValue takes two entries, Type as an int and then Value, after the list
                // count.
                if (source.RewardValueList == null) {
                    write(0);
                }
                else {
                    int cnt_RewardValueList = source.RewardValueList.Count;
                    write(source.RewardValueList.Count);
                    for (int index_RewardValueList = 0; index_RewardValueList < cnt_RewardValueList; index_RewardValueList++) {
                        GameValue value = source.RewardValueList[index_RewardValueList];
                        write((int)value.Type);
                        write(value.Value);
                    }
                }
                // Each ItemReward takes four entries in the order ItemID, Number, ValueType as an
                // int, then Group. A reader must consume them in the same order.
                if (source.RewardItemList == null) {
                    write(0);
                }
                else {
                    int cnt_RewardItemList = source.RewardItemList.Count;
                    write(source.RewardItemList.Count);
                    for (int index_RewardItemList = 0; index_RewardItemList < cnt_RewardItemList; index_RewardItemList++) {
                        ItemReward value = source.RewardItemList[index_RewardItemList];
                        write(value.ItemID);
                        write(value.Number);
                        write((int)value.ValueType);
                        write(value.Group);
                    }
                }
            }
            // The result is trimmed to the bytes actually written. If pos ends at 100, the
            // returned array is 100 bytes long and the rest of the scratch buffer is dropped.
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        //载入地宫配置
        public List<MapSource> LoadSource_MapSource(byte[] buf) {
            // Reads the records that SaveSource_MapSource writes. After the count, each record is
            // SourceID, SourceName, SourceVersion and ModelPath.
            Reset();
            // From here on buff refers to the caller's array itself, and reading starts at offset
            // 0 no matter what an earlier call left in pos.
            buff = buf;
            pos = 0;
            List<MapSource> list = new List<MapSource>();
            // The stored count drives the loop. A count of 0 returns an empty list rather than
            // null.
            int cnt = rint();
            for (int index = 0; index < cnt; index++) {
                MapSource source = null;
                // Assignments in an object initializer run in textual order, so the four reads
                // consume the stream in the order they are listed here. Moving one line would
                // misread it and every field after it.
                source = new MapSource() {
                    SourceID = rint(),
                    SourceName = rstring(),
                    SourceVersion = rint(),
                    ModelPath = rstring()
                };
                // Records are added in stream order, so index i in the result matches index i in
                // the list that was saved.
                list.Add(source);
            }
            return list;
        }
        //地宫
        public byte[] SaveSource_MapSource(List<MapSource> sourcelist) {
            // Writes each MapSource as SourceID, SourceName, SourceVersion and ModelPath after the
            // record count, which is the order LoadSource_MapSource reads.
            Reset();
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            write(cnt);
            for (int index = 0; index < cnt; index++) {
                MapSource source = sourcelist[index];
                write(source.SourceID);
                write(source.SourceName);
                write(source.SourceVersion);
                write(source.ModelPath);
            }
            // The returned array is separate from buff, which the next Save call replaces with a
            // new buffer.
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        //美食Buff的配置文件
        public List<MealBuffSource> LoadSource_MealBuffSource(byte[] buf) {
            // Loads MealBuff records. Each record is read as SourceVersion, MealBuffID, Name,
            // TextList, Type, AttributeList, Value1, Value2 and Icon, the order
            // SaveSource_MealBuffSource writes.
            Reset();
            buff = buf;
            pos = 0;
            List<MealBuffSource> list = new List<MealBuffSource>();
            int cnt = rint();
            // Each pass builds one complete record and adds it to the list only after its last
            // field, Icon, has been read.
            for (int index = 0; index < cnt; index++) {
                MealBuffSource source = null;
                source = new MealBuffSource();
                source.SourceVersion = rint();
                source.MealBuffID = rint();
                source.Name = rstring();
                // TextList is created even when the stored count is 0, so a list that was null
                // when saved comes back empty.
                source.TextList = new List<Destiny.Framework.TagText>();
                int cnt_TextList = rint();
                for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                    Destiny.Framework.TagText item = null;
                    item = new Destiny.Framework.TagText() {
                        Tag = rstring(),
                        Text = rstring()
                    };
                    source.TextList.Add(item);
                }
                // The stored int is cast to MealBuffType without a range check. A number that
                // matches no named member still becomes a MealBuffType value.
                source.Type = (MealBuffType)rint();
                source.AttributeList = new List<AttributeValue>();
                int cnt_AttributeList = rint();
                for (int index_AttributeList = 0; index_AttributeList < cnt_AttributeList; index_AttributeList++) {
                    AttributeValue item = null;
                    // Each AttributeValue spans four reads: Type as an int, Value and
                    // PercentageValue through rdouble, then Flag. The two rdouble reads must stay
                    // between the two int reads.
                    item = new AttributeValue() {
                        Type = (AttributeType)rint(),
                        Value = rdouble(),
                        PercentageValue = rdouble(),
                        Flag = rint()
                    };
                    source.AttributeList.Add(item);
                }
                // Value1, Value2 and Icon come after AttributeList, so they land on the right
                // bytes only if every attribute consumed exactly its four entries.
                source.Value1 = rint();
                source.Value2 = rint();
                source.Icon = rstring();
                list.Add(source);
            }
            return list;
        }
        /// <summary>
        /// Writes MealBuff records in the field order LoadSource_MealBuffSource reads. A null
        /// TextList or AttributeList is stored as count 0 and loads back as an empty list.
        /// </summary>
        public byte[] SaveSource_MealBuffSource(List<MealBuffSource> sourcelist) {
            Reset();
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            write(cnt);
            // Each record's fields are written in one straight pass, with the nested lists in
            // between the scalars rather than at the end.
            for (int index = 0; index < cnt; index++) {
                MealBuffSource source = sourcelist[index];
                write(source.SourceVersion);
                write(source.MealBuffID);
                write(source.Name);
                if (source.TextList == null) {
                    write(0);
                }
                else {
                    int cnt_TextList = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                        Destiny.Framework.TagText value = source.TextList[index_TextList];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                // Type is stored as its int value, and the loader casts it back to MealBuffType.
                write((int)source.Type);
                if (source.AttributeList == null) {
                    write(0);
                }
                else {
                    int cnt_AttributeList = source.AttributeList.Count;
                    write(source.AttributeList.Count);
                    for (int index_AttributeList = 0; index_AttributeList < cnt_AttributeList; index_AttributeList++) {
                        AttributeValue value = source.AttributeList[index_AttributeList];
                        write((int)value.Type);
                        // The loader reads Value and PercentageValue back with rdouble, one right
                        // after the other, between Type and Flag.
                        write(value.Value);
                        write(value.PercentageValue);
                        write(value.Flag);
                    }
                }
                write(source.Value1);
                write(source.Value2);
                write(source.Icon);
            }
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        /// <summary>
        /// Loads MealSource records. Each meal reads scalars mixed with three counted lists
        /// (TextList, BuffList, MakeRequireItemList) and ends with ForbidMake read as a bool.
        /// </summary>
        public List<MealSource> LoadSource_MealSource(byte[] buf) {
            Reset();
            buff = buf;
            pos = 0;
            List<MealSource> list = new List<MealSource>();
            int cnt = rint();
            // A meal's record is fully consumed before the next meal's SourceVersion is read,
            // because no per-record length is stored to skip ahead.
            for (int index = 0; index < cnt; index++) {
                MealSource source = null;
                source = new MealSource();
                source.SourceVersion = rint();
                source.MealID = rint();
                source.Name = rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int cnt_TextList = rint();
                for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                    Destiny.Framework.TagText item = null;
                    item = new Destiny.Framework.TagText() {
                        Tag = rstring(),
                        Text = rstring()
                    };
                    source.TextList.Add(item);
                }
                // Icon sits between TextList and BuffList in the stream, while Icon1 comes near
                // the end. Swapping the two reads would mix up the two strings without any error.
                source.Icon = rstring();
                source.BuffList = new List<MealBuffConfig>();
                int cnt_BuffList = rint();
                for (int index_BuffList = 0; index_BuffList < cnt_BuffList; index_BuffList++) {
                    MealBuffConfig item = null;
                    // Each MealBuffConfig is two ints, MealBuffID and then Duration.
                    item = new MealBuffConfig() {
                        MealBuffID = rint(),
                        Duration = rint()
                    };
                    source.BuffList.Add(item);
                }
                source.FullValue = rint();
                source.MakeDurationTime = rint();
                // Rarity is stored as an int and cast back to the enum without validation.
                source.Rarity = (Rarity)rint();
                source.MakeRequireItemList = new List<MaterialItem>();
                int cnt_MakeRequireItemList = rint();
                for (int index_MakeRequireItemList = 0; index_MakeRequireItemList < cnt_MakeRequireItemList; index_MakeRequireItemList++) {
                    MaterialItem item = null;
                    // A MaterialItem is three ints: ItemID, Number, then ValueType cast to
                    // GameValueType. Unlike ItemReward, it has no Group entry.
                    item = new MaterialItem() {
                        ItemID = rint(),
                        Number = rint(),
                        ValueType = (GameValueType)rint()
                    };
                    source.MakeRequireItemList.Add(item);
                }
                source.CoolDownTime = rint();
                source.MoneyCost = rint();
                source.Icon1 = rstring();
                // ForbidMake is the last field of each meal, and rbool here must pair with the
                // bool overload of write in SaveSource_MealSource.
                source.ForbidMake = rbool();
                list.Add(source);
            }
            return list;
        }
        /// <summary>
        /// Writes MealSource records in the order LoadSource_MealSource reads. Each of the three
        /// lists is a count followed by its entries, and a null list is written as 0.
        /// </summary>
        public byte[] SaveSource_MealSource(List<MealSource> sourcelist) {
            Reset();
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            write(cnt);
            // Every meal is written with the same field sequence, so the record boundaries can be
            // recovered by reading in the same sequence.
            for (int index = 0; index < cnt; index++) {
                MealSource source = sourcelist[index];
                write(source.SourceVersion);
                write(source.MealID);
                write(source.Name);
                if (source.TextList == null) {
                    write(0);
                }
                else {
                    int cnt_TextList = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                        Destiny.Framework.TagText value = source.TextList[index_TextList];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                write(source.Icon);
                // A meal with two buffs writes 2, then MealBuffID and Duration for the first buff,
                // then the same two for the second.
                if (source.BuffList == null) {
                    write(0);
                }
                else {
                    int cnt_BuffList = source.BuffList.Count;
                    write(source.BuffList.Count);
                    for (int index_BuffList = 0; index_BuffList < cnt_BuffList; index_BuffList++) {
                        MealBuffConfig value = source.BuffList[index_BuffList];
                        write(value.MealBuffID);
                        write(value.Duration);
                    }
                }
                write(source.FullValue);
                write(source.MakeDurationTime);
                write((int)source.Rarity);
                if (source.MakeRequireItemList == null) {
                    write(0);
                }
                else {
                    int cnt_MakeRequireItemList = source.MakeRequireItemList.Count;
                    write(source.MakeRequireItemList.Count);
                    for (int index_MakeRequireItemList = 0; index_MakeRequireItemList < cnt_MakeRequireItemList; index_MakeRequireItemList++) {
                        MaterialItem value = source.MakeRequireItemList[index_MakeRequireItemList];
                        write(value.ItemID);
                        write(value.Number);
                        // ValueType is written as an int and is the third and last entry of each
                        // MaterialItem.
                        write((int)value.ValueType);
                    }
                }
                write(source.CoolDownTime);
                write(source.MoneyCost);
                write(source.Icon1);
                // ForbidMake is a bool, so this call picks the bool overload of write, and the
                // loader reads it with rbool.
                write(source.ForbidMake);
            }
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        //载入秘境房间配置
        public List<MiJingRoomSource> LoadSource_MiJingRoomSource(byte[] buf) {
            // Loads MiJingRoom records. Each room holds a TextList and an EventList, and each
            // event holds its own ListData of strings, so counted lists nest two levels deep.
            Reset();
            buff = buf;
            pos = 0;
            List<MiJingRoomSource> list = new List<MiJingRoomSource>();
            int cnt = rint();
            // The outer count is the number of rooms. Event counts and ListData counts are read
            // inside each room as they appear.
            for (int index = 0; index < cnt; index++) {
                MiJingRoomSource source = null;
                source = new MiJingRoomSource();
                source.SourceVersion = rint();
                source.MiJingRoomID = rint();
                source.Name = rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int cnt_TextList = rint();
                for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                    Destiny.Framework.TagText item = null;
                    item = new Destiny.Framework.TagText() {
                        Tag = rstring(),
                        Text = rstring()
                    };
                    source.TextList.Add(item);
                }
                source.EventList = new List<MiJingEventConfig>();
                int cnt_EventList = rint();
                for (int index_EventList = 0; index_EventList < cnt_EventList; index_EventList++) {
                    MiJingEventConfig item = null;
                    // Event fields are read one statement at a time, with ListData in the middle:
                    // Tag, Type, Position, Chance, Text, NotInitial, ListData, then Name. Name
                    // therefore cannot be read until every ListData entry has been read.
                    item = new MiJingEventConfig();
                    item.Tag = rstring();
                    item.Type = (MiJingEventType)rint();
                    item.Position = rstring();
                    item.Chance = rint();
                    item.Text = rstring();
                    item.NotInitial = rbool();
                    // ListData is always created, and a count of 0 leaves it empty. A count of 3
                    // reads the next three strings in order.
                    item.ListData = new List<string>();
                    int cnt_ListData = rint();
                    for (int index_ListData = 0; index_ListData < cnt_ListData; index_ListData++) {
                        item.ListData.Add(rstring());
                    }
                    item.Name = rstring();
                    source.EventList.Add(item);
                }
                // These room fields follow the whole EventList, so a wrong event or ListData count
                // shifts IsSafeHouse, RoomMark and RoomMapTag onto the wrong bytes.
                source.IsSafeHouse = rbool();
                source.RoomMark = rstring();
                source.RoomMapTag = rstring();
                list.Add(source);
            }
            return list;
        }
        /// <summary>
        /// Writes MiJingRoom records in the order LoadSource_MiJingRoomSource reads them, with a
        /// count before each TextList, each EventList and every event's ListData.
        /// </summary>
        public byte[] SaveSource_MiJingRoomSource(List<MiJingRoomSource> sourcelist) {
            Reset();
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            write(cnt);
            // One room's full subtree (texts, events and each event's ListData) is written before
            // the next room starts.
            for (int index = 0; index < cnt; index++) {
                MiJingRoomSource source = sourcelist[index];
                write(source.SourceVersion);
                write(source.MiJingRoomID);
                write(source.Name);
                if (source.TextList == null) {
                    write(0);
                }
                else {
                    int cnt_TextList = source.TextList.Count;
                    write(source.TextList.Count);
                    for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                        Destiny.Framework.TagText value = source.TextList[index_TextList];
                        write(value.Tag);
                        write(value.Text);
                    }
                }
                if (source.EventList == null) {
                    write(0);
                }
                else {
                    int cnt_EventList = source.EventList.Count;
                    write(source.EventList.Count);
                    for (int index_EventList = 0; index_EventList < cnt_EventList; index_EventList++) {
                        MiJingEventConfig value = source.EventList[index_EventList];
                        write(value.Tag);
                        write((int)value.Type);
                        write(value.Position);
                        write(value.Chance);
                        write(value.Text);
                        write(value.NotInitial);
                        // A null ListData inside an event writes count 0 and comes back from the
                        // loader as an empty list.
                        if (value.ListData == null) {
                            write(0);
                        }
                        else {
                            int cnt_ListData = value.ListData.Count;
                            write(value.ListData.Count);
                            for (int index_ListData = 0; index_ListData < cnt_ListData; index_ListData++) {
                                write(value.ListData[index_ListData]);
                            }
                        }
                        // Name is written after ListData to match the loader, which reads it last
                        // in each event.
                        write(value.Name);
                    }
                }
                // After the event list come the room fields: IsSafeHouse through the bool
                // overload, then RoomMark and RoomMapTag as strings.
                write(source.IsSafeHouse);
                write(source.RoomMark);
                write(source.RoomMapTag);
            }
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        //载入秘境配置
        public List<MijingMapSource> LoadSource_MijingMapSource(byte[] buf) {
            // Loads MijingMap records. Each map has scalars, then a UnitList whose units each
            // carry a ListData list and five MijingEventEffect blocks, then an OrnamentList, and
            // finally MapPos.
            Reset();
            buff = buf;
            pos = 0;
            List<MijingMapSource> list = new List<MijingMapSource>();
            int cnt = rint();
            // Each map record is read in full, including all units and ornaments, before the loop
            // moves on.
            for (int index = 0; index < cnt; index++) {
                MijingMapSource source = null;
                source = new MijingMapSource();
                source.SourceVersion = rint();
                source.MapID = rint();
                source.MapPath = rstring();
                source.Name = rstring();
                source.StartPos = rstring();
                source.Boundary = rstring();
                source.UnitList = new List<MijingUnitConfig>();
                int cnt_UnitList = rint();
                // A unit reads Tag, Type, Path, Position, a counted ListData, EventName, and then
                // its five effect blocks.
                for (int index_UnitList = 0; index_UnitList < cnt_UnitList; index_UnitList++) {
                    MijingUnitConfig item = null;
                    item = new MijingUnitConfig();
                    item.Tag = rstring();
                    item.Type = (MiJingEventType)rint();
                    item.Path = rstring();
                    item.Position = rstring();
                    item.ListData = new List<string>();
                    int cnt_ListData = rint();
                    for (int index_ListData = 0; index_ListData < cnt_ListData; index_ListData++) {
                        item.ListData.Add(rstring());
                    }
                    item.EventName = rstring();
                    // The five effect blocks always come in the order TriggerEvent, TriggerHero,
                    // EndEvent, EndHero, StartEvent. Each block reads Animate, Effect, EffectTime
                    // as a float, SoundID and PosType, in initializer order.
                    item.TriggerEvent = new MijingEventEffect() {
                        Animate = rstring(),
                        Effect = rstring(),
                        EffectTime = rfloat(),
                        SoundID = rstring(),
                        PosType = rint()
                    };
                    item.TriggerHero = new MijingEventEffect() {
                        Animate = rstring(),
                        Effect = rstring(),
                        EffectTime = rfloat(),
                        SoundID = rstring(),
                        PosType = rint()
                    };
                    item.EndEvent = new MijingEventEffect() {
                        Animate = rstring(),
                        Effect = rstring(),
                        EffectTime = rfloat(),
                        SoundID = rstring(),
                        PosType = rint()
                    };
                    item.EndHero = new MijingEventEffect() {
                        Animate = rstring(),
                        Effect = rstring(),
                        EffectTime = rfloat(),
                        SoundID = rstring(),
                        PosType = rint()
                    };
                    // StartEvent is the last of the five blocks in the stream, and
                    // SaveSource_MijingMapSource also writes it last.
                    item.StartEvent = new MijingEventEffect() {
                        Animate = rstring(),
                        Effect = rstring(),
                        EffectTime = rfloat(),
                        SoundID = rstring(),
                        PosType = rint()
                    };
                    // A unit is added only after all five blocks are read, so one unit uses one
                    // ListData count plus 25 effect entries after its leading fields.
                    source.UnitList.Add(item);
                }
                source.OrnamentList = new List<MijingOrnamentConfig>();
                int cnt_OrnamentList = rint();
                for (int index_OrnamentList = 0; index_OrnamentList < cnt_OrnamentList; index_OrnamentList++) {
                    MijingOrnamentConfig item = null;
                    // Each ornament reads five strings and then Percent as a float. Position,
                    // Rotation and Scale stay strings here and are not parsed.
                    item = new MijingOrnamentConfig() {
                        Name = rstring(),
                        Path = rstring(),
                        Position = rstring(),
                        Rotation = rstring(),
                        Scale = rstring(),
                        Percent = rfloat()
                    };
                    source.OrnamentList.Add(item);
                }
                // MapPos closes each map record, and the next rint starts the following map.
                source.MapPos = rstring();
                list.Add(source);
            }
            return list;
        }
        /// <summary>
        /// Writes MijingMap records in the order LoadSource_MijingMapSource reads. Null UnitList,
        /// OrnamentList and ListData are stored as count 0, but the five effect blocks of every
        /// unit are dereferenced directly, so each unit needs all five set.
        /// </summary>
        public byte[] SaveSource_MijingMapSource(List<MijingMapSource> sourcelist) {
            Reset();
            buff = new byte[12 * 1024 * 1024];
            int cnt = sourcelist.Count;
            write(cnt);
            // Map scalars come first, then units, then ornaments, then MapPos, with no length
            // stored per record.
            for (int index = 0; index < cnt; index++) {
                MijingMapSource source = sourcelist[index];
                write(source.SourceVersion);
                write(source.MapID);
                write(source.MapPath);
                write(source.Name);
                write(source.StartPos);
                write(source.Boundary);
                if (source.UnitList == null) {
                    write(0);
                }
                else {
                    int cnt_UnitList = source.UnitList.Count;
                    write(source.UnitList.Count);
                    for (int index_UnitList = 0; index_UnitList < cnt_UnitList; index_UnitList++) {
                        MijingUnitConfig value = source.UnitList[index_UnitList];
                        write(value.Tag);
                        write((int)value.Type);
                        write(value.Path);
                        write(value.Position);
                        if (value.ListData == null) {
                            write(0);
                        }
                        else {
                            int cnt_ListData = value.ListData.Count;
                            write(value.ListData.Count);
                            for (int index_ListData = 0; index_ListData < cnt_ListData; index_ListData++) {
                                write(value.ListData[index_ListData]);
                            }
                        }
                        write(value.EventName);
                        // The effect blocks are five blocks of five entries, 25 writes per unit,
                        // in the order TriggerEvent, TriggerHero, EndEvent, EndHero, StartEvent.
                        // EffectTime is read back with rfloat.
                        write(value.TriggerEvent.Animate);
                        write(value.TriggerEvent.Effect);
                        write(value.TriggerEvent.EffectTime);
                        write(value.TriggerEvent.SoundID);
                        write(value.TriggerEvent.PosType);
                        write(value.TriggerHero.Animate);
                        write(value.TriggerHero.Effect);
                        write(value.TriggerHero.EffectTime);
                        write(value.TriggerHero.SoundID);
                        write(value.TriggerHero.PosType);
                        write(value.EndEvent.Animate);
                        write(value.EndEvent.Effect);
                        write(value.EndEvent.EffectTime);
                        write(value.EndEvent.SoundID);
                        write(value.EndEvent.PosType);
                        write(value.EndHero.Animate);
                        write(value.EndHero.Effect);
                        write(value.EndHero.EffectTime);
                        write(value.EndHero.SoundID);
                        write(value.EndHero.PosType);
                        write(value.StartEvent.Animate);
                        write(value.StartEvent.Effect);
                        write(value.StartEvent.EffectTime);
                        write(value.StartEvent.SoundID);
                        write(value.StartEvent.PosType);
                    }
                }
                // Two ornaments write 2, then six entries per ornament, 12 entries in all.
                if (source.OrnamentList == null) {
                    write(0);
                }
                else {
                    int cnt_OrnamentList = source.OrnamentList.Count;
                    write(source.OrnamentList.Count);
                    for (int index_OrnamentList = 0; index_OrnamentList < cnt_OrnamentList; index_OrnamentList++) {
                        MijingOrnamentConfig value = source.OrnamentList[index_OrnamentList];
                        write(value.Name);
                        write(value.Path);
                        write(value.Position);
                        write(value.Rotation);
                        write(value.Scale);
                        write(value.Percent);
                    }
                }
                // MapPos is the last field of each map, matching the loader's final read.
                write(source.MapPos);
            }
            byte[] Origin = new byte[pos];
            Buffer.BlockCopy(buff, 0, Origin, 0, pos);
            return Origin;
        }
        //载入秘境配置
        public List<MiJingSource> LoadSource_MiJingSource(byte[] buf) {
            // Loads MiJing records, the widest layout in this file. After the ID fields and
            // TextList, it alternates scalars with counted lists through TempStoneList and ends
            // with TriggerType, TriggerLevel and Mode.
            Reset();
            buff = buf;
            pos = 0;
            List<MiJingSource> list = new List<MiJingSource>();
            int cnt = rint();
            // There are seventeen top-level counted lists per record. A miscount in any one of
            // them shifts every later field, including the next record's start.
            for (int index = 0; index < cnt; index++) {
                MiJingSource source = null;
                source = new MiJingSource();
                source.SourceVersion = rint();
                source.MiJingID = rint();
                source.Name = rstring();
                source.TextList = new List<Destiny.Framework.TagText>();
                int cnt_TextList = rint();
                for (int index_TextList = 0; index_TextList < cnt_TextList; index_TextList++) {
                    Destiny.Framework.TagText item = null;
                    item = new Destiny.Framework.TagText() {
                        Tag = rstring(),
                        Text = rstring()
                    };
                    source.TextList.Add(item);
                }
                // RootID sits between TextList and RequireItemList, so it is read only after all
                // text entries.
                source.RootID = rint();
                source.RequireItemList = new List<MaterialItem>();
                int cnt_RequireItemList = rint();
                for (int index_RequireItemList = 0; index_RequireItemList < cnt_RequireItemList; index_RequireItemList++) {
                    MaterialItem item = null;
                    item = new MaterialItem() {
                        ItemID = rint(),
                        Number = rint(),
                        ValueType = (GameValueType)rint()
                    };
                    source.RequireItemList.Add(item);
                }
                source.TimeLimit = rint();
                source.MemberNumber = rint();
                // RoomList holds plain ints, one read per entry. A stored count of 3 reads three
                // ints.
                source.RoomList = new List<int>();
                int cnt_RoomList = rint();
                for (int index_RoomList = 0; index_RoomList < cnt_RoomList; index_RoomList++) {
                    source.RoomList.Add(rint());
                }
                source.DailyMaxTimes = rint();
                source.EnergyCost = rint();
                source.RequireReputationID = rint();
                // OpenWeekDay uses the same int-list layout as RoomList.
                source.OpenWeekDay = new List<int>();
                int cnt_OpenWeekDay = rint();
                for (int index_OpenWeekDay = 0; index_OpenWeekDay < cnt_OpenWeekDay; index_OpenWeekDay++) {
                    source.OpenWeekDay.Add(rint());
                }
                source.RequireMiJingID = rint();
                source.Icon = rstring();
                source.MiniMapName = rstring();
                source.EffectList = new List<Destiny.Framework.GameEffect>();
                int cnt_EffectList = rint();
                for (int index_EffectList = 0; index_EffectList < cnt_EffectList; index_EffectList++) {
                    Destiny.Framework.GameEffect item = null;
                    item = new Destiny.Framework.GameEffect();
                    // A GameEffect reads Group, Order and EffectID, then a counted list of
                    // EffectValues strings. Plain statements keep the inner list after EffectID.
                    item.Group = rint();
                    item.Order = rint();
                    item.EffectID = rint();
                    item.EffectValues = new List<string>();
                    int cnt_EffectValues = rint();
                    for (int index_EffectValues = 0; index_EffectValues < cnt_EffectValues; index_EffectValues++) {
                        item.EffectValues.Add(rstring());
                    }
                    source.EffectList.Add(item);
                }
                source.RewardList = new List<MiJingReward>();
                int cnt_RewardList = rint();
                for (int index_RewardList = 0; index_RewardList < cnt_RewardList; index_RewardList++) {
                    MiJingReward item = null;
                    // A MiJingReward holds its own inner RewardList, so the inner loop uses
                    // suffixed names, since C# does not allow a nested local to reuse an enclosing
                    // name. A reward with Score 100 and two items reads 100, 2, then 2×3 item
                    // ints, then DifficultLevel, which is 9 ints.
                    item = new MiJingReward();
                    item.Score = rint();
                    item.RewardList = new List<MaterialItem>();
                    int cnt_RewardList_1 = rint();
                    for (int index_RewardList_1 = 0; index_RewardList_1 < cnt_RewardList_1; index_RewardList_1++) {
                        MaterialItem item_RewardList = null;
                        item_RewardList = new MaterialItem() {
                            ItemID = rint(),
                            Number = rint(),
                            ValueType = (GameValueType)rint()
                        };
                        item.RewardList.Add(item_RewardList);
                    }
                    item.DifficultLevel = rint();
                    source.RewardList.Add(item);
                }
                source.ObjectiveList = new List<Objective>();
                int cnt_ObjectiveList = rint();
                for (int index_ObjectiveList = 0; index_ObjectiveList < cnt_ObjectiveList; index_ObjectiveList++) {
                    Objective item = null;
                    // Objective entries mix types: Group, TriggerType as a cast int, TriggerValue,
                    // the Code string, MaxStatus, and the Param string. Initializer order fixes
                    // the read order.
                    item = new Objective() {
                        Group = rint(),
                        TriggerType = (ObjectiveTriggerType)rint(),
                        TriggerValue = rint(),
                        Code = rstring(),
                        MaxStatus = rint(),
                        Param = rstring()
                    };
                    source.ObjectiveList.Add(item);
                }
                source.MusicID = rint();
                // RequireLevel and RequireReputationLevel share the DifficultRequireInt layout of
                // two ints, DifficultyLevel and then Require.
                source.RequireLevel = new List<DifficultRequireInt>();
                int cnt_RequireLevel = rint();
                for (int index_RequireLevel = 0; index_RequireLevel < cnt_RequireLevel; index_RequireLevel++) {
                    DifficultRequireInt item = null;
                    item = new DifficultRequireInt() {
                        DifficultyLevel = rint(),
                        Require = rint()
                    };
                    source.RequireLevel.Add(item);
                }
                source.RequireReputationLevel = new List<DifficultRequireInt>();
                int cnt_RequireReputationLevel = rint();
                for (int index_RequireReputationLevel = 0; index_RequireReputationLevel < cnt_RequireReputationLevel; index_RequireReputationLevel++) {
                    DifficultRequireInt item = null;
                    item = new DifficultRequireInt() {
                        DifficultyLevel = rint(),
                        Require = rint()
                    };
                    source.RequireReputationLevel.Add(item);
                }
                source.ShowItemList = new List<MiJingShowMaterialItem>();
                int cnt_ShowItemList = rint();
                for (int index_ShowItemList = 0; index_ShowItemList < cnt_ShowItemList; index_ShowItemList++) {
                    MiJingShowMaterialItem item = null;
                    // The nested MaterialItem initializer runs after DifficultyLevel is read, so
                    // each shown item is four ints: DifficultyLevel, ItemID, Number and ValueType.
                    item = new MiJingShowMaterialItem() {
                        DifficultyLevel = rint(),
                        MaterialItem = new MaterialItem() {
                            ItemID = rint(),
                            Number = rint(),
                            ValueType = (GameValueType)rint()
                        }
                    };
                    source.ShowItemList.Add(item);
                }
                source.EnemyList = new List<MiJingEnemy>();
                int cnt_EnemyList = rint();
                for (int index_EnemyList = 0; index_EnemyList < cnt_EnemyList; index_EnemyList++) {
                    MiJingEnemy item = null;
                    // Each enemy is five ints: DifficultLevel, then the CopyEnemy's MobID,
                    // EliteType, Level and Rarity, with the two enum values cast from int.
                    item = new MiJingEnemy() {
                        DifficultLevel = rint(),
                        Enemy = new CopyEnemy() {
                            MobID = rint(),
                            EliteType = (EliteType)rint(),
                            Level = rint(),
                            Rarity = (Rarity)rint()
                        }
                    };
                    source.EnemyList.Add(item);
                }
                // AdvanceFighting is built from DifficultyRequireInt, a different type name from
                // the DifficultRequireInt used by RequireLevel, but it reads the same two ints in
                // the same order.
                source.AdvanceFighting = new List<DifficultyRequireInt>();
                int cnt_AdvanceFighting = rint();
                for (int index_AdvanceFighting = 0; index_AdvanceFighting < cnt_AdvanceFighting; index_AdvanceFighting++) {
                    DifficultyRequireInt item = null;
                    item = new DifficultyRequireInt() {
                        DifficultyLevel = rint(),
                        Require = rint()
                    };
                    source.AdvanceFighting.Add(item);
                }
                // DeadTime is a single int between AdvanceFighting and CardList.
                source.DeadTime = rint();
                source.CardList = new List<MiJingCardConfig>();
                int cnt_CardList = rint();
                for (int index_CardList = 0; index_CardList < cnt_CardList; index_CardList++) {
                    MiJingCardConfig item = null;
                    // Each card reads Type as MiJingCardType, LevelMin, LevelMax and DropGroupID,
                    // four ints in all.
                    item = new MiJingCardConfig() {
                        Type = (MiJingCardType)rint(),
                        LevelMin = rint(),
                        LevelMax = rint(),
                        DropGroupID = rint()
                    };
                    source.CardList.Add(item);
                }
                // Type and Order sit between CardList and WantedRequireList. WantedRequireList
                // then uses the int-list layout of RoomList.
                source.Type = (MiJingType)rint();
                source.Order = rint();
                source.WantedRequireList = new List<int>();
                int cnt_WantedRequireList = rint();
                for (int index_WantedRequireList = 0; index_WantedRequireList < cnt_WantedRequireList; index_WantedRequireList++) {
                    source.WantedRequireList.Add(rint());
                }
                source.DifficultyScoreIncrease = rint();
                source.CompleteRewardList = new List<MaterialItem>();
                int cnt_CompleteRewardList = rint();
                for (int index_CompleteRewardList = 0; index_CompleteRewardList < cnt_CompleteRewardList; index_CompleteRewardList++) {
                    MaterialItem item = null;
                    item = new MaterialItem() {
                        ItemID = rint(),
                        Number = rint(),
                        ValueType = (GameValueType)rint()
                    };
                    source.CompleteRewardList.Add(item);
                }
                source.GuildBossKillItemList = new List<ItemReward>();
                int cnt_GuildBossKillItemList = rint();
                for (int index_GuildBossKillItemList = 0; index_GuildBossKillItemList < cnt_GuildBossKillItemList; index_GuildBossKillItemList++) {
                    ItemReward item = null;
                    // Unlike MaterialItem, ItemReward carries a fourth int, Group, so each of
                    // these entries is four ints.
                    item = new ItemReward() {
                        ItemID = rint(),
                        Number = rint(),
                        ValueType = (GameValueType)rint(),
                        Group = rint()
                    };
                    source.GuildBossKillItemList.Add(item);
                }
                source.TempStoneList = new List<PetStone>();
                int cnt_TempStoneList = rint();
                for (int index_TempStoneList = 0; index_TempStoneList < cnt_TempStoneList; index_TempStoneList++) {
                    PetStone item = null;
                    // Each PetStone is two ints, Position and then StoneID.
                    item = new PetStone() {
                        Position = rint(),
                        StoneID = rint()
                    };
                    source.TempStoneList.Add(item);
                }
                // These are the three closing fields. After Mode, the loop reads the next record's
                // SourceVersion.
                source.TriggerType = (MiJingTriggerType)rint();
                source.TriggerLevel = rint();
                source.Mode = (MiJingMode)rint();
                list.Add(source);
            }
            // The result holds cnt records. Any bytes after the last record are left unread.
            return list;
        }
    }
}
