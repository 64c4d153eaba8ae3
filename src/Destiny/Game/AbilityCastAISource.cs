/*
 * Protobuf-serialized data record for one ability cast AI entry, exposed through ISource so shared
 * source code can reach it by ID and name. Field numbers 1 to 5 fix the wire layout. SourceID and
 * SourceName carry no ProtoMember and only alias AbilityCastAIID and Name.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    //源类型定义
    [ProtoContract]
    public class AbilityCastAISource : ISource
    {
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [SourceField(Title = "技能施放AI编号")]
        [ProtoMember(2)]
        public int AbilityCastAIID { get; set; }

        [SourceField(Title = "技能施放AI名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "技能施放AI类型")]
        [ProtoMember(4)]
        public AbilityCastAIEnum Type { get; set; }

        [ProtoMember(5)]
        [SourceField(Title = "技能施放AI数据")]
        public List<string> Value { get; set; }


        /// <summary>
        /// Setting SourceID writes AbilityCastAIID, so the two values can never differ.
        /// </summary>
        public int SourceID
        {
            get
            {
                return AbilityCastAIID;
            }
            set
            {
                AbilityCastAIID = value;
            }
        }

        public string SourceName
        {
            get
            {
                return this.Name;
            }
        }


        public void Initialize()
        {
        }
    }
}
