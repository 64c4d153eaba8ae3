/// <summary>
/// Brings the map's NPCs and quest marks in line with the quests held.
/// </summary>
public static class QuestManager
{
    public static void SyncQuest()
    {
        if (ZoneController.Instance == null)
        {
            return;
        }
        ZoneContent zone = ZoneController.Instance.ZoneContent;
        zone.RefreshNPCList();
        zone.StartCoroutine(zone.RefreshNPCQuestState());
    }
}
