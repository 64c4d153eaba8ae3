/// <summary>
/// The events the main UI listens to.
/// </summary>
public static class MainUIProxy
{
    /// <summary>
    /// An egg of the map was opened (argument: its reward ID).
    /// </summary>
    public const GameLogType MAINUI_SHOWEGG = GameLogType.ZoneShowEgg_Client;
}
