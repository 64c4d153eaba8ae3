/*
 * Groups sound settings under one config ID: a list of SoundConfig trigger entries and a list of
 * BattleMapSoundConfig map entries. SourceField attributes keep both as ISourceEntity lists, and
 * protobuf carries them as numbered members. The constructor leaves both lists empty rather than
 * null. SourceID and SourceName map to SoundConfigID and Name for ISource.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 声音配置
    /// </summary>
    [ProtoContract]
    public class SoundConfigSource : ISource
    {
        public SoundConfigSource()
        {
            ConfigList = new List<SoundConfig>();
            BattleMapConfigList = new List<BattleMapSoundConfig>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public int SourceVersion
        {
            set;
            get;
        }

        /// <summary>
        /// 声音配置编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title="声音配置编号")]
        public int SoundConfigID { get; set; }

        [ProtoMember(3)]
        [SourceField(Title="名称")]
        public string Name { get; set; }

        /// <summary>
        /// 配置列表
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title="声音路径",SerializeType=SerializeType.ISourceEntityList, Type=typeof(SoundConfig))]
        public List<SoundConfig> ConfigList { get; set; }

        /// <summary>
        /// 配置列表
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="地图音乐配置路径", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BattleMapSoundConfig))]
        public List<BattleMapSoundConfig> BattleMapConfigList { get; set; }

        #region ISource

        public int SourceID
        {
            // Reading or writing SourceID goes straight to SoundConfigID, so the two always match.
            get { return SoundConfigID; }
            set { SoundConfigID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        /// <summary>
        /// Nothing needs preparing after load.
        /// </summary>
        public void Initialize()
        {
        }
        #endregion
    }
}
