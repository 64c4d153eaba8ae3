/*
 * Defines a void trial config record that owns an ordered list of floors. Each floor carries a
 * number, a floor type and free-form string data. The record travels by protobuf member number,
 * and each floor also has an '@'-delimited text form with its string list joined by '#'.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
    [ProtoContract]
    public class VoidTestSource : ISource
    {
        public VoidTestSource()
        {
            FloorList = new List<VoidTestFloor>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "虚空秘境编号")]
        [ProtoMember(2)]
        public int VoidTestID { get; set; }

        [SourceField(Title = "虚空秘境名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "楼层列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(VoidTestFloor))]
        [ProtoMember(4)]
        public List<VoidTestFloor> FloorList { get; set; }

        #region 获取数据源方法

        public int SourceID
        {
            get { return VoidTestID; }
            set { VoidTestID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }        
    }

    [ProtoContract]
    public class VoidTestFloor : ISourceEntity
    {
        public VoidTestFloor()
        {
            ListData = new List<string>();
        }

        [ProtoMember(1)]
        public int Floor { get; set; }

        [ProtoMember(2)]
        public VoidTestFloorType Type { get; set; }

        [ProtoMember(3)]
        public List<string> ListData { get; set; }

        /// <summary>
        /// Example: floor 2 with type value 1 and data "a" and "b" gives "2@1@a#b@", and an empty
        /// data list gives "2@1@@".
        /// </summary>
        public string Serialize()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Floor).Append("@");
            buffer.Append((int)Type).Append("@");
            buffer.Append(string.Join("#", ListData.ToArray())).Append("@");

            return buffer.ToString();
        }

        public void Deserialize(string data)
        {
            string[] values = data.Split('@');
            Floor = values.GetInt(0, 0);
            Type = values.GetEnum<VoidTestFloorType>(1);
            // Splitting on '#' always yields at least one element, so an empty data piece comes
            // back as a list holding one empty string. Entries must contain no '#' or '@', or the
            // pieces shift.
            ListData = values.GetString(2, string.Empty).Split('#').ToList(); 
        }
    }
}
