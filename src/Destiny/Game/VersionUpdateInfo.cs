/*
 * Names three states: Unknown is 0, NoNeed is 1 and Need is 2.
 */
namespace Destiny.Game
{
  public enum VersionUpdateInfo
  {
    Unknown,
    NoNeed,
    Need
  }
}
