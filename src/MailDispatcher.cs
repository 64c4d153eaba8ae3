using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Applies the mail replies to LocalCache.MailTable and the mail templates, then notifies the
/// hall and the mail window. Mail ids go to the observers as strings.
/// </summary>
public static class MailDispatcher
{
    /// <summary>
    /// Obj 0: the queried mails; Obj 1: the templates they use that the client lacked.
    /// </summary>
    public static void MailListQuery(Message msg)
    {
        MailHelper.RenewTempalteList(msg.Obj.Get<byte[]>(1).Deserialize<List<GameMailTemplate>>());
        MailHelper.RenewMailList(msg.Obj.Get<byte[]>(0).Deserialize<List<MailRecord>>());
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Str 0: the mail read; Bool 0: whether unread mail remains.
    /// </summary>
    public static void MailRead(Message msg)
    {
        string mailID = msg.Str.Get<string>(0);
        MailRecord record = MailHelper.GetMail(mailID);
        if (record != null)
        {
            record.HasRead = true;
        }
        LocalCache.Gamer.HasNewMail = msg.Bool.Get<bool>(0);
        GameEvent evt = new GameEvent();
        evt.addArgs(mailID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Str 0: the mail whose reward was taken; the reward itself comes as a reward message.
    /// </summary>
    public static void MailGetReward(Message msg)
    {
        string mailID = msg.Str.Get<string>(0);
        MailRecord record = MailHelper.GetMail(mailID);
        if (record != null)
        {
            record.HasRead = true;
            record.HasRewarded = true;
        }
        GameEvent evt = new GameEvent();
        evt.addArgs(mailID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Obj 0: the ids of the deleted mails.
    /// </summary>
    public static void MailListDelete(Message msg)
    {
        List<Guid> mailIDList = msg.Obj.Get<byte[]>(0).Deserialize<List<Guid>>();
        mailIDList.ForEach(id => MailHelper.RemoveMail(id.ToString()));
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj 0: the ids of new mails; their content is queried when the hall shows them.
    /// </summary>
    public static void MailListAdd(Message msg)
    {
        MailHelper.RenewMailIDList(msg.Obj.Get<byte[]>(0).Deserialize<List<Guid>>());
        LocalCache.Gamer.HasNewMail = true;
        LocalCache.HasNewMailNotify = true;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj 0: the ids of the mails whose rewards were all taken.
    /// </summary>
    public static void MailAllReceive(Message msg)
    {
        List<Guid> mailIDList = msg.Obj.Get<byte[]>(0).Deserialize<List<Guid>>();
        foreach (Guid id in mailIDList)
        {
            MailRecord record = MailHelper.GetMail(id.ToString());
            if (record != null)
            {
                record.HasRead = true;
                record.HasRewarded = true;
            }
        }
        LocalCache.Gamer.HasNewMail = msg.Bool.Get<bool>(0);
        MessageHelper.NotifyAll(msg);
    }
}
