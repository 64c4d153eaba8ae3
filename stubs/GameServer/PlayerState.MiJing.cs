// The mijing's player state: the secret-land slots and the running mijing.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public List<MiJingActivity> MiJingList = new List<MiJingActivity>();
        public GamerMiJingData MiJingData = new GamerMiJingData();
        public List<MiJingDisplay> MiJingDisplayList = new List<MiJingDisplay>();
        // The mijing the gamer is in (its ID is CurrentMiJingID), null when none.
        public MiJing MiJing;
        // The crawl monster's battle the gamer is in, null when none.
        public BattleInfo MiJingBattle;
    }

    public partial class PlayerState
    {
        // Each mijing's rooms (by mijing ID), the first the one it is entered by.
        public Dictionary<int, List<int>> MiJingRoomList = new Dictionary<int, List<int>>();
        // Each room's things (its monsters, chests, doors, NPCs) as a mijing opening it holds them, by room ID.
        public Dictionary<int, MiJingRoom> MiJingRooms = new Dictionary<int, MiJingRoom>();
        // Each mijing key's mijing (by the key's item ID), as the key's item row names it.
        public Dictionary<int, int> MiJingKeys = new Dictionary<int, int>();
        // Each mijing's ladder: its leaders.
        public List<MiJingLadderTopDisplay> MiJingLadderList = new List<MiJingLadderTopDisplay>();
        // Each drop group's items (by its ID), as a mijing chest drops them.
        public Dictionary<int, List<Item>> ItemDropGroups = new Dictionary<int, List<Item>>();
        // The diamonds of a mijing's card redrop, by the redrop's count (CalculationSource's MiJingRedropCardCost).
        public Dictionary<int, int> MiJingRedropCardCosts = new Dictionary<int, int>();
    }
}
