/*
 * Describes one preload entry with an ID, name, type, new-account flag and a list of paths with
 * descriptions, serialized through protobuf and exposed as an ISource keyed by PreLoadID.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Destiny.Framework;

namespace Destiny.Game
{
    [ProtoContract]
    public class PreLoadSource : ISource
    {
        public PreLoadSource()
        {
            ListPath = new List<PreLoadPath>();
        }

        [SourceField(Title = "版本号"),ProtoMember(1)]
        public int SourceVersion{ get; set; }

        [SourceField(Title = "编号"),ProtoMember(2)]
        public int PreLoadID { get; set; }

        [SourceField(Title = "名称"),ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "类型"),ProtoMember(4)]
        public PreLoadType Type { get; set; }

        [SourceField(Title = "路径列表",SerializeType = SerializeType.ISourceEntityList,Type = typeof(PreLoadPath)),ProtoMember(5)]
        public List<PreLoadPath> ListPath { get; set; }

        [SourceField(Title = "是否新号"),ProtoMember(6)]
        public bool IsFirst { get; set; }

        #region ISource 成员

        public int SourceID
        {
            get
            {
                return PreLoadID;
            }
            set
            {
                PreLoadID = value;
            }
        }

        public string SourceName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Does nothing; unlike PetSource, this record loads no translated text.
        /// </summary>
        public void Initialize()
        {

        }

        #endregion
    }

    /// <summary>
    /// 预加载路径
    /// </summary>
    [ProtoContract]
    public class PreLoadPath : ISourceEntity
    {
        public PreLoadPath()
        { }

        /// <summary>
        /// 预加载路径
        /// </summary>
        [ProtoMember(1)]
        public string Path { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        [ProtoMember(2)]
        public string Desc { get; set; }


        /// <summary>
        /// Uses '^' instead of '$' as the separator: path "a/b" with description "2MB" becomes
        /// "a/b^2MB^", so neither field may contain '^'.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(Path).Append('^');
            builder.Append(Desc).Append('^');
            return builder.ToString();
        }

        /// <summary>
        /// Missing parts fall back to empty strings, and the empty part after the trailing '^' is
        /// not read.
        /// </summary>
        public void Deserialize(string data)
        {
            var array = data.Split('^');
            Path = array.GetString(0, string.Empty);
            Desc = array.GetString(1, string.Empty);
        }
    }

}
