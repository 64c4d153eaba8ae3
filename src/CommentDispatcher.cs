/*
 * Keeps the comment caches on LocalCache.Gamer in step with server replies. These caches are the
 * per-type comment list, the comment table keyed by code, comment counts keyed by type and source,
 * and the gamer's up and down vote lists of Guids. Comment IDs arrive as strings:
 * CommentHelper.GetComment looks up the cached comment by that string, while the vote lists hold
 * the parsed Guid. Vote handlers receive the new counts in Int 0 and 1 and two flags, Bool 0
 * hasDown and Bool 1 hasUp, which choose how the vote lists are adjusted.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public static class CommentDispatcher
{
    public static void CommentListQuery(Message msg)
    {
        List<Comment> list = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<Comment>>();
        int number = CollectionHelper.Get<int>(msg.Int, 0);
        int sourceID = CollectionHelper.Get<int>(msg.Int, 1);
        //分页
        int currentPage = CollectionHelper.Get<int>(msg.Int, 2);
        //清除评论缓存
        if (list.Count > 0)
        {
            // The page's type is taken from its first comment, and only cached comments of that
            // type are dropped. For example, a page of three comments of one type clears that type
            // and keeps the others, while an empty page clears nothing.
            CommentType type = CollectionHelper.Get<Comment>(list, 0).Type;
            LocalCache.Gamer.ListCacheComment.RemoveAll(c => c.Type == type);
        }
        CommentHelper.AddCommentList(list, number);
        GameEvent e = new GameEvent();
        // Listeners learn whether the page held any comments.
        e.addArgs(list.Count > 0);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void CommentUp(Message msg)
    {
        string commentID = CollectionHelper.Get<string>(msg.Str, 0);
        int up = CollectionHelper.Get<int>(msg.Int, 0);
        int down = CollectionHelper.Get<int>(msg.Int, 1);
        bool hasDown = CollectionHelper.Get<bool>(msg.Bool, 0);
        bool hasUp = CollectionHelper.Get<bool>(msg.Bool, 1);
        bool isDone = false;
        // Guid's string constructor throws on a malformed ID, before any vote list changes.
        Guid guidCommentID = new Guid(commentID);
        // With hasUp set, the ID is taken out of the up list. With hasDown set, it moves from the
        // down list to the up list. With neither flag set, it is added to the up list. Has guards
        // every add, so these adds never duplicate an existing entry.
        if (hasUp)
        {
            if (CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.UpCommentList, 
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.UpCommentList.Remove(guidCommentID);
            isDone = false;
        }
        else if (hasDown)
        {
            if (CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.DownCommentList, 
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.DownCommentList.Remove(guidCommentID);
            if (!CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.UpCommentList,
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.UpCommentList.Add(guidCommentID);
            isDone = true;
        }
        else
        {
            if (!CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.UpCommentList,
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.UpCommentList.Add(guidCommentID);
            isDone = true;
        }
        Comment comment = CommentHelper.GetComment(commentID);
        if (comment != null)
        {
            comment.Down = down;
            comment.Up = up;
            // IsImmUp is true exactly when the ID was put into the up list, and false when it was
            // removed.
            comment.IsImmUp = isDone;
        }
        GameEvent e = new GameEvent();
        e.addArgs(commentID);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void CommentDown(Message msg)
    {
        string commentID = CollectionHelper.Get<string>(msg.Str, 0);
        int up = CollectionHelper.Get<int>(msg.Int, 0);
        int down = CollectionHelper.Get<int>(msg.Int, 1);
        bool hasDown = CollectionHelper.Get<bool>(msg.Bool, 0);
        bool hasUp = CollectionHelper.Get<bool>(msg.Bool, 1);
        Comment comment = CommentHelper.GetComment(commentID.ToString());
        if (comment != null)
        {
            comment.Down = down;
            comment.Up = up;
        }
        Guid guidCommentID = new Guid(commentID);
        // Both branches leave the ID in the down list, and the hasDown branch also removes it from
        // the up list.
        if (hasDown)             
        {//可能是up变down
            if (CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.UpCommentList,
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.UpCommentList.Remove(guidCommentID);
            if (!CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.DownCommentList,
                delegate(Guid cid) { return cid == guidCommentID; }))
                LocalCache.Gamer.CommentData.DownCommentList.Add(guidCommentID);
        }
        else if (!CollectionHelper.Has<Guid>(LocalCache.Gamer.CommentData.DownCommentList,
                delegate(Guid cid) { return cid == guidCommentID; }))
            LocalCache.Gamer.CommentData.DownCommentList.Add(guidCommentID);
        GameEvent e = new GameEvent();
        e.addArgs(commentID);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void CommentSubmit(Message msg)
    {
        Comment comment = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<Comment>();
        // The gamer's earlier comment on the same type and source is removed from the
        // DicCommentTable list under its code before the new comment is added.
        Comment mineComment = CommentHelper.GetMineComment(comment.Type, comment.SourceID);
        bool canDelete = mineComment != null;
        if (canDelete)
        {
            List<Comment> commentList = LocalCache.Gamer.DicCommentTable.Get<string, List<Comment>>(mineComment.GetCode(), new List<Comment>());
            commentList.Remove(mineComment);
        }
        GameEvent e;
        List<Comment> listTop = new List<Comment>();
        listTop.Add(comment);
        // The new comment goes through the same AddCommentList path as a fetched page, with a
        // count of 1.
        CommentHelper.AddCommentList(listTop, 1);
        e = new GameEvent();
        e.addArgs(comment);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void CommentNumberQuery(Message msg)
    {
        CommentType type = (CommentType)CollectionHelper.Get<int>(msg.Int, 0);
        int sourceID = CollectionHelper.Get<int>(msg.Int, 1);
        int number = CollectionHelper.Get<int>(msg.Int, 2);
        string code = CommentHelper.GetCode(type, sourceID);
        CollectionHelper.Renew<string, int>(LocalCache.Gamer.DicGamerCommentNum, code, number);
        GameEvent e = new GameEvent();
        // Event arguments are ordered type, number, sourceID, which differs from the message's Int
        // order of type, sourceID, number.
        e.addArgs(type);
        e.addArgs(number);
        e.addArgs(sourceID);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void CommentMyDataQuery(Message msg)
    {
        GamerCommentData commentData = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<GamerCommentData>();
        // Replaces the vote data wholesale; the up and down lists that CommentUp and CommentDown
        // adjust are the ones loaded here.
        LocalCache.Gamer.CommentData = commentData;
        MessageHelper.NotifyAll(msg);
    }
}
