using System;

/// <summary>
/// The global config JSON read at login: server list and notice versions and URLs, and the update URL.
/// </summary>
[Serializable]
public class GlobalConfig
{
    public int sv;
    public int nc;
    public string su;
    public string nu;
    public string uu;
}
