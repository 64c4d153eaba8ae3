/*
 * Handles battle-related server messages: entering campaign battles, battle results, offline
 * results and the cross-server battle connection. Several handlers notify through ClientNotifier
 * with a fixed GameLogType instead of rebroadcasting the incoming message. BattleStart records a
 * start time that BattleFinish later passes to CheatPreventManager, and the result event is sent
 * only when that check succeeds. The cross-server handlers look at BattleCache and the loaded
 * level name to decide whether to rejoin, leave or do nothing.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BattleDispatcher
{
    public static void EnterCampaignBattle(Message msg)
    {
        byte[] historyBytes = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        CampaignHistory campaignHistory = SerializationHelper.Deserialize<CampaignHistory>(historyBytes);

        byte[] battleBytes = CollectionHelper.Get<byte[]>(msg.Obj, 1);
        BattleInfo battleInfo = SerializationHelper.Deserialize<BattleInfo>(battleBytes);

        GameEvent evt = new GameEvent();
        evt.addArgs(campaignHistory);
        evt.addArgs(battleInfo);

        // The battle's UniqueID is stored before listeners are notified of
        // GameLogType.CampaignEnter.
        LocalCache.CurrentBattleID = battleInfo.UniqueID;

        ClientNotifier.GetInstance().NotifyAll(GameLogType.CampaignEnter, evt);
    }

    public static void BattleFinish(Message msg)
	{ 
	    DateTime currentTime = msg.Dat[0];
        BattleResult result = SerializationHelper.Deserialize<BattleResult>(msg.Obj[0]);
        BattleType bt = (BattleType)CollectionHelper.Get<int>(msg.Int, 0);
        // An arena win clears the challenge cooldown. A loss, or any other battle type, leaves it
        // as it is.
        if (result != null && bt == BattleType.Arena && result.HasWin)
        {
            LocalCache.Gamer.ArenaData.NextChallengeTime = DateTime.MinValue;
        }
	    // The server time is checked against the start time saved by BattleStart. If the check
	    // fails, the result event is withheld and only a log line is written.
	    if (CheatPreventManager.CheckBattleTime(currentTime))
	    {
	        GameEvent evt = new GameEvent();
	        ClientNotifier.GetInstance().NotifyAll(GameLogType.BattleResult, evt);
	    }
        else
	    {
	         Logger.Log("time is invalid");
	    }
      
	}
    public static void BattleOfflineResult(Message msg)
    {
        BattleResultStatus status = (BattleResultStatus)CollectionHelper.Get<int>(msg.Int, 0);
        if (NoviceManager.InNovice())
        { //新手不给任何提示
            return;
        }
        if (LoadManager.loadedLevelName.Contains("Battle")
        && BattleCache.GetInstance().BattleMode == 0)
        {
            //战役不给任何提示
            return;
        }
        // Each result status shows the alert with its own translation key, and any other status
        // shows nothing.
        if (status == BattleResultStatus.Win)
        {
            Alert.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.Translate("Msg_ZGCDZDZWIN"), null, string.Empty, false);
        }
        else if (status == BattleResultStatus.Lose)
        {
            Alert.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.Translate("Msg_ZGCDZDZLOSE"), null, string.Empty, false);
        }
        else if (status == BattleResultStatus.Draw)
        {
            Alert.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.Translate("Msg_ZGCDZDZDRAW"), null, string.Empty, false);
        }
    }
    public static void BattleStart(Message msg)
    {
        DateTime currentTime = msg.Dat[0];
        CheatPreventManager.RecordBattleStartTime(currentTime);
    }


    public static void CrossServer_Connect(Message msg)
    {
        string ip = CollectionHelper.Get<string>(msg.Str, 0);
        string port = CollectionHelper.Get<string>(msg.Str, 1);
        string token = CollectionHelper.Get<string>(msg.Str, 2);
        int cmd = CollectionHelper.Get<int>(msg.Int, 0);

        // The token is cached and also forwarded as an event argument, after the address and port
        // and before the command.
        LocalCache.CrossServerToken = token;
        GameEvent evt = new GameEvent();
        evt.addArgs(ip);
        evt.addArgs(port);
        evt.addArgs(token);
        evt.addArgs(cmd);


        ClientNotifier.GetInstance().NotifyAll(GameLogType.CrossServer_Connect, evt);

    }
    public static void CrossServer_Tick(Message msg)
    {
        bool is_rejoin = CollectionHelper.Get<bool>(msg.Bool, 0);
        // A rejoin request is sent only when none of three guards holds: being in the battle
        // scene, loading a scene, or still being inside the protect window that
        // CrossServer_CancelBattle sets.
        if (is_rejoin)
        {
            //处于战斗场景，忽略断线重连
          if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0)
            {
                Logger.Log("cross rejoin but in battle");
                //不动，忽略
            }
            else if (BattleMessageControl.IsLoadingScene)
            {
              Logger.Log("cross rejoin but in loading");
              //不动，忽略
            }
            else if (BattleCache.GetInstance().NextTryEnterCrossBattleTime > Time.realtimeSinceStartup)
            {
                Logger.Log("cross rejoin but in protect time");
                //不动，忽略
            }
           else
           {
              // The rejoin request sends the gamer ID as a string and the serialized passport to
              // the cross server.
              List<string> request_args=new List<string>();
              request_args.Add(LocalCache.Gamer.GamerID.ToString());
              List<byte[]> request_obj=new List<byte[]>();
              request_obj.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));
              ClientHelper.SendRequestDataToCross((int)GameRequestType.TryRejoinBattle_CrossServer, request_args, request_obj);
           }

        }

        // The tick event is broadcast whether or not a rejoin was attempted.
        GameEvent evt = new GameEvent();
        ClientNotifier.GetInstance().NotifyAll(GameLogType.CrossServer_Tick, evt);
    }

    public static void CrossServer_CancelBattle(Message msg)
    {
        // This acts only while in the battle scene with BattleMode 0 and the cached mode set to
        // Multiple. Otherwise the message changes nothing.
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == 0&&LocalCache.BattleMode==BattleModeEnum.Multiple)
        { 
        //强制离开，// 加个保护时间
            BattleCache.GetInstance().NextTryEnterCrossBattleTime = Time.realtimeSinceStartup + 10;

            if (GameControl.Instance != null)
            {
                GameControl.Instance.HidePKLoading();
            }
            LoadingRoot.Destroy();

            // A LastTownID of 0 means there is no town to return to, so the zone map is loaded
            // instead. Otherwise the town is entered and LastTownID is reset to 0 so it is used
            // only once.
            if (BattleCache.GetInstance().LastTownID != 0)
            {
                // 顺便返回主城
                BattleCache.GetInstance().ReturnTown = true;
                BattleMessageControl.GetInstance().SendEnterTown(BattleCache.GetInstance().LastTownID);
                BattleCache.GetInstance().LastTownID = 0;
            }
            else
            {
                LoadManager.LoadZoneMap(0, false);
            }
            // The cross-server connection is closed only for a cross-server battle, and the flag
            // is cleared first.
            if (BattleCache.GetInstance().IsCrossServer)
            {
                BattleCache.GetInstance().IsCrossServer = false;
                GameClient.Instance().Disconnect_CrossServer_Timeout();// 关闭服务器
            }
        }

    }

    public static void CrossServer_Data(Message msg)
    {
        bool request_msg_encrypt = CollectionHelper.Get<bool>(msg.Bool, 0);
        string request_uri = CollectionHelper.Get<string>(msg.Str, 0);
        // Stores settings for later cross-server requests. Nothing is broadcast.
        GlobalVar.EnableEncrypt_Cross = request_msg_encrypt;
        LocalCache.TempStr1 = request_uri;

    }
    public static void StoneBattleFieldQuery(Message msg)
    {
        List<int> responseStoneBattle = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        // The list replaces the cached table, and listeners receive an empty event.
        LocalCache.MijingBattleFieldTable = responseStoneBattle;

        GameEvent evt = new GameEvent();
        MessageHelper.NotifyAll(msg, evt);

    }
}
