using System.Collections.Generic;
using Destiny.Game;

/// <summary>
/// The chat messages and gamer displays received (the chat part adds them).
/// </summary>
public class ChatCache
{
    private static ChatCache _instance;

    public static ChatCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatCache();
            }
            return _instance;
        }
    }

    public void Clear()
    {
        _instance = new ChatCache();
    }

    // The displays of the players met in chat, one a gamer.
    private readonly List<GamerSimpleDisplay> gamerDisplayList = new List<GamerSimpleDisplay>();

    public void AddGamerDisplay(GamerSimpleDisplay display)
    {
        gamerDisplayList.RemoveAll(t => t.GamerID == display.GamerID);
        gamerDisplayList.Add(display);
    }

    public GamerSimpleDisplay GetGamerDisplay(System.Guid gamerID)
    {
        return gamerDisplayList.Find(t => t.GamerID == gamerID);
    }
}
