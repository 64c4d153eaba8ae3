/*
 * Gamer is 0, the default; MoJing is last at 6.
 */
using UnityEngine;

namespace Destiny.Game
{
    //经验类型
    public enum ExpType
    {
        Gamer,
        Hero,
        VIP,
        Pet,
        Reputation,
        Guild,
        MoJing,
    }
}
