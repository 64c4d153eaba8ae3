/*
 * Holds one step of an NPC drama, which can be carried as a protobuf message or as a
 * caret-delimited string. Serialize writes PlayOrder, the numeric DramaType and Param1 to Param3,
 * each followed by '^'. Deserialize splits on '^' and reads those five positions back. Text,
 * ForbidSpeedUp and DramaAction are in neither form; QuestSource.LoadDramaText fills Text from
 * translations.
 */
using System;
using System.Linq;
using System.Text;
using ProtoBuf;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 区域NPC对话结构体
    /// </summary>
    [ProtoContract]
    public class AreaNPCDrama : ISourceEntity
    {
        [ProtoMember(1)]
        public int PlayOrder { get; set; }
        [ProtoMember(2)]
        public AreaDramaType DramaType { get; set; }
        /// <summary>
        /// 播放文字内容
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 参数1
        /// </summary>
        [ProtoMember(3)]
        public string Param1 { get; set; }
        /// <summary>
        /// 参数2
        /// </summary>
        [ProtoMember(4)]
        public string Param2 { get; set; }
        /// <summary>
        /// 参数3
        /// </summary>
        [ProtoMember(5)]
        public string Param3 { get; set; }

        /// <summary>
        /// 不允许加速其他表现演出
        /// </summary>
        public bool ForbidSpeedUp;

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            // Example: PlayOrder 3, a DramaType whose value is 2, Param1 "a", Param2 null and
            // Param3 "b" give "3^2^a^^b^". A null parameter appends nothing, so its slot stays
            // empty between the separators.
            sb.Append(this.PlayOrder).Append("^");
            sb.Append((int)this.DramaType).Append("^");

            sb.Append(this.Param1).Append("^");
            sb.Append(this.Param2).Append("^");
            sb.Append(this.Param3).Append("^");

            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            // The trailing '^' leaves an empty sixth element, which is never read.
            string[] str = data.Split(new char[] { '^' });

            this.PlayOrder = str.GetInt(0, 0);
            this.DramaType = str.GetEnum<AreaDramaType>(1);

            this.Param1 = str.Get<string>(2);
            this.Param2 = str.Get<string>(3);
            this.Param3 = str.Get<string>(4);
        }

        /// <summary>
        /// What the drama is for (a talk, an NPC state change).
        /// </summary>
        public DramaType DramaAction;
    }
}
