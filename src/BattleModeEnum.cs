/*
 * Names the kinds of session a battle can be run in.
 */
using Destiny.Game;

public enum BattleModeEnum
{
    Normal,
    Record,
    Multiple,
    Debug,
    Arena,
    Local,
    Single,
    SinglePlayer,
    Franchise,
    Destiny,
    Mystery
}
