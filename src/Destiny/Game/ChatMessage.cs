/*
 * Holds one chat message as a protobuf-net contract keyed by the numbered ProtoMember values, and
 * is also marked [Serializable] for .NET binary serialization. Sender, text, timing, voice data
 * and sender display fields travel over the wire. SoundData is left out of binary serialization by
 * [NonSerialized] but keeps key 7 for protobuf. GamerIdStr, CreateTimeLong, offline and IsNew have
 * no ProtoMember and stay local. Read-only helpers work out whether the local player sent the
 * message, give the voice length in whole seconds, and give a text label when the whole content is
 * an emoji code.
 */
using ProtoBuf;
using System;
using Destiny.Game;

namespace Destiny.Game
{
    [Serializable]
    [ProtoContract]
    public class ChatMessage
    {
        [ProtoMember(1)]
        public Guid GamerID; 
        [ProtoMember(2)]
        public string GamerName; 
        /// <summary>
        /// 聊天文本
        ///</summary>
        [ProtoMember(3)]
        public string Content; 
        /// <summary>
        /// 创建时间
        ///</summary>
        [ProtoMember(4)]
        public DateTime CreateTime;
        /// <summary>
        /// 是否已发送的消息
        ///</summary>
        [ProtoMember(5)]
        public bool IsSend;
        /// <summary>
        /// 是否带有声音,此字段为弃用字段,请判断SoundData和SoundUniqueID的值来标示是否包含声音 key=6
        ///</summary> 
        [ProtoMember(6)]
        public bool HasSound;
        /// <summary>
        /// 声音数据
        ///</summary>
        [NonSerialized]
        [ProtoMember(7)]
        public byte[] SoundData;
        /// <summary>
        /// 声音播放时间
        ///</summary>
        [ProtoMember(8)]
        public double Time;
        /// <summary>
        /// 聊天模式
        ///</summary>
        [ProtoMember(9)]
        public ChatMode Mode;
        /// <summary>
        /// 声音采样率
        ///</summary>
        [ProtoMember(10)]
        public int SamplingRage;
        /// <summary>
        /// 玩家头像挂件
        ///</summary>
        [ProtoMember(11)]
        public int Avatar;
        /// <summary>
        /// 玩家头像光环
        ///</summary>
        [ProtoMember(12)]
        public int AvatarAura;
        /// <summary>
        /// 玩家VIP等级
        ///</summary>
        [ProtoMember(13)]
        public int VIPLevel;
        /// <summary>
        /// 发送者等级
        /// </summary>
        [ProtoMember(14)]
        public int GamerLevel;
        /// <summary>
        /// 音频文件唯一名
        /// </summary>
        [ProtoMember(15)]
        public string SoundUniqueID;

        [ProtoMember(16)]
        public Guid GuildID;

        public string GamerIdStr;
        public long CreateTimeLong;

        /// <summary>
        /// 是否离线消息
        /// </summary>
        public bool offline = false;
        public ChatMessage()
        {
        }

        public bool IsMine
        {
            get
            {
                // True only when the Guid, formatted by ToString in its default lowercase
                // hyphenated form, equals LocalCache.Gamer.GamerID exactly; string equality here
                // is ordinal and case-sensitive.
                return this.GamerID.ToString() == LocalCache.Gamer.GamerID;
            }
        }

        public int Seconds
        {
            get
            {
                // The cast truncates toward zero, so a Time of 3.9 gives 3 and 0.4 gives 0.
                return (int)this.Time;
            }
        }

        public bool IsNew { get; set; }

        /// <summary>
        /// 表情转文本
        /// </summary>
        /// <returns>转换好的文本</returns>
        public string EmojiToText()
        {
            if (Content == null) return string.Empty;
            // Matches the entire Content exactly: "[001]" through "[012]" each map to one label.
            // Any other text, including a code with other characters around it, yields an empty
            // string.
            switch (Content)
            {
                case "[001]":
                    return "爱心";
                case "[002]":
                    return "棒棒";
                case "[003]":
                    return "吃瓜";
                case "[004]":
                    return "汗叽";
                case "[005]":
                    return "欢呼";
                case "[006]":
                    return "懵叽";
                case "[007]":
                    return "趴叽";
                case "[008]":
                    return "钱袋";
                case "[009]":
                    return "伤心";
                case "[010]":
                    return "生气";
                case "[011]":
                    return "羞羞";
                case "[012]":
                    return "bingo";
                default:
                    return string.Empty;
            }
        }
    }
}
