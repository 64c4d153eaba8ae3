/*
 * Names five report kinds numbered 0 to 4, with None as zero.
 */
namespace Destiny.Game
{
  public enum ReportType
  {
    None,
    Advertisement,
    DirtyWords,
    Repeat,
    Custom
  }
}
