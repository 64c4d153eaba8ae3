/*
 * Static helpers for the mijing mode: camera fades, pipe-delimited transform strings, per-gamer
 * difficulty storage, difficulty colours and unlock checks, room paths, and a queue of scripted
 * talk messages. CreateTalk and CreateDialogueSteps turn text into GameEvents and push them
 * through AddEventQueue. AddEventQueue starts TriggerNextEvent only when no message is current.
 * TriggerNextEvent pops the head and broadcasts it, so something must call it again to advance the
 * queue. Most helpers read shared state from MijingCache.Instance (cameras, message queue, named
 * points, map boundary) and LocalCache.Gamer, and the current message lives in CacheManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Vector4 = UnityEngine.Vector4;
using Object = UnityEngine.Object;

using UnityEngine;

namespace Destiny.Mijing
{
    public static class MijingHelper
    {
        public static MiJingSlotInfo GetTownMiJingInfo(int townID)
        {
            // List.Find gives null when the gamer has no slot for this town.
            return LocalCache.Gamer.MiJingData.SlotList.Find(s => s.TownID == townID);
        }

        /// <summary>
        /// 黑屏
        /// </summary>
        /// <param name="speed"></param>
        public static void BlackScreen(int speed = 20)
        {
            // Each call adds a fresh CameraFadeOut to the main, UI and NGUI cameras; the two UI
            // fades are limited to the UI layer.
            CameraFadeOut mainBlack = MijingCache.Instance.MainCamera.gameObject.AddComponent<CameraFadeOut>();
            mainBlack.speed = speed;

            CameraFadeOut uiBlack = MijingCache.Instance.UICamera.gameObject.AddComponent<CameraFadeOut>();
            uiBlack.SetUI();
            uiBlack.SetLayer(Layer.UI);
            uiBlack.speed = speed;

            CameraFadeOut ngBlack = MijingCache.Instance.NGUICamera.gameObject.AddComponent<CameraFadeOut>();
            ngBlack.SetUI();
            ngBlack.SetLayer(Layer.UI);
            ngBlack.speed = speed;
        }
        /// <summary>
        /// 洗白
        /// </summary>
        /// <param name="speed"></param>
        public static void WhiteScreen(int speed = 20)
        {
            CameraFadeIn mainBlack = MijingCache.Instance.MainCamera.gameObject.AddComponent<CameraFadeIn>();
            mainBlack.speed = speed;

            CameraFadeIn uiBlack = MijingCache.Instance.UICamera.gameObject.AddComponent<CameraFadeIn>();
            uiBlack.SetUI();
            uiBlack.SetLayer(Layer.UI);
            uiBlack.speed = speed;

            CameraFadeIn ngBlack = MijingCache.Instance.NGUICamera.gameObject.AddComponent<CameraFadeIn>();
            ngBlack.SetUI();
            ngBlack.SetLayer(Layer.UI);
            ngBlack.speed = speed;

            // The fade-out components left by BlackScreen are removed after the fade-ins are
            // added, so the black overlay does not stay on top.
            RemoveBlack();
        }
        /// <summary>
        /// 消除黑幕
        /// </summary>
        private static void RemoveBlack()
        {
            CameraFadeOut mainBlack = MijingCache.Instance.MainCamera.GetComponent<CameraFadeOut>();
            if (mainBlack != null)
            {
                // Object.Destroy is deferred to the end of the frame, so the component still
                // exists for the rest of this frame.
                Object.Destroy(mainBlack);
            }

            CameraFadeOut uiBlack = MijingCache.Instance.UICamera.GetComponent<CameraFadeOut>();
            if (uiBlack != null)
            {
                Object.Destroy(uiBlack);
            }

            CameraFadeOut ngBlack = MijingCache.Instance.NGUICamera.GetComponent<CameraFadeOut>();
            if (ngBlack != null)
            {
                Object.Destroy(ngBlack);
            }
        }
        /// <summary>
        /// 把坐标转化为字符串(x，z，角度，Scale)
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        public static string ChangeTransformToString(Transform tran)
        {
            var posOffset = "";
            if (tran != null)
            {
                var V3 = tran.position;
                var VE = tran.eulerAngles;
                var VS = tran.localScale;
                // Keeps only world x and z, yaw and x scale. For example, position (3,1,5), yaw 90
                // and scale 2 give "3|5|90|2"; a null transform gives an empty string.
                posOffset = V3.x + "|" + V3.z + "|" + VE.y + "|" + VS.x;
            }
            return posOffset;
        }
        /// <summary>
        /// 根据信息获取位置
        /// </summary>
        /// <param name="strTransName"></param>
        /// <returns></returns>
        public static TransformData GetPosition(string strTransName)
        {
            TransformData tranData = new TransformData();

            if (string.IsNullOrEmpty(strTransName)) { return tranData; }

            // A '|' marks the inline x|z|yaw|scale form written by ChangeTransformToString;
            // anything else is treated as the name of a point in DictPosTransform.
            if (strTransName.IndexOf("|") >= 0) //是一个字符串
            {
                var tranData1 = strTransName.Split('|');
                // Height is not stored in the string, so a fixed y is used. For example,
                // "3|5|90|2" becomes position (3, fixed, 5), euler (0,90,0) and scale (2,2,2).
                tranData.Position = new Vector3(float.Parse(tranData1[0]), 0.08332156f, float.Parse(tranData1[1]));
                tranData.EulerAngles = new Vector3(0, float.Parse(tranData1[2]), 0);
                var scale = float.Parse(tranData1[3]);
                tranData.Scale = new Vector3(scale, scale, scale);
                return tranData;
            }
            else //是地图上有的点
            {
                var tran = CollectionHelper.Get(MijingCache.Instance.DictPosTransform, strTransName, null);
                // An unknown point name is logged and yields the default TransformData.
                if (tran == null)
                {
                    Logger.Log(strTransName);
                    return tranData;
                }
                tranData.Position = tran.position;
                // Position is taken in world space, but rotation and scale are local values.
                tranData.EulerAngles = tran.localRotation.eulerAngles;
                tranData.Scale = tran.localScale;
                return tranData;
            }
        }
        /// <summary>
        /// 把strVector4 变成vecotr4
        /// </summary>
        /// <param name="strVector4"></param>
        /// <returns></returns>
        public static Vector4 ChangeStringToVector4(string strVector4)
        {
            var vector4 = Vector4.zero;
            // Needs at least four '|'-separated floats: "1|2|3|4" gives (1,2,3,4), and fewer parts
            // make the indexing throw.
            var _str = strVector4.Split('|');
            vector4.x = float.Parse(_str[0]);
            vector4.y = float.Parse(_str[1]);
            vector4.z = float.Parse(_str[2]);
            vector4.w = float.Parse(_str[3]);
            return vector4;
        }
        /// <summary>
        /// 判断坐标是否在地图边界内
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static bool CheckInBoundary(Vector3 pos)
        {
            var mapBoundary = MijingCache.Instance.MapBoundary;
            // MapBoundary packs min x in x, max x in z, max z in y and min z in w, and the
            // comparisons are strict. With boundary (0,100,50,-20), a point needs 0 < x < 50 and
            // -20 < z < 100, so edge points count as outside.
            if (pos.x <= mapBoundary.x || pos.x >= mapBoundary.z) { return false; }
            if (pos.z >= mapBoundary.y || pos.z <= mapBoundary.w) { return false; }
            return true;
        }
        /// <summary>
        /// 字符串转成坐标
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Vector3 GetVecByString(string str)
        {
            var pos = Vector3.zero;
            // Input without a '|' returns Vector3.zero; otherwise it needs three floats in the
            // x|y|z order written by GetStrByVec.
            if (!string.IsNullOrEmpty(str) && str.IndexOf('|') >= 0)
            {
                var posStr = str.Split('|');
                pos.x = float.Parse(posStr[0]);
                pos.y = float.Parse(posStr[1]);
                pos.z = float.Parse(posStr[2]);
            }
            return pos;
        }

        public static string GetStrByVec(Vector3 vec)
        {
            var str = string.Empty;
            // For example, (1,2,3) becomes "1|2|3", which GetVecByString reads back.
            str = "" + vec.x + "|" + vec.y + "|" + vec.z;
            return str;
        }
        /// <summary>
        /// 把障碍Obstacle变成BoxCollider
        /// </summary>
        public static void ChangeObstacleToBoxCollider(GameObject go)
        {
            // GetComponentsInChildren also includes the root object's own obstacles.
            var obstacles = go.GetComponentsInChildren<NavMeshObstacle>();
            if (obstacles != null)
            {
                for (int i = 0, Max = obstacles.Length; i < Max; i++)
                {
                    obstacles[i].gameObject.layer = Layer.ItemObstacle;
                    // An existing BoxCollider is kept as is; only a new one copies the obstacle's
                    // size and centre and is made a trigger.
                    if (obstacles[i].gameObject.GetComponent<BoxCollider>() == null)
                    {
                        var box = obstacles[i].gameObject.AddComponent<BoxCollider>();
                        box.isTrigger = true;
                        box.size = obstacles[i].size;
                        box.center = obstacles[i].center;
                    }
                    // DestroyImmediate removes the obstacle within this call rather than at the
                    // end of the frame.
                    Object.DestroyImmediate(obstacles[i]);
                }
            }
        }

        /// <summary>
        /// 是否能复活
        /// </summary>
        /// <returns></returns>
        public static bool CanRevive()
        {
            var member = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
            // Revival only needs at least one reward entry with the revive item ID; the entry's
            // count is not read.
            for (int i = 0, Max = member.RewardItemList.Count; i < Max; i++)
            {
                if (member.RewardItemList[i].ItemID == MijingConfig.ReviveItemID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 创建自言自语
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="text"></param>
        public static void CreateTalk(string tag, string text)
        {
            // Text is split on '|' into lines, and each line may be "speaker#text". Any prefix
            // other than "N" means the local gamer speaks; otherwise the tag speaks. Each line
            // becomes one queued event with args [0, speaker, text, findEnd, tag].
            if (!string.IsNullOrEmpty(text))
            {
                var msgType = new Destiny.Framework.Message(GameLogType.MiJingTalkToSelf, 0);
                var strArray = text.Split('|');
                var max = strArray.Length;
                bool isToNext = false;
                for (int i = 0; i < max; i++)
                {
                    GameEvent evt = new GameEvent();
                    MiJingMessage mjMsg = new MiJingMessage();
                    // The leading 0 marks a talk line, while CreateDialogueSteps uses 1 for the
                    // same message type.
                    evt.addArgs(0);
                    mjMsg.msg = msgType;
                    var findEnd = false;
                    var isSelf = false;
                    var str = strArray[i];
                    if (strArray[i].IndexOf('#') >= 0) //自己
                    {
                        var strArray1 = strArray[i].Split('#');
                        if (strArray1[0] != "N")
                        {
                            isSelf = true;
                        }
                        str = strArray1[1];
                        if (i < max - 1)
                        {
                            isToNext = false;
                            if (strArray[i + 1].IndexOf('#') >= 0)
                            {
                                var strArray2 = strArray[i + 1].Split('#');
                                if (strArray2[0] != "N")
                                {
                                    isToNext = true;
                                }
                            }
                            if (isToNext == isSelf)
                            {
                                findEnd = true;
                            }
                        }
                    }
                    else
                    {
                        // A line without '#' is always spoken by the tag and is marked true unless
                        // it is the last line.
                        findEnd = true;
                    }

                    // The last line always carries false.
                    findEnd = i == max - 1 ? false : findEnd;
                    if (isSelf)
                    {
                        evt.addArgs(LocalCache.Gamer.GamerID);
                    }
                    else
                    {
                        evt.addArgs(tag);
                    }
                    evt.addArgs(str);
                    evt.addArgs(findEnd);
                    evt.addArgs(tag);
                    mjMsg.evt = evt;
                    AddEventQueue(mjMsg);
                }
            }
        }

        /// <summary>
        /// 制作分支剧情
        /// </summary>
        /// <param name="text"></param>
        public static void CreateDialogueSteps(string text)
        {
            if (string.IsNullOrEmpty(text)) { return; }
            var msgType = new Destiny.Framework.Message(GameLogType.MiJingTalkToSelf, 0);
            var strArray = text.Split('|');
            for (int i = 0, Max = strArray.Length; i < Max; i++)
            {
                // Each segment must have at least five '#'-separated fields; field 4 is passed
                // first, then fields 0–3, where field 3 is the branch name.
                var strArray1 = strArray[i].Split('#');
                GameEvent evt = new GameEvent();
                MiJingMessage mjMsg = new MiJingMessage();
                mjMsg.msg = msgType;
                evt.addArgs(1);
                evt.addArgs(strArray1[4]);
                evt.addArgs(strArray1[0]);
                evt.addArgs(strArray1[1]);
                evt.addArgs(strArray1[2]);
                evt.addArgs(strArray1[3]); //分支名字

                // Only the final step carries true.
                if (i == Max - 1)
                {
                    evt.addArgs(true);
                }
                else
                {
                    evt.addArgs(false);
                }
                mjMsg.evt = evt;
                AddEventQueue(mjMsg);
            }
        }

        /// <summary>
        /// 制定秘境的难度
        /// </summary>
        /// <param name="mjID"></param>
        /// <param name="difficulty"></param>
        public static void SetDifficulty(int mjID, int difficulty)
        {
            var key = mjID.ToString();
            var gamerID = LocalCache.Gamer.GamerID;
            // The key is the mijing ID text joined to the gamer ID, so mijing 12 for gamer 345 is
            // stored under "12345".
            LocalStorage.Save<int>(LocalStorageType.MiJingDifficulty, difficulty, key + gamerID);
        }
        /// <summary>
        /// 获取秘境的难度
        /// </summary>
        /// <param name="mjID"></param>
        /// <returns></returns>
        public static int GetDifficulty(int mjID)
        {
            // -1 means no difficulty has been saved for this mijing and gamer.
            var difficulty = -1;
            var key = mjID.ToString();
            var gamerID = LocalCache.Gamer.GamerID;
            if (LocalStorage.HasKey(LocalStorageType.MiJingDifficulty, key + gamerID))
            {
                difficulty = (int)LocalStorage.Load<int>(LocalStorageType.MiJingDifficulty, key + gamerID);
            }
            return difficulty;
        }

        /// <summary>
        /// 将当前房间的所有事件转换为列表
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static List<IMiJingEvent> ToEventList(this MiJingRoom room)
        {
            var list = new List<IMiJingEvent>();
            // Events are listed in a fixed order: chests, mines, gears, monsters, then sequence
            // summons.
            list.AddRange(room.ChestList.Cast<IMiJingEvent>());
            list.AddRange(room.MineList.Cast<IMiJingEvent>());
            list.AddRange(room.GearList.Cast<IMiJingEvent>());
            list.AddRange(room.MonsterList.Cast<IMiJingEvent>());
            list.AddRange(room.SequanceSummonList.Cast<IMiJingEvent>());
            return list;
        }

        /// <summary>
        /// 根据gamerID获取秘境成员
        /// </summary>
        /// <param name="mj"></param>
        /// <param name="memberID"></param>
        /// <returns></returns>
        public static MiJingGamer GetMember(this MiJing mj, string memberID)
        {
            if (mj == null) { return null; }
            // Compares against the text form of each GamerID; a null mijing or no match gives
            // null.
            return mj.GamerList.Find(m => m.GamerID.ToString() == memberID);
        }
        /// <summary>
        /// 根据tag, 找到对应秘境事件
        /// </summary>
        /// <param name="source">mj Source</param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static MiJingEventConfig GetEventConfig(this MiJingSource source, string tag)
        {
            // Rooms are scanned in RoomList order and events in list order; the first event with
            // an equal tag wins, and null means none was found.
            for (int i = 0, ii = source.RoomList.Count; i < ii; i++)
            {
                var room = SourceCache<MiJingRoomSource>.GetSource(source.RoomList[i]);
                for (int j = 0, jj = room.EventList.Count; j < jj; j++)
                {
                    var evt = room.EventList[j];
                    if (evt.Tag == tag) { return evt; }
                }
            }
            return null;
        }

        /// <summary>
        /// Null means no scripted message is playing, which is what lets AddEventQueue start the
        /// next one automatically.
        /// </summary>
        static MiJingMessage _currentEvtMessage { get { return CacheManager.MijingHelper__currentEvtMessage; } set { CacheManager.MijingHelper__currentEvtMessage = value; } }

        public static void ClearEvtMessage()
        {
            // Only the current marker is cleared; queued messages stay, and the next AddEventQueue
            // with autoTrigger starts them.
            _currentEvtMessage = null;
        }

        /// <summary>
        /// 添加事件队列
        /// </summary>
        /// <param name="mjMsg"></param>
        /// <param name="autoTrigger">是否自动执行下一条消息</param>
        public static void AddEventQueue(MiJingMessage mjMsg, bool autoTrigger = true)
        {
            // Without a cache or queue, the message is silently dropped.
            if (MijingCache.Instance == null) { return; }
            var list = MijingCache.Instance.MessageQueueList;
            if (list == null) { return; }
            list.Add(mjMsg);
            // While a message is current, new messages only wait in the queue; with autoTrigger
            // false they also wait when the queue is idle.
            if (_currentEvtMessage == null)
            {
                if (autoTrigger)
                {
                    TriggerNextEvent();
                }
            }
        }
        /// <summary>
        /// 执行下一条剧情事件
        /// </summary>
        /// <returns>执行下一条事件</returns>
        public static bool TriggerNextEvent()
        {
            // The marker is cleared first, so an empty queue leaves the helper idle and returns
            // false.
            _currentEvtMessage = null;
            var list = MijingCache.Instance.MessageQueueList;
            if (list == null || list.Count == 0)
            {
                return false;
            }
            else
            {
                // 执行第一条，并将其移除
                _currentEvtMessage = CollectionHelper.Get(list, 0);
                // The message is broadcast while it is still at index 0 and marked current, so
                // AddEventQueue calls made by listeners only enqueue; the head is removed
                // afterwards.
                _currentEvtMessage.Notify();
                list.RemoveAt(0);
                return true;
            }
        }

        /// <summary>
        /// 执行秘境剧情
        /// </summary>
        /// <param name="mjMsg"></param>
        private static void Notify(this MiJingMessage mjMsg)
        {
            MessageHelper.NotifyAll(mjMsg.msg, mjMsg.evt);
        }

        /// <summary>
        /// 获取房间剩余积分
        /// </summary>
        /// <returns></returns>
        public static int GetRoomRemainScore(MiJingRoom room)
        {
            var mjRemainScore = 0;
            for (int j = 0, c = room.MonsterList.Count; j < c; j++)
            {
                var monster = room.MonsterList[j];
                // Monsters whose tag has no live event are skipped rather than counted.
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(monster.Tag)) { continue; }
                var m = (MiJingMonster)MijingCache.Instance.DictTagToEvent[monster.Tag];
                // Remaining score is the score not yet earned: Score 100 with HighScore 40 adds
                // 60.
                var rScore = m.Score - m.HighScore;
                mjRemainScore += rScore;
            }
            return mjRemainScore;
        }

        public static int GetVar(this MiJing mj, MiJingVarType type)
        {
            var v = mj.VarTable.Find(x => x.Type == type);
            // A variable missing from VarTable reads as 0.
            return v != null ? v.Value : 0;
        }
        public static Color GetDifficultyColor(this int difficulty)
        {
            switch (difficulty)
            {
                // GlobalVar.MiJingTreasureDiffculty must differ from 0–4 for this switch to
                // compile; it shares the colour of difficulty 0.
                case 0:
                case GlobalVar.MiJingTreasureDiffculty:
                    return new Color(162f / 255, 1, 0);
                case 1:
                    return new Color(1, 1, 1);
                case 2:
                    return new Color(1, 156 / 255f, 0);
                case 3:
                    return new Color(247 / 255f, 29f / 255, 29f / 255);
                // Difficulty 4 and every value not listed share the last colour.
                case 4:
                default:
                    return new Color(244 / 255f, 56f / 255, 162f / 255);

            }
        }

        public static Color GetDifficultyShadowColor(this int difficulty)
        {
            switch (difficulty)
            {
                case 0:
                    return new Color(134f / 255f, 102f / 255f, 51f / 255f);
                case 1:
                    return new Color(106f / 255f, 134f / 255f, 51f / 255f);
                case 2:
                    return new Color(134f / 255f, 96 / 255f, 51f / 255f);
                case 3:
                    return new Color(134f / 255f, 51 / 255f, 51f / 255f);
                case 4:
                default:
                    return new Color(133f / 255f, 51 / 255f, 134f / 255);

            }
        }
        /// <summary>
        /// 动态难度下开启该难度所需的积分, 只用于开启难度判断
        /// </summary>
        /// <param name="difficulty"></param>
        /// <returns></returns>
        public static int GetDifficultyReleaseScore(int difficulty)
        {
            switch (difficulty)
            {
                case 0:
                    return 0;
                case 1:
                    return 1000;
                case 2:
                    return 1200;
                case 3:
                    return 1500;
                case 4:
                    return 1800;
                default:
                    return 1800;
            }
        }


        /// <summary>
        /// 动态难度下秘境的难度是否 可以开启, 用于展示开启难度
        /// </summary>
        /// <param name="mijingID"></param>
        /// <param name="difficulty"></param>
        /// <returns></returns>
        public static bool EnableChallengeMiJingDifficulty(int mijingID, int difficulty)
        {
            // Difficulty 0 and the treasure difficulty are always open; others need the best
            // record's EnableDifficulty to reach them. With EnableDifficulty 2, difficulties 1 and
            // 2 are open and 3 is not, and no record means closed.
            if (difficulty == 0 || difficulty == GlobalVar.MiJingTreasureDiffculty) { return true; }
            var bestRecord = LocalCache.Gamer.MiJingData.BestRecordList.Find(r => r.MiJingID == mijingID);
            return bestRecord != null && bestRecord.EnableDifficulty >= difficulty;

        }
        /// <summary>
        /// 用于解锁新的难度
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static MiJingMemberScoreRecord GetBestRecord(this List<MiJingMemberScoreRecord> list)
        {
            // Highest score wins, and ties go to the higher difficulty. An empty list gives a new
            // default record, so callers never get null.
            var best = list.OrderByDescending(r => r.Score).ThenByDescending(r => r.Difficulty).FirstOrDefault();
            return best ?? new MiJingMemberScoreRecord();
        }
        /// <summary>
        /// 用于解锁新的难度
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public static MiJingMemberScoreRecord GetBestRecord(this MiJingGamer member)
        {
            return member.ScoreRecordList.GetBestRecord();
        }

        public static Vector2 ToAxis(string mapTag)
        {
            // A tag such as "3_5" becomes (3,5), with 0 passed as the fallback for each part.
            var line = mapTag.SplitTrim("_");
            return new Vector2(line.GetInt(0, 0), line.GetInt(1, 0));
        }

        public static bool IsRoomNear(string tag1, string tag2)
        {
            // Returns true for any pair of tags, so every path built below has IsTransport false.
            return true;
        }

        /// <summary>
        /// 路线生成
        /// </summary>
        /// <param name="roomList"></param>
        /// <returns></returns>
        public static List<MiJingPath> GetRoomPathList(List<int> roomList)
        {
            var path = new List<MiJingPath>();
            for (int i = 0; i < roomList.Count; i++)
            {
                var roomID = roomList[i];
                MiJingRoomSource roomSource = SourceCache<MiJingRoomSource>.GetSource(roomID);
                for (int j = 0, Max = roomSource.EventList.Count; j < Max; j++)
                {
                    var eventConfig = roomSource.EventList[j];
                    // Only Door events form paths, and the door's first ListData value is the
                    // target room ID; 0 means no target.
                    if (eventConfig.Type != MiJingEventType.Door) { continue; }
                    var fromID = roomID;
                    var toID = eventConfig.ListData.GetInt(0, 0);
                    if (toID == 0) { continue; }
                    // A pair already recorded in either direction is skipped, so two rooms whose
                    // doors point at each other yield one path.
                    if (path.Has(p => (p.FromRoom == fromID && p.ToRoom == toID) || (p.FromRoom == toID && p.ToRoom == fromID))) { continue; }
                    var toRoomSource = SourceCache<MiJingRoomSource>.GetSource(toID);
                    var isNear = IsRoomNear(roomSource.RoomMapTag, toRoomSource.RoomMapTag);
                    var fromPos = ToAxis(roomSource.RoomMapTag);
                    var toPos = ToAxis(toRoomSource.RoomMapTag);
                    var entry = toRoomSource.EventList.Find(e => e.Type == MiJingEventType.Door && e.ListData.GetInt(0, 0) == fromID);
                    path.Add(new MiJingPath
                    {
                        FromRoom = fromID,
                        ToRoom = toID,
                        FromAxis = fromPos,
                        ToAxis = toPos,
                        IsTransport = !isNear,
                        FromDoorTag = eventConfig.Tag,
                        ToDoorTag = entry != null ? entry.Tag : string.Empty,
                    });
                }
            }
            return path;
        }

        public static MiJingMonster GetBoss(this MiJing mj)
        {
            var rooms = mj.RoomList;
            // Returns the first final-boss monster in room order, or null if no room has one.
            foreach (var room in rooms)
            {
                var list = room.MonsterList;
                for (int i = 0, c = list.Count; i < c; i++)
                {
                    var m = list[i];
                    if (m.IsFinalBoss) { return m; }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取玩家已抽取奖励次数
        /// </summary>
        /// <param name="gamer"></param>
        /// <returns></returns>
        public static int GetMultipleMiJingPickCardTimes(this LocalGamer gamer, int mijingID)
        {
            var list = gamer.MiJingData.MultipleHistoryList;
            if (list == null || list.Count <= 0) { return 0; }
            // Only history entries for this mijing that picked a card are counted; a null or empty
            // history gives 0.
            return list.Count(h => h.MiJingID == mijingID && h.HasPickCard);
        }

        /// <summary>
        /// 检查秘境扫荡
        /// </summary>
        /// <returns></returns>
        public static bool CheckMiJingCanSweep(int mijingID, int difficulty)
        {
            var bestRecord = LocalCache.Gamer.MiJingData.BestRecordList.Find(r => r.MiJingID == mijingID);
            if (bestRecord == null) { return false; }
            // A treasure mijing can only be swept at the treasure difficulty, and only after that
            // difficulty has been completed.
            if (bestRecord.Data.Type == MiJingType.Treasure)
            {
                if (difficulty != GlobalVar.MiJingTreasureDiffculty) { return false; }
                if (bestRecord.CompleteDifficulty != GlobalVar.MiJingTreasureDiffculty) { return false; }
            }
            else
            {
                // Other mijings need a completed difficulty at least as high as the one requested,
                // so a CompleteDifficulty of 2 allows 0–2 but not 3. A record with both completed
                // and enabled difficulty at 0 is refused.
                if (bestRecord.CompleteDifficulty < difficulty) { return false; }
                if (bestRecord.CompleteDifficulty == 0 && bestRecord.EnableDifficulty == 0) { return false; }
            }
            // Any running auto mijing, marked by a positive MiJingID, blocks sweeping.
            if (LocalCache.Gamer.MiJingData.AutoMiJingData.MiJingID > 0) { return false; }
            return true;
        }
    }
}
