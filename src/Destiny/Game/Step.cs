/*
 * One story step: a type, a list of string arguments, a flag tying it to the next step, and a
 * comment, readable from protobuf or from '^'-separated text whose list field is '$'-joined.
 * StoryID is a plain field outside both formats and is set through Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class Step : ISourceEntity
	{
	    public int StoryID = 0;
	    
		public Step()
        {

		}

        ///<summary>
        /// 对话类型
        ///</summary>
        [ProtoMember(1)]
        public StepType Type { get; set; }

        ///<summary>
        /// list
        ///</summary>
        [ProtoMember(2)]
        public List<string> ListData { get; set; }

        ///<summary>
        /// 跟随下一步
        ///</summary>
        [ProtoMember(3)]
        public bool WithNext { get; set; }

        [ProtoMember(4)]
        public string Comment { get; set; }

        #region ISourceEntity 成员

        /// <summary>
        /// For example, type 3, list [a, b], WithNext true and Comment x give "3^a$b^True^x", and a
        /// null list writes an empty field. Arguments must not contain '$' or '^', and Comment must
        /// not contain '^', or the fields shift when read back.
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append((int)this.Type).Append("^");
            sb.Append(string.Join("$", this.ListData != null ? this.ListData.ToArray() : new string[0])).Append("^");
            sb.Append(this.WithNext).Append("^");
            sb.Append(Comment);
            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            string[] array = data.Split(new string[] { "^" }, StringSplitOptions.None);

            this.Type = (StepType)array.GetInt(0, 0);
            this.ListData = array.GetString(1, string.Empty).Split(new string[] { "$" }, StringSplitOptions.None).ToList();
            this.WithNext = array.GetBool(2, false);
            Comment = array.GetString(3, string.Empty);
        }
        #endregion

        /// <summary>
        /// Copies the arguments into a fresh list, so edits to the clone's list do not touch this
        /// step's list.
        /// </summary>
        public Step Clone(int storyID = 0)
        {
            var s = new Step()
            {
                Type = Type,
                WithNext = WithNext,
                ListData = new List<string>(),
                StoryID = storyID,
            };
            if (ListData != null && ListData.Count > 0)
            {
                for (int i = 0, size = ListData.Count; i < size; i++)
                {
                    s.ListData.Add(ListData[i]);
                }
            }
            return s;
        }
    }
}
