/*
 * None is 0, the default; NotInclude is last at 5.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum CampaignRuleType
    {
        None,
        IncludeAny,
        IncludeAll,
        Fixed,
        Drama,
        NotInclude
    }
}
