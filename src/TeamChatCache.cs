/// <summary>
/// The team chat messages and gamer displays received (the chat part adds them).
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
}
