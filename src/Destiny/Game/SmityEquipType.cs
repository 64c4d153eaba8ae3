/*
 * Names three equip kinds: Weapon is 0 and the default, Armor is 1 and Trinket is 2.
 */
namespace Destiny.Game
{
  public enum SmityEquipType
  {
    Weapon,
    Armor,
    Trinket
  }
}
