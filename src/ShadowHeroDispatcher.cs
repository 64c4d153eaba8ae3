/*
 * Handles server replies about shadow heroes. Each reply's serialized slots are unpacked and
 * written into the gamer's local cache, then MessageHelper.NotifyAll is called with the message so
 * listeners can refresh. The query reply rebuilds the whole cache, while the later replies patch
 * parts of it: hire tables by type, the set list and one hero, or the current hire. The patching
 * handlers read LocalCache.Gamer.ShadowHeroData without a null check, so they rely on an earlier
 * query reply having filled it.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Destiny;
using Destiny.Framework;

using Destiny.Game;

#endregion

public static class ShadowHeroDispatcher
{
    #region 请求影子武将界面返回
    public static void ShadowHeroQuery(Message msg)
    {
        // Slots 0 and 1 are always deserialized, while slots 2 and 3 may be absent and are only
        // deserialized when their bytes are non-null.
        List<int> basicHeroList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        GamerShadowHeroData current = SerializationHelper.Deserialize<GamerShadowHeroData>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        List<ShadowHero> mine = null == CollectionHelper.Get<byte[]>(msg.Obj, 2) ? null : SerializationHelper.Deserialize<List<ShadowHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 2)) ;
        List<ShadowHero> inHire = null == CollectionHelper.Get<byte[]>(msg.Obj, 3) ? null : SerializationHelper.Deserialize<List<ShadowHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 3));

        LocalCache.Gamer.AllowHireBasicRoleList = basicHeroList;
        LocalCache.Gamer.ShadowHeroData = current;
        // The table is cleared before refilling so heroes from an earlier reply don't linger. It
        // ends holding the player's own heroes followed by those in hire, so 2 own and 3 in hire
        // give 5 entries in that order.
        LocalCache.Gamer.ShadowHeroTable.Clear();

        if (null != mine)
        {
            LocalCache.Gamer.ShadowHeroTable.AddRange(mine);
        }

        if (null != inHire)
        {
            LocalCache.Gamer.ShadowHeroTable.AddRange(inHire);
        }

        // This event carries no arguments, so listeners read the refreshed cache instead.
        GameEvent param = new GameEvent();

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求影子武将可招募列表返回
    public static void ShadowHeroHireTableRenew(Message msg)
    {
        List<ShadowHeroHireTable> hireList = SerializationHelper.Deserialize<List<ShadowHeroHireTable>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // Entries are merged by Type: a type already in the cached hire list is updated in place
        // and a new type is appended, so types the reply leaves out keep their old data. The count
        // guard maps a non-positive count to zero.
        for (int i = 0, count = hireList.Count <= 0? 0 : hireList.Count ; i < count; i++)
        {
            ShadowHeroHireTable hireTable = CollectionHelper.Get<ShadowHeroHireTable>(hireList, i);

            if(null == hireTable)
            {
                continue;
            }

            // Four fields are copied onto the cached entry rather than replacing it, so the cached
            // object stays in the list.
            ShadowHeroHireTable current = LocalCache.Gamer.ShadowHeroData.HireList.Find(t => t.Type == hireTable.Type);

            if (null != current)
            {
                current.HireHero = hireTable.HireHero;
                current.HireList = hireTable.HireList;
                current.NextRefreshTime = hireTable.NextRefreshTime;
                current.SuccessUseTimes = hireTable.SuccessUseTimes;
            }
            else
            {
                LocalCache.Gamer.ShadowHeroData.HireList.Add(hireTable);
            }
        }

        GameEvent param = new GameEvent();

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求重设影子武将返回
    public static void ShadowHeroSet(Message msg)
    {
        List<ShadowHeroSetData> hasSetList = SerializationHelper.Deserialize<List<ShadowHeroSetData>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        ShadowHero mine = SerializationHelper.Deserialize<ShadowHero>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        LocalCache.Gamer.ShadowHeroData.HasSetList = hasSetList;

        CollectionHelper.Renew(LocalCache.Gamer.ShadowHeroTable, mine);

        GameEvent param = new GameEvent();

        // Listeners receive the hero from this reply as the event's only argument.
        param.addArgs(mine);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求影子武将雇佣
    public static void ShadowHeroHire(Message msg)
    {
        ShadowHeroHire hireHero = SerializationHelper.Deserialize<ShadowHeroHire>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        LocalCache.Gamer.ShadowHeroData.HireHero = hireHero;

        GameEvent param = new GameEvent();

        param.addArgs(hireHero);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion
    
    #region 请求更新当前雇佣的影子武将信息
    public static void ShadowHeroCurrentHireRenew(Message msg)
    {
        // Bool slot 0 decides whether Obj slot 0 holds a current hire; when it is false the hire
        // is set to null and nothing is deserialized.
        bool renewFlag = CollectionHelper.Get<bool>(msg.Bool, 0);
        
        if(renewFlag)
        {
            ShadowHeroHire hireHero = SerializationHelper.Deserialize<ShadowHeroHire>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            LocalCache.Gamer.ShadowHeroData.HireHero = hireHero;
        }
        else
        {
            LocalCache.Gamer.ShadowHeroData.HireHero = null;
        }
        // The hire count is optional: HireTimes is only overwritten when the Int list has at least
        // one value, otherwise the cached count is kept.
        if(msg.Int.Count > 0)
        {
            int hireTimes = CollectionHelper.Get<int>(msg.Int, 0);
            LocalCache.Gamer.ShadowHeroData.HireTimes = hireTimes;
        }
        
        // Unlike the other handlers, this one notifies with a null event, so listeners get no
        // arguments.
        MessageHelper.NotifyAll(msg, null);
    }
    #endregion
}
