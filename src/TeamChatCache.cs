using System.Collections.Generic;
using Destiny.Game;

/// <summary>
/// The team chat messages received and the displays of the gamers who sent them.
/// </summary>
public class TeamChatCache
{
    private static TeamChatCache _instance;

    public static TeamChatCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TeamChatCache();
            }
            return _instance;
        }
    }

    public void Clear()
    {
        _instance = new TeamChatCache();
    }

    public List<ChatMessage> ListMessage = new List<ChatMessage>();

    private readonly List<GamerSimpleDisplay> gamerDisplayList = new List<GamerSimpleDisplay>();

    // Keeps only the displays of the team chat's senders.
    public void AddGamerDisplay(GamerSimpleDisplay display)
    {
        if (!ListMessage.Exists(t => t.GamerID == display.GamerID))
        {
            return;
        }
        gamerDisplayList.RemoveAll(t => t.GamerID == display.GamerID);
        gamerDisplayList.Add(display);
    }

    public void RenewGamerDisplay()
    {
        if (gamerDisplayList.Count == 0)
        {
            return;
        }
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerSimpleDisplayRenew, null);
    }
}
