/// <summary>
/// Keeps whether the pop-ups of newly unlocked functions are showing, and whether quests must be
/// synced once they end.
/// </summary>
public class UnlockFunctionPopManager
{
    public static readonly UnlockFunctionPopManager Instance = new UnlockFunctionPopManager();

    public bool IsStart;
    public bool IsNeedSyncQuest;
}
