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
}
