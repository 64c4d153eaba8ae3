// Part P6a's player state: what forging a hero and unlocking a god take, and the crystals heroes wear.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        // Hero ID -> the fragments its forging uses (as the hero table says).
        public Dictionary<int, Item> HeroFragments = new Dictionary<int, Item>();
        // Pet ID -> the items unlocking the god uses (as the god table says).
        public Dictionary<int, Item> PetUnlockItems = new Dictionary<int, Item>();
    }

    public partial class Account
    {
        // "heroID/configType" -> the MoJing crystals that setup of the hero wears.
        public Dictionary<string, List<MoJing>> WornMoJing = new Dictionary<string, List<MoJing>>();
    }
}
