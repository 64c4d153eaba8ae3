/*
 * Describes item drop groups: an ItemDropGroupSource is a cached record keyed by ItemDropGroupID
 * that holds a list of ItemDrop entries. Each ItemDrop stores an item, a count range, chance
 * values and a free-form Var string, looks up item and group names in SourceCache, and converts to
 * and from a seven-field caret-separated string. Clone produces a separate ItemDrop with the same
 * stored values.
 */
using System.Collections.Generic;
using ProtoBuf;
using Destiny.Framework;

namespace Destiny.Game
{
    [ProtoContract]
    public class ItemDropGroupSource : ISource
    {
        public ItemDropGroupSource()
        {
            DropList = new List<ItemDrop>();
        }
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "掉落组编号")]
        public int ItemDropGroupID { get; set; }

        [ProtoMember(3), SourceField(Title = "组名称")]
        public string Name { get; set; }

        [ProtoMember(4), SourceField(Title = "掉落列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemDrop))]
        public List<ItemDrop> DropList { get; set; }
        #region ISource

        /// <summary>
        /// Alias for ItemDropGroupID, so setting the ISource ID also changes the group's own ID.
        /// </summary>
        public int SourceID
        {
            get
            {
                return ItemDropGroupID;
            }
            set
            {
                ItemDropGroupID = value;
            }
        }
        public string SourceName
        {
            get { return Name; }
        }
        /// <summary>
        /// Nothing to prepare after loading; the drop list needs no derived state.
        /// </summary>
        public void Initialize()
        {
        }
        #endregion
    }

    [ProtoContract]
    public class ItemDrop : IRandom, ISourceEntity
    {
        public ItemDrop()
        {
        }
        [ProtoMember(1)]
        public int ItemID { get; set; }
        [ProtoMember(2)]
        public int ItemDropGroupID { get; set; }
        [ProtoMember(3)]
        public int MinNumber { get; set; }
        [ProtoMember(4)]
        public int MaxNumber { get; set; }
        [ProtoMember(5)]
        public int Chance { get; set; }//概率
        [ProtoMember(6)]
        public string Var { get; set; }

        [ProtoMember(7)]
        public int ChanceModifier { get; set; }
        /// <summary>
        /// Returns an empty string rather than null when ItemID has no ItemSource; DropGroupName
        /// does the same for the group lookup.
        /// </summary>
        public string Name
        {
            get
            {
                ItemSource item = SourceCache<ItemSource>.GetSource(ItemID);
                return item == null
                    ? string.Empty
                    : item.Name;
            }
        }
        public string DropGroupName
        {
            get
            {
                ItemDropGroupSource item = SourceCache<ItemDropGroupSource>.GetSource(ItemDropGroupID);
                return item == null
                    ? string.Empty
                    : item.Name;
            }
        }
        #region ISourceEntity

        /// <summary>
        /// Field order is ItemID, ItemDropGroupID, MinNumber, MaxNumber, Chance, Var,
        /// ChanceModifier, for example 3001^12^1^3^2500^^0 when Var is null, since StringBuilder
        /// appends nothing for a null string. Var must not contain a caret, or every later field
        /// would shift by one on reading.
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(ItemID).Append("^");
            stringBuilder.Append(ItemDropGroupID).Append("^");
            stringBuilder.Append(MinNumber).Append("^");
            stringBuilder.Append(MaxNumber).Append("^");
            stringBuilder.Append(Chance).Append("^");
            stringBuilder.Append(Var).Append("^");
            stringBuilder.Append(ChanceModifier);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Splits with plain string.Split instead of the trimming helper the other entries use, so
        /// parts are taken exactly as written; positions must match Serialize.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] Datas = data.Split('^');
            ItemID = LinqHelper.GetInt(Datas, 0);
            ItemDropGroupID = LinqHelper.GetInt(Datas, 1);
            MinNumber = LinqHelper.GetInt(Datas, 2);
            MaxNumber = LinqHelper.GetInt(Datas, 3);
            Chance = LinqHelper.GetInt(Datas, 4);
            // Var is kept as the raw text part at index 5 rather than parsed as a number.
            Var = Datas.Get(5);
            ChanceModifier = LinqHelper.GetInt(Datas, 6);
        }

        #endregion
        /// <summary>
        /// Compares only Chance, not ChanceModifier: 2500 gives true, while 10000 or more gives
        /// false.
        /// </summary>
        public bool RequireValidateChance
        {
            get
            {
                return Chance < 10000;
            }
        }
        /// <summary>
        /// Copies all seven stored fields into a new instance, so changing the copy leaves this
        /// drop unchanged; a new stored field has to be added here as well.
        /// </summary>
        public ItemDrop Clone()
        {
            ItemDrop drop = new ItemDrop();
            drop.ItemID = ItemID;
            drop.ItemDropGroupID = ItemDropGroupID;
            drop.Chance = Chance;
            drop.ChanceModifier = ChanceModifier;
            drop.MaxNumber = MaxNumber;
            drop.MinNumber = MinNumber;
            drop.Var = Var;
            return drop;
        }
    }
}
