/*
 * A reward ID with two settable lists: GameValue entries and Item entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface IReward
    {
        int RewardID { get; set; }
        List<GameValue> RewardValueList { get; set; }
        List<Item> RewardItemList { get; set; }
    }
}
