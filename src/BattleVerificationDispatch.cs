/*
 * Passes a server battle replay to listeners. If deserializing fails, the error is logged and the
 * message is still broadcast with an empty event.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;

public static class BattleVerificationDispatch
{
    public static void Verification(Message msg)
	{
        GameEvent evt = new GameEvent();
        try
        {
            evt.addArgs(SerializationHelper.Deserialize<BattleReplay>(CollectionHelper.Get<byte[]>(msg.Obj, 0)));
        }
        catch (Exception e)
        {
            Logger.Log(e);
        }

        MessageHelper.NotifyAll(msg, evt);
	}
}
