/*
 * Unknown is set to 0, and Always and Activity follow as 1 and 2.
 */
namespace Destiny.Game
{
  public enum SecretLandType
  {
    Unknown = 0,
    Always,
    Activity
  }
}
