// The heroes' player state: what forging a hero, unlocking a god and raising it take, and the crystals heroes wear.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        // Hero ID -> the fragments its forging uses (as the hero table says).
        public Dictionary<int, Item> HeroFragments = new Dictionary<int, Item>();
        // Hero ID -> his life chart: its fragment item and ranks (as the hero and life chart tables say).
        public Dictionary<int, LifeChartSource> LifeCharts = new Dictionary<int, LifeChartSource>();
        // A hero's fragment item ID -> the omens fragments one is worth (as the hero table's OmensFragmentNumber says).
        public Dictionary<int, int> OmensFragments = new Dictionary<int, int>();
        // Pet ID -> the items unlocking the god uses (as the god table says).
        public Dictionary<int, Item> PetUnlockItems = new Dictionary<int, Item>();
        // The god food a god eats to rise one level (as the god experience curve and the food's worth make it).
        public Item PetLevelFood = new Item();
        // Item ID -> the experience a hero's food gives (as the item's effect value says).
        public Dictionary<int, int> HeroExpFood = new Dictionary<int, int>();
        // Level -> the hero's total experience that completes it (as the hero experience table says).
        public Dictionary<int, int> HeroLevelExp = new Dictionary<int, int>();
        // Ability ID -> what advancing it gives and takes (as the ability table's next rarity and the formula table say).
        public Dictionary<int, AbilityAdvance> AbilityAdvances = new Dictionary<int, AbilityAdvance>();
        // Item ID -> the position a hero wears the equipment in (as the item table says).
        public Dictionary<int, EquipPosition> EquipPositions = new Dictionary<int, EquipPosition>();
        // MoJing ID -> the slot the crystal goes on (as the crystal table's type says).
        public Dictionary<int, MoJingType> MoJingTypes = new Dictionary<int, MoJingType>();
        // The money a crystal's upgrade costs (as the formula table's MoJingUpgradeCost says).
        public int MoJingUpgradeMoney;
        // The money forging crystals costs (as the formula table's MoJingForgeCost of their rarity says).
        public int MoJingForgeMoney;
        // The diamonds buying more room in the crystals' bag costs (as the formula table's BuyMoJingBagCost says).
        public int MoJingBagRMB;
        // The diamonds learning another crystal's prefixes costs (as the formula table's MoJingReLearnCost says).
        public int MoJingReLearnRMB;
        // MoJing ID -> the times a material crystal has (as the crystal table's MaxMaterialTimes says).
        public Dictionary<int, int> MoJingMaterialTimes = new Dictionary<int, int>();
        // The diamonds a material crystal's times cost (as the formula table's MoJingBuyMaterialTimesCost says).
        public int MoJingMaterialTimesRMB;
        // MoJing ID -> the money the crystal sells for (as the formula table's MoJingSellPrice says for its rarity).
        public Dictionary<int, int> MoJingSellPrice = new Dictionary<int, int>();
        // Rune ID -> the rune stone its making and upgrades take (as the rune table's item says).
        public Dictionary<int, int> RuneStones = new Dictionary<int, int>();
    }

    public class AbilityAdvance
    {
        // The ability of the same root and the next rarity.
        public int AbilityID;
        // The money it costs (UpgradeAdvanceAbilityCost) and the books of the next ability it takes.
        public int Money;
        public Item Books = new Item();
    }

    public partial class Account
    {
        // "heroID/configType" -> the MoJing crystals that setup of the hero wears.
        public Dictionary<string, List<MoJing>> WornMoJing = new Dictionary<string, List<MoJing>>();
    }
}
