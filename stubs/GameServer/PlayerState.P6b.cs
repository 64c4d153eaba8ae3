// P6b's player state: the smithy, canteen, hotel, money house and academy the tower's rooms show.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        // The abilities a weapon's enchanting offers to choose from (as the ability table's weapon enchants are).
        public List<int> WeaponEnchantAbilities = new List<int>();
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
