/*
 * Explicit values 0 to 4 match declaration order; None is the default.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum CampaignType
    {
        None = 0,
        Main = 1,
        AllDead = 2,
        Escort = 3,
        Rescue = 4,
    }
}
