using System;
using System.Collections.Generic;

/// <summary>
/// One tab of the server list: its name and its servers.
/// </summary>
[Serializable]
public class ServerCategory
{
    public string cn;
    public List<ServerConfig> dl = new List<ServerConfig>();
}
