// Part P6a's player state: what forging a hero and unlocking a god take.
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
}
