namespace Destiny.Game
{
    /// <summary>
    /// What the big dialogue panel is animating: its portraits sliding in or out, or the panel
    /// opening and closing. Kept as an int; the values follow list order.
    /// </summary>
    public enum DialogueContentStatus
    {
        Waiting,
        RightIn,
        LeftIn,
        LeftOutAndRightIn,
        RightOutAndLeftIn,
        Hide,
        start,
        LeftMoveLeft,
        RightMoveRight,
    }
}
