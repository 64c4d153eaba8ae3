/*
 * Pairs a battle map path with a sound ID and converts the pair to and from a caret-separated
 * string. SoundName resolves the ID through the SoundSource cache each time it is read.
 */
using System;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 地图音效设置
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class BattleMapSoundConfig : Destiny.Framework.ISourceEntity
    {
        [ProtoBuf.ProtoMember(1)]
        public string MapPath
        {
            get;
            set;
        }

        [ProtoBuf.ProtoMember(2)]
        public int SoundID
        {
            get;
            set;
        }

        public string SoundName
        {
            get
            {
                // Looks the ID up in the shared SoundSource cache on every read, so the name
                // follows whatever the cache holds. A null lookup gives null, not an empty string.
                SoundSource source = Destiny.Framework.SourceCache<SoundSource>.GetSource(SoundID);
                return source != null ? source.Name : null;
            }
        }

        #region 方法

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each value is followed by a caret, so MapPath "maps/a" with SoundID 7 gives
            // "maps/a^7^". Deserialize reads slot 0 as the path and slot 1 as the ID.
            sb.Append(MapPath).Append("^");
            sb.Append(SoundID).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
            string[] infos = data.SplitTrim("^");
            MapPath = infos.GetString(0, System.String.Empty);
            SoundID = infos.GetInt(1, 0);
        }

        #endregion

        #endregion
    }
}
