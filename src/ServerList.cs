using System;
using System.Collections.Generic;

/// <summary>
/// The server list JSON: the servers grouped in categories.
/// </summary>
[Serializable]
public class ServerList
{
    public List<ServerCategory> category = new List<ServerCategory>();
}
