/*
 * Names two buff kinds: None is 0 and ExtraDropGroupID is 1.
 */
namespace Destiny.Game
{
  public enum SecretLandBuffType
  {
    None,
    ExtraDropGroupID
  }
}
