using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for crystal replies. Hero replies carry the hero id in Int 0 and the setup
/// (MoJingConfigType) in Int 1; each handler updates the local gamer cache, then notifies.
/// </summary>
public static class MoJingDispatcher
{
    /// <summary>
    /// Obj 0: the suits the hero's setup now completes.
    /// </summary>
    public static void HeroMoJingSuitRenew(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        MoJingConfigType configType = (MoJingConfigType)CollectionHelper.Get<int>(msg.Int, 1);
        List<MoJingSuit> suitList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<MoJingSuit>>() ?? new List<MoJingSuit>();
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (hero != null)
        {
            if (configType == MoJingConfigType.PvP)
                hero.MoJingSuitList_PvP = suitList;
            else
                hero.MoJingSuitList_PvE = suitList;
        }
        GameEvent e = new GameEvent();
        e.addArgs(heroID);
        e.addArgs(configType);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Obj 0: the whole crystal bag.
    /// </summary>
    public static void MoJingBagChange(Message msg)
    {
        LocalCache.Gamer.HeroData.MoJingList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<MoJing>>() ?? new List<MoJing>();
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj 0: the crystals the hero's setup now wears.
    /// </summary>
    public static void MoJingHeroChange(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        MoJingConfigType configType = (MoJingConfigType)CollectionHelper.Get<int>(msg.Int, 1);
        List<MoJing> moJingList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<MoJing>>() ?? new List<MoJing>();
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (hero != null)
        {
            // Filled in place: the hero's list-item copies (Hero_UI) share the list.
            List<MoJing> worn = hero.GetMoJingList(configType);
            worn.Clear();
            worn.AddRange(moJingList);
        }
        GameEvent e = new GameEvent();
        e.addArgs(heroID);
        e.addArgs(configType);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Obj 0: one changed crystal; it replaces the one with its unique id on the hero, or in the bag
    /// when the hero id is 0.
    /// </summary>
    public static void MoJingRenew(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        MoJingConfigType configType = (MoJingConfigType)CollectionHelper.Get<int>(msg.Int, 1);
        MoJing moJing = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<MoJing>();
        Hero hero = heroID == 0 ? null : HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        List<MoJing> list = hero != null ? hero.GetMoJingList(configType) : LocalCache.Gamer.HeroData.MoJingList;
        int index = list.FindIndex(m => m.UniqueID == moJing.UniqueID);
        if (index >= 0)
            list[index] = moJing;
        GameEvent e = new GameEvent();
        e.addArgs(heroID);
        e.addArgs(moJing);
        e.addArgs(configType);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Int 0: the bag slots bought; Int 1: how many times they were bought.
    /// </summary>
    public static void MoJingBuyBag(Message msg)
    {
        LocalCache.Gamer.HeroData.BuyMoJingBagNum = CollectionHelper.Get<int>(msg.Int, 0);
        LocalCache.Gamer.HeroData.BuyMoJingBagTimes = CollectionHelper.Get<int>(msg.Int, 1);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj 0: the forged crystal, which goes into the bag.
    /// </summary>
    public static void MoJingForge(Message msg)
    {
        MoJing moJing = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<MoJing>();
        LocalCache.Gamer.HeroData.MoJingList.Add(moJing);
        GameEvent e = new GameEvent();
        e.addArgs(moJing);
        MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// Bool 0: whether the hero's setup is now in effect.
    /// </summary>
    public static void MoJingConfigRenew(Message msg)
    {
        int heroID = CollectionHelper.Get<int>(msg.Int, 0);
        MoJingConfigType configType = (MoJingConfigType)CollectionHelper.Get<int>(msg.Int, 1);
        bool isEffect = CollectionHelper.Get<bool>(msg.Bool, 0);
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (hero != null)
        {
            MoJingConfig config = hero.MoJingConfigList.Find(c => c.Type == configType);
            if (config == null)
                hero.MoJingConfigList.Add(new MoJingConfig { Type = configType, IsEffect = isEffect });
            else
                config.IsEffect = isEffect;
        }
        GameEvent e = new GameEvent();
        e.addArgs(heroID);
        e.addArgs(configType);
        e.addArgs(isEffect);
        MessageHelper.NotifyAll(msg, e);
    }
}
