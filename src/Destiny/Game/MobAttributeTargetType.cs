/*
 * Sets explicit values from 0 to 10 without gaps, and Unknown at 0 is the default.
 */
namespace Destiny.Game
{
  public enum MobAttributeTargetType
  {
    Unknown = 0,
    Normal = 1,
    Elite = 2,
    Boss = 3,
    NormalCopy = 4,
    EliteCopy = 5,
    BossCopy = 6,
    NormalDungeon = 7,
    EliteDungeon = 8,
    BossDungeon = 9,
    BossDistrict = 10
  }
}
