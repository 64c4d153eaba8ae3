using Destiny.Game;

/// <summary>
/// How the chat opens: its channel, whether large, and the player whispered to.
/// </summary>
public class OpenParam
{
    public string channel;
    public bool size;
    public GamerSimpleDisplay target;
}
