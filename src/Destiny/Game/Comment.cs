/*
 * A serialized player or system comment with vote counts. When the comment is a system one without
 * its own text, it resolves its display text from cached CommentSource config.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    [ProtoContract]
    public class Comment
    {
        public Comment()
        {

        }

        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public CommentType Type;

        [ProtoMember(3)]
        public int SourceID;

        [ProtoMember(4)]
        public Guid CreateGamerID;

        [ProtoMember(5)]
        public int Up;

        [ProtoMember(6)]
        public int Down;

        [ProtoMember(7)]
        public bool IsAdvance;

        [ProtoMember(8)]
        public DateTime CreateTime;

        [ProtoMember(9)]
        public List<string> Vars = new List<string>();

        //是否被删除
        [ProtoMember(10)]
        public bool HasDeleted;

        //是否系统发送
        [ProtoMember(11)]
        public bool IsSystem;

        //系统内容
        [ProtoMember(12)]
        public string Content;

        //名字
        [ProtoMember(13)]
        public string CreateGamerName;

        //编辑后是否马上加入数量
        public bool IsImmUp;

        /// <summary>
        /// 得到点赞的key
        /// </summary>
        /// <returns></returns>
        public string GetCode()
        {
            // Key joins the numeric type and source ID, e.g. type value 2 and SourceID 15 give
            // "2:15".
            return $"{(int)Type}:{SourceID}";
        }

        /// <summary>
        /// Filled lazily by Data; stays null when no config matches, so the search repeats on each
        /// access.
        /// </summary>
        private CommentSource _data;

        /// <summary>
        /// 得到内容
        /// </summary>
        public string GetContent
        {
            get
            {
                // Only a system comment with empty Content falls back to the config text; a player
                // comment returns Content as-is, even when empty.
                return !string.IsNullOrEmpty(Content) || !IsSystem ? Content : Data.Content;
            }
        }

        public string GetTitle
        {
            get
            {
                // Same rule as the content: player comments show the author's name, and text-less
                // system comments show the config name.
                return !string.IsNullOrEmpty(Content) || !IsSystem ? CreateGamerName : Data.Name;
            }
        }

        public bool IsMine
        {
            get
            {
                // Compares the Guid's default string form with the local gamer ID string, so both
                // must use the same format to match.
                return CreateGamerID.ToString() == LocalCache.Gamer.GamerID;
            }
        }

        public CommentSource Data
        {
            get
            {
                if (_data == null)
                {
                    // A match needs both the source ID and the comment type.
                    _data = SourceCache<CommentSource>.GetSourceList().Where(c => c.CommentSourceID == SourceID && c.Type == Type).FirstOrDefault();
                }
                return _data;
            }
        }
    }
}
