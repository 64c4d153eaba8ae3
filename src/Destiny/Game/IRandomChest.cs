/*
 * Exposes a settable list of RandomChest entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface IRandomChest
    {
        List<RandomChest> RandomChestList { get; set; }
    }
}
