/*
 * Wraps game requests into signed RequestData objects and sends them through the GameClient
 * singleton, either on the main socket or on the cross-server socket. The public overloads differ
 * in what they add before sending: the player's GamerID at the front of the arguments, the
 * serialized Passport as the single object-table entry, or nothing. They also differ in whether
 * resending is asked for. Every main-socket send funnels into RequestData, which starts a
 * reconnect when the client is closed, forces resend off for a fixed set of request types, and
 * drops the request with a log line when no connection exists.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public static class ClientHelper
{

    /// <summary>
    /// 最纯粹的发送数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendRequest(this MonoBehaviour behaviour, int type, params object[] vars)
    {
        SendRequest(type, vars);
    }
    /// <summary>
    /// 发送登陆类型时候用玩家身份发送数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendPassportRequest(this MonoBehaviour behaviour, GameRequestType type, params object[] vars)
    {
        // Unlike the extension overload taking GameRequestType below, no GamerID is prepended
        // here; identity travels only as the Passport that the int overload adds.
        SendRequest((int)type, vars);
    }
    /// <summary>
    /// 把玩家自己的ID加到参数集合最前面发送
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendRequest(this MonoBehaviour behaviour, GameRequestType type, params object[] vars)
    {
        // Prepends the player's GamerID, e.g. vars (5, "x") become (GamerID, 5, "x"); the call
        // then lands in the int overload with resend on, so the Passport is attached as well.
        object[] globalVars = new object[] { LocalCache.Gamer.GamerID };
        vars = globalVars.Concat(vars).ToArray();
        SendRequest((int)type, vars);
    }
    /// <summary>
    /// 给服务器发协议，参数中不需要加玩家ID
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendRequest(GameRequestType type, params object[] vars)
    {
        SendRequest((int)type, vars);
    }

    /// <summary>
    /// 通过不带身份验证的通道发送协议
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendRequestNoAuth(int type, bool needResend, params object[] vars)
    {
        // No object table is passed, so no Passport goes with this request; each argument is sent
        // as its ToString form, and a null argument throws here.
        List<string> varTable = new List<string>();
        varTable.AddRange(vars.Select(v => v.ToString()));
        bool resend = needResend;
        RequestData(type, varTable, null, resend);
    }

    /// <summary>
    /// 把玩家的Passport加到监管参数里面去一起序列化
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    static void SendRequest(int type, bool needResend, params object[] vars)
    {
        List<string> varTable = new List<string>();
        varTable.AddRange(vars.Select(v => v.ToString()));
        List<byte[]> objTable = new List<byte[]>();
        // The Passport is serialized as the first and only object-table entry, so LocalCache.Gamer
        // must already be set before any authenticated send.
        objTable.Add(SerializationHelper.Serialize(LocalCache.Gamer.Passport));
        RequestData(type, varTable, objTable, needResend);
    }

    /// <summary>
    /// 发送一个无可靠传送的请求
    /// </summary>
    /// <param name="type"></param>
    /// <param name="vars"></param>
    public static void SendNoneReliableRequest(int type, params object[] vars)
    {
        // Takes the same Passport-carrying path as SendRequest(int, ...) but asks for no resend;
        // RequestData only ever turns resend off, never on.
        SendRequest(type, false, vars);
    }

    public static void SendRequest(int type, params object[] vars)
    {
        SendRequest(type, true, vars);
    }
    public static void SendRequestData(int type, List<string> varTable, List<byte[]> objTable = null)
    {
        // Prebuilt tables are sent as given, with resend on by default; no Passport is added
        // unless the caller already put it in objTable.
        RequestData(type, varTable, objTable);
    }
    private static void RequestData(int type, List<string> varTable, List<byte[]> objTable = null, bool needResend = true)
    {
        GameClient client = GameClient.Instance();

        RequestData requestData = new RequestData();
        requestData.Type = type;
        requestData.VarTable = varTable;
        requestData.SendTime = DateTime.Now;
        if (objTable != null)
        {
            requestData.ObjectTable = objTable;
        }
        // Sign is set to a fixed string first, so the object handed to EncryptHelper.MD5 always
        // carries the same Sign value; the hash then replaces it, and any field changed after this
        // point is not covered by it.
        requestData.Sign = "QQQ";
        requestData.Sign = EncryptHelper.MD5(requestData);

        // A reconnect starts only when none is running, so later sends made while IsReconnecting
        // is true skip this block. The ReconnectShutDown callback, replaced on each such send,
        // broadcasts a Disconnect message to all listeners. The request is not held back and still
        // goes on to the connection check below.
        if (client.IsClosed && !client.IsReconnecting)
        {

            UIManager.ShowLoading(string.Empty);
            client.ReconnectShutDown = delegate
            {
                Message message = new Message(GameLogType.Disconnect);
                MessageHelper.NotifyAll(message);
            };
            client.StartReconnect();
        }

        // This flag is passed as the second argument of client.RequestData; it stays true for
        // every type except CreateRole, LogInGame and CreateRoom, which also turn resend off.
        bool isUseUnreliable = true; //默认可靠传送
        // Each listed type forces needResend to false whatever the caller asked for; any other
        // type keeps the caller's value.
        switch (type)
        {
            //状态发送不可靠，重连机制导致送达某些积压的请求会出现异常
            case (int)GameRequestType.UpdateGamer:
                needResend = false;
                break;
            case (int)GameRequestType.LoadHandler:
                needResend = false;
                break;
            case (int)GameRequestType.InitRole:
                needResend = false;
                break;
            case (int)GameRequestType.CreateRole:
                needResend = false;
                isUseUnreliable = false;
                break;
            case (int)GameRequestType.OpenChest:
                needResend = false;
                break;
            case (int)GameRequestType.ReLightStar:
                needResend = false;
                break;
            case (int)GameRequestType.UpgradeStar:
                needResend = false;
                break;
            case (int)GameRequestType.LogInGame:
                needResend = false;
                isUseUnreliable = false;
                break;
            case (int)GameRequestType.CreateRoom:
                needResend = false;
                isUseUnreliable = false;
                break;
            case (int)GameRequestType.RefinedPass:
                needResend = false;
                break;

        }
        // With no socket or no connection the request is only logged and then lost; this code does
        // not queue it for the reconnect started above.
        if (client.SocketClient != null && client.SocketClient.Connection != null)
        {
            client.RequestData(requestData, isUseUnreliable, needResend);
        }
        else
        {
            Logger.Log("socket 未连接");
        }
    }
    public static void SendRequestToCross(GameRequestType type, params object[] vars)
    {
        List<string> varTable = new List<string>();
        varTable.AddRange(vars.Select(v => v.ToString()));
        List<byte[]> objTable = new List<byte[]>();
        // Builds the same string arguments and Passport entry as the main-socket path, but routes
        // them to the cross-server socket.
        objTable.Add(SerializationHelper.Serialize(LocalCache.Gamer.Passport));
        SendRequestDataToCross((int)type, varTable, objTable);
    }
    public static void SendRequestDataToCross(int type, List<string> varTable, List<byte[]> objTable = null)
    {

        // Signs the request the same way as RequestData, but does no reconnect and applies no
        // per-type resend rules. It logs Cross Send before the connection check, so that line
        // appears even when the cross socket is missing and nothing is sent.
        GameClient client = GameClient.Instance();

        RequestData requestData = new RequestData();
        requestData.Type = type;
        requestData.VarTable = varTable;
        requestData.SendTime = DateTime.Now;
        if (objTable != null)
        {
            requestData.ObjectTable = objTable;
        }
        requestData.Sign = "QQQ";
        requestData.Sign = EncryptHelper.MD5(requestData);
        Logger.Log("Cross Send");
        if (client.SocketClient_CrossServer != null && client.SocketClient_CrossServer.Connection != null)
        {
            client.RequestData_CrossServer(requestData);
        }
    }

    public static void SendRequestData(GameRequestType type, List<string> varTable, List<byte[]> objTable = null)
    {
        SendRequestData((int)type, varTable, objTable);
    }

    public static void SendRequestDataToCross(GameRequestType type, List<string> varTable, List<byte[]> objTable = null)
    {
        SendRequestDataToCross((int)type, varTable, objTable);
    }
}
