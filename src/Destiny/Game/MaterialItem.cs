/*
 * Represents one required material: an item ID and a required count, plus the count actually held,
 * which is used to check whether the requirement is met. ItemID and Number travel in both protobuf
 * and the "ItemID^Number" text form. ValueType is stored by protobuf only, and ActuralNumber is
 * not serialized at all, so it must be set at runtime.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Text;

    [ProtoContract]
    public class MaterialItem : ISourceEntity
    {
        public MaterialItem()
        {
        }

        /// <summary>
        /// Takes the required ID and count from item and the held count from actNumber.
        /// </summary>
        public MaterialItem(Destiny.Game.Item item, int actNumber)
        {
            this.ActuralNumber = actNumber;
            this.ItemID = item.ItemID;
            this.Number = item.Number;
        }

        [ProtoMember(1), SourceField(Title="素材ID")]
        public int ItemID { get; set; }

        [SourceField(Title="数量"), ProtoMember(2)]
        public int Number { get; set; }

        [ProtoMember(3)]
        public GameValueType ValueType { get; set; }

        public int ActuralNumber { get; set; }

        public string ItemName
        {
            get
            {
                ItemSource source = SourceCache<ItemSource>.GetSource(this.ItemID);
                return ((source == null) ? string.Empty : source.Name);
            }
        }

        public ItemSource Data
        {
            get
            {
                return SourceCache<ItemSource>.GetSource(this.ItemID);
            }
        }

        /// <summary>
        /// Example: Number 5 with ActuralNumber 3 gives false; 5 and 5 gives true.
        /// </summary>
        public bool IsEnough
        {
            get
            {
                return (this.ActuralNumber >= this.Number);
            }
        }

        public void Deserialize(string data)
        {
            string[] source = StringHelper.SplitTrim(data, "^");
            this.ItemID = source.GetInt(0, 0);
            this.Number = source.GetInt(1, 0);
        }

        /// <summary>
        /// ItemID 1001 needing 5 gives "1001^5"; Deserialize reads the same two positions back.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.ItemID).Append("^");
            builder.Append(this.Number);
            return builder.ToString();
        }

        public Destiny.Game.Item ToItem()
        {
            return new Destiny.Game.Item(this.ItemID, this.Number);
        }

        /// <summary>
        /// Uses ValueType, which the text form does not carry, so an object filled through
        /// Deserialize keeps whatever ValueType it already had.
        /// </summary>
        public GameValue ToGameValue()
        {
            return new GameValue(this.ValueType, this.Number, 0.0);
        }
    }
}
