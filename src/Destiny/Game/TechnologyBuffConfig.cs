/*
 * One technology bonus, made of a type and an integer value, stored either by protobuf or as
 * '^'-separated text.
 */
using System;
using System.Text;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	/// <summary>
	/// 科技增益
	/// </summary>
	[ProtoContract]
	public class TechnologyBuffConfig : ISourceEntity
	{
	
		public TechnologyBuffConfig()
        {

		}

		///<summary>
		/// 增益类型
		///</summary>
		[ProtoMember(1)]
		public TechnologyBuffType Type { get; set; }

		///<summary>
		/// 增益数值
		///</summary>
		[ProtoMember(2)]
		public int Value { get; set; }

        #region ISourceEntity 成员

        public virtual string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            // The enum is written as its integer, so type 2 with value 15 gives "2^15";
            // Deserialize casts it back, and missing fields fall back to the 0 passed to GetInt.
            sb.Append((int)this.Type).Append("^");
            sb.Append(this.Value);

            return sb.ToString();

        }

        public virtual void Deserialize(string data)
        {
            string[] array = data.SplitTrim("^");
            this.Type =(TechnologyBuffType)array.GetInt(0, 0);
            this.Value = array.GetInt(1, 0);
        }
        #endregion

	}
}
