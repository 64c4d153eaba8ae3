/*
 * Handlers that apply server pet messages to the cached gamer's pet data and then, unless they
 * return early, broadcast through MessageHelper.NotifyAll with the same message. Most read ints
 * and serialized objects by position from msg, find the pet with PetHelper.GetPet, and replace
 * cached entries keyed by ID, level or index. They call PetHelper.RenewAttribute after changes to
 * stones, talents, configs or faith points. The static PetHelper.HasOpenedStoneChange flag is
 * shared state here: level-ups past certain levels clear it, and bag stone updates can clear it.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

static public class PetDispatcher
{
    #region Pet
    /// <summary>
    /// RemoveAll followed by Add replaces any cached pet with the same PetID. Repeated queries for
    /// one ID therefore keep a single entry, and a new ID is simply added. Listeners receive only
    /// the ID.
    /// </summary>
    static public void PetQuery(Destiny.Framework.Message msg)
    {
        Destiny.Game.Pet pet = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.Pet>(msg.Obj.Get(0));
        LocalCache.Gamer.PetData.PetList.RemoveAll(p => p.PetID == pet.PetID);
        LocalCache.Gamer.PetData.PetList.Add(pet);

        GameEvent ge = new GameEvent();
        ge.addArgs(pet.PetID);
        MessageHelper.NotifyAll(msg, ge);
    }

    /// <summary>
    /// Unlike PetQuery, this appends without removing an existing entry for the same PetID.
    /// Listeners receive the whole pet object, not its ID.
    /// </summary>
    static public void PetAdd(Destiny.Framework.Message msg)
    {
        Destiny.Game.Pet pet = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.Pet>(msg.Obj.Get(0));
        LocalCache.Gamer.PetData.PetList.Add(pet);

        GameEvent ge = new GameEvent();
        ge.addArgs(pet);
        MessageHelper.NotifyAll(msg, ge);
    }

    /// <summary>
    /// No cached data changes; the pet ID is only forwarded to listeners.
    /// </summary>
    static public void PetFeed(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetGainExp(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int exp = msg.Int.Get(1);
        int level = msg.Int.Get(2);
        int fighting = msg.Int.Get(3);
        int exchangeStoneCount = msg.Int.Get(4);
        // An uncached pet ends the handler with no state change and no event.
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet == null)
        {
            return;
        }
        // 满足等级换着魔
        int originLevel = pet.Level;
        // originLevel must be read before pet.Level is overwritten below. The loop visits every
        // level from the old one to the new one inclusive. Example: going from 4 to 11 visits 5
        // and 10 and clears the flag; staying at 5 also clears it, because the old level itself is
        // included.
        for (int i = originLevel; i <= level; i++)
        {
            switch (i)
            {
                case 5:
                case 10:
                case 15:
                case 20:
                    PetHelper.HasOpenedStoneChange = false;
                    break;
            }
        }

        pet.Exp = exp;
        pet.Level = level;
        // Attributes are recomputed only when the message reports a positive stone count. A plain
        // exp gain leaves them unchanged.
        if (exchangeStoneCount > 0)
        {
            PetHelper.RenewAttribute(pet);
        }

        // Listeners receive the pet ID, the fighting value and the stone count in that order. The
        // fighting value is passed on but not stored on the pet here.
        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        ge.addArgs(fighting);
        ge.addArgs(exchangeStoneCount);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetFightingChange(Destiny.Framework.Message msg)
    {

        int petID = msg.Int.Get(0);
        int newFighting = msg.Int.Get(1);
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet == null)
        {
            return;
        }

        //计算战力提升
        int oldFighting = pet.Fighting;
        // The old value is kept so that the event can carry both the previous value and the
        // change. Example: 1200 to 1350 sends 1200 and 150; a drop gives a negative change.
        pet.Fighting = newFighting;

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        ge.addArgs(oldFighting);
        ge.addArgs(pet.Fighting - oldFighting);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetStoneRenew(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int configIndex = msg.Int.Get(1);
        List<Destiny.Game.PetStone> petStoneList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.PetStone>>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet == null)
        {
            return;
        }

        // Only the config whose Index matches receives the new stone list. If no index matches,
        // nothing is replaced, but attributes are still recomputed and listeners are still
        // notified.
        Destiny.Game.PetStoneConfig config = pet.ConfigList.Find(c => c.Index == configIndex);
        if (config != null)
        {
            config.StoneList = petStoneList;
        }

        PetHelper.RenewAttribute(pet);

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetBagStoneRenew(Destiny.Framework.Message msg)
    {
        Destiny.Game.StoneFragment stone = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.StoneFragment>(msg.Obj.Get(0));
        // The fragment is deserialized before this check. A gamer with no pet data gets no update
        // and no events.
        if (LocalCache.Gamer.PetData == null)
        {
            return;
        }

        // StoneList IDs are sorted and comma-joined, e.g. "3,7,12", before the fragment changes.
        // Sorting makes the comparison with the snapshot taken after the update independent of
        // list order.
        string oldStoneIDs = string.Join(",", LocalCache.Gamer.PetData.StoneList.OrderBy(s => s.StoneID).Select(s => s.StoneID.ToString()).ToArray());

        // 查找旧数据
        StoneFragment oldStone = LocalCache.Gamer.PetData.StoneFragmentList.Find(t => t.StoneID == stone.StoneID);
        // A fragment that was missing from the list counts the same as one that was present but
        // not obtained.
        bool oldHas = (oldStone != null && oldStone.IsGetted);
        // 新数据
        bool newHas = stone.IsGetted;

        // 在背包中更新元素碎片数据
        LocalCache.Gamer.PetData.StoneFragmentList.RemoveAll(s => s.StoneID == stone.StoneID);
        LocalCache.Gamer.PetData.StoneFragmentList.Add(stone);
        LocalCache.Gamer.PetData.SetStoneDirty();

        string newStoneIDs = string.Join(",", LocalCache.Gamer.PetData.StoneList.OrderBy(s => s.StoneID).Select(s => s.StoneID.ToString()).ToArray());

        // Any stone that the lookup finds is marked new, whether or not it was already obtained.
        Stone lastNewStone = PetHelper.GetStone(LocalCache.Gamer, stone.StoneID);
        if (lastNewStone != null)
        {
            lastNewStone.IsNew = true;
        }

        // The flag can only be lowered here, never raised. It stays true only when the sorted ID
        // strings match. Example: "3,7" before and "3,7,12" after clears it.
        if (PetHelper.HasOpenedStoneChange)
        {
            PetHelper.HasOpenedStoneChange = oldStoneIDs == newStoneIDs;
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(stone);
        MessageHelper.NotifyAll(msg, ge);

        // The extra PetGainNewStone notification and the ladder refresh fire only when a fragment
        // goes from not obtained to obtained. Updating an already obtained fragment sends only the
        // general event above.
        if (!oldHas)
        {
            if (newHas)
            {
                GameEvent newStoneEvent = new GameEvent();
                newStoneEvent.addArgs(stone);
                ClientNotifier.GetInstance().NotifyAll(GameLogType.PetGainNewStone, newStoneEvent);
                RankClientCache.RenewStoneNumberLadder(LocalCache.Gamer);
            }
        }
    }

    static public void PetTalentRenew(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        List<Destiny.Game.PetTalent> petTalentList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.PetTalent>>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);

        for (int i = 0, count = petTalentList.Count; i < count; i++)
        {
            Destiny.Game.PetTalent talent = petTalentList[i];
            // Talents are keyed by Level, so each incoming talent replaces any cached talent of
            // the same level. Attributes are recomputed once, after the whole batch.
            pet.TalentList.RemoveAll(t => t.Level == talent.Level);
            pet.TalentList.Add(talent);
        }
        PetHelper.RenewAttribute(pet);

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetFaithChange(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int petFaithPoint = msg.Int.Get(1);
        Destiny.Game.PetFaith petFaith = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.PetFaith>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);

        // The point total is overwritten, and the faith entry with the same AbilityID is replaced.
        // Unlike PetFaithPointRenew, this handler does not call RenewAttribute.
        pet.FaithPoint = petFaithPoint;
        pet.FaithList.RemoveAll(f => f.AbilityID == petFaith.AbilityID);
        pet.FaithList.Add(petFaith);

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetFaithPointRenew(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int petFaithPoint = msg.Int.Get(1);
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);

        // Only the point total changes here, but attributes are recomputed from it before
        // listeners are notified.
        pet.FaithPoint = petFaithPoint;
        PetHelper.RenewAttribute(pet);

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetRuneRenew(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        Destiny.Game.PetRuneSuit petRuneSuit = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.PetRuneSuit>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        // Find followed by RemoveAll on the found suit's ID replaces the suit with the same
        // RuneSuitID. The event is sent even when the pet is not cached, with the incoming suit as
        // the second argument.
        if (pet != null)
        {
            Destiny.Game.PetRuneSuit oldsuit = pet.RuneSuitList.Find(t => t.RuneSuitID == petRuneSuit.RuneSuitID);
            if (oldsuit != null)
            {
                pet.RuneSuitList.RemoveAll(t => t.RuneSuitID == oldsuit.RuneSuitID);
            }
            pet.RuneSuitList.Add(petRuneSuit);
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        ge.addArgs(petRuneSuit);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetCurrentSuitChange(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int RuneSuitID = msg.Int.Get(1);
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet != null)
        {
            // Only the active suit ID changes. Listeners receive a null event instead of a
            // GameEvent.
            pet.RuneSuitID = RuneSuitID;
        }

        MessageHelper.NotifyAll(msg, null);
    }

    static public void PetApplyStoneConfig(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int index = msg.Int.Get(1);
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet != null)
        {
            // Switching the current config changes which stones apply, so attributes are
            // recomputed right after.
            pet.CurrentConfig = index;
            PetHelper.RenewAttribute(pet);
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetBuyStoneConfig(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        Destiny.Game.PetStoneConfig config = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.PetStoneConfig>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet != null)
        {
            // The bought config is appended without checking whether another config already has
            // the same index.
            pet.ConfigList.Add(config);
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetConfigChange(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        int configIndex = msg.Int.Get(1);
        string name = msg.Str.Get(0);
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet != null)
        {
            // Unlike PetStoneRenew, which matches on each config's Index field, this looks the
            // config up through ConfigList.Get.
            Destiny.Game.PetStoneConfig config = pet.ConfigList.Get(configIndex);
            if (config != null)
            {
                config.Name = name;
            }
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetConfigStoneRenew(Destiny.Framework.Message msg)
    {
        int petID = msg.Int.Get(0);
        List<Destiny.Game.PetStoneConfig> configList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.PetStoneConfig>>(msg.Obj.Get(0));
        Destiny.Game.Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet != null)
        {
            // The whole config list is replaced by the server's copy, and attributes are then
            // recomputed.
            pet.ConfigList = configList;
            PetHelper.RenewAttribute(pet);
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetStoneAutoEquip(Destiny.Framework.Message msg)
    {
        // No cache change; only the pet ID is forwarded.
        int petID = msg.Int.Get(0);
        GameEvent ge = new GameEvent();
        ge.addArgs(petID);
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void PetReset(Destiny.Framework.Message msg)
    {
        Destiny.Game.Pet pet = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.Pet>(msg.Obj.Get(0));
        int max = msg.Int.Get(0);

        if (pet == null)
        {
            return;
        }

        Destiny.Game.Pet lastPet = PetHelper.GetPet(LocalCache.Gamer, pet.PetID);
        // Only the reset time, fighting, level and exp are copied onto the cached pet; its other
        // fields keep their values. Listeners receive the incoming pet object and max, not the
        // cached pet.
        if (lastPet != null)
        {
            lastPet.NextResetTime = pet.NextResetTime;
            lastPet.Fighting = pet.Fighting;
            lastPet.Level = pet.Level;
            lastPet.Exp = pet.Exp;
        }


        GameEvent ge = new GameEvent();
        ge.addArgs(pet);
        ge.addArgs(max);
        MessageHelper.NotifyAll(msg, ge);
    }
    #endregion Pet
}
