using System;

/// <summary>
/// One game server of the server list: id, name, address, status (a ServerStatus value) and the new/recommended flags.
/// </summary>
[Serializable]
public class ServerConfig
{
    public string id;
    public string sn;
    public string ip;
    public int port;
    public int st;
    public int isn;
    public int isr;
}
