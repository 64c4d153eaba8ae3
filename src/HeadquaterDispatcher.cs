/*
 * Handles the guild headquarters duel reply. It deserializes the battle report from the first
 * message object with no decryption step, notifies listeners, and only then records the battle's
 * UniqueID in LocalCache.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
/// <summary>
/// 军团总部
/// </summary>
public static class HeadquaterDispatcher
{

    /// <summary>
    /// 决斗
    /// </summary>
    /// <param name="msg"></param>
    public static void SciamachyEnter(Message msg)
    {
        var battleInfo = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.BattleInfo>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));
        GameEvent ge = new GameEvent();
        ge.addArgs(battleInfo);

        Destiny.Game.MessageHelper.NotifyAll(msg, ge);

        //---记录本地副本ID
        LocalCache.CurrentBattleID = battleInfo.UniqueID;

    }

}
