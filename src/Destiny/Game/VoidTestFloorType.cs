/*
 * Names five floor kinds numbered 0 to 4; DefaultValue names None, which is the zero default.
 */
namespace Destiny.Game
{
  [System.ComponentModel.DefaultValue(VoidTestFloorType.None)]
  public enum VoidTestFloorType
  {
    None,
    Battle,
    Chest,
    Buff,
    Top
  }
}
