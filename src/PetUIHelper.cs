/*
 * Static helpers that turn pet, stone, rune and talent data into what pet screens show and check,
 * reading the local gamer from LocalCache and static tables from SourceCache. Some act on live pet
 * state, such as swapping stone positions or testing unlock requirements, while others compute
 * derived values like rune upgrade costs or fixed-size config lists padded with locked slots.
 * Extension methods on LocalGamer and List<PetStoneConfig> let callers chain them on those
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class PetUIHelper
{
    /// <summary>
    /// Wraps each owned pet in a Pet_UI, keeping the order of PetList.
    /// </summary>
    public static List<Pet_UI> GetGamerPetList(this LocalGamer gamer)
    {
        List<Pet_UI> ls = new List<Pet_UI>();
        List<Pet> petLs = gamer.PetData.PetList;
        for (int i = 0, length = petLs.Count; i < length; i++)
        {
            Pet pet = petLs[i];
            ls.Add(new Pet_UI(pet));
        }
        return ls;
    }

    public static int GetFeedPetItemID()
    {
        // Takes the first PetFood item in the source table whose RelatedValue is non-empty; with
        // none found the ID is 0.
        ItemSource itemSource = SourceCache<ItemSource>.GetSourceList()
            .Find(i => i.Type == ItemType.PetFood && i.RelatedValue != string.Empty);
        return itemSource != null ? itemSource.ItemID : 0;
    }

    public static bool GetChangeBtnEnable(int stoneID,
        int originStoneID, PetStoneData stoneData, Pet pet)
    {
        // The button is enabled only when the chosen stone differs from the current one, fits the
        // slot's required gear type, is not already on this pet, and appears in the gamer's own
        // stone list.
        if (stoneID == originStoneID) return false;
        StoneSource stoneSource = SourceCache<StoneSource>.GetSource(stoneID);
        if (stoneData.RequireGearType != stoneSource.GearType) return false;
        if (pet.StoneList.Has(s => s.StoneID == stoneID)) return false;
        return LocalCache.Gamer.PetData.StoneList.Has(s => s.StoneID == stoneID);
    }

    public static List<PetTalentData_UI> GetTalentList(Pet pet)
    {
        List<PetTalentData_UI> ls = new List<PetTalentData_UI>();
        var groups = pet.Data.TalentList.GroupBy(t => t.Level);//按天赋等级分组
        foreach (IGrouping<int, PetTalentData> group in groups)
        {//每个天赋分支练度升序
            var groups2 =group.ToList().OrderBy(t => t.AbilityLevel).ToList().GroupBy(t => t.AbilityID);
            foreach (IGrouping<int, PetTalentData> group2 in groups2)
            { }


        }
        {
            int i = 0;
            int count = pet.Data.TalentList.Count;
            // One entry per talent in the pet's data with a level of zero or more, paired with the
            // pet's learned talent of the same AbilityID (null when not learned) and the pet's
            // current level.
            for(; i< count; i++)
            {
                PetTalentData tSource = pet.Data.TalentList[i];
                PetTalent petTalent = pet.TalentList.Find(t => t.AbilityID == tSource.AbilityID);

                if (tSource.Level < 0) continue;
                PetTalentData_UI d = new PetTalentData_UI();
                d.TalentSource = tSource;
                d.Talent = petTalent;
                d.PetLevel = pet.Level;
                ls.Add(d);
            }
        }
        return ls;
    }

    public static IEnumerable<IGrouping<int, PetTalentData>> GetPetTalentGroup(Pet pet)
    {
        // Groups the pet's talent data by Level; GroupBy is deferred, so grouping happens when the
        // caller enumerates it.
        IEnumerable<IGrouping<int, PetTalentData>> group = pet.Data.TalentList.GroupBy(t => t.Level);
        return group;
    }

    public static int GetShowTabIndex(Pet pet)
    {
        return 0;
    }

    public static string GetDefaultStoneIcon()
    {
        return "skill_00";
    }

    //交换成功返回true
    public static bool ChangeStonePosition(int petID, int targetPos, int fromPos)
    {
        // With no pet found, all four lookups below are null, so the fromStonePos check returns
        // false.
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        PetStoneData targetStonePos = pet?.Data.StoneDataList.Find(s => s.Position == targetPos);
        PetStoneData fromStonePos = pet?.Data.StoneDataList.Find(s => s.Position == fromPos);
        PetStone targetStone = pet?.StoneList.Find(s => s.Position == targetPos);
        PetStone fromStone = pet?.StoneList.Find(s => s.Position == fromPos);
        if (fromStonePos == null)//交换的栏位未开放
        {
            return false;
        }
        // A quest-gated slot stays closed until HasRewardedQuest reports its quest.
        if (fromStonePos.RequireQuestID > 0 && !QuestHelper.HasRewardedQuest(fromStonePos.RequireQuestID))
        {
            return false;
        }
        if (fromStone == null && targetStone == null) return false;//原栏位跟目标栏位都没有符石
        // Stones can only move between opened slots of the same gear type.
        if (targetStonePos == null || fromStonePos.RequireGearType != targetStonePos.RequireGearType) return false;
        // Example: stone A at slot 1, stone B at slot 2, fromPos 1, targetPos 2: A moves to 2 and
        // B to 1; with B absent, only A moves into the empty slot.
        if (fromStone != null && targetStone != null)//双向交换
        {
            fromStone.Position = targetPos;
            targetStone.Position = fromPos;
        }
        else if (fromStone != null)//更换至空栏位
        {
            fromStone.Position = targetPos;
        }
        else if (targetStone != null)//将空栏位换下
        {
            targetStone.Position = fromPos;
        }
        // The swap is made only on the pet's local PetStone objects.
        return true;
    }
    /// <summary>
    /// 获得各类符石的初始符石
    /// </summary>
    public static StoneSource GetDefaultStone(StoneGearType gearType)
    {
        int id = 0;
        switch (gearType)
        {
            case StoneGearType.One:
                id = 122;
                break;
            case StoneGearType.Two:
                id = 123;
                break;
            case StoneGearType.Three:
                id = 124;
                break;
        }
        // An unlisted gear type leaves id at 0 and looks that up as is.
        return SourceCache<StoneSource>.GetSource(id);
    }

    public static bool IsDefaultStoneID(int stoneID)
    {
        // Matches the same three IDs GetDefaultStone returns, so the two must be changed together.
        return stoneID == 122 || stoneID == 123 || stoneID == 124;
    }

    public static void GetRuneUpdateRequirement(int runeID, int level, List<Item> itemList, List<GameValue> valueList)
    {
        RuneSource runeSource = SourceCache<RuneSource>.GetSource(runeID);
        if (runeSource == null)
        {
            return;
        }
        // Appends the cost of raising the rune from level to level + 1 to both lists; an unknown
        // rune adds nothing.
        int nextLevel = level + 1;
        int itemID = runeSource.ItemID;
        // For next level n, items cost 5·n·(n−1)+10 and money 500·n·(n−1)+20000; the n = 1 branch
        // gives the same 10 and 20000. Example: level 2 to 3, n = 3, costs 40 items and 23000
        // money.
        int itemCost = nextLevel == 1 ? 10 : 5 * nextLevel * (nextLevel - 1) + 10;
        itemList.Add(new Item(itemID, itemCost));
        int moneyCost = nextLevel == 1 ? 20000 : 500 * nextLevel * (nextLevel - 1) + 20000;
        valueList.Add(new GameValue(GameValueType.Money, moneyCost, 0));
    }

    public static AttributeValue GetuRuneAttribute(RuneSource rune, int level)
    {
        AttributeValue att = null;
        // Value grows linearly as base plus growth times level; level 0 yields the base, as the
        // formula would too. Example: base 100, growth 5, level 3 gives 115.
        if (level == 0)
        {
            att = new AttributeValue()
            {
                Type = rune.AttributeType,
                Value = rune.AttributeValue
            };
        }
        else
        {
            att = new AttributeValue()
            {
                Type = rune.AttributeType,
                Value = rune.AttributeValue + rune.GrowthValue * level
            };
        }
        return att;
    }

    public static List<PetStoneConfig_UI> RenewPetConfigList(this List<PetStoneConfig> configList, int petID)
    {
        // Sorting by Index reassigns the parameter to a new list, so the caller's list keeps its
        // order.
        configList = configList.OrderBy(t => t.Index).ToList();
        List<PetStoneConfig_UI> list = new List<PetStoneConfig_UI>();
        // Always yields GlobalVar.PetStoneConfigMaxNum entries: slot i takes the i-th config by
        // ascending Index, and a slot where Get returns null becomes Locked with Index i, an empty
        // name and an empty stone list.
        for (int i = 0; i < GlobalVar.PetStoneConfigMaxNum; i++)
        {
            PetStoneConfig config = configList.Get(i);
            PetStoneConfig_UI ui = new PetStoneConfig_UI()
            {
                PetID = petID,
                Index = config == null ? i : config.Index,
                Name = config == null ? string.Empty : config.Name,
                StoneList = config == null ? new List<PetStone>() : config.StoneList,
                Status = config == null ? PetStoneConfigStatus.Locked : PetStoneConfigStatus.Active,
            };
            list.Add(ui);
        }
        return list;
    }

    public static bool IsPreveStoneConfigActive(int petID, int index)
    {
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        if (pet == null)
        {
            return false;
        }
        List<PetStoneConfig> configList = pet.ConfigList;
        // True only when the pet's list has an entry at position index − 1; an unknown pet or a
        // list shorter than index gives false. Example: index 2 with two configs checks entry 1.
        if (configList.Count < index)
        {
            return false;
        }
        return configList.Get(index - 1) != null;
    }

    public static GameValue GetBuyStoneConfigCost(int count)
    {
        // Only counts 2 and 3 have a price, an RMB amount from GlobalVar; any other count returns
        // null.
        if (count == 2)
        {
            return new GameValue(GameValueType.RMB, GlobalVar.PetConfigRMB1, 0);
        }
        if (count == 3)
        {
            return new GameValue(GameValueType.RMB, GlobalVar.PetConfigRMB2, 0);
        }
        return null;
    }

    public static PetStoneConfig_UI GetCurrentPetConfig(int petID)
    {
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
        // Falls back to the first config when none matches CurrentConfig; the result is always
        // marked Active.
        PetStoneConfig config = pet.ConfigList.Find(t => t.Index == pet.CurrentConfig);//宠物当前正在使用的符石
        if (config == null)
        {
            config = pet.ConfigList.Get(0);
        }
        PetStoneConfig_UI currentConfigUI = new PetStoneConfig_UI()
        {
            PetID = petID,
            Index = config.Index,
            Name = config.Name,
            StoneList = config.StoneList,
            Status = PetStoneConfigStatus.Active
        };
        return currentConfigUI;
    }
    /// <summary>
    /// 已拥有的不同符石数量（包括镶嵌与未镶嵌）
    /// </summary>
    public static int GetDifferentStoneNumber(this LocalGamer gamer)
    {
        // Counts the gamer's stone list entries plus, for every pet with data, the slots whose
        // UnlockStoneID is above zero; a gamer without PetData counts 0.
        if (gamer.PetData == null) return 0;
        int count = gamer.PetData.StoneList.Count;
        foreach (Pet pet in gamer.PetData.PetList)
        {
            if (pet.Data == null) continue;
            count += pet.Data.StoneDataList.Count(c => c.UnlockStoneID > 0);
        }
        return count;
    }

    public static bool ValidatePetUnlock(PetSource petSource)
    {
        List<PetUnlockRequire> requireList = petSource.UnlockRequireList;
        // Every requirement must pass: the first failing one returns false, SilverArenaWin always
        // fails, and modes not listed in the switch pass. Items reads the item ID from require.ID
        // and the count from Value.
        for (int i = 0, length = requireList.Count; i < length; i++)
        {
            PetUnlockRequire require = requireList[i];
            switch (require.Mode)
            {
                case UnlockMode.Level:
                    int gamerLevel = Convert.ToInt32(require.Value);
                    if (LocalCache.Gamer.Level < gamerLevel)
                    {
                        return false;
                    }
                    break;
                case UnlockMode.Quest:
                    int questID = Convert.ToInt32(require.Value);
                    if (!QuestHelper.HasRewardedQuest(questID))
                    {
                        return false;
                    }
                    break;
                case UnlockMode.LoginDays:
                    int days = Convert.ToInt32(require.Value);
                    if (LocalCache.Gamer.LoginDays < days)
                    {
                        return false;
                    }
                    break;
                case UnlockMode.GainStone:
                    int count = Convert.ToInt32(require.Value);
                    if (LocalCache.Gamer.GetDifferentStoneNumber() < count)
                    {
                        return false;
                    }
                    break;
                case UnlockMode.SilverArenaWin:
                    return false;
                case UnlockMode.AchivementPoint:
                    int point = Convert.ToInt32(require.Value);
                    if (LocalCache.Gamer.AchievementPoint < point)
                    {
                        return false;
                    }
                    break;
                case UnlockMode.Items:
                    int itemID = require.ID;
                    int itemNum = Convert.ToInt32(require.Value);
                    List<Item> itemList = new List<Item>() { new Item(itemID, itemNum) };
                    if (!ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList))
                    {
                        return false;
                    }
                    break;
            }
        }
        return true;
    }

    public static PetSource GetPetByUnlockMode(UnlockMode mode)
    {
        // Returns the first pet in source-table order that has any requirement of this mode, or
        // null.
        List<PetSource> sourceList = SourceCache<PetSource>.GetSourceList().ToList();
        for (int i = 0, length = sourceList.Count; i < length; i++)
        {
            PetSource pet = sourceList.Get(i);
            if (pet.UnlockRequireList.Has(t => t.Mode == mode))
            {
                return pet;
            }
        }
        return null;
    }

    public static int GetMaxLevel(int level)
    {
        // Raises anything below 5 to 5: level 3 gives 5, level 8 stays 8.
        if (level < 5)//默认宠物等级为5
        {
            return 5;
        }
        return level;
    }
    /// <summary>
    /// 获得战斗宠物符石组
    /// </summary>
    public static List<StoneSource> GetBattleStoneList(List<int> listBaseID, StoneType type = StoneType.Normal, Rarity rarity = Rarity.Unknown)
    {
        List<StoneSource> list = new List<StoneSource>();
        // Candidates need a positive RootID, the requested type and a gear type other than None.
        List<StoneSource> sourceList = SourceCache<StoneSource>.GetSourceList()
            .Where(s => s.RootID > 0 && s.Type == type && s.GearType != StoneGearType.None)
            .ToList();
        // For each base ID, picks the stone of matching RootID, type and rarity; IDs with no match
        // are removed afterwards, so the result can be shorter than listBaseID but keeps its
        // order.
        for (int i = 0; i < listBaseID.Count; i++)
        {
            list.Add(sourceList.Find(t => t.Type == type && t.RootID == listBaseID.Get(i) && t.Rarity == rarity));
        }
        list.RemoveAll(t => t == null);
        return list;
    }
}
