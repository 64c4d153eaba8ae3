/*
 * Static helpers for the login screens. They pick the passport URL for an SDK tag, parse the
 * server list JSON, look up server names and status icons, and keep a most-recent-first record of
 * the servers the player has logged into. That record is a comma-separated string in LocalStorage
 * under LoginedServerList. SaveLoginedServer writes it, and GetRencentServerList reads it to pick
 * the matching servers out of a full ServerList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using ICSharpCode.SharpZipLib.Zip;

public static class LoginHelper
{
    // The passport and global config addresses; the host and the tests point them at this machine.
    public static string DebugLoginUrl = "http://192.168.1.105:7000/Login/Debug";
    public static string GlobalConfigUrl = "http://203.0.113.10:7001/global/android_taiwan_125.json";

    public static string GetLoginUrl(string sdkTag)
    {
        // "Debug" uses the settable DebugLoginUrl field, the four other known tags share one fixed
        // URL, and any other tag gives an empty string.
        switch (sdkTag)
        {
            case "Debug":
                return DebugLoginUrl;
            case "Weixin": return "http://login-service.example/Login/Debug";
            case "Velrero": return "http://login-service.example/Login/Debug";
            case "RWT": return "http://login-service.example/Login/Debug";
            case "GL": return "http://login-service.example/Login/Debug";
            default:
                break;
        }
        return string.Empty;
    }

    public static List<LoginServerData> ToServerList(ArrayList serverList)
    {
        List<LoginServerData> list = new List<LoginServerData>();
        for (int i = 0, count = serverList.Count; i < count; i++)
        {
            // The as cast turns an entry that is not a Hashtable into null before it reaches the
            // LoginServerData constructor.
            list.Add(new LoginServerData(serverList[i] as Hashtable));
        }

        return list;
    }

    public static ServerList ToServerList(String jsonStr)
    {
        // Null or empty input and any parse exception both return null, so callers must check the
        // result.
        if (string.IsNullOrEmpty(jsonStr))
        {
            return null;
        }
        try
        {
            ServerList list = JsonUtility.FromJson<ServerList>(jsonStr);
            return list;
        }
        catch (Exception e)
        {
            Logger.Log("parse json error:" + e);
            return null;
        }
    }

    public static string GetServerName(string serverID)
    {
        // Searches the cached list category by category and returns the first name whose id
        // matches. It returns an empty string when nothing matches or no list is cached.
        if (LocalCache.ServerList == null)
        {
            return string.Empty;
        }
        for (int i = 0; i < LocalCache.ServerList.category.Count; i++)
        {
            ServerCategory item = LocalCache.ServerList.category[i];
            for (int j = 0; j < item.dl.Count; j++)
            {
                ServerConfig sub = item.dl[j];
                if (sub.id == serverID)
                {
                    return sub.sn;
                }
            }
        }
        return string.Empty;
    }

    public static string GetGlobalConfigUrl()
    {
        String url = GlobalConfigUrl;
		try
		{
			// Asks an Android Java singleton for the URL. On any exception the GlobalConfigUrl
			// field is used instead.
			var klass = new AndroidJavaClass("com.midatia.destiny.NaverLoginManager");
			var instance = klass.GetStatic<AndroidJavaObject>("Instance");
			url =  instance.Call<string>("getSDKLoginUrl");
		}
		catch
		{
			url = GlobalConfigUrl;
			
		}
		return url;
       
    }
    
    public static string GetServerStatusSpName(int status)
    {
        switch (status)
        {
            // ComingSoon and Closed share the red icon. Unknow and any status not listed give
            // gray.
            case (int)ServerStatus.Unknow:
                return "point_gray";
            case (int)ServerStatus.Open:
                return "point_green";
            case (int)ServerStatus.ComingSoon:
            case (int)ServerStatus.Closed:
                return "point_red";
            default:
                break;
        }
        return "point_gray";
    }

    #region 登录、服务器记数

    public static void SaveLoginedServer(string serverID)
    {
        List<string> list = new List<string>();
        var recordServer = (string)LocalStorage.Load<string>(LocalStorageType.LoginedServerList, string.Empty);
        if (!string.IsNullOrEmpty(recordServer))
        {
            list = recordServer.Split(',').ToList();
        }
        // Removing the id and then inserting it at 0 moves an existing id to the front without
        // duplicating it. With "3,7,5" stored, saving "5" writes "5,3,7".
        list.Remove(serverID);
        list.Insert(0, serverID);
        LocalStorage.Save<string>(LocalStorageType.LoginedServerList, string.Join(",", list.ToArray()), string.Empty);
    }

    public static List<ServerConfig> GetRencentServerList(ServerList allList)
    {
        List<ServerConfig> list = new List<ServerConfig>();
        List<string> limitIdList = new List<string>();
        var recordServer = (string)LocalStorage.Load<string>(LocalStorageType.LoginedServerList, string.Empty);
        if (!string.IsNullOrEmpty(recordServer))
        {
            limitIdList = recordServer.Split(',').ToList();
        }

        // Keeps each server in allList whose id is in the stored record and skips ids already
        // added. The result follows allList's order, not login order: with "5,3" stored and
        // servers 3 then 5 in the list, it is [3, 5]. An empty record gives an empty list.
        for (int i = 0; i < allList.category.Count; i++)
        {
            ServerCategory item = allList.category[i];
            var cacheList = item.dl;
            for (int j = 0; j < cacheList.Count; j++)
            {
                ServerConfig sv = cacheList[j];
                int limitIndex = limitIdList.FindIndex(id => { return id == sv.id; });

                if (limitIndex >= 0)
                {
                    if (list.Find(r => { return r.id == sv.id; }) == null)
                    {
                        list.Add(sv);
                    }
                }
            }
        }
        return list;
    }
    #endregion
}
