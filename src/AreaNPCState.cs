/// <summary>
/// The quest mark over an area NPC's head, from none to a quest ready to hand in.
/// </summary>
public enum AreaNPCState
{
    Hide,
    QuestCanAccept,
    QuestWithObject,
    QuestComplete
}
