using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Keeps the comments the server sent (LocalGamer's comment caches) and asks for more.
    /// </summary>
    public static class CommentHelper
    {
        /// <summary>
        /// The key of a subject's comments and count, as Comment.GetCode makes it.
        /// </summary>
        public static string GetCode(CommentType type, int sourceID)
        {
            return $"{(int)type}:{sourceID}";
        }

        /// <summary>
        /// Caches comments the server sent; the first topNumber go before those already cached.
        /// </summary>
        public static void AddCommentList(List<Comment> list, int topNumber)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Comment comment = list[i];
                List<Comment> subjectList = LocalCache.Gamer.DicCommentTable.Get(comment.GetCode(), null);
                if (subjectList == null)
                {
                    subjectList = new List<Comment>();
                    LocalCache.Gamer.DicCommentTable[comment.GetCode()] = subjectList;
                }
                subjectList.RemoveAll(c => c.UniqueID == comment.UniqueID);
                LocalCache.Gamer.ListCacheComment.RemoveAll(c => c.UniqueID == comment.UniqueID);
                if (i < topNumber)
                {
                    subjectList.Insert(i, comment);
                    LocalCache.Gamer.ListCacheComment.Insert(i, comment);
                }
                else
                {
                    subjectList.Add(comment);
                    LocalCache.Gamer.ListCacheComment.Add(comment);
                }
            }
        }

        public static Comment GetComment(string commentID)
        {
            return LocalCache.Gamer.ListCacheComment.Find(c => c.UniqueID.ToString() == commentID);
        }

        /// <summary>
        /// The gamer's own comment on the subject, null without one.
        /// </summary>
        public static Comment GetMineComment(CommentType type, int sourceID)
        {
            List<Comment> subjectList = LocalCache.Gamer.DicCommentTable.Get(GetCode(type, sourceID), null);
            return subjectList == null ? null : subjectList.Find(c => c.IsMine);
        }

        /// <summary>
        /// The subject's comment count the server last told, 0 before.
        /// </summary>
        public static int GetCommentNum(CommentType type, int sourceID)
        {
            return LocalCache.Gamer.DicGamerCommentNum.Get(GetCode(type, sourceID), 0);
        }

        /// <summary>
        /// The cached comments of the subject; with sendQuery it also asks the server for the page of the tab.
        /// </summary>
        public static List<Comment> QueryCommentList(CommentType type, int sourceID, int tab, int queryIndex, MonoBehaviour sender, bool sendQuery = false)
        {
            if (sendQuery)
            {
                sender.SendRequest(GameRequestType.QueryComment, (int)type, sourceID, tab, queryIndex);
            }
            return LocalCache.Gamer.ListCacheComment.FindAll(c => c.Type == type && c.SourceID == sourceID);
        }
    }
}
