// The rooms' player state: the smithy, canteen, hotel, money house and academy the tower's rooms show.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        // The abilities a weapon's enchanting offers to choose from (as the ability table's weapon enchants are).
        public List<int> WeaponEnchantAbilities = new List<int>();
        // Ore ID -> the smithy's row for melting it (its time in seconds and its price), as the smithy table has it.
        public Dictionary<int, ReserveItem> SmithyReserveItems = new Dictionary<int, ReserveItem>();
        // Item ID -> what the smithy's prices read of its row (an ore's forge coins, an equipment's materials, level and
        // rarity), as the item table has it.
        public Dictionary<int, ItemSource> ItemRows = new Dictionary<int, ItemSource>();
        // Refine level -> the forge coins refining to it takes (as the formula table's EquipRefineForgeCoin says).
        public Dictionary<int, int> RefineForgeCoins = new Dictionary<int, int>();
        // Meal ID -> its row: the fullness and the buffs eating it gives, as the meal table has it.
        public Dictionary<int, MealSource> Meals = new Dictionary<int, MealSource>();
        // Hotel quest ID -> its row: the drop groups and the values it rewards, as the hotel quest table has it.
        public Dictionary<int, AdventureQuestSource> AdventureQuests = new Dictionary<int, AdventureQuestSource>();
        // Practice battle ID -> the battle it plays, as the practice table's row says.
        public Dictionary<int, int> SciamachyBattles = new Dictionary<int, int>();
    }

    public partial class Account
    {
        public Smithy SmithyData = new Smithy();
        public GamerCanteenData CanteenData = new GamerCanteenData();
        public GamerAdventureData AdventureData = new GamerAdventureData();
        public List<MoneyHouseData> MoneyHouseList = new List<MoneyHouseData>();
        public GamerTechData TechData = new GamerTechData();
    }
}
