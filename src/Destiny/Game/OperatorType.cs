/*
 * Names two operator kinds: Slider is 0 and the default, and Click is 1.
 */
namespace Destiny.Game
{
  public enum OperatorType
  {
    Slider,
    Click
  }
}
