namespace Destiny.Game
{
  /// <summary>
  /// The rule showing a zone's boss, read from the zone table with its parameter.
  /// </summary>
  public enum ZoneBossShowType
  {
    None
  }
}
