/*
 * Normal is 0, the default; SmithyWindow is last at 4.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum ClientLogKeyType
    {
        Normal,
        PackageWindowItemList,
        HeroWindowHeroList,
        QuestWindowQuestList,
        SmithyWindow,
    }
}
