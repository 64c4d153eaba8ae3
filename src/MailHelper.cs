/*
 * Maintains the local mail cache in LocalCache.MailTable, keyed by the mail's Guid as a string,
 * plus a list of dynamic mail templates. A key mapped to null marks a mail whose ID is known but
 * whose content is not loaded. RenewMailIDList creates such entries, GetNewMailIDList lists them
 * and RenewMailList fills them with records. Templates are built from static source data when a
 * source ID is given and otherwise looked up in the cached dynamic list. Unread counts use the
 * gamer's UnreadMailNumber when it is not negative and otherwise scan the cache.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

/// <summary>
/// 用户相关缓存数据操作
/// </summary>
public static class MailHelper
{
    #region ----Mail----
    /// <summary>
    /// 刷新新邮件
    /// </summary>
    public static void RenewMailIDList(
        List<Guid> mailIDList)
    {
        int i = 0, j = mailIDList.Count;
        for (; i < j; i++)
        {
            // Guid.ToString() gives the default hyphenated form, the same key format RenewMailList
            // uses, so both calls address the same entry.
            string strMailID = mailIDList[i].ToString();

            // Passing null as the value is how GetNewMailIDList later recognizes mails still to be
            // loaded.
            CollectionHelper.Renew<string, MailRecord>(
                LocalCache.MailTable, strMailID, null);
        }
    }
    public static void RenewMailList(
    List<MailRecord> mailList)
    {
        int i = 0, j = mailList.Count;
        for (; i < j; i++)
        {
            MailRecord record = mailList[i];

            CollectionHelper.Renew<string, MailRecord>(
                LocalCache.MailTable, record.UniqueID.ToString(), record);
        }
    }


    /// <summary>
    /// 从本地缓存中获取邮件
    /// </summary>
    public static MailRecord GetMail(string mailID)
    {
        // Returns null both for an unknown ID and for a known mail whose content is not loaded
        // yet.
        return LocalCache.MailTable.ContainsKey(mailID) ? LocalCache.MailTable[mailID] : null;
    }
    /// <summary>
    /// 获取尚未加载内容的新邮件ID
    /// </summary>
    public static List<string> GetNewMailIDList()
    {
        return (from t in LocalCache.MailTable.Keys
                where LocalCache.MailTable[t] == null
                select t).ToList<string>();
    }

    /// <summary>
    /// 从本地缓存中删除邮件
    /// </summary>
    public static void RemoveMail(string removeMailID)
    {

        CollectionHelper.TryRemove<string, MailRecord>(LocalCache.MailTable, removeMailID);
    }

    #endregion

    #region ----Template----
    /// <summary>
    /// 刷新新邮件模板
    /// </summary>
    public static void RenewTempalteList(List<GameMailTemplate> list)
    {
        // Appends without removing duplicates; GetTemplate returns the first template with a
        // matching ID.
        LocalCache.MailTemplateList.AddRange(list);
    }

    /// <summary>
    /// 从本地缓存中获取邮件模板
    /// </summary>
    public static GameMailTemplate GetTemplate(Guid templateID, int sourceID, List<string> data)
    {
        //获取固定模板
        if (sourceID > 0)
        {
            // A positive sourceID builds a new template from static data and the caller's data,
            // then stamps templateID on it; a missing source gives an empty GameMailTemplate
            // rather than null.
            MailTemplateSource templateSource
                = SourceCache<MailTemplateSource>.GetSource(sourceID);
            if (templateSource == null)
            {
                return new GameMailTemplate();
            }

            GameMailTemplate template = new GameMailTemplate(templateSource, data);
            template.TemplateID = templateID;

            return template;
        }
        else
        {
            //再到动态模板中
            List<GameMailTemplate> list = LocalCache.MailTemplateList;
            // A zero or negative sourceID searches the dynamic templates, and the result is null
            // when none has the ID.
            int i = 0, j = list.Count;
            for (; i < j; i++)
            {
                if (list[i].TemplateID == templateID)
                {
                    return list[i];
                }
            }
            //都没有，返回null
            return null;
        }
    }
    #endregion


    #region ----支持----
    /// <summary>
    /// 玩家是否有未读邮件
    /// </summary>
    /// <returns></returns>
    public static bool HasUnReadMail()
    {
        return LocalCache.Gamer.HasNewMail;
    }

    public static int GetUnReadMailNum()
    {
        // A negative UnreadMailNumber makes the method count the cache instead, treating
        // not-yet-loaded null entries as unread: one read, one unread and one null entry give 2.
        if (LocalCache.Gamer.UnreadMailNumber >= 0)
        {
            return LocalCache.Gamer.UnreadMailNumber;
        }
        else
        {
            
           List<MailRecord> mailList = (from t in LocalCache.MailTable.Values
                                        select t).ToList<MailRecord>();
            return mailList == null ? 0 : mailList.Count(t => t == null || t.HasRead == false);
        }
    }
    #endregion
}
