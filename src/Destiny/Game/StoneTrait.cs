/*
 * Trait of a stone with an order, a name and a text. Its '^' text form keeps only Order, so Order
 * 2 becomes "2^", while protobuf carries all three fields. IsAbility and IsStar test whether
 * TraitText contains the marker {A} or {S}.
 */
using System;
using System.Text;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class StoneTrait : ISourceEntity
	{	
		public StoneTrait()
        {

		}

		///<summary>
		/// 排序
		///</summary>
		[ProtoMember(1)]
		public int Order { get; set; }

		///<summary>
		/// 名字
		///</summary>
		[ProtoMember(2)]
		public string TraitName { get; set; }

		///<summary>
		/// 文字
		///</summary>
		[ProtoMember(3)]
		public string TraitText { get; set; }

        #region ISourceEntity 成员

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.Order).Append("^");

            return sb.ToString();

        }

        public void Deserialize(string data)
        {
            string[] array = data.SplitTrim("^");

            this.Order = array.GetInt(0, 0);
        }
        #endregion

        public bool IsAbility
        {
            get { return TraitText.IndexOf("{A}") != -1; }
        }

        public bool IsStar
        {
            get { return TraitText.IndexOf("{S}") != -1; }
        }
	}
}
