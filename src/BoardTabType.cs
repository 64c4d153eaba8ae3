/// <summary>
/// The tabs of the crystal window's side board, by their index in the tab list.
/// </summary>
public enum BoardTabType
{
    QulityeSuit,
    EquipPosition,
    FromSuit,
}
