/*
 * Names six NPC kinds numbered 0 to 5, with Normal as the zero default.
 */
namespace Destiny.Game
{
  public enum NPCType
  {
    Normal,
    Speical,
    Event,
    Boss,
    Transport,
    Copy
  }
}
