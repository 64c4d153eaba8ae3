/*
 * Pairs a stone ID with a chance weight and a level, usable both as a protobuf message and as a
 * '^'-separated text entry through ISourceEntity. StoneName and StoneRarity look the stone up in
 * SourceCache on every access and fall back to an empty string or Rarity.Unknown when the lookup
 * yields null.
 */
using System.Text;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class RandomStone : ISourceEntity
	{	
		public RandomStone()
        {

		}

		///<summary>
		/// 魔晶编号
		///</summary>
		[ProtoMember(1)]
		public int StoneID { get; set; }

		///<summary>
		/// 概率
		///</summary>
		[ProtoMember(2)]
		public int Chance { get; set; }

        public string StoneName
        {
            get
            {
                var data = SourceCache<StoneSource>.GetSource(StoneID);
                return data == null ? string.Empty : data.Name;
            }
        }

        public Rarity StoneRarity
        {
            get
            {
                var data = SourceCache<StoneSource>.GetSource(StoneID);
                return data == null ? Rarity.Unknown : data.Rarity;
            }
        }

        [ProtoMember(3)]
        public int Level { get; set; }

        #region ISourceEntity 成员
        /// <summary>
        /// Writes StoneID, Chance and Level in that order, so 1001, 50 and 3 give "1001^50^3";
        /// Deserialize reads the same positions back.
        /// </summary>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.StoneID).Append("^");
            sb.Append(this.Chance).Append("^");
            sb.Append(this.Level);

            return sb.ToString();

        }

        /// <summary>
        /// Any missing position falls back to the 0 passed to GetInt.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] array = data.SplitTrim("^");

            this.StoneID = array.GetInt(0, 0);
            this.Chance = array.GetInt(1, 0);
            this.Level = array.GetInt(2, 0);
        }
        #endregion

    }
}
