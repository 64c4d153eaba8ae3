using UnityEngine;

/// <summary>
/// The guild panel that GuildUI keeps in CacheManager: it holds the guild info sub-panel.
/// </summary>
public class GuildContent : MonoBehaviour
{
    public GuildInfoContent InfoContent;

    /// <summary>
    /// Sets the panel up again after the gamer's guild state is wiped; no code of the client fills it further.
    /// </summary>
    public void InitData()
    {
    }
}
