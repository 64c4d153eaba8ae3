/*
 * Win is 1 but Fail is 0, so an unset value reads as Fail.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum MapDialogType
    {
        Win = 1,
        Fail = 0,
        UnChallange = 2
    }
}
