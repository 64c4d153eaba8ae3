/*
 * Unknown is set to 0, and Fighting, Assist and Special follow as 1 to 3.
 */
namespace Destiny.Game
{
  public enum PetType
  {
    Unknown = 0,
    Fighting,
    Assist,
    Special
  }
}
