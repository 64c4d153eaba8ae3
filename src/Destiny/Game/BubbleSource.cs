/*
 * Holds one bubble configuration record, serialized with protobuf-net by its numbered ProtoMember
 * tags and described for the data tooling by SourceField titles. SourceID and SourceName expose
 * BubbleID and Name through ISource, and MobData looks up MobID in the MobSource cache each time
 * it is read.
 */
using Destiny.Framework;
using System;

namespace Destiny.Game
{
    /// <summary>
    /// 泡泡源数据
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class BubbleSource : ISource
    {
        /// <summary>
        /// ProtoMember numbers are the wire tags, so changing one stops data written under the old
        /// number from being read into this field.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }	

        [SourceField(Title = "编号")]
        [ProtoBuf.ProtoMember(2)]
        public int BubbleID { get; set; }	

        [ProtoBuf.ProtoMember(3)]
        [SourceField(Title = "名称")]
        public string Name { get; set; }	

        [SourceField(Title = "气泡类型")]
        [ProtoBuf.ProtoMember(4)]
        public NotifyType Type { get; set; }	

        [SourceField(Title = "泡泡文字")]
        [ProtoBuf.ProtoMember(5)]
        public string BubbleText { get; set; }	

        [SourceField(Title = "泡泡NPC")]
        [ProtoBuf.ProtoMember(6)]
        public string NPC { get; set; }

        [ProtoBuf.ProtoMember(7)]
        [SourceField(Title = "房间类型")]
        public TowerRoomType RoomTyp { get; set; }	

        [SourceField(Title = "泡泡头像")]
        [ProtoBuf.ProtoMember(8)]
        public string HeadImg { get; set; }

        [ProtoBuf.ProtoMember(9)]
        [SourceField(Title = "泡泡顺序")]
        public int Order { get; set; }

        [ProtoBuf.ProtoMember(10)]
        [SourceField(Title = "对应物种")]
        public int MobID { get; set; }

        /// <summary>
        /// SourceID is a second name for BubbleID: setting SourceID to 42 sets BubbleID to 42.
        /// </summary>
        public int SourceID { get { return BubbleID; } set { BubbleID = value; } }
        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Nothing is stored here; the cache lookup runs on every access, so the result follows
        /// later changes to MobID.
        /// </summary>
        public MobSource MobData { get { return SourceCache<MobSource>.GetSource(MobID); } }
    }
}
