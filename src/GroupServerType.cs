/// <summary>
/// Fixed tabs of the server list; the recent servers come first.
/// </summary>
public enum GroupServerType
{
    Recent
}
