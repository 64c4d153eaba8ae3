/*
 * Binds a trigger type to a sound ID with a text parameter, and converts the three values to and
 * from a caret-separated string.
 */
using System;
using System.Text;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 音效配置
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SoundConfig : ISourceEntity
    {
        /// <summary>
        /// 类型
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public SoundTriggerType Type
        {
            get;
            set;
        }

        /// <summary>
        /// 播放的声音编号
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public int SoundID
        {
            get;
            set;
        }

        [ProtoBuf.ProtoMember(3)]
        public string Param
        {
            get;
            set;
        }

        #region 方法

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            // The trigger type is written as its integer value. Type 1, SoundID 20 and Param
            // "boss" give "1^20^boss^", with every slot followed by a caret.
            sb.Append((int)Type).Append("^");
            sb.Append(SoundID).Append("^");
            sb.Append(Param).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
            string[] infos = data.SplitTrim("^");
            Type = (SoundTriggerType)infos.GetInt(0, 0);
            SoundID = infos.GetInt(1, 0);
            // Param is read as text from slot 2, with String.Empty passed as the default argument.
            Param = infos.GetString(2, String.Empty);
        }

        #endregion

        #endregion
    }
}
