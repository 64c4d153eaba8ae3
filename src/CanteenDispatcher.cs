/*
 * Applies canteen updates from server messages to the local gamer cache and rebroadcasts each
 * message with MessageHelper.NotifyAll. Serialized payloads arrive as byte arrays in msg.Obj and
 * plain values in msg.Int. Most handlers deserialize the payload, then patch either
 * LocalCache.Gamer.CanteenData or a hearth found by its Index through CanteenUIHelper.GetHearth,
 * and attach the deserialized object to a GameEvent. The list-appending and meal handlers
 * dereference LocalCache.Gamer.CanteenData, so they rely on it having been set, as CanteenQuery
 * does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class CanteenDispatcher
{
    public static void CanteenQuery(Message msg)
    {
        GamerCanteenData canteenData = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<GamerCanteenData>();
        LocalCache.Gamer.CanteenData = canteenData;
        // The flag is set on the freshly assigned object, because the assignment above replaced
        // any earlier data.
        LocalCache.Gamer.CanteenData.HasData = true;
        MessageHelper.NotifyAll(msg);
    }
    public static void CanteenDining(Message msg)
    {
        List<Hero> dinningList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<Hero>>();
        GameEvent e = new GameEvent();
        e.addArgs(dinningList);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void RecipeAdd(Message msg)
    {
        int recipeID = CollectionHelper.Get<int>(msg.Int, 0);
        List<Item> itemList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<Item>>();
        // Only an unknown recipe is added, so a repeated message for the same ID leaves a single
        // entry, and the new Recipe carries just its ID.
        if (CanteenHelper.GetRecipe(LocalCache.Gamer, recipeID) == null)
        {
            LocalCache.Gamer.CanteenData.RecipeList.Add(new Recipe { RecipeID = recipeID});
        }
        MessageHelper.NotifyAll(msg);
    }
    public static void MakeMeal(Message msg)
    {
        CanteenHearth hearth = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<CanteenHearth>();
        // The local hearth is patched field by field rather than replaced. If no hearth has this
        // Index, the cache is left alone, but the event below still fires with the server's copy.
        CanteenHearth target = CanteenUIHelper.GetHearth(hearth.Index);
        if (target != null)
        {
            target.MealID = hearth.MealID;
            target.StartTime = hearth.StartTime;
            target.FinishTime = hearth.FinishTime;
        }
        GameEvent e = new GameEvent();
        e.addArgs(hearth);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void ExpandQueue(Message msg)
    {
        CanteenHearth hearth = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<CanteenHearth>();
        // The hearth is appended with no check for an existing hearth at the same Index.
        LocalCache.Gamer.CanteenData.HearthList.Add(hearth);
        GameEvent e = new GameEvent();
        e.addArgs(hearth);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void HearthComplete(Message msg)
    {
        CanteenHearth hearth = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<CanteenHearth>();
        CanteenHearth target = CanteenUIHelper.GetHearth(hearth.Index);
        if (target != null)
        {
            target.FinishTime = hearth.FinishTime.AddHours(-1d);
        }
        GameEvent e = new GameEvent();
        e.addArgs(hearth);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void HearthRenew(Message msg)
    {
        CanteenHearth hearth = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<CanteenHearth>();
        CanteenHearth target = CanteenUIHelper.GetHearth(hearth.Index);
        if (target != null)
        {
            // The local slot is reset, while the event below still carries the hearth exactly as
            // received.
            target.Reset();
        }
        GameEvent e = new GameEvent();
        e.addArgs(hearth);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void MealActive(Message msg)
    {
        Meal meal = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<Meal>();
        LocalCache.Gamer.CanteenData.MealList.Add(meal);
        GameEvent e = new GameEvent();
        e.addArgs(meal);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void MealEat(Message msg)
    {
        // Int 0 is the new full value, Obj 0 is the eaten meal and Obj 1 is the complete buff
        // list, which replaces the cached list rather than merging with it.
        int fullValue = CollectionHelper.Get<int>(msg.Int, 0);
        Meal meal = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<Meal>();
        List<MealBuff> buffList = CollectionHelper.Get<byte[]>(msg.Obj, 1).Deserialize<List<MealBuff>>();
        LocalCache.Gamer.CanteenData.FullValue = fullValue;
        CanteenHelper.RefreshMeal(LocalCache.Gamer, meal);
        LocalCache.Gamer.CanteenData.BuffList = buffList;
        // A null event is passed, so listeners receive no arguments beyond the message itself.
        MessageHelper.NotifyAll(msg, null);
    }
    public static void MealRenew(Message msg)
    {
        Meal meal = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<Meal>();
        CanteenHelper.RefreshMeal(LocalCache.Gamer, meal);
        GameEvent e = new GameEvent();
        e.addArgs(meal);
        MessageHelper.NotifyAll(msg, e);
    }
}
