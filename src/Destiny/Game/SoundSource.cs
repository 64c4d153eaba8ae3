/*
 * Describes one playable sound: its ID, name, file path, looping flag, volume, cue sheet and cue
 * name. BattleMapSoundConfig.SoundName looks this record up by SoundID in the SoundSource cache.
 */
using Destiny.Framework;

using ProtoBuf;


namespace Destiny.Game
{
    /// <summary>
    /// 音效配置
    /// </summary>
    [ProtoContract]
    public class SoundSource : ISource
    {
        #region 属性

        #region 属性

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
        /// 声音编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title="声音编号")]
        public int SoundID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title="名称")]
        public string Name { get; set; }

        /// <summary>
        /// 声音路径
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title="声音路径")]
        public string SoundPath { get; set; }

        /// <summary>
        /// 是否循环
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="是否循环")]
        public bool IsLoop { get; set; }

        /// <summary>
        /// 音量
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title="音量", Note = "(1-100)")]
        public int Volume { get; set; }

        /// <summary>
        /// CueSheet
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title = "CueSheet")]
        public string CueSheet { get; set; }

        /// <summary>
        /// CueName
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title="CueName")]
        public string CueName { get; set; }

        #endregion

        #endregion

        #region ISource

        /// <summary>
        /// SourceID is the same value as SoundID, the key BattleMapSoundConfig uses to fetch this
        /// record for its SoundName.
        /// </summary>
        public int SourceID
        {
            get { return SoundID; }
            set { SoundID = value; }
        }

        public string SourceName
        {
            // The name exposed through ISource is Name, the same value
            // BattleMapSoundConfig.SoundName returns.
            get { return Name; }
        }

        /// <summary>
        /// Nothing is set up after load, and the volume range in the field note is not checked in
        /// this class.
        /// </summary>
        public void Initialize()
        {
        }
        #endregion
    }
}
