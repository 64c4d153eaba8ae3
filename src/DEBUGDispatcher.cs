/*
 * Logs data carried by incoming messages. One handler logs the first integer. The other
 * deserializes a hero and a list of attribute values from the first two byte payloads, then logs
 * the hero ID and each attribute.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// DEBUG调度器
/// </summary>
public static class DEBUGDispatcher
{
	public static void DEBUG(Message msg)
	{
		int i = CollectionHelper.Get<int>(msg.Int, 0);
		Logger.Log(i);
	}

	public static void CheckHeroAttriute(Message msg)
	{
		Hero hero = SerializationHelper.Deserialize<Hero>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		List<AttributeValue> attributeValues = SerializationHelper.Deserialize<List<AttributeValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

		Logger.Log(hero.HeroID);
		foreach (var a in attributeValues)
		{
			// Each line shows the attribute type's enum name and the result of
			// AttributeHelper.Calculate with 0 as the second argument.
			Logger.Log(string.Format("{0}:{1}", UnityHelper.EnumToString<AttributeType>(a.Type), AttributeHelper.Calculate(a, 0d)));
		}
	}
}
