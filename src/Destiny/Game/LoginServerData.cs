/*
 * Builds a login server entry from a Hashtable of named fields.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
    using Destiny;
    using Destiny.Framework;

    public class LoginServerData
    {
        public LoginServerData(Hashtable data)
        {
            // The string casts yield null for a missing key and throw for a non-string value; Port
            // accepts either numbers or numeric text.
            ServerID = ((string) data["ServerID"]);
            ServerName = ((string) data["ServerName"]);
            IP = ((string) data["IP"]);
            Port = Convert.ToInt32(data["Port"]);
            // Status always starts as OnGoing, and Order stays 0 until a caller sets it.
            Status = ServerStatus.OnGoing;
        }

        public string ServerID;

        public string ServerName;

        public string IP;

        public int Port;
        public ServerStatus Status;
        public int Order;
    }
}
