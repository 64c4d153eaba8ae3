/*
 * Level and Exp are settable; MaxLevel is read-only.
 */
using UnityEngine;

namespace Destiny.Game
{
    public interface IExpUser
    {
        int Level { get; set; }

        int Exp { get; set; }

        int MaxLevel { get; }
    }
}
