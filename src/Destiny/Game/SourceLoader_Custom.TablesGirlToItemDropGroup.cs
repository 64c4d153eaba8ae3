/*
 * Converts lists of game table records to and from a flat binary form held in this partial class's
 * shared buff array and pos cursor. Each Save method writes a record count and then every record's
 * fields in a fixed order into a fresh working buffer, and returns a copy trimmed to the bytes
 * written. Each Load method points buff at the caller's bytes, rewinds pos and reads the same
 * fields back in the same order. A list inside a record is stored as a count followed by its
 * elements, and a null list is written as count 0. The stream carries only values, with no field
 * names or tags, so a loader can only rebuild records from bytes whose field sequence matches its
 * matching saver exactly. All methods share buff and pos, so calls on one instance must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
        #region GirlSource
        /// <summary>
        /// Layout per girl record: SourceVersion, GirlID, Name, the tag/text list, the dialog list,
        /// then MobID. Any reader of these bytes has to follow that order. An empty input list
        /// produces output holding only the record count 0.
        /// </summary>
        public byte[] SaveSource_GirlSource(List<GirlSource> sourcelist)
        {
            // The save relies on Reset leaving pos at the start. No other line here rewinds pos,
            // and pos is later used as the length of the returned array.
            Reset();
            // A working buffer of 0xc00000 bytes (12 MiB) is allocated once and never grown here.
            // The encoding of the whole list must fit inside it.
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            // The record count goes first so a loader knows how many records to read before it
            // sees any of them.
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                // Records are written in list order, and the loaders append them in the same
                // order, so indices survive a round trip.
                GirlSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.GirlID);
                write(Source.Name);
                {
                    // A null list and an empty list both encode as count 0. Whatever reads these
                    // bytes sees no difference between the two.
                    if (Source.TextList == null)
                        write(0);
                    else
                    {
                        // The count is taken once before the loop. The written count matches the
                        // number of elements that follow only if the list is not changed during
                        // the save.
                        int TextListCount = Source.TextList.Count;
                        write(Source.TextList.Count);
                        for (int j = 0; j < TextListCount; j++)
                        {
                            Destiny.Framework.TagText Text = Source.TextList[j];
                            // Each TagText takes two consecutive strings, Tag first and then Text.
                            // The loaders read them back in that same order.
                            write(Text.Tag); write(Text.Text);
                        }
                    }
                }
                {
                    // Dialogs use the same count-then-elements scheme as the text list. Here a
                    // null list also becomes count 0.
                    if (Source.DialogList == null)
                        write(0);
                    else
                    {
                        int DialogListCount = Source.DialogList.Count;
                        write(Source.DialogList.Count);
                        for (int j = 0; j < DialogListCount; j++)
                        {
                            ShopDialog Dialog = Source.DialogList[j];
                            // Each ShopDialog adds just its Dialog value to the stream.
                            write(Dialog.Dialog);
                        }
                    }
                }
                // MobID follows both variable-length lists. It can only be found by reading
                // through them first, which is why the field order is fixed.
                write(Source.MobID);
            }
            // At this point pos equals the number of bytes written. For example, if the records
            // took 1,024 bytes, the caller receives a 1,024-byte array instead of the 12 MiB
            // working buffer.
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region GroupSource
        /// <summary>
        /// Rebuilds group records from bytes produced by SaveSource_GroupSource. Each record is
        /// read as SourceVersion, GroupID, Name, the requirement list, the tag/text list, the
        /// ability ID list and RequireLevel, which is the exact order the saver writes them.
        /// </summary>
        public List<GroupSource> LoadSource_GroupSource(byte[] buf)
        {
            Reset();
            // The caller's array becomes the read buffer by reference, and pos is set to 0 so
            // reading begins at the record count.
            buff = buf;
            pos = 0;
            List<GroupSource> list = new List<GroupSource>();
            // The first value in the stream is the record count. If it is zero or negative, the
            // loop body never runs and an empty list is returned.
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                // C# evaluates object initializer assignments from top to bottom, so the read
                // calls consume the stream in the order the properties are listed. Reordering
                // these lines changes which value lands in which property.
                GroupSource Source = new GroupSource()
                {
                    SourceVersion = rint(),
                    GroupID = rint(),
                    Name = rstring(),
                    BasicRoleRequirementList =
                    new Func<List<BasicRoleRequirementConfig>>(() =>
                    {
                        List<BasicRoleRequirementConfig> __list = new List<BasicRoleRequirementConfig>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<BasicRoleRequirementConfig>(() =>
                            {
                                // Each requirement is stored as a single string, ConfigStr.
                                BasicRoleRequirementConfig Source = new BasicRoleRequirementConfig()
                                {
                                    ConfigStr = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    TextList =
                    new Func<List<Destiny.Framework.TagText>>(() =>
                    {
                        List<Destiny.Framework.TagText> __list = new List<Destiny.Framework.TagText>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<Destiny.Framework.TagText>(() =>
                            {
                                // Tag is read before Text, matching the order in which the saver
                                // writes each pair.
                                Destiny.Framework.TagText Source = new Destiny.Framework.TagText()
                                {
                                    Tag = rstring(),
                                    Text = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    AbilityList =
                    new Func<List<int>>(() =>
                    {
                        // An int list is a count followed by that many ints. For example, the
                        // values 3, 10, 20, 30 become a list of [10, 20, 30].
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                    RequireLevel = rint(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Serializes group records in the order LoadSource_GroupSource reads them. Changing a
        /// write here without the matching change there shifts every later field of every record.
        /// </summary>
        public byte[] SaveSource_GroupSource(List<GroupSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                GroupSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.GroupID);
                write(Source.Name);
                {
                    // When the requirement list is null, count 0 is written. The loader then
                    // yields an empty list, so null does not survive a round trip.
                    if (Source.BasicRoleRequirementList == null)
                        write(0);
                    else
                    {
                        int BasicRoleRequirementListCount = Source.BasicRoleRequirementList.Count;
                        write(Source.BasicRoleRequirementList.Count);
                        for (int j = 0; j < BasicRoleRequirementListCount; j++)
                        {
                            // The local named ConfigStr holds the whole config object, and only
                            // its ConfigStr string goes into the stream.
                            BasicRoleRequirementConfig ConfigStr = Source.BasicRoleRequirementList[j];
                            write(ConfigStr.ConfigStr);
                        }
                    }
                }
                {
                    if (Source.TextList == null)
                        write(0);
                    else
                    {
                        int TextListCount = Source.TextList.Count;
                        write(Source.TextList.Count);
                        for (int j = 0; j < TextListCount; j++)
                        {
                            Destiny.Framework.TagText Text = Source.TextList[j];
                            write(Text.Tag); write(Text.Text);
                        }
                    }
                }
                {
                    // Ability IDs are plain ints written after their count, with no per-element
                    // structure.
                    if (Source.AbilityList == null)
                        write(0);
                    else
                    {
                        int AbilityListCount = Source.AbilityList.Count;
                        write(Source.AbilityList.Count);
                        for (int j = 0; j < AbilityListCount; j++) write(Source.AbilityList[j]);
                    }
                }
                write(Source.RequireLevel);
            }
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region GuildPointBuildSource
        /// <summary>
        /// Rebuilds guild point build records. Each record is read as version, ID, name, Level,
        /// ReputationRatio and Prosperity, followed by two MaterialItem lists and RMB, mirroring
        /// SaveSource_GuildPointBuildSource.
        /// </summary>
        public List<GuildPointBuildSource> LoadSource_GuildPointBuildSource(byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<GuildPointBuildSource> list = new List<GuildPointBuildSource>();
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                GuildPointBuildSource Source = new GuildPointBuildSource()
                {
                    SourceVersion = rint(),
                    GuildPointBuildID = rint(),
                    Name = rstring(),
                    Level = rint(),
                    ReputationRatio = rint(),
                    Prosperity = rint(),
                    MaterialList =
                    new Func<List<MaterialItem>>(() =>
                    {
                        List<MaterialItem> __list = new List<MaterialItem>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<MaterialItem>(() =>
                            {
                                // Each MaterialItem takes three ints: ItemID, Number, and
                                // ValueType stored as the enum's integer value. The cast accepts
                                // any int, so a number not defined in GameValueType still loads.
                                MaterialItem Source = new MaterialItem()
                                {
                                    ItemID = rint(),
                                    Number = rint(),
                                    ValueType = (GameValueType)rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    RewardValueList =
                    new Func<List<MaterialItem>>(() =>
                    {
                        List<MaterialItem> __list = new List<MaterialItem>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<MaterialItem>(() =>
                            {
                                MaterialItem Source = new MaterialItem()
                                {
                                    ItemID = rint(),
                                    Number = rint(),
                                    ValueType = (GameValueType)rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    RMB = rint(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Writes guild point build records in the order LoadSource_GuildPointBuildSource reads
        /// them. Both material lists follow the six leading scalars.
        /// </summary>
        public byte[] SaveSource_GuildPointBuildSource(List<GuildPointBuildSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                GuildPointBuildSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.GuildPointBuildID);
                write(Source.Name);
                write(Source.Level);
                write(Source.ReputationRatio);
                write(Source.Prosperity);
                {
                    if (Source.MaterialList == null)
                        write(0);
                    else
                    {
                        int MaterialListCount = Source.MaterialList.Count;
                        write(Source.MaterialList.Count);
                        for (int j = 0; j < MaterialListCount; j++)
                        {
                            MaterialItem MaterialList = Source.MaterialList[j];
                            write(MaterialList.ItemID);
                            write(MaterialList.Number);
                            // ValueType is written as its int value so the loader's
                            // (GameValueType)rint() cast restores it.
                            write((int)MaterialList.ValueType);
                        }
                    }
                }
                {
                    // A null reward list encodes as count 0, just like a null material list.
                    if (Source.RewardValueList == null)
                        write(0);
                    else
                    {
                        int RewardValueListCount = Source.RewardValueList.Count;
                        write(Source.RewardValueList.Count);
                        for (int j = 0; j < RewardValueListCount; j++)
                        {
                            MaterialItem RewardValueList = Source.RewardValueList[j];
                            write(RewardValueList.ItemID);
                            write(RewardValueList.Number);
                            write((int)RewardValueList.ValueType);
                        }
                    }
                }
                // RMB is written after both lists, matching the position where the loader reads
                // it.
                write(Source.RMB);
            }
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region GuildPointSource
        /// <summary>
        /// Rebuilds guild point records. Version, PointID and Name come first, then the tag/text
        /// list, then six int fields.
        /// </summary>
        public List<GuildPointSource> LoadSource_GuildPointSource(byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<GuildPointSource> list = new List<GuildPointSource>();
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                GuildPointSource Source = new GuildPointSource()
                {
                    SourceVersion = rint(),
                    PointID = rint(),
                    Name = rstring(),
                    TextList =
                    new Func<List<Destiny.Framework.TagText>>(() =>
                    {
                        List<Destiny.Framework.TagText> __list = new List<Destiny.Framework.TagText>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<Destiny.Framework.TagText>(() =>
                            {
                                Destiny.Framework.TagText Source = new Destiny.Framework.TagText()
                                {
                                    Tag = rstring(),
                                    Text = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    InitialProsperity = rint(),
                    GuildPointLevel = rint(),
                    MaxProsperity = rint(),
                    TownID = rint(),
                    FullProsperity = rint(),
                    InitDominance = rint(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Writes guild point records in the order LoadSource_GuildPointSource reads them.
        /// </summary>
        public byte[] SaveSource_GuildPointSource(List<GuildPointSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                GuildPointSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.PointID);
                write(Source.Name);
                {
                    // The text list sits between Name and the int fields, so the ints can only be
                    // read after walking every tag/text pair.
                    if (Source.TextList == null)
                        write(0);
                    else
                    {
                        int TextListCount = Source.TextList.Count;
                        write(Source.TextList.Count);
                        for (int j = 0; j < TextListCount; j++)
                        {
                            Destiny.Framework.TagText Text = Source.TextList[j];
                            write(Text.Tag); write(Text.Text);
                        }
                    }
                }
                // The write order of these six ints must stay identical to the loader's
                // initializer order.
                write(Source.InitialProsperity);
                write(Source.GuildPointLevel);
                write(Source.MaxProsperity);
                write(Source.TownID);
                write(Source.FullProsperity);
                write(Source.InitDominance);
            }
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region HeroEntanglementSource
        /// <summary>
        /// Rebuilds hero entanglement records, which nest lists two levels deep. Each record holds
        /// a list of entanglement entries, and each entry carries its own attribute list.
        /// </summary>
        public List<HeroEntanglementSource> LoadSource_HeroEntanglementSource(byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<HeroEntanglementSource> list = new List<HeroEntanglementSource>();
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                HeroEntanglementSource Source = new HeroEntanglementSource()
                {
                    SourceVersion = rint(),
                    HeroEntanglementID = rint(),
                    Name = rstring(),
                    TextList =
                    new Func<List<Destiny.Framework.TagText>>(() =>
                    {
                        List<Destiny.Framework.TagText> __list = new List<Destiny.Framework.TagText>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<Destiny.Framework.TagText>(() =>
                            {
                                Destiny.Framework.TagText Source = new Destiny.Framework.TagText()
                                {
                                    Tag = rstring(),
                                    Text = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    HeroList =
                    new Func<List<int>>(() =>
                    {
                        // HeroList is a count followed by that many hero IDs as ints.
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                    EntanglementList =
                    new Func<List<HeroEntanglementData>>(() =>
                    {
                        List<HeroEntanglementData> __list = new List<HeroEntanglementData>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<HeroEntanglementData>(() =>
                            {
                                // Each entanglement entry is StarLevel, then its attribute list,
                                // then Fighting. The inner list must be read completely before
                                // Fighting.
                                HeroEntanglementData Source = new HeroEntanglementData()
                                {
                                    StarLevel = rint(),
                                    AttributeList =
                                    new Func<List<AttributeValue>>(() =>
                                    {
                                        // This inner reader reuses the names __list and
                                        // __SourceCount inside its own lambda and loops on k. It
                                        // returns its list to the enclosing entry rather than to
                                        // the outer list.
                                        List<AttributeValue> __list = new List<AttributeValue>();
                                        int __SourceCount = rint();
                                        for (int k = 0; k < __SourceCount; k++)
                                            __list.Add(new Func<AttributeValue>(() =>
                                            {
                                                // An AttributeValue is its Type as an int, Value and
                                                // PercentageValue as doubles, then Flag as an int.
                                                // For example, one entry with two attributes is
                                                // encoded as StarLevel, count 2, two groups of (int,
                                                // double, double, int), then Fighting.
                                                AttributeValue Source = new AttributeValue()
                                                {
                                                    Type = (AttributeType)rint(),
                                                    Value = rdouble(),
                                                    PercentageValue = rdouble(),
                                                    Flag = rint(),
                                                };
                                                return Source;
                                            })());
                                        return __list;
                                    })(),
                                    Fighting = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Writes hero entanglement records in the order LoadSource_HeroEntanglementSource reads
        /// them, including the nested attribute lists.
        /// </summary>
        public byte[] SaveSource_HeroEntanglementSource(List<HeroEntanglementSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                HeroEntanglementSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.HeroEntanglementID);
                write(Source.Name);
                {
                    if (Source.TextList == null)
                        write(0);
                    else
                    {
                        int TextListCount = Source.TextList.Count;
                        write(Source.TextList.Count);
                        for (int j = 0; j < TextListCount; j++)
                        {
                            Destiny.Framework.TagText Text = Source.TextList[j];
                            write(Text.Tag); write(Text.Text);
                        }
                    }
                }
                {
                    if (Source.HeroList == null)
                        write(0);
                    else
                    {
                        int HeroListCount = Source.HeroList.Count;
                        write(Source.HeroList.Count);
                        for (int j = 0; j < HeroListCount; j++) write(Source.HeroList[j]);
                    }
                }
                {
                    // A null EntanglementList writes a single 0, and no entry data follows it.
                    if (Source.EntanglementList == null)
                        write(0);
                    else
                    {
                        int EntanglementListCount = Source.EntanglementList.Count;
                        write(Source.EntanglementList.Count);
                        for (int j = 0; j < EntanglementListCount; j++)
                        {
                            HeroEntanglementData EntanglementList = Source.EntanglementList[j];
                            // StarLevel leads each entry, matching the loader's first read inside
                            // an entry.
                            write(EntanglementList.StarLevel);
                            {
                                // A null attribute list inside an entry is written as count 0.
                                // Fighting is still written after it, so the entry keeps its
                                // shape.
                                if (EntanglementList.AttributeList == null)
                                    write(0);
                                else
                                {
                                    int AttributeListCount = EntanglementList.AttributeList.Count;
                                    write(EntanglementList.AttributeList.Count);
                                    for (int k = 0; k < AttributeListCount; k++)
                                    {
                                        AttributeValue AttributeList = EntanglementList.AttributeList[k];
                                        // Type is written as its int value, and the two doubles
                                        // follow so the loader's rdouble calls line up.
                                        write((int)AttributeList.Type);
                                        write(AttributeList.Value);
                                        write(AttributeList.PercentageValue);
                                        write(AttributeList.Flag);
                                    }
                                }
                            }
                            // Fighting closes each entry. The next entry's StarLevel, or the next
                            // record, starts right after it.
                            write(EntanglementList.Fighting);
                        }
                    }
                }
            }
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region HeroSource
        /// <summary>
        /// Rebuilds hero records, the longest layout in this file. Scalars, strings, an enum-as-int
        /// field, a bool and many count-prefixed lists are interleaved in a fixed order that
        /// SaveSource_HeroSource reproduces write for write.
        /// </summary>
        public List<HeroSource> LoadSource_HeroSource(byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<HeroSource> list = new List<HeroSource>();
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                HeroSource Source = new HeroSource()
                {
                    SourceVersion = rint(),
                    HeroID = rint(),
                    Name = rstring(),
                    MobID = rint(),
                    TextList =
                    new Func<List<Destiny.Framework.TagText>>(() =>
                    {
                        List<Destiny.Framework.TagText> __list = new List<Destiny.Framework.TagText>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<Destiny.Framework.TagText>(() =>
                            {
                                Destiny.Framework.TagText Source = new Destiny.Framework.TagText()
                                {
                                    Tag = rstring(),
                                    Text = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    Gender = (Destiny.Framework.Gender)rint(),
                    BasicRoleID = rint(),
                    InitialStarLevel = rint(),
                    RankAbilityList =
                    new Func<List<RoleAbility>>(() =>
                    {
                        List<RoleAbility> __list = new List<RoleAbility>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<RoleAbility>(() =>
                            {
                                // A RoleAbility is three ints: AbilityID, Order and ReleaseLevel.
                                RoleAbility Source = new RoleAbility()
                                {
                                    AbilityID = rint(),
                                    Order = rint(),
                                    ReleaseLevel = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    FragmentItemID = rint(),
                    FragmentItemNumber = rint(),
                    Race = (Race)rint(),
                    GoldenWikiNumber = rint(),
                    FeatureList =
                    new Func<List<int>>(() =>
                    {
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                    ProduceNumber = rint(),
                    ProduceDuration = rint(),
                    ProduceRequireValueList =
                    new Func<List<GameValue>>(() =>
                    {
                        List<GameValue> __list = new List<GameValue>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<GameValue>(() =>
                            {
                                // A GameValue is two ints: Type as the enum's integer value, and
                                // Value.
                                GameValue Source = new GameValue()
                                {
                                    Type = (GameValueType)rint(),
                                    Value = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    ProduceRequireItemList =
                    new Func<List<MaterialItem>>(() =>
                    {
                        List<MaterialItem> __list = new List<MaterialItem>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<MaterialItem>(() =>
                            {
                                MaterialItem Source = new MaterialItem()
                                {
                                    ItemID = rint(),
                                    Number = rint(),
                                    ValueType = (GameValueType)rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    WikiPath = rstring(),
                    WikiFromList =
                    new Func<List<Redirection>>(() =>
                    {
                        List<Redirection> __list = new List<Redirection>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<Redirection>(() =>
                            {
                                // A Redirection stores its Type as an int and its ID as a string,
                                // so the ID is read with rstring and not rint.
                                Redirection Source = new Redirection()
                                {
                                    Type = (RedirectionType)rint(),
                                    ID = rstring(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    LifeChartID = rint(),
                    RoleList =
                    new Func<List<int>>(() =>
                    {
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                    FavouriteFoodList =
                    new Func<List<FavouriteFood>>(() =>
                    {
                        List<FavouriteFood> __list = new List<FavouriteFood>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<FavouriteFood>(() =>
                            {
                                // A FavouriteFood is two ints, ItemID and Value.
                                FavouriteFood Source = new FavouriteFood()
                                {
                                    ItemID = rint(),
                                    Value = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    Age = rint(),
                    Nation = rint(),
                    Category = rint(),
                    TraitList =
                    new Func<List<HeroTrait>>(() =>
                    {
                        List<HeroTrait> __list = new List<HeroTrait>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<HeroTrait>(() =>
                            {
                                // A HeroTrait is its text string followed by an int score.
                                HeroTrait Source = new HeroTrait()
                                {
                                    TraitText = rstring(),
                                    Score = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    Order = rint(),
                    Title_Old = rstring(),
                    FullName_Old = rstring(),
                    InitialEquipList =
                    new Func<List<MaterialItem>>(() =>
                    {
                        List<MaterialItem> __list = new List<MaterialItem>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<MaterialItem>(() =>
                            {
                                MaterialItem Source = new MaterialItem()
                                {
                                    ItemID = rint(),
                                    Number = rint(),
                                    ValueType = (GameValueType)rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    InitialLifeChartLevel = rint(),
                    Rarity = (Rarity)rint(),
                    ListFashionID =
                    new Func<List<int>>(() =>
                    {
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                    OmensFragmentNumber = rint(),
                    AvatarID = rint(),
                    EnableAwaken = rbool(),
                    AwakenDuration = rint(),
                    AwakenAttributeTable =
                    new Func<List<RankAttributeValue>>(() =>
                    {
                        List<RankAttributeValue> __list = new List<RankAttributeValue>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<RankAttributeValue>(() =>
                            {
                                // A RankAttributeValue has the same four values as AttributeValue
                                // (int, double, double, int) plus a trailing Rank int, five values
                                // per element.
                                RankAttributeValue Source = new RankAttributeValue()
                                {
                                    Type = (AttributeType)rint(),
                                    Value = rdouble(),
                                    PercentageValue = rdouble(),
                                    Flag = rint(),
                                    Rank = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                    AwakenMaxRank = rint(),
                    AwakenAbilityList =
                    new Func<List<int>>(() =>
                    {
                        List<int> __list = new List<int>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(rint());
                        return __list;
                    })(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Writes hero records in the exact sequence LoadSource_HeroSource reads them. Adding or
        /// moving a field means editing both methods at the same position.
        /// </summary>
        public byte[] SaveSource_HeroSource(List<HeroSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                HeroSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.HeroID);
                write(Source.Name);
                write(Source.MobID);
                {
                    if (Source.TextList == null)
                        write(0);
                    else
                    {
                        int TextListCount = Source.TextList.Count;
                        write(Source.TextList.Count);
                        for (int j = 0; j < TextListCount; j++)
                        {
                            Destiny.Framework.TagText Text = Source.TextList[j];
                            write(Text.Tag); write(Text.Text);
                        }
                    }
                }
                // Gender is written as an int so the loader's enum cast can restore it.
                write((int)Source.Gender);
                write(Source.BasicRoleID);
                write(Source.InitialStarLevel);
                {
                    if (Source.RankAbilityList == null)
                        write(0);
                    else
                    {
                        int RankAbilityListCount = Source.RankAbilityList.Count;
                        write(Source.RankAbilityList.Count);
                        for (int j = 0; j < RankAbilityListCount; j++)
                        {
                            // Each RoleAbility is written as AbilityID, Order, ReleaseLevel,
                            // matching the loader's three reads.
                            RoleAbility RankAbilityList = Source.RankAbilityList[j];
                            write(RankAbilityList.AbilityID);
                            write(RankAbilityList.Order);
                            write(RankAbilityList.ReleaseLevel);
                        }
                    }
                }
                write(Source.FragmentItemID);
                write(Source.FragmentItemNumber);
                write((int)Source.Race);
                write(Source.GoldenWikiNumber);
                {
                    if (Source.FeatureList == null)
                        write(0);
                    else
                    {
                        int FeatureListCount = Source.FeatureList.Count;
                        write(Source.FeatureList.Count);
                        for (int j = 0; j < FeatureListCount; j++) write(Source.FeatureList[j]);
                    }
                }
                write(Source.ProduceNumber);
                write(Source.ProduceDuration);
                {
                    if (Source.ProduceRequireValueList == null)
                        write(0);
                    else
                    {
                        int ProduceRequireValueListCount = Source.ProduceRequireValueList.Count;
                        write(Source.ProduceRequireValueList.Count);
                        for (int j = 0; j < ProduceRequireValueListCount; j++)
                        {
                            // Each GameValue writes its Type as an int before Value.
                            GameValue ProduceRequireValueList = Source.ProduceRequireValueList[j];
                            write((int)ProduceRequireValueList.Type);
                            write(ProduceRequireValueList.Value);
                        }
                    }
                }
                {
                    if (Source.ProduceRequireItemList == null)
                        write(0);
                    else
                    {
                        int ProduceRequireItemListCount = Source.ProduceRequireItemList.Count;
                        write(Source.ProduceRequireItemList.Count);
                        for (int j = 0; j < ProduceRequireItemListCount; j++)
                        {
                            MaterialItem ProduceRequireItemList = Source.ProduceRequireItemList[j];
                            write(ProduceRequireItemList.ItemID);
                            write(ProduceRequireItemList.Number);
                            write((int)ProduceRequireItemList.ValueType);
                        }
                    }
                }
                write(Source.WikiPath);
                {
                    if (Source.WikiFromList == null)
                        write(0);
                    else
                    {
                        int WikiFromListCount = Source.WikiFromList.Count;
                        write(Source.WikiFromList.Count);
                        for (int j = 0; j < WikiFromListCount; j++)
                        {
                            Redirection WikiFromList = Source.WikiFromList[j];
                            // The Redirection type is written as an int, and its ID as a string.
                            write((int)WikiFromList.Type);
                            write(WikiFromList.ID);
                        }
                    }
                }
                write(Source.LifeChartID);
                {
                    if (Source.RoleList == null)
                        write(0);
                    else
                    {
                        int RoleListCount = Source.RoleList.Count;
                        write(Source.RoleList.Count);
                        for (int j = 0; j < RoleListCount; j++) write(Source.RoleList[j]);
                    }
                }
                {
                    if (Source.FavouriteFoodList == null)
                        write(0);
                    else
                    {
                        int FavouriteFoodListCount = Source.FavouriteFoodList.Count;
                        write(Source.FavouriteFoodList.Count);
                        for (int j = 0; j < FavouriteFoodListCount; j++)
                        {
                            FavouriteFood FavouriteFoodList = Source.FavouriteFoodList[j];
                            write(FavouriteFoodList.ItemID);
                            write(FavouriteFoodList.Value);
                        }
                    }
                }
                write(Source.Age);
                write(Source.Nation);
                write(Source.Category);
                {
                    if (Source.TraitList == null)
                        write(0);
                    else
                    {
                        int TraitListCount = Source.TraitList.Count;
                        write(Source.TraitList.Count);
                        for (int j = 0; j < TraitListCount; j++)
                        {
                            HeroTrait TraitList = Source.TraitList[j];
                            write(TraitList.TraitText);
                            write(TraitList.Score);
                        }
                    }
                }
                write(Source.Order);
                // The two legacy string fields are still written so that every later field stays
                // at the offset the loader expects.
                write(Source.Title_Old);
                write(Source.FullName_Old);
                {
                    if (Source.InitialEquipList == null)
                        write(0);
                    else
                    {
                        int InitialEquipListCount = Source.InitialEquipList.Count;
                        write(Source.InitialEquipList.Count);
                        for (int j = 0; j < InitialEquipListCount; j++)
                        {
                            MaterialItem InitialEquipList = Source.InitialEquipList[j];
                            write(InitialEquipList.ItemID);
                            write(InitialEquipList.Number);
                            write((int)InitialEquipList.ValueType);
                        }
                    }
                }
                write(Source.InitialLifeChartLevel);
                write((int)Source.Rarity);
                {
                    if (Source.ListFashionID == null)
                        write(0);
                    else
                    {
                        int ListFashionIDCount = Source.ListFashionID.Count;
                        write(Source.ListFashionID.Count);
                        for (int j = 0; j < ListFashionIDCount; j++) write(Source.ListFashionID[j]);
                    }
                }
                write(Source.OmensFragmentNumber);
                write(Source.AvatarID);
                // EnableAwaken is a bool, so this write call takes a bool. The loader reads it
                // back with rbool.
                write(Source.EnableAwaken);
                write(Source.AwakenDuration);
                {
                    if (Source.AwakenAttributeTable == null)
                        write(0);
                    else
                    {
                        int AwakenAttributeTableCount = Source.AwakenAttributeTable.Count;
                        write(Source.AwakenAttributeTable.Count);
                        for (int j = 0; j < AwakenAttributeTableCount; j++)
                        {
                            RankAttributeValue AwakenAttributeTable = Source.AwakenAttributeTable[j];
                            // Five values per element: type as an int, two doubles, Flag, then
                            // Rank.
                            write((int)AwakenAttributeTable.Type);
                            write(AwakenAttributeTable.Value);
                            write(AwakenAttributeTable.PercentageValue);
                            write(AwakenAttributeTable.Flag);
                            write(AwakenAttributeTable.Rank);
                        }
                    }
                }
                write(Source.AwakenMaxRank);
                {
                    if (Source.AwakenAbilityList == null)
                        write(0);
                    else
                    {
                        int AwakenAbilityListCount = Source.AwakenAbilityList.Count;
                        write(Source.AwakenAbilityList.Count);
                        // The awaken ability IDs are the last values of a hero record. The next
                        // hero's SourceVersion follows them directly.
                        for (int j = 0; j < AwakenAbilityListCount; j++) write(Source.AwakenAbilityList[j]);
                    }
                }
            }
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
        #region ItemDropGroupSource
        /// <summary>
        /// Rebuilds item drop group records: version, group ID, name, and a list of drops.
        /// </summary>
        public List<ItemDropGroupSource> LoadSource_ItemDropGroupSource(byte[] buf)
        {
            Reset();
            buff = buf;
            pos = 0;
            List<ItemDropGroupSource> list = new List<ItemDropGroupSource>();
            int SourceCount = rint();
            for (int i = 0; i < SourceCount; i++)
            {
                ItemDropGroupSource Source = new ItemDropGroupSource()
                {
                    SourceVersion = rint(),
                    ItemDropGroupID = rint(),
                    Name = rstring(),
                    DropList =
                    new Func<List<ItemDrop>>(() =>
                    {
                        List<ItemDrop> __list = new List<ItemDrop>();
                        int __SourceCount = rint();
                        for (int j = 0; j < __SourceCount; j++)
                            __list.Add(new Func<ItemDrop>(() =>
                            {
                                // Each ItemDrop is seven values in this order: ItemID,
                                // ItemDropGroupID, MinNumber, MaxNumber, Chance, the string Var,
                                // then ChanceModifier. The per-drop ItemDropGroupID is read from
                                // the stream on its own and is not taken from the enclosing
                                // group's ID.
                                ItemDrop Source = new ItemDrop()
                                {
                                    ItemID = rint(),
                                    ItemDropGroupID = rint(),
                                    MinNumber = rint(),
                                    MaxNumber = rint(),
                                    Chance = rint(),
                                    Var = rstring(),
                                    ChanceModifier = rint(),
                                };
                                return Source;
                            })());
                        return __list;
                    })(),
                };
                list.Add(Source);
            }
            return list;
        }
        /// <summary>
        /// Writes item drop groups in the order LoadSource_ItemDropGroupSource reads them.
        /// </summary>
        public byte[] SaveSource_ItemDropGroupSource(List<ItemDropGroupSource> sourcelist)
        {
            Reset();
            buff    = new byte[0xc00000];
            int SourceCount = sourcelist.Count;
            write(SourceCount);
            for (int i = 0; i < SourceCount; i++)
            {
                ItemDropGroupSource Source = sourcelist[i];
                write(Source.SourceVersion);
                write(Source.ItemDropGroupID);
                write(Source.Name);
                {
                    // A group with a null DropList is written as count 0 and loads back with an
                    // empty list.
                    if (Source.DropList == null)
                        write(0);
                    else
                    {
                        int DropListCount = Source.DropList.Count;
                        write(Source.DropList.Count);
                        for (int j = 0; j < DropListCount; j++)
                        {
                            ItemDrop DropList = Source.DropList[j];
                            write(DropList.ItemID);
                            // The drop's own ItemDropGroupID is written as stored, without any
                            // check that it matches the enclosing group's ItemDropGroupID.
                            write(DropList.ItemDropGroupID);
                            write(DropList.MinNumber);
                            write(DropList.MaxNumber);
                            write(DropList.Chance);
                            // Var is the only string inside a drop. It sits between Chance and
                            // ChanceModifier, and the loader reads it with rstring at that same
                            // position.
                            write(DropList.Var);
                            write(DropList.ChanceModifier);
                        }
                    }
                }
            }
            // The output is trimmed to the pos bytes actually written, so only the encoded records
            // are returned.
            byte[] buf = new byte[pos];
            Buffer.BlockCopy(buff, 0, buf, 0, pos);
            return buf;
        }
        #endregion
    }
}
