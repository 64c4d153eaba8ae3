using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 日志记录 API
/// </summary>
public static class ClientLogManager
{
    /// <summary>
    /// 日志对象的集合
    /// </summary>
    private static List<IClientLog> listClientLogGameObjects = new List<IClientLog>();

    /// <summary>
    /// 获取日志存储路径
    /// </summary>
    public static readonly string PathURL =
#if UNITY_ANDROID
			"jar:file://" + Application.dataPath + "!/" + "assets/";
#elif UNITY_IPHONE
			Application.dataPath + "/Raw/";
#elif UNITY_STANDALONE_WIN || UNITY_EDITOR
        "file://" + Application.dataPath + "/" + "Resources/Log/";
#else
			string.Empty;
#endif

    /// <summary>
    /// 启动客户端日志记录
    /// </summary>
    public static void StartLog()
    {
        for (int i = 0; i < listClientLogGameObjects.Count; i++)
        {
            var curObj = listClientLogGameObjects[i];
            curObj.ToLog();
        }
        UpdateLogData();
    }

    /// <summary>
    /// 添加日志对象
    /// </summary>
    public static void AddLogTarget(IClientLog go)
    {
        listClientLogGameObjects.Add(go);
    }

    /// <summary>
    /// 添加日志记录
    /// </summary>
    public static void AddLog(string targetName, ClientLogKeyType type, byte[] log)
    {
        if (!GlobalVar.EnableClientLog)
        {
            return;
        }
        ClientLogData data = new ClientLogData();
        data.Key = type;
        data.TargetName = targetName;
        data.Log = log;
        SaveLogData(data);
    }

    /// <summary>
    /// 记录玩家操作
    /// </summary>
    public static void AddOperator(string goName, Vector2 point, Vector2 point2, int direction)
    {
        if (!GlobalVar.EnableClientLog)
        {
            return;
        }
        // 点击操作
        if (point2 == Vector2.zero || direction == 0)
        {
            OperatorLog log = new OperatorLog();
            log.TargetName = goName;
            log.Point1 = point;
            log.Type = OperatorType.Click;
            AddLog(goName, ClientLogKeyType.Normal, SerializationHelper.Serialize(log));
        }
        else // 滚动操作
        {
            OperatorLog log = new OperatorLog();
            log.TargetName = goName;
            log.Point1 = point;
            log.Point2 = point2;
            log.Type = OperatorType.Slider;
            AddLog(goName, ClientLogKeyType.Normal, SerializationHelper.Serialize(log));
        }
    }

    /// <summary>
    /// 加载日志数据
    /// </summary>
    /// <returns></returns>
    public static List<ClientLogData> LoadLogData()
    {
        byte[] bytes = ReadFile();

        if (bytes == null)
        {
            return null;
        }

        return SerializationHelper.Deserialize<List<ClientLogData>>(bytes);
    }

    /// <summary>
    ///  保存日志
    /// </summary>
    /// <param name="data"></param>
    public static void SaveLogData(ClientLogData data)
    {
        var dataList = LoadLogData();

        if (dataList == null)
        {
            dataList = new List<ClientLogData>();
        }

        dataList.Add(data);

        WriteFile(SerializationHelper.Serialize(dataList));
    }

    /// <summary>
    /// 直接发送数据到服务器.
    /// </summary>
    public static void UpdateLogData()
    {
        var logData = LoadLogData();
        if (logData != null && logData.Count > 0)
        {
            List<string> keyList = new List<string>();
            keyList.Add(LocalCache.Gamer.GamerID.ToString());
            List<byte[]> bytesList = new List<byte[]>();
            bytesList.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));
            bytesList.Add(SerializationHelper.Serialize(logData));
            ClientHelper.SendRequestData(ProtoCodeType.SavePlayerOperator, keyList, bytesList);
        }
    }

    #region IO 读取文件

    /// <summary>
    /// 获取文件路径
    /// </summary>
    /// <returns></returns>
    private static string GetFilePath()
    {
        string filePath = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            filePath = Application.dataPath;
        }
        else
        {
            filePath = Application.persistentDataPath;
        }
        return filePath;
    }

    /// <summary>
    /// 写入文件
    /// </summary>
    /// <param name="info"></param>
    private static void WriteFile(byte[] info)
    {
        string filePath = GetFilePath() + "//_Resources//Log//LogData.bytes";
        Directory.CreateDirectory(Path.GetDirectoryName(filePath));

        // 当文件存在的时候先进行清空
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        //创建写入文件 
        FileStream fs = new FileStream(filePath, System.IO.FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fs);
        // 写入数据
        writer.Write(info);
        writer.Flush();
        writer.Close();
        fs.Close();
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <returns></returns>
    private static byte[] ReadFile()
    {
        string filePath = GetFilePath() + "//_Resources//Log//LogData.bytes";
        if (!File.Exists(filePath))
        {
            return null;
        }
        FileStream fs = new FileStream(filePath, System.IO.FileMode.Open);
        BinaryReader reader = new BinaryReader(fs);
        byte[] result = reader.ReadBytes((int)fs.Length);
        reader.Close();
        fs.Close();
        return result;
    }

    #endregion

}
