/*
 * UnActive is 0, so an unset state reads as UnActive.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum MapCampaignState
    {
        UnActive,
        Actived,
        Completed
    }
}
