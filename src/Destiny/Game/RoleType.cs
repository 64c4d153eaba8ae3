/*
 * Names seven role kinds numbered 0 to 6, with Unknown as the default.
 */
namespace Destiny.Game
{
  public enum RoleType
  {
    Unknown,
    Fighter,
    Knight,
    Ranger,
    Assassin,
    BlackMagician,
    LightSorcerer
  }
}
