/*
 * Answers pet questions from the local gamer's cached pet data and the static config sources. It
 * finds pets and stones, builds the owned and unowned stone lists for socket pickers, computes
 * attribute tables, plans feeding, and plays pet voices. Most members read `LocalCache.Gamer`
 * directly, while the extension overloads take the gamer as an argument. The `Has…` checks share
 * one pattern: a petID of -1 scans every owned pet, and any other id wraps a single `GetPet`
 * lookup. Three pieces of static state are shared: the flag that switches off the stone-equip
 * check, the lazily cached food item source used by the feeding code, and the per-pet
 * attribute-type cache used by `GetPetLevelAttributeList`.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Destiny.Framework;

    public static class PetHelper
    {
        /// <summary>
        /// While this public flag is true, `HasNewStoneToEquip(int)` returns false before scanning
        /// any pet.
        /// </summary>
        public static bool HasOpenedStoneChange = false;
        /// <summary>
        /// Item id of the ordinary feeding food. `NormalGodFood` resolves it, and
        /// `GetPetFeedItemList` counts and bills it.
        /// </summary>
        private static int _itemID = 778;
        /// <summary>
        /// Filled on first access through `NormalGodFood`. It stays null, and the lookup is
        /// retried, until the source cache returns an entry.
        /// </summary>
        private static ItemSource _itemSource = null;

        /// <summary>
        /// Returns the first owned pet whose PetID matches, found by a linear scan. Returns null
        /// when the gamer has no pet data or owns no such pet.
        /// </summary>
        public static Pet GetPet(this LocalGamer gamer, int petID)
        {
            if (gamer.PetData == null)
            {
                return null;
            }
            for (int i = 0, len = gamer.PetData.PetList.Count; i < len; i++)
            {
                Pet rs = gamer.PetData.PetList[i];
                if (rs.PetID == petID)
                {
                    return rs;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks only at the unsocketed stone inventory. `List.Find` gives null when no stone
        /// matches.
        /// </summary>
        public static Stone GetStone(this LocalGamer gamer, int stoneID)
        {
            if (gamer.PetData == null)
            {
                return null;
            }
            return gamer.PetData.StoneList.Find((s) => { return s.StoneID == stoneID; });
        }

        /// <summary>
        /// Returns true if the stone is either in the inventory or socketed in any owned pet.
        /// </summary>
        public static bool HasStone(this LocalGamer gamer, int stoneID)
        {
            if (gamer.PetData == null)
            {
                return false;
            }
            Stone stone = gamer.GetStone(stoneID);
            PetStone petStone = null;
            List<Pet> petList = gamer.PetData.PetList;
            // The scan stops at the first pet that has the stone socketed, so `petStone` holds
            // that match or stays null.
            for (int i = 0,len = petList.Count; i < len; i++)
            {
                Pet pet = petList.Get(i);
                petStone = pet.StoneList.Find((s) => { return s.StoneID == stoneID; });
                if (petStone != null)
                {
                    break;
                }
            }
            return stone != null || petStone != null;
        }

        /// <summary>
        /// Cache from petID to the distinct attribute types across that pet's level data. It is
        /// filled by `getPetAttriTypeList` and never cleared.
        /// </summary>
        private static Dictionary<int, List<AttributeType>> _petAttrTypeTable = new Dictionary<int, List<AttributeType>>();

        /// <summary>
        /// Appends rather than replaces, so the caller must clear `getList` and `ungetList` first.
        /// `getList` receives the currently socketed stone, then owned non-special stones.
        /// `ungetList` receives config stones the gamer does not own, with their fragment counts.
        /// When `effectType` is positive, both lists, including anything already in them, are cut
        /// down to that effect.
        /// </summary>
        public static void GetStoneList(List<PetStone> stoneList, PetStone petStone, Rarity rarity, int effectType,
            List<Stone_UI> getList, List<Stone_UI> ungetList)
        {
            if (petStone != null)
            {
                getList.Add(new Stone_UI { Stone = new Stone { StoneID = petStone.StoneID, Number = 1 }, StoneSource = petStone.Data, IsSameRarity = true });
            }
            // `FindIndex` gives -1 for stones not in `stoneList`. Sorting descending therefore
            // puts stones socketed later in the list first and unsocketed ones last. For example,
            // indexes 2, 0 and -1 come out in that order.
            List<Stone> sameRarityStones = LocalCache.Gamer.PetData.StoneList
                .Where((s) => { return (s.Data.Type != StoneType.Special) && (s.Data.Rarity == rarity); })
                .OrderByDescending((s) => { return stoneList.FindIndex((ps) => { return ps.StoneID == s.StoneID; }); })
                .ToList();
            List<Stone> otherRarityStones = LocalCache.Gamer.PetData.StoneList
                .Where((s) => { return (s.Data.Type != StoneType.Special) && (s.Data.Rarity != rarity); })
                .OrderBy((s) => { return s.Data.Rarity; })
                .ToList();
            // Same-rarity stones come before all other rarities, and the others run in ascending
            // rarity. The current stone is then removed because it was already added at the front.
            List<Stone> stoneList1 = sameRarityStones.Concat(otherRarityStones).ToList();
            if (petStone != null)
            {
                stoneList1.RemoveAll((s) => { return s.StoneID == petStone.StoneID; });
            }

            List<StoneSource> list = SourceCache<StoneSource>.GetSourceList()
                .Where((s) =>
                {
                    return (s.Type != StoneType.Special) && (s.SourceVersion >= 0);
                }).ToList();
            // Within each rarity group, stones the gamer holds the most fragments of come first.
            // The other-rarity group breaks ties by ascending rarity.
            List<StoneSource> sameRarityUngetList = list.Where((s) => { return s.Rarity == rarity; })
                .OrderByDescending((s) => { return GetStoneFragmentNum(LocalCache.Gamer, s.StoneID); })
                .ToList();
            List<StoneSource> otherRarityUngetList = list.Where((s) => { return s.Rarity != rarity; })
                .OrderByDescending((s) => { return GetStoneFragmentNum(LocalCache.Gamer, s.StoneID); })
                .ThenBy((s) => { return s.Rarity; })
                .ToList();
            List<StoneSource> ungetList1 = sameRarityUngetList.Concat(otherRarityUngetList).ToList();
            // A stone counts as unowned only if it appears nowhere in the owned list built above.
            ungetList1.RemoveAll((st) => { return stoneList1.Has((s) => { return s.StoneID == st.StoneID; }); });
            if (petStone != null)
            {
                ungetList1.RemoveAll((st) => { return st.StoneID == petStone.StoneID; });
            }

            foreach (Stone s in stoneList1)
            {
                getList.Add(new Stone_UI { Stone = s, StoneSource = s.Data, IsSameRarity = s.Data.Rarity == rarity, Position = getStonePosition(stoneList, s.StoneID) });
            }
            foreach (StoneSource st in ungetList1)
            {
                ungetList.Add(new Stone_UI { Stone = null, StoneSource = st, FragmentNum = GetStoneFragmentNum(LocalCache.Gamer, st.StoneID), IsSameRarity = st.Rarity == rarity });
            }

            if (effectType > 0)
            {
                getList.RemoveAll((s) => { return (int)s.StoneSource.EffectType != effectType; });
                ungetList.RemoveAll((s) => { return (int)s.StoneSource.EffectType != effectType; });
            }
        }
        /// <summary>
        /// Fills the picker for one socket whose current stone config is `stoneData`, and appends
        /// to the caller's lists. Stones listed in `stoneList` always go into the owned list.
        /// Inventory stones join them only when the socket type is Normal, and they must match both
        /// gear type and stone type. Unowned entries are config stones for this pet or for every
        /// pet (PetID 0).
        /// </summary>
        public static void GetStoneList(int petID, List<PetStone> stoneList, StoneSource stoneData,
            List<Stone_UI> getList, List<Stone_UI> ungetList)
        {
            if (stoneData == null)
            {
                return;
            }
            StoneGearType gearType = stoneData.GearType;
            List<Stone> getList1 = new List<Stone>();
            // Only StoneID is copied here, so these entries carry no Number.
            List<Stone> hasList = stoneList.Select(i => new Stone { StoneID = i.StoneID }).ToList();
            getList1.AddRange(hasList);
            if (stoneData.Type == StoneType.Normal)
            {
                List<Stone> canInlayStoneList = LocalCache.Gamer.PetData.StoneList
                .Where(s => s.Data.GearType == gearType
                            && s.Data.Type == stoneData.Type
                            && !hasList.Has(i => i.StoneID == s.StoneID)).ToList();

                getList1.AddRange(canInlayStoneList);
            }
            List<StoneSource> sourceList = SourceCache<StoneSource>.GetSourceList().Where(s => s.SourceVersion >= 0).ToList();
            // `ToList` makes a fresh list, so the `RemoveAll` below leaves the source cache
            // untouched.
            List<StoneSource> canInlayStoneSourceList = sourceList.Where(s => ((s.PetID == petID) || (s.PetID == 0)) && s.GearType == gearType && s.Type == stoneData.Type).ToList();
            List<StoneSource> ungetList1 = canInlayStoneSourceList;
            ungetList1.RemoveAll(st => getList1.Has(s => s.StoneID == st.StoneID));
            foreach (Stone s in getList1)
            {
                getList.Add(new Stone_UI { Stone = s, StoneSource = s.Data, Position = getStonePosition(stoneList, s.StoneID) });
            }
            foreach (StoneSource st in ungetList1)
            {
                ungetList.Add(new Stone_UI { Stone = null, StoneSource = st, FragmentNum = GetStoneFragmentNum(LocalCache.Gamer, st.StoneID) });
            }
            // Sorting descending on a bool puts socketed entries (Position > 0) first. `OrderBy`
            // is stable, so each group keeps its insertion order. The whole caller list is
            // re-sorted, not just the entries added here.
            List<Stone_UI> sortedGetList = getList.OrderByDescending(t => t.Position > 0).ToList();
            getList.Clear();
            getList.AddRange(sortedGetList);
            List<Stone_UI> sortedUngetList = ungetList.OrderByDescending(t => t.FragmentNum).ToList();
            ungetList.Clear();
            ungetList.AddRange(sortedUngetList);
        }

        /// <summary>
        /// Returns 0 when the stone is not in `stoneList`. Callers treat 0 as "not socketed".
        /// </summary>
        private static int getStonePosition(List<PetStone> stoneList, int stoneID)
        {
            PetStone petStone = stoneList.Find(t => t.StoneID == stoneID);
            return petStone == null ? 0 : petStone.Position;
        }
        /// <summary>
        /// An unknown pet is treated as having no sockets, so the result is 0.
        /// </summary>
        public static int GetStonePosition(int petID,int stoneID)
        {
            Pet pet = GetPet(LocalCache.Gamer, petID);
            List<PetStone> stoneList = pet == null ? new List<PetStone>(): pet.StoneList;
            return getStonePosition(stoneList, stoneID);
        }
        /// <summary>
        /// Returns the fragment count held for the stone, or 0 when the gamer has no fragment entry
        /// for it.
        /// </summary>
        public static int GetStoneFragmentNum(this LocalGamer gamer, int stoneID)
        {
            StoneSource stoneData = SourceCache<StoneSource>.GetSource(stoneID);
            StoneFragment fragment = gamer.PetData.StoneFragmentList.Find((s) => { return s.StoneID == stoneID; });
            return fragment != null ? fragment.Number : 0;
        }
        /// <summary>
        /// Rebuilds `AttributeTable` from scratch. The pet's level attributes are combined with the
        /// active rune suit's attributes. The suit counts only once the pet's level reaches its
        /// RequireLevel; below that, `GetAttributeList(null)` contributes nothing.
        /// </summary>
        public static void RenewAttribute(this Pet pet)
        {
            List<AttributeValue> attributeList = new List<AttributeValue>();
            int petID = pet.PetID;
            PetRuneSuit runeSuit = pet.RuneSuitList.Find((rs) => { return rs.RuneSuitID == pet.RuneSuitID && pet.Level >= rs.Data.RequireLevel; });
            List<AttributeValue> runeSuitAttributeValueList;
            List<AttributeValue> petAttList = AttributeHelper.GetPetAttributeList(petID, pet.Level);
            runeSuitAttributeValueList = GetAttributeList(runeSuit);
            AttributeHelper.Combine(attributeList, petAttList, 1);
            AttributeHelper.Combine(attributeList, runeSuitAttributeValueList, 1);
            pet.AttributeTable = attributeList;
        }
        /// <summary>
        /// 取符文属性加成
        /// </summary>
        /// <returns></returns>
        public static List<AttributeValue> GetPetRuneAttList(this Pet pet)
        {
            List<AttributeValue> petRuneAttList = new List<AttributeValue>();
            // Unlike `RenewAttribute`, the active suit is taken here without checking its
            // RequireLevel.
            PetRuneSuit runeSuit = pet.RuneSuitList.Find((rs) => { return rs.RuneSuitID == pet.RuneSuitID; });
            List<AttributeValue> runeSuitAttributeValueList;
            runeSuitAttributeValueList = GetAttributeList(runeSuit);
            AttributeHelper.Combine(petRuneAttList, runeSuitAttributeValueList, 1);
            return petRuneAttList;
        }

        /// <summary>
        /// Rising steps of the thresholds slow the curve. For example, level 9 gives 0, 14 and 15
        /// both give 4, 19 and 20 both give 8, and 25 gives 13.
        /// </summary>
        public static int GetMaxTalentPoint(this Pet pet)
        {
            if (pet.Level < 10)
            {
                return 0;
            }
            else if (pet.Level < 15)
            {
                return pet.Level - 10;
            }
            else if (pet.Level < 20)
            {
                return pet.Level - 11;
            }
            else
            {
                return pet.Level - 12;
            }
        }

        /// <summary>
        /// Learned talents are matched by their Level field, not by an id.
        /// </summary>
        private static bool HasLearnTalentLevel(this Pet pet, int level)
        {
            return pet.TalentList.Has((talent) => { return talent.Level == level; });
        }

        /// <summary>
        /// Returns true at the first talent config the pet's level already allows whose level the
        /// pet has not learned yet.
        /// </summary>
        public static bool HasNewTalentToLearn(int petID = -1)
        {
            List<Pet> petList;
            if (petID == -1)
            {
                petList = LocalCache.Gamer.PetData.PetList;
            }
            else
            {
                // An unknown petID puts a null entry in the list, which this loop skips.
                petList = new List<Pet>() { GetPet(LocalCache.Gamer, petID) };
            }
            for (int i = 0, len = petList.Count; i < len; i++)
            {
                Pet pet = petList[i];
                if (pet == null)
                {
                    continue;
                }
                List<PetTalentData> talentList = pet.Data.TalentList;
                for (int j = 0, l = talentList.Count; j < l; j++)
                {
                    PetTalentData talent = talentList[j];
                    if (talent.RequirePetLevel > pet.Level)
                    {
                        continue;
                    }
                    if (pet.HasLearnTalentLevel(talent.Level))
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only the runes of each pet's active suit. A pet whose suit id has no config gets
        /// an empty rune list. The loop then never runs, so `runeSuit.RequireLevel` is read only
        /// when the config exists.
        /// </summary>
        public static bool HasNewRuneToLearn(int petID = -1)
        {
            List<Pet> petList;
            if (petID == -1)
            {
                petList = LocalCache.Gamer.PetData.PetList;
            }
            else
            {
                petList = new List<Pet>() { GetPet(LocalCache.Gamer, petID) };
            }
            for (int i = 0, len = petList.Count; i < len; i++)
            {
                Pet pet = petList[i];
                if (pet == null)
                {
                    continue;
                }
                RuneSuitSource runeSuit = SourceCache<RuneSuitSource>.GetSource(pet.RuneSuitID);
                PetRuneSuit petRuneSuit = pet.RuneSuitList.Find((t) => { return t.RuneSuitID == pet.RuneSuitID; });
                List<int> runeList = runeSuit == null ? new List<int>() : runeSuit.RuneList;
                for (int j = 0, ln = runeList.Count; j < ln; j++)
                {
                    int runeID = runeList[j];
                    // A rune with no learned entry is passed as null and treated as level 0 by
                    // `HasNewRuneToLevelup`.
                    PetRune petRune = petRuneSuit == null ? null : petRuneSuit.RuneList.Find((t) => { return t.RuneID == runeID; });
                    // Both conditions must hold: the next level must be affordable, and the pet
                    // must meet the suit's level requirement.
                    if (HasNewRuneToLevelup(runeID, petRune) && runeSuit.RequireLevel <= pet.Level)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A runeID of 0 means an empty slot and always yields false. Otherwise it fetches the item
        /// and cost requirements for the rune's next level and returns true only if the gamer
        /// passes both the item and the cost validation.
        /// </summary>
        public static bool HasNewRuneToLevelup(int runeID, PetRune rune)
        {
            if (runeID == 0)
            {
                return false;
            }
            List<Item> needItemList = new List<Item>();
            List<GameValue> costList = new List<GameValue>();
            PetUIHelper.GetRuneUpdateRequirement(runeID, rune != null ? rune.Level : 0, needItemList, costList);

            if (!ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, needItemList))
            {
                return false;
            }
            if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// With petID -1 every owned pet is checked; a null pet is skipped.
        /// </summary>
        public static bool HasFaithPointToLearnFaith(int petID = -1)
        {
            List<Pet> petList;
            if (petID == -1)
            {
                petList = LocalCache.Gamer.PetData.PetList;
            }
            else
            {
                petList = new List<Pet>() { GetPet(LocalCache.Gamer, petID) };
            }
            for (int i = 0, len = petList.Count; i < len; i++)
            {
                Pet pet = petList[i];
                if (pet == null)
                {
                    continue;
                }
                // Any pet with a positive FaithPoint is enough to return true.
                if (pet.FaithPoint > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if some pet below the level cap (set by the gamer's level) would finish its
        /// current level by eating all the food the gamer holds, and the gamer can also pay the
        /// feed money for that pet's level.
        /// </summary>
        public static bool HasEnoughItemToLevelUp(int petID = -1)
        {
            List<Pet> petList;
            if (petID == -1)
            {
                petList = LocalCache.Gamer.PetData.PetList;
            }
            else
            {
                petList = new List<Pet>() { GetPet(LocalCache.Gamer, petID) };
            }
            int gamerMoney = LocalCache.Gamer.Money;
            int maxLevel = PetUIHelper.GetMaxLevel(LocalCache.Gamer.Level);
            for (int i = 0, len = petList.Count; i < len; i++)
            {
                Pet pet = petList[i];
                if (pet == null)
                {
                    continue;
                }
                if (pet.Level >= maxLevel)
                {
                    continue;
                }
                LevelExpData levelExpData = new LevelExpData(pet.Level, ExpType.Pet, pet.Exp, 0);
                // Type 0 adds ordinary food and favourite-food exp together, using the whole
                // current stock.
                int exp = GetGodFeedExp(pet, 0);
                int money = FormulaHelper.GetPetFeedMoney(pet.Level);
                // For example, LevelExp 300 plus 250 exp from food reaches a LevelExpMax of 500.
                // Money is then checked against `GetPetFeedMoney` for the pet's current level.
                if ((levelExpData.LevelExp + exp) >= levelExpData.LevelExpMax)
                {
                    if (gamerMoney >= money)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks sockets one by one: a pet's first nine socket configs are scanned, skipping null
        /// entries, sockets whose unlock quest is not rewarded, and sockets with no gear type. Each
        /// remaining socket is handed to the positional overload.
        /// </summary>
        public static bool HasNewStoneToEquip(int petID = -1)
        {
            if (HasOpenedStoneChange)
            {
                return false;
            }
            List<Pet> petList;
            if (petID == -1)
            {
                petList = LocalCache.Gamer.PetData.PetList;
            }
            else
            {
                petList = new List<Pet>() { GetPet(LocalCache.Gamer, petID) };
            }
            for (int i = 0, len = petList.Count; i < len; i++)
            {
                Pet pet = petList[i];
                if (pet == null)
                {
                    continue;
                }
                List<PetStoneData> stoneList = pet.Data.StoneDataList;
                for (int j = 0, ln = Math.Min(9, stoneList.Count); j < ln; j++)
                {
                    PetStoneData t = stoneList[j];
                    if (t == null)
                    {
                        continue;
                    }
                    if (t.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(t.RequireQuestID))
                    {
                        continue;
                    }
                    if (t.RequireGearType == StoneGearType.None)
                    {
                        continue;
                    }
                    if (HasNewStoneToEquip(pet.PetID, t.Position))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the socket at `position` is empty and its unlock quest, if any, is
        /// rewarded. There must also be an inventory stone with the required gear type that this
        /// pet does not already have socketed.
        /// </summary>
        public static bool HasNewStoneToEquip(int petID, int position)
        {
            Pet pet = GetPet(LocalCache.Gamer, petID);
            // A pet the gamer does not own has no socket to fill; a missing position is not guarded.
            if (pet == null)
            {
                return false;
            }
            PetStoneData stoneConfig = pet.Data.StoneDataList.Find(s => s.Position == position);
            PetStone stone = pet.StoneList.Find(s => s.Position == position);
            if (stone != null)
            {
                return false;
            }
            // True here means the socket still needs its quest rewarded, so the method returns
            // false.
            bool stoneOpened = stoneConfig.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(stoneConfig.RequireQuestID);
            if (stoneOpened)
            {
                return false;
            }
            // Stones with no Data are skipped before their gear type is read.
            Stone findedStone = LocalCache.Gamer.PetData.StoneList.Find(s => s.Data != null && s.Data.GearType == stoneConfig.RequireGearType && !pet.StoneList.Has(ps => ps.StoneID == s.StoneID));
            return findedStone != null;
        }

        /// <summary>
        /// Returns the pet placed in the Normal formation if the gamer owns it. Otherwise it falls
        /// back to the first pet in the owned list.
        /// </summary>
        public static Pet GetDefaultPet()
        {
            int normalPetID = FormationHelper.GetFormationPet(LocalCache.Gamer, FormationType.Normal);
            if (LocalCache.Gamer.PetData == null)
                return null;
            List<Pet> petList = LocalCache.Gamer.PetData.PetList;
            Pet pet = petList.Find((t) => { return t.PetID == normalPetID; });
            return pet != null ? pet : petList.Get(0);
        }

        /// <summary>
        /// Resolves the `_itemID` item source once and reuses it.
        /// </summary>
        public static ItemSource NormalGodFood
        {
            get
            {
                if (_itemSource == null)
                {
                    _itemSource = SourceCache<ItemSource>.GetSource(_itemID);
                }
                return _itemSource;
            }
        }

        /// <summary>
        /// Type 1 counts only ordinary food, type 2 only favourite foods, and type 0 both. For
        /// example, RelatedValue 50 with 4 ordinary items gives 200, favourite foods give 2 × 30 =
        /// 60, and type 0 returns 260. Any other type returns 0.
        /// </summary>
        public static int GetGodFeedExp(Pet god, int type)
        {
            if (god == null)
            {
                return 0;
            }
            List<FavouriteFood> list = god.Data.FavouriteFoodList;
            int exp = 0;
            int favorAddExp = 0;
            int normalAddExp = 0;
            if (type != 2)
            {
                // `RelatedValue` of the ordinary food is its exp per item.
                int favorExp = System.Convert.ToInt32(NormalGodFood.RelatedValue);
                int itemNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, NormalGodFood.ItemID);
                normalAddExp = favorExp * itemNumber;
            }
            if (type != 1)
            {
                foreach (FavouriteFood food in list)
                {
                    int itemNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, food.ItemID);
                    favorAddExp += itemNumber * food.Value;
                }
            }
            switch (type)
            {
                case 0:
                    return normalAddExp + favorAddExp;
                case 1:
                    return normalAddExp;
                case 2:
                    return favorAddExp;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Exp still missing to reach `Level + upLevel`. For example, a threshold of 1000 with
        /// `pet.Exp` 700 needs 300. An upLevel of 0 measures against the current level's threshold.
        /// </summary>
        public static int GetPetUpLevelNeedExp(Pet pet, int upLevel)
        {
            int needExp = Calculation.Instance().GetLevelExp(pet.Level + upLevel, ExpType.Pet, 0) - pet.Exp;
            return needExp;
        }

        /// <summary>
        /// Collects each attribute type once, in first-appearance order across all level entries,
        /// and stores the list in `_petAttrTypeTable` on the first call for a petID.
        /// </summary>
        private static List<AttributeType> getPetAttriTypeList(int petID)
        {
            if (!_petAttrTypeTable.ContainsKey(petID))
            {
                PetSource petSource = SourceCache<PetSource>.GetSource(petID);
                List<AttributeType> list = new List<AttributeType>();
                for (int i = 0, len = petSource.LevelDataList.Count; i < len; i++)
                {
                    foreach (AttributeValue attr in petSource.LevelDataList[i].AttributeTable)
                    {
                        if (!list.Has(at => at == attr.Type))
                        {
                            list.Add(attr.Type);
                        }
                    }
                }
                _petAttrTypeTable.Add(petID, list);
            }
            return _petAttrTypeTable[petID];
        }

        /// <summary>
        /// Every attribute type the pet ever gains is seeded at 0, so the result lists all of them
        /// even before they are granted. Level entries up to and including `level` are then summed,
        /// and base attributes are added last.
        /// </summary>
        public static List<AttributeValue> GetPetLevelAttributeList(PetSource petSource, int level)
        {
            List<AttributeValue> result = new List<AttributeValue>();
            List<AttributeType> attrTypeList = getPetAttriTypeList(petSource.PetID);
            for (int i = 0,len = attrTypeList.Count; i < len; i++)
            {
                result.Add(new AttributeValue(attrTypeList[i], 0, 0, 0));
            }
            for (int i = 0, len = petSource.LevelDataList.Count; i < len; i++)
            {
                // Stopping at the first entry above `level` assumes `LevelDataList` is in
                // ascending Level order.
                if (petSource.LevelDataList[i].Level > level)
                {
                    break;
                }
                AttributeHelper.Combine(result, petSource.LevelDataList[i].AttributeTable, 1);
            }
            AttributeHelper.Combine(result, petSource.BaseAttributeList, 1);
            return result;
        }

        /// <summary>
        /// Owned pet ids come first in owned order, followed by ids of config pets with
        /// SourceVersion &gt;= 0 that the gamer does not own. Returns null when there is no pet
        /// data.
        /// </summary>
        public static List<int> GetPetIDList(LocalGamer gamer)
        {
            if (gamer.PetData == null)
            {
                return null;
            }
            List<int> result = gamer.PetData.PetList.Select((p) => { return p.PetID; }).ToList();
            List<PetSource> source = SourceCache<PetSource>.GetSourceList().Where((s) => { return (s.SourceVersion >= 0); }).ToList();
            for (int i = 0, len = source.Count; i < len; i++)
            {
                int id = source[i].PetID;
                if (result.IndexOf(id) < 0)
                {
                    result.Add(id);
                }
            }
            return result;
        }

        /// <summary>
        /// 计算心法提升的属性
        /// </summary>
        /// <param name="runeSuit"></param>
        /// <returns></returns>
        public static List<AttributeValue> GetAttributeList(this PetRuneSuit runeSuit)
        {
            List<AttributeValue> runeAttrList = new List<AttributeValue>();
            if (runeSuit == null)
            {
                return runeAttrList;
            }
            foreach (PetRune petRune in runeSuit.RuneList)
            {
                AttributeType attrType = petRune.Data.AttributeType;
                double value = petRune.Data.AttributeValue + petRune.Data.GrowthValue * petRune.Level;
                AttributeValue attrVal = new AttributeValue(attrType, value, 0, 0);
                AttributeHelper.Combine(runeAttrList, attrVal, 1);
            }
            return runeAttrList;
        }

        /// <summary>
        /// 得到所有的可抽取的宠物中第一个条件满足的
        /// </summary>
        /// <returns></returns>
        public static PetSource GetCanUnLockPet()
        {
            List<PetSource> list = SourceCache<PetSource>.GetSourceList();
            List<PetSource> petSourcelist = list.Where((t) => { return GetPet(LocalCache.Gamer, t.PetID) == null; }).ToList();
            for (int i = 0, len = petSourcelist.Count; i < len; i++)
            {
                PetSource pet = petSourcelist.Get(i);
                if (PetUIHelper.ValidatePetUnlock(pet))
                {
                    return pet;
                }
            }
            return null;
        }

        /// <summary>
        /// Plans `times` level-ups using ordinary food only. It returns one item entry for the
        /// total count and adds the exp gained to the caller's `gainExp`. If the stock cannot cover
        /// every step, it returns an empty list and sets `gainExp` to 0. A `times` of 0 returns a
        /// single entry with count 0.
        /// </summary>
        public static List<Item> GetPetFeedItemList(this LocalGamer gamer, Pet pet, int times, ref int gainExp)
        {
            List<Item> list = new List<Item>();
            int normalFeedGiveExp = System.Convert.ToInt32(NormalGodFood.RelatedValue);
            int exp = pet.Exp;
            int total = ItemHelper.GetItemNumber(gamer.ItemList, _itemID);
            int itemCost = 0;
            for (int i = 0; i < times; i++)
            {
                // Exp is measured from the running total, so each step only needs the gap to the
                // next threshold.
                int needExp = Calculation.Instance().GetLevelExp(pet.Level + i + 1, ExpType.Pet, 0) - exp;
                // Rounded up. For example, 120 exp at 50 per item needs 3 items. Only the 120 is
                // counted as gained, so rounding excess is not carried into the next step.
                int needItem = (int)Math.Ceiling((double)needExp / (double)normalFeedGiveExp);
                if (total < needItem)
                {
                    gainExp = 0;
                    return new List<Item>();
                }
                itemCost += needItem;
                gainExp += needExp;
                exp += needExp;
                total -= needItem;
            }
            list.Add(new Item(_itemID, itemCost));
            return list;
        }

        /// <summary>
        /// Returns the unique names of the sounds started. Entries of `type` each roll 1–100 and
        /// are skipped when the roll exceeds `percent`. An entry with a Param plays only when
        /// `param` equals it.
        /// </summary>
        public static List<string> TriggerUniqueVoice(this PetSource pet, VoiceTriggerType type, float percent, string param = null, string skipWhenPlayGroupName = "", string stopPreGroupName = "")
        {
            List<string> soundIDList = new List<string>();
            List<MobVoice> mobVoiceList = pet.MobVoiceList;
            for (int i = 0; i < mobVoiceList.Count; i++)
            {
                if (mobVoiceList[i].Type != type)
                {
                    continue;
                }
                float name = MathHelper.GetRandom(1f, 100f);
                if (name > percent)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(mobVoiceList[i].Param))
                {
                    if (string.IsNullOrEmpty(param))
                    {
                        continue;
                    }
                    if (mobVoiceList[i].Param != param)
                    {
                        continue;
                    }
                }
                //播声音
                string[] soundIDArray = mobVoiceList[i].SoundID.Split(new char[] { ',' });
                // One id is drawn at random from the comma-separated SoundID list. `int.Parse`
                // throws if an element is not numeric.
                int rdIndex = MathHelper.GetRandom(0, soundIDArray.Length - 1);
                int soundID = int.Parse(soundIDArray[rdIndex]);

                // With no group names, every passing entry plays and the loop continues. With a
                // group name, only the first passing entry plays before the break.
                // `stopPreGroupName` takes precedence when both group names are given.
                if(stopPreGroupName == "" && skipWhenPlayGroupName == "")
                {
                    string uniqueName = SoundManager.Instance.PlaySoundReturnUniqueByID(soundID);
                    soundIDList.Add(uniqueName);
                }
                else if(stopPreGroupName != "")
                {
                    string uniqueName = SoundManager.Instance.PlayUniqueVoiceInGroupStopPre(stopPreGroupName, soundID);
                    soundIDList.Add(uniqueName);
                    break;
                }
                else if(skipWhenPlayGroupName != "")
                {
                    string uniqueName = SoundManager.Instance.PlayUniqueVoiceInGroupStopSelf(skipWhenPlayGroupName, soundID);
                    soundIDList.Add(uniqueName);
                    break;
                }
            }
            return soundIDList;
        }
    }
}
