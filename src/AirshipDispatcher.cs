/*
 * Copies airship state from server messages into LocalCache.Gamer and rebroadcasts each message.
 * AirshipCDRenew also stages a transport: it stores the cooldown time and use count, and then,
 * when the town ID resolves to a TownSource, points ZoneController and the gamer's zone at that
 * town.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;

public static class AirshipDispatcher
{
    public static void AirshipQuery(Message msg)
    {
      // Int slot 0 holds the current airship ID, and Obj slot 0 holds the serialized list of
      // airships.
      int response_AirshipID = CollectionHelper.Get<int>(msg.Int, 0);
      List<Airship> response_AirshipList = SerializationHelper.Deserialize<List<Airship>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
      
      LocalCache.Gamer.AirshipID = response_AirshipID;
      LocalCache.Gamer.AirshipList = response_AirshipList;

      MessageHelper.NotifyAll(msg);
    }

    public static void AirshipChange(Message msg)
    {
      int airshipID = CollectionHelper.Get<int>(msg.Int, 0);

      LocalCache.Gamer.AirshipID = airshipID;

      MessageHelper.NotifyAll(msg);
    }

    public static void AirshipCDRenew(Message msg)
    {
      int townID = CollectionHelper.Get<int>(msg.Int, 0);
      int times = CollectionHelper.Get<int>(msg.Int, 1);
      DateTime nextTransportTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);

      LocalCache.Gamer.NextAirshipTransportTime = nextTransportTime;
      LocalCache.Gamer.AirshipTranportTimes = times;

      // A town ID with no source gives null. In that case only the timing fields change and no
      // zone switch is staged.
      TownSource town = SourceCache<TownSource>.GetSource(townID);
      if (town != null)
      {
        // The zone controller state is set before ZoneID changes, which pairs the town's map
        // position tag with its zone.
        ZoneController.LastZoneID = -1;
        ZoneController.NextTransportPos = town.MapPosTag;
        LocalCache.Gamer.ZoneID = town.ZoneID;
      }

      MessageHelper.NotifyAll(msg);
    }

    public static void AirshipTimesRestore(Message msg)
    {
      // This message has no payload to apply, so it is only forwarded to listeners.
      MessageHelper.NotifyAll(msg);
    }

    public static void AirshipTimesChange(Message msg)
    {
      int times = CollectionHelper.Get<int>(msg.Int, 0);
      int no_use = CollectionHelper.Get<int>(msg.Int, 1);
      DateTime nextTransportTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);

      // Same timing update as AirshipCDRenew, but with no town lookup or zone change.
      LocalCache.Gamer.NextAirshipTransportTime = nextTransportTime;
      LocalCache.Gamer.AirshipTranportTimes = times;

      MessageHelper.NotifyAll(msg);
    }
}
