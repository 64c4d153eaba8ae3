namespace Destiny.Game
{
  /// <summary>
  /// How a world quest is done: by its objectives, or by winning its challenge copy.
  /// </summary>
  public enum WorldQuestBaseMode
  {
    Normal,
    ChallengeCopy
  }
}
