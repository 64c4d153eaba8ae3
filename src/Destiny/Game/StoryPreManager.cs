/*
 * Indexes a town's story steps by unit, item, map and trigger kind, then answers lookups and
 * starts stories when the town loads, the map changes or the player moves. Init must run first: it
 * creates every table and reads the list of play-once stories already played from local storage.
 * InitTownData then fills the tables from a flat step list, and Clear nulls them again.
 * Conditional stories are grouped into StoryPreData blocks keyed by NPC id, by "0|itemTag", or by
 * one of two trigger keys; DoEnterTownStory and DoMoveInTownStory run the blocks whose conditions
 * hold and remove them. Units and items are keyed as "id|tag" strings, and CreateUnitByChangeMap
 * replays the creation steps stored for the current map index.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class StoryPreManager
    {
        /// <summary>
        /// Key in dictConditionStory for stories tied to no NPC and no item whose ZPos was left at
        /// its -100 default; DoEnterTownStory runs these.
        /// </summary>
        private const string EnterTownDo = "EnterTownDo";
        /// <summary>
        /// Key for stories tied to no NPC and no item that have a ZPos set; DoMoveInTownStory runs
        /// these when the player crosses that z value.
        /// </summary>
        private const string MoveInTownDo = "MoveInTownDo";
        /// <summary>
        /// Mob id from field 0 of a Mob_ClickNPCBubble step to its bubble steps; keyed by id alone,
        /// so every unit of that mob id gets the same bubbles.
        /// </summary>
        private static Dictionary<int, List<Step>> dictMobBubble;
        /// <summary>
        /// Mob id from field 6 of a Mob_ClickNPCDialogue step to its dialogue steps, read by
        /// SetNPCDialogue.
        /// </summary>
        private static Dictionary<int, List<Step>> dictMobDialogue;
        /// <summary>
        /// "mobid|tag" key to Mob_ShowNPC steps; items are configured with mob id 0, so an item's
        /// key looks like "0|chest" and matches the key SetShow builds for items.
        /// </summary>
        private static Dictionary<string, List<Step>> dictMobShow;
        /// <summary>
        /// Conditional story blocks keyed by NPC id as text, by "0|itemTag", or by EnterTownDo or
        /// MoveInTownDo; several blocks may share one key and are appended in step order.
        /// </summary>
        private static Dictionary<string, List<StoryPreData>> dictConditionStory;
        /// <summary>
        /// Tag from field 0 of a Global_CreateWanted step to that step.
        /// </summary>
        public static Dictionary<string, Step> DictTagToWantedStep;

        //通过不同的key可以求得地图index（是否显示地图index，Mobidtag或者Itemtag）,因为NPC在剧情配的时候没有mapindex,写完剧情后会根据NPCid求得当前应该
        //出现在哪个地图，然后每次加载过地图后反向求NPC对应的剧情是哪个 索引是mapindex
        static Dictionary<int, List<Step>> dictStoryInMap;

        /// <summary>
        /// Map index to the "mobid|tag" keys that a linked show step places on that map;
        /// NeedCreateUnitInMainStory looks keys up here.
        /// </summary>
        static Dictionary<int, List<string>> DictMapToShowUnit;

        //npcid mapIndex的对应字典
        public static Dictionary<int, int> DictNpcToMap;
        /// <summary>
        /// Values are "mobid|unitTag" for created units and interface items, and field 0 and field
        /// 1 of a teleporter or follower step joined by '|'.
        /// </summary>
        public static Dictionary<int, string> DictNpcToTag; //这个NPCid_stepIndex根据这个找NPC
        /// <summary>
        /// Keys are "modelid|unitTag" for created units without an NPC id and "0|itemTag" for
        /// interface items without one.
        /// </summary>
        public static Dictionary<string, int> DictItemToMap;  //这个是itemid_stepindex 根据这个查找出现的地图

        /// <summary>
        /// Play-once keys already used, each ended by ';', for example "2|1;7|40;"; read by Load
        /// and extended by Save.
        /// </summary>
        private static string LoadedCondition;  //输入玩家ID求出已经加载过的条件剧情的字符串链接


        public StoryPreManager()
        {
        }

        /// <summary>
        /// Must run before InitTownData and every lookup. It replaces all tables with empty ones,
        /// so calling it again drops data from earlier InitTownData calls. The play-once record is
        /// read here, so the town info in BattleCache must be set first or the record comes back
        /// empty.
        /// </summary>
        public static void Init()
        {
            dictMobBubble = new Dictionary<int, List<Step>>();
            dictMobDialogue = new Dictionary<int, List<Step>>();
            dictMobShow = new Dictionary<string, List<Step>>();
            dictConditionStory = new Dictionary<string, List<StoryPreData>>();
            dictStoryInMap = new Dictionary<int, List<Step>>();
            DictNpcToMap = new Dictionary<int, int>();
            DictNpcToTag = new Dictionary<int, string>();
            DictItemToMap = new Dictionary<string, int>();
            DictMapToShowUnit = new Dictionary<int, List<string>>();
            DictTagToWantedStep = new Dictionary<string, Step>();

            // The record is held as one string for the session and only grows, through Save.
            LoadedCondition = Load();
        }


        /// <summary>
        /// Walks the steps once, in order. A Global_TownStory header whose field 0 is false opens a
        /// block: every later step up to the next header is copied into that block's ListDialogue
        /// instead of being indexed on its own, and its Mob_ShowNPC steps are indexed only when the
        /// header's condition held at load time. A header with field 0 true closes any open block,
        /// and the steps after it are indexed one by one by type. The two local tables see only
        /// steps earlier in this same list, so a show or explore step must come after the step that
        /// creates its unit.
        /// </summary>
        public static void InitTownData(List<Step> listStep)
        {
            var list = listStep;

            bool CanAddData = false;
            bool IsMatchCondition = false;
            string temp = string.Empty;

            int count = list.Count;

            StoryPreData addTemp = null;

            // Per-call maps from an "id|tag" key to the map index and the creating step of units
            // and items made earlier in this list; ProcessShowNPCStep and Global_Explore look keys
            // up in them.
            Dictionary<string, int> dictTagToMap = new Dictionary<string, int>();
            Dictionary<string, Step> dictTagToStory = new Dictionary<string, Step>();

            for (int i = 0; i < count; i++)
            {
                // Inside an open block the header type is the only step not swallowed; it falls
                // through to the switch to start a new block or close this one.
                if (CanAddData && list[i].Type != StepType.Global_TownStory)
                {
                    addTemp.ListDialogue.Add(list[i]);

                    if (IsMatchCondition && list[i].Type == StepType.Mob_ShowNPC)
                    {
                        ProcessShowNPCStep(list[i], dictTagToMap, dictTagToStory);
                    }
                }
                else
                {

                    StepType type = list[i].Type;
                    switch (type)
                    {
                        case StepType.Mob_ClickNPCBubble:
                            {
                                // Bubble steps carry the mob id in field 0, dialogue steps in
                                // field 6.
                                int mobid = LinqHelper.GetInt(list[i].ListData, 0, 0);
                                CollectionHelper.Add(dictMobBubble, mobid, list[i], false);
                            }
                            break;
                        case StepType.Mob_ClickNPCDialogue:
                            {
                                int mobid = LinqHelper.GetInt(list[i].ListData, 6, 0);
                                CollectionHelper.Add(dictMobDialogue, mobid, list[i], false);

                            }
                            break;
                        case StepType.Mob_ShowNPC:
                            {
                                ProcessShowNPCStep(list[i], dictTagToMap, dictTagToStory);
                            }
                            break;
                        case StepType.Global_TownStory:
                            {
                                // Header field layout: 0 client-only flag, 1 condition, 2
                                // condition value, 3 NPC id, 4 item tag, 5 play once, 6 report
                                // after play, 7 and 8 the ClientTrigger and DoItRightNow flags, 9
                                // z position.
                                bool clientTrigger = LinqHelper.GetBool(list[i].ListData, 0, false);
                                CanAddData = !clientTrigger;
                                if (!clientTrigger)
                                {
                                    var condition = LinqHelper.GetString(list[i].ListData, 1, string.Empty);
                                    string conditionValue = LinqHelper.GetString(list[i].ListData, 2, "0");
                                    string npcid = LinqHelper.GetString(list[i].ListData, 3, "0");
                                    string itemTag = LinqHelper.GetString(list[i].ListData, 4, string.Empty);
                                    bool justOnce = LinqHelper.GetBool(list[i].ListData, 5, false);
                                    bool back = LinqHelper.GetBool(list[i].ListData, 6, false);
                                    // -100 is the not-set marker; below it decides between
                                    // EnterTownDo and MoveInTownDo.
                                    float zpos = LinqHelper.GetFloat(list[i].ListData, 9, -100f);

                                    addTemp = new StoryPreData();
                                    addTemp.Condition = condition;
                                    addTemp.ConditionValue = conditionValue;
                                    addTemp.ListDialogue = new List<Step>();
                                    addTemp.JustOnce = justOnce;
                                    addTemp.StoryAfterToServer = back;
                                    addTemp.ClientTrigger = LinqHelper.GetBool(list[i].ListData, 7, false);
                                    addTemp.DoItRightNow = LinqHelper.GetBool(list[i].ListData, 8, false);
                                    addTemp.ZPos = zpos;

                                    // An NPC id wins over an item tag: NPC "0" with tag "box"
                                    // gives key "0|box", NPC "12" gives "12" whatever the tag, and
                                    // with neither the z position picks one of the two trigger
                                    // keys.
                                    if (npcid == "0" && itemTag == string.Empty)
                                    {
                                        if (zpos == -100f)
                                        {
                                            temp = EnterTownDo;
                                        }
                                        else
                                        {
                                            temp = MoveInTownDo;
                                        }
                                    }
                                    else if (npcid == "0")
                                    {
                                        temp = "0|" + itemTag;
                                    }
                                    else
                                    {
                                        temp = npcid;
                                    }

                                    // The block is stored before its steps are read; the following
                                    // steps are appended to this same object through addTemp.
                                    CollectionHelper.Add(dictConditionStory, temp, addTemp, false);
                                    // IsMatchCondition is reset for each header and set only when
                                    // this block's own condition is met.
                                    IsMatchCondition = false;
                                    if (ConditionManager.CheckCondition(condition, conditionValue, false, false, string.Empty))//这个条件满足以后NPC显示
                                    {
                                        IsMatchCondition = true;
                                    }
                                }
                                else
                                {
                                    // A client-only header opens no block: addTemp is dropped and
                                    // CanAddData is false, so the following steps go through the
                                    // switch.
                                    IsMatchCondition = false;
                                    addTemp = null;
                                }
                            }
                            break;

                        case StepType.Global_CreateWanted:
                            {
                                var temptag = LinqHelper.GetString(list[i].ListData, 0, string.Empty);

                                CollectionHelper.Add(DictTagToWantedStep, temptag, list[i]);
                            }
                            break;
                        case StepType.Global_CreateUnit:
                            {
                                // Unit steps: field 14 map index, field 3 "alias,unitTag" entries
                                // split by ';', field 16 NPC ids split by ';' and paired with
                                // those entries by position, fields 0 and 1 alias and tag of a
                                // single unit, field 10 model id.
                                int mapIndex = LinqHelper.GetInt(list[i].ListData, 14, 0);
                                //地图为-1的地方不需要初始化，可能以后会初始化在世界地图而已
                                if (mapIndex == -1)
                                {
                                    mapIndex = 0;
                                }
                                string mobTagList = LinqHelper.GetString(list[i].ListData, 3, string.Empty);
                                string npcIDList = LinqHelper.GetString(list[i].ListData, 16, string.Empty);

                                if (mobTagList != string.Empty)
                                {
                                    // Example: "a,gate;b,guard" with NPC ids "101;102", where
                                    // alias b spawns mob 7, gives key "7|guard" on this map and
                                    // maps NPC 102 to it. Each entry needs a comma, and a
                                    // non-empty NPC list needs at least as many ids as there are
                                    // entries.
                                    string[] mobTag = mobTagList.Split(';');
                                    string[] npcID = null;
                                    if (npcIDList != string.Empty)
                                    {
                                        npcID = npcIDList.Split(';');
                                    }
                                    int len = mobTag.Length;
                                    for (int j = 0; j < len; j++)
                                    {
                                        string[] parts = mobTag[j].Split(',');
                                        string warningTag = parts[0];
                                        // Aliases resolve through the spawn table of the current
                                        // battle, so that battle must be loaded before
                                        // InitTownData; an unknown alias is logged and only that
                                        // entry is skipped.
                                        MonsterSpawn mSpawn = BattleCache.GetInstance().CurrentBattleSource.GetMonsterSpawn(warningTag);
                                        if (mSpawn == null)
                                        {
                                            Debug.LogError("战斗ID" + BattleCache.GetInstance().CurrentBattleID + "里没有配置单位:对应的别名是" + warningTag);
                                            continue;
                                        }
                                        int mobid = mSpawn.MobID;
                                        string unitTag = parts[1];
                                        string mobidTag = mobid + "|" + unitTag;
                                        CollectionHelper.Add(dictTagToMap, mobidTag, mapIndex);
                                        CollectionHelper.Add(dictStoryInMap, mapIndex, list[i], false);
                                        CollectionHelper.Add(dictTagToStory, mobidTag, list[i]);

                                        if (npcIDList != string.Empty)
                                        {
                                            int npcid = int.Parse(npcID[j]);
                                            CollectionHelper.Add(DictNpcToMap, npcid, mapIndex);
                                            CollectionHelper.Add(DictNpcToTag, npcid, mobidTag);
                                        }
                                    }
                                }
                                else
                                {
                                    int mobid = 0;
                                    string warningTag = LinqHelper.GetString(list[i].ListData, 0, string.Empty);
                                    // With an empty alias the mob id stays 0, giving a key of the
                                    // "0|tag" form that items use; an unknown alias breaks out of
                                    // the case and skips the whole step.
                                    if (warningTag != string.Empty)
                                    {
                                        MonsterSpawn mSpawn = BattleCache.GetInstance().CurrentBattleSource.GetMonsterSpawn(warningTag);
                                        if (mSpawn == null)
                                        {
                                            Debug.LogError("战斗ID" + BattleCache.GetInstance().CurrentBattleID + "里没有配置单位:对应的别名是" + warningTag);
                                            break;
                                        }
                                        mobid = mSpawn.MobID;
                                    }

                                    string unitTag = LinqHelper.GetString(list[i].ListData, 1, string.Empty);
                                    //如果NPCID不为空，就是显示图标在小地图上，只和NPCId关联， 不设置TAG，否则TAG
                                    //世界地图特殊处理，因为世界地图上没有mapIndex，但是要显示在哪些NPC应该可以进入世界地图
                                    string mobidTag = mobid + "|" + unitTag;
                                    CollectionHelper.Add(dictTagToMap, mobidTag, mapIndex);
                                    CollectionHelper.Add(dictStoryInMap, mapIndex, list[i], false);
                                    CollectionHelper.Add(dictTagToStory, mobidTag, list[i]);
                                    // A single unit links to one NPC id; without one it is
                                    // recorded by model id and tag, with model id 1 when field 10
                                    // is absent.
                                    if (npcIDList != string.Empty)
                                    {
                                        int npcid = int.Parse(npcIDList);
                                        CollectionHelper.Add(DictNpcToMap, npcid, mapIndex);
                                        CollectionHelper.Add(DictNpcToTag, npcid, mobidTag);
                                    }
                                    else
                                    {
                                        int modelid = LinqHelper.GetInt(list[i].ListData, 10, 1);
                                        CollectionHelper.Add(DictItemToMap, modelid + "|" + unitTag, mapIndex);
                                    }
                                }
                            }
                            break;

                        case StepType.Global_CreateTeleporter:
                            {
                                // Teleporter and follower steps share a layout: field 4 the map
                                // they appear on, field 6 the NPC id, and fields 0 and 1 joined by
                                // '|' as that NPC's tag.
                                int mapIndex = LinqHelper.GetInt(list[i].ListData, 4, 0);
                                CollectionHelper.Add(dictStoryInMap, mapIndex, list[i], false);
                                int npcid1 = LinqHelper.GetInt(list[i].ListData, 6, 0);
                                CollectionHelper.Add(DictNpcToMap, npcid1, mapIndex);
                                int tempMapIndex = LinqHelper.GetInt(list[i].ListData, 0, 0);
                                string ExitNext = LinqHelper.GetString(list[i].ListData, 1, string.Empty);
                                string addtemptag = tempMapIndex + "|" + ExitNext;
                                CollectionHelper.Add(DictNpcToTag, npcid1, addtemptag);
                            }
                            break;
                        case StepType.Global_DropStoryItem:
                            {
                                // Dropped story items use item id 0, so the key is "0|" plus the
                                // tag from field 0; the map index comes from field 8.
                                int mapIndex = LinqHelper.GetInt(list[i].ListData, 8, 0);
                                //地图为-1的地方不需要初始化，可能以后会初始化在世界地图而已
                                if (mapIndex == -1)
                                {
                                    mapIndex = 0;
                                }
                                int itemid = 0;
                                string itemtag = LinqHelper.GetString(list[i].ListData, 0, string.Empty);
                                string key = itemid + "|" + itemtag;
                                CollectionHelper.Add(dictTagToMap, key, mapIndex);
                                CollectionHelper.Add(dictTagToStory, key, list[i]);
                                CollectionHelper.Add(dictStoryInMap, mapIndex, list[i], false);
                            }
                            break;
                        case StepType.Global_InterfaceItem:
                            {
                                // Interface items: field 2 map index, field 3 NPC id, field 4 tag.
                                // A positive NPC id ties the item to that NPC; otherwise the item
                                // is recorded in DictItemToMap.
                                int mapIndex = LinqHelper.GetInt(list[i].ListData, 2, 0);
                                if (mapIndex == -1)
                                {
                                    mapIndex = 0;
                                }
                                int itemid = 0;
                                string itemtag = LinqHelper.GetString(list[i].ListData, 4, string.Empty);
                                string key = itemid + "|" + itemtag;
                                CollectionHelper.Add(dictTagToMap, key, mapIndex);
                                CollectionHelper.Add(dictStoryInMap, mapIndex, list[i], false);
                                CollectionHelper.Add(dictTagToStory, key, list[i]);
                                int npcid = LinqHelper.GetInt(list[i].ListData, 3, 0);
                                if (npcid > 0)
                                {
                                    CollectionHelper.Add(DictNpcToMap, npcid, mapIndex);
                                    CollectionHelper.Add(DictNpcToTag, npcid, key);
                                }
                                else
                                {
                                    CollectionHelper.Add(DictItemToMap, "0|" + itemtag, mapIndex);
                                }
                            }
                            break;
                        case StepType.Global_Explore:
                            {
                                // An explore step joins the map of the unit or item it names,
                                // found by "id|alias" among steps earlier in this list; when
                                // nothing matches, the step is stored nowhere.
                                int itemID = LinqHelper.GetInt(list[i].ListData, 0, 0);
                                string warningTag1 = LinqHelper.GetString(list[i].ListData, 1, string.Empty);
                                string key1 = itemID + "|" + warningTag1;
                                if (dictTagToMap.ContainsKey(key1))
                                {
                                    var dtempMapIndex = dictTagToMap[key1];
                                    CollectionHelper.Add(dictStoryInMap, dtempMapIndex, list[i], false);
                                }
                            }
                            break;

                        case StepType.Global_CreateFollower:
                            {
                                int mapIndex2 = LinqHelper.GetInt(list[i].ListData, 4, 0);
                                CollectionHelper.Add(dictStoryInMap, mapIndex2, list[i], false);
                                int npcid2 = LinqHelper.GetInt(list[i].ListData, 6, 0);
                                CollectionHelper.Add(DictNpcToMap, npcid2, mapIndex2);
                                int tempMapIndex2 = LinqHelper.GetInt(list[i].ListData, 0, 0);
                                string ExitNext2 = LinqHelper.GetString(list[i].ListData, 1, string.Empty);
                                string addtemptag2 = tempMapIndex2 + "|" + ExitNext2;
                                CollectionHelper.Add(DictNpcToTag, npcid2, addtemptag2);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 把需要配置的mobShow数据放到dictMobShow里，key是MobID,value是MobID在那些情况下显示
        /// </summary>
        /// <param name="step"></param>
        /// <param name="dictTagToMap"></param>
        /// <param name="dictTagToStory"></param>
        private static void ProcessShowNPCStep(Step step, Dictionary<string, int> dictTagToMap, Dictionary<string, Step> dictTagToStory)
        {
            // Show step fields: 0 mob id, 4 tag, 7 register flag defaulting to true, 1 link flag,
            // 5 alias, 6 target map. With the link flag and an alias, the unit created earlier
            // under the same key is placed on the target map: when its map differs, a clone of its
            // creating step with the map field rewritten is stored for the target map, leaving the
            // original step untouched, and the key is recorded for that map whether or not it
            // moved.
            int mobid = LinqHelper.GetInt(step.ListData, 0, 0);
            string tag = LinqHelper.GetString(step.ListData, 4, string.Empty);
            string mobidTag = mobid.ToString() + "|" + tag;

            bool matchCondition = LinqHelper.GetBool(step.ListData, 7, true);
            if (matchCondition)
            {
                CollectionHelper.Add(dictMobShow, mobidTag, step, false);
            }
            bool isLinkEventStep = LinqHelper.GetBool(step.ListData, 1, false);
            if (isLinkEventStep)
            {
                string alias = LinqHelper.GetString(step.ListData, 5, string.Empty);//别名
                if (!string.IsNullOrEmpty(alias))
                {
                    int newmapid = LinqHelper.GetInt(step.ListData, 6, 0);

                    string addkey = mobid.ToString() + "|" + tag;
                    // Only units created earlier in the same InitTownData call can be linked; an
                    // unknown key does nothing.
                    if (dictTagToMap.ContainsKey(addkey))
                    {
                        if (dictTagToMap[addkey] != newmapid)
                        {
                            Step story = dictTagToStory[addkey].Clone(0);
                            // The map field sits at a different position per step type; the
                            // default position 2 matches Global_InterfaceItem.
                            switch (story.Type)
                            {
                                case StepType.Global_CreateUnit:
                                    story.ListData[14] = newmapid.ToString();
                                    break;
                                case StepType.Global_CreateTeleporter:
                                    story.ListData[4] = newmapid.ToString();
                                    break;
                                case StepType.Global_CreateFollower:
                                    story.ListData[4] = newmapid.ToString();
                                    break;
                                case StepType.Global_DropStoryItem:
                                    story.ListData[8] = newmapid.ToString();
                                    break;
                                default:
                                    story.ListData[2] = newmapid.ToString();
                                    break;
                            }
                            CollectionHelper.Add(dictStoryInMap, newmapid, story, false);
                        }
                        // Recorded even when the map is unchanged, so NeedCreateUnitInMainStory
                        // still answers true for it.
                        CollectionHelper.Add(DictMapToShowUnit, newmapid, addkey, false);

                    }
                }
            }

        }


        /// <summary>
        /// 根据剧情的怪物编号列判断是否需要在MainCity里面创建单位
        /// </summary>
        /// <param name="mapIndex"></param>
        /// <param name="mobidTag"></param>
        /// <returns></returns>
        public static bool NeedCreateUnitInMainStory(int mapIndex, string mobidTag)
        {
            // True only when a show step linked this key to this map; unknown maps and keys give
            // false.
            if (DictMapToShowUnit.ContainsKey(mapIndex))
            {
                if (DictMapToShowUnit[mapIndex].IndexOf(mobidTag) >= 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }



        /// <summary>
        /// 在地图加载完成后执行符合条件的剧情 不仅是进入地图触发的剧情
        /// </summary>
        public static void DoEnterTownStory()
        {
            // Walks backward so RemoveAt(i) does not shift entries not yet visited. Stories that
            // start are removed, so each plays at most once per InitTownData load even without
            // JustOnce; stories whose condition fails stay for the next call.
            if (dictConditionStory != null && dictConditionStory.ContainsKey(EnterTownDo))
            {

                var list = dictConditionStory[EnterTownDo];
                int len = list.Count;
                for (int i = len - 1; i >= 0; i--)
                {
                    string condition = list[i].Condition;
                    // Condition must be an integer string; int.Parse throws on anything else.
                    var prefernece = (ConditionEnum)(int.Parse(condition));

                    if (prefernece != ConditionEnum.FirstEnter)//新手引导完成后数据才下发
                    {
                        // Stories not of the FirstEnter kind wait until StoryManager reports unit
                        // creation finished; they are skipped, not removed, and tried again on a
                        // later call.
                        if (!StoryManager.Instance.CheckCreateUnitFinish())
                        {
                            continue;
                        }
                    }

                    string conditionValue = list[i].ConditionValue;



                    string loadedConditioKey = string.Empty;

                    ///需要等新手引导界面发送完数据以后才执行新手引导剧情 在剧情里面作弊，不会选出新手引导剧情
                    if (list[i].JustOnce)
                    {
                        // The play-once key is "condition|value", e.g. "3|10". The check matches
                        // only a whole ';'-terminated entry of the saved list.
                        loadedConditioKey = ((int)prefernece).ToString() + "|" + conditionValue;
                        //该条件的剧情已经执行过，不需要再执行
                        if ((";" + LoadedCondition).IndexOf(";" + loadedConditioKey + ";") >= 0)
                        {
                            continue;
                        }
                    }
                    // A play-once story is recorded only after its condition holds and it has
                    // started.
                    if (ConditionManager.CheckCondition(condition, conditionValue, false, false, string.Empty))
                    {
                        StoryManager.Instance.StartNewStory(list[i].ListDialogue, false);
                        if (list[i].JustOnce)
                        {
                            LoadedCondition = Save(loadedConditioKey, LoadedCondition);
                        }
                        dictConditionStory[EnterTownDo].RemoveAt(i);
                    }
                }

                // An emptied list is removed so later calls stop at the ContainsKey check.
                if (dictConditionStory[EnterTownDo].Count == 0)
                {
                    dictConditionStory.Remove(EnterTownDo);
                }
            }

        }


        /// <summary>
        /// 每次进入地图后触发的剧情 角色经过某一个固定z值的时候触发的剧情
        /// </summary>
        public static void DoMoveInTownStory(float moveBeforeZpos, float moveAfterZpos)
        {
            // Same backward walk and removal as DoEnterTownStory, but with no wait for unit
            // creation; the z check runs after the play-once check and before the condition.
            if (dictConditionStory != null && dictConditionStory.ContainsKey(MoveInTownDo))
            {
                var list = dictConditionStory[MoveInTownDo];
                int len = list.Count;
                for (int i = len - 1; i >= 0; i--)
                {
                    string condition = list[i].Condition;
                    var prefernece = (ConditionEnum)(int.Parse(condition));
                    var conditionValue = list[i].ConditionValue;
                    string loadedConditioKey = string.Empty;
                    if (list[i].JustOnce)
                    {
                        loadedConditioKey = ((int)prefernece).ToString() + "|" + conditionValue;
                        //该条件的剧情已经执行过，不需要再执行
                        if ((";" + LoadedCondition).IndexOf(";" + loadedConditioKey + ";") >= 0)
                        {
                            continue;
                        }
                    }
                    float speZpos = list[i].ZPos;
                    // Skips only when both positions lie strictly on one side of ZPos. With ZPos
                    // 5: a move from 3 to 7 crosses and is checked, 3 to 4 is skipped, and a move
                    // starting or ending exactly at 5 is checked.
                    if (moveBeforeZpos < speZpos && moveAfterZpos < speZpos || (moveBeforeZpos > speZpos && moveAfterZpos > speZpos))
                    {
                        continue;
                    }
                    if (ConditionManager.CheckCondition(condition, conditionValue, false, true, string.Empty))
                    {
                        StoryManager.Instance.StartNewStory(list[i].ListDialogue, false);
                        if (list[i].JustOnce)
                        {
                            LoadedCondition = Save(loadedConditioKey, LoadedCondition);
                        }
                        dictConditionStory[MoveInTownDo].RemoveAt(i);
                    }
                }

                if (dictConditionStory[MoveInTownDo].Count == 0)
                {
                    dictConditionStory.Remove(MoveInTownDo);
                }
            }
        }



        /// <summary>
        /// Appends key plus ';' and writes the whole string under TownID + GamerID. Without town
        /// info nothing is appended or written and the input comes back unchanged, so the story is
        /// not marked as played. The parameter hides the static field; callers store the return
        /// value back into it.
        /// </summary>
        private static string Save(string key, string LoadedCondition)
        {
            if (BattleCache.GetInstance().TownInfo != null)
            {
                string added = key + ";";
                LoadedCondition += added;
                LocalStorage.Save<string>(LocalStorageType.TownTriggerStory, LoadedCondition, BattleCache.GetInstance().TownInfo.TownID + LocalCache.Gamer.GamerID);
            }
            return LoadedCondition;
        }

        /// <summary>
        /// Returns the stored list for this town and player, or an empty string when there is no
        /// town info or nothing stored.
        /// </summary>
        private static string Load()
        {
            var LoadedCondition = string.Empty;
            if (BattleCache.GetInstance().TownInfo != null)
            {
                LoadedCondition = (string)LocalStorage.Load<string>(LocalStorageType.TownTriggerStory, BattleCache.GetInstance().TownInfo.TownID + LocalCache.Gamer.GamerID);
                if (LoadedCondition == null)
                {
                    LoadedCondition = string.Empty;
                }
            }
            return LoadedCondition;
        }

        /// <summary>
        /// 当服务器给单位设置条件剧情以后出现的Tooltip，是否有剧情
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static bool GetStory(int id, string tag, FacadeCategoryEnum category)
        {
            // Items are looked up as "0|tag" and everything else by id as text, matching the keys
            // InitTownData builds. Returns true when any block under the key meets its condition;
            // every block is checked with no early exit. Init must have run and Clear must not
            // have, since dictConditionStory is read without a null check.
            string key = string.Empty;
            if (category == FacadeCategoryEnum.Item)
            {
                key = "0|" + tag;
            }
            else
            {
                key = id.ToString();
            }

            bool haveStory = false;

            if (dictConditionStory.ContainsKey(key))
            {
                List<StoryPreData> list = dictConditionStory[key];
                int len = list.Count;
                for (int i = 0; i < len; i++)
                {
                    var condition = list[i].Condition;
                    var conditionValue = list[i].ConditionValue;

                    if (ConditionManager.CheckCondition(condition, conditionValue, false, false, string.Empty))
                    {
                        haveStory = true;
                    }
                }

            }
            if (haveStory)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 根据条件取得对应的剧情
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        /// <param name="category"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static StoryPreData GetStoryPreDataByCondition(int id, string tag, FacadeCategoryEnum category, string condition)
        {
            // Returns the first block, in stored order, whose Condition string equals the given
            // one exactly and whose condition holds; null when none does.
            StoryPreData dataTemp = null;
            string key = string.Empty;
            if (category == FacadeCategoryEnum.Item)
            {
                key = "0|" + tag;
            }
            else
            {
                key = id.ToString();
            }
            if (dictConditionStory.ContainsKey(key))
            {
                List<StoryPreData> list = dictConditionStory[key];
                int len = list.Count;
                for (int i = 0; i < len; i++)
                {
                    string prefernece = list[i].Condition;
                    if (prefernece != condition)
                    {
                        continue;
                    }
                    var conditionValue = list[i].ConditionValue;
                    if (ConditionManager.CheckCondition(prefernece, conditionValue, false, true, string.Empty))
                    {
                        dataTemp = list[i];
                        break;
                    }
                }
            }

            return dataTemp;
        }



        /// <summary>
        /// 取得某一个MobID符合显示条件的ID，对应的数据存放在容器里面
        /// </summary>
        /// <param name="mobid"></param>
        /// <returns></returns>
        public static Dictionary<string, StoryPreData> GetDictStoryPreData(int mobid, string tag, FacadeCategoryEnum category)
        {
            // Collects every block under the key whose condition holds, keyed as
            // "condition_value", e.g. "3_10"; an empty dictionary when nothing matches.
            Dictionary<string, StoryPreData> dictTemp = new Dictionary<string, StoryPreData>();
            string key = string.Empty;
            if (category == FacadeCategoryEnum.Item)
            {
                key = "0|" + tag;
            }
            else
            {
                key = mobid.ToString();
            }
            if (dictConditionStory.ContainsKey(key))
            {
                List<StoryPreData> list = dictConditionStory[key];
                int len = list.Count;

                for (int i = 0; i < len; i++)
                {
                    var condition = list[i].Condition;
                    var conditionValue = list[i].ConditionValue;
                    if (ConditionManager.CheckCondition(condition, conditionValue, true, true, string.Empty))
                    {
                        string k = condition + "_" + conditionValue;
                        CollectionHelper.Add(dictTemp, k, list[i]);
                    }
                }
            }
            return dictTemp;
        }


        public static StoryPreData GetStoryPreDataByPara(int mobid, string tag, FacadeCategoryEnum category, ConditionEnum condition, string paraValue)
        {
            // Like GetStoryPreDataByCondition, but compares conditions as ConditionEnum values and
            // passes paraValue to the condition check; returns the first match or null.
            StoryPreData storyData = null;
            string key = string.Empty;
            if (category == FacadeCategoryEnum.Item)
            {
                key = "0|" + tag;
            }
            else
            {
                key = mobid.ToString();
            }
            if (dictConditionStory.ContainsKey(key))
            {
                List<StoryPreData> list = dictConditionStory[key];
                int len = list.Count;
                for (int i = 0; i < len; i++)
                {
                    var pre = list[i].Condition;
                    var preValue = list[i].ConditionValue;
                    var prefernece = (ConditionEnum)(int.Parse(pre));
                    if (prefernece == condition && ConditionManager.CheckCondition(pre, preValue, true, true, paraValue))
                    {
                        storyData = list[i];
                        break;
                    }
                }
            }

            return storyData;
        }


        public static void SetNPCBubble(MobController mob)
        {
            // No-op before Init or after Clear. Only NPCDialogueController units get bubbles; each
            // stored step is applied in order with field 1 text, field 2 seconds and field 3
            // height, 28 by default.
            if (dictMobBubble == null)
            {
                return;
            }

            if (dictMobBubble.ContainsKey(mob.MobModel.mobID))
            {
                var npc = mob as NPCDialogueController;
                if (npc != null)
                {
                    List<Step> list = dictMobBubble[mob.MobModel.mobID];
                    int len = list.Count;
                    for (int i = 0; i < len; i++)
                    {
                        List<string> data = list[i].ListData;
                        string content = LinqHelper.GetString(data, 1, string.Empty);
                        int second = LinqHelper.GetInt(data, 2, 0);
                        int hight = LinqHelper.GetInt(data, 3, 28);
                        npc.SetBubble(content, second, hight);
                    }
                }
            }
        }

        public static void SetNPCDialogue(MobController mob)
        {
            if (dictMobDialogue == null)
            {
                return;
            }

            // Text containing '|' goes to SetNormalDialogue; other text is set with the title from
            // field 7 and the step's WithNext flag.
            if (dictMobDialogue.ContainsKey(mob.MobModel.mobID))
            {
                var npc = mob as NPCDialogueController;
                if (npc != null)
                {
                    List<Step> list = dictMobDialogue[mob.MobModel.mobID];
                    int len = list.Count;
                    for (int i = 0; i < len; i++)
                    {
                        List<string> data = list[i].ListData;
                        int mobid = LinqHelper.GetInt(data, 6, 0);
                        var content = LinqHelper.GetString(data, 1, string.Empty);
                        string title = LinqHelper.GetString(data, 7, string.Empty);
                        if (content.IndexOf("|") >= 0)
                        {
                            npc.SetNormalDialogue(list[i]);
                        }
                        else
                        {
                            npc.SetDialogue(list[i], title, list[i].WithNext);

                        }
                    }
                }
            }
        }

        public static void SetShow(BaseController bControl)
        {
            // Items look up "0|ItemTag"; every other unit must be a MobController and looks up
            // "mobid|unitTag". All matching show steps are fed to the unit before it is shown.
            if (dictMobShow == null)
            {
                return;
            }
            if (bControl.Category == FacadeCategoryEnum.Item)
            {
                string key = "0|" + bControl.ItemTag;
                if (dictMobShow.ContainsKey(key))
                {
                    List<Step> list = dictMobShow[key];
                    int count = list.Count;
                    //有可能一个NPC之前显示，后面不显示，如果要保证所有的NPC都有ShowNPCController脚本，这样不能
                    ShowHideUnitControl showNPCScript = bControl.GetComponent<ShowHideUnitControl>();
                    // The component is added on demand, so only items with show steps get it here.
                    if (showNPCScript == null)
                    {
                        showNPCScript = bControl.gameObject.AddComponent<ShowHideUnitControl>();
                    }
                    for (int i = 0; i < count; i++)
                    {
                        List<string> step = list[i].ListData;
                        showNPCScript.AddShowData(step);
                    }
                    showNPCScript.Show(true);


                }
            }
            else
            {
                MobController mob = bControl as MobController;
                string key = mob.MobModel.mobID + "|" + mob.MobModel.unitTag;
                if (dictMobShow.ContainsKey(key))
                {
                    List<Step> list = dictMobShow[key];
                    int count = list.Count;
                    NPCDialogueController npcControl = bControl as NPCDialogueController;
                    // A mob with show steps that is not an NPC is logged and left unchanged.
                    if (npcControl == null)
                    {
                        Logger.Log("没有找到作为NPC的" + mob.MobModel.mobID);
                        return;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        List<string> step = list[i].ListData;
                        npcControl.AddShowNPCData(step);
                    }
                    npcControl.ShowNPC(true);
                }
            }
        }


        public static int GetMapIndexByShowNPC(string key)
        {
            //只是取出NPC在哪一个MAP出现取反过来，和剧情设置的不是完全反过来
            // 因为存在地图IndexDE地方设置MapIndex为0
            int mapIndex = -1;
            // Returns -1 when there are no tables or no step passes. Reads field 1 as a gate
            // defaulting to true, fields 2 and 3 as condition and value, and field 6 as the map;
            // the loop does not stop early, so the last passing step decides.
            if (dictMobShow == null)
            {
                return mapIndex;
            }

            if (dictMobShow.ContainsKey(key))
            {
                List<Step> list = dictMobShow[key];
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    List<string> step = list[i].ListData;
                    bool matchPerCondition = LinqHelper.GetBool(step, 1, true);
                    var condition = LinqHelper.GetString(step, 2, string.Empty);
                    var conditionValue = LinqHelper.GetString(step, 3, string.Empty);
                    if (matchPerCondition && ConditionManager.CheckCondition(condition, conditionValue, false, false, string.Empty))
                    {
                        mapIndex = LinqHelper.GetInt(step, 6, 0);
                    }
                }
            }

            return mapIndex;
        }


        /// <summary>
        /// 根据NPCID取得NPC对应的地图ID，
        /// </summary>
        /// <param name="npcID"></param>
        /// <returns></returns>
        public static int GetMapIndexByUnit(int npcID)
        {
            // -1 means an unknown NPC or tables not built; ids come from unit, teleporter,
            // follower and interface item steps.
            int mapIndex = -1;
            if (DictNpcToMap == null)
            {
                return mapIndex;
            }
            if (DictNpcToMap.ContainsKey(npcID))
            {
                mapIndex = DictNpcToMap[npcID];
            }
            return mapIndex;
        }




        public static void CreateUnitByChangeMap()
        {
            // Clears the current scene and rebuilds it from the steps stored for the new map. Mobs
            // are killed unless they are the main unit, have MapIndex -1, or are other players or
            // followers; explore items are removed. Does nothing before Init or after Clear.
            if (dictStoryInMap != null)
            {
                List<BaseController> listController = UnitContainer.Instance.GetControllerAll(false);

                int len = listController.Count;

                for (int i = 0; i < len; i++)
                {
                    if (listController[i] == null)
                    {
                        continue;
                    }

                    var mob = listController[i] as MobController;
                    if (mob != null && mob.Category != FacadeCategoryEnum.Main && mob.MapIndex != -1 && !(mob is OtherPlayerController) && !(mob is NPCFollowerController))
                    {
                        mob.Die(false, false);
                        mob = null;
                    }
                    else if (mob == null)
                    {
                        var item = listController[i] as ItemExploreController;
                        if (item != null)
                        {
                            item.Remove();
                            item = null;
                        }
                    }
                }

                // Dropped items are destroyed directly and their list emptied, so none carry over
                // to the new map.
                List<DropItemController> listItem = DropItemManager.GetItemList();

                len = listItem.Count;
                for (int i = 0; i < len; i++)
                {
                    if (listItem[i] == null)
                    {
                        continue;
                    }
                    UnityEngine.Object.Destroy(listItem[i].gameObject);
                    listItem[i] = null;
                }
                listItem.Clear();

                // All steps stored for curMapIndex start as one new story; unit and item steps
                // configured with map -1 were stored under 0.
                if (dictStoryInMap.ContainsKey(BattleCache.GetInstance().curMapIndex))
                {
                    List<Step> list = dictStoryInMap[BattleCache.GetInstance().curMapIndex];
                    StoryManager.Instance.StartNewStory(list, true);
                }
            }
        }


        /// <summary>
        /// Clears and nulls the tables; afterwards the methods that check for null do nothing, and
        /// Init must run again before any other lookup.
        /// </summary>
        public static void Clear()
        {
            if (dictMobBubble != null)
            {
                dictMobBubble.Clear();
                dictMobBubble = null;
            }

            if (dictMobDialogue != null)
            {
                dictMobDialogue.Clear();
                dictMobDialogue = null;
            }
            if(dictMobShow!=null)
            {
                dictMobShow.Clear();
                dictMobShow = null;
            }
            if (dictConditionStory != null)
            {
                dictConditionStory.Clear();
                dictConditionStory = null;
            }
            if (dictStoryInMap != null)
            {
                dictStoryInMap.Clear();
                dictStoryInMap = null;
            }

            if (DictNpcToMap != null)
            {
                DictNpcToMap.Clear();
                DictNpcToMap = null;
            }
            if (DictNpcToTag != null)
            {
                DictNpcToTag.Clear();
                DictNpcToTag = null;
            }
            if (DictItemToMap != null)
            {
                DictItemToMap.Clear();
                DictItemToMap = null;
            }
            if (DictTagToWantedStep != null)
            {
                DictTagToWantedStep.Clear();
                DictTagToWantedStep = null;
            }
        }

    }



    /// <summary>
    /// One conditional story block built from a Global_TownStory header and the steps after it; the
    /// manager matches Condition and ConditionValue, tracks JustOnce, and uses ZPos for
    /// move-triggered stories.
    /// </summary>
    public class StoryPreData
    {
        /// <summary>
        /// 剧情步骤
        /// </summary>
        public List<Step> ListDialogue;
        /// <summary>
        /// 条件
        /// </summary>
        public string Condition;
        /// <summary>
        /// 条件值
        /// </summary>
        public string ConditionValue;
        /// <summary>
        /// 是否只播放一次
        /// </summary>
        public bool JustOnce;
        /// <summary>
        /// 剧情播放后是否发送信息
        /// </summary>
        public bool StoryAfterToServer;

        /// <summary>
        /// 单纯的客户端触发
        /// </summary>
        public bool ClientTrigger;
        /// <summary>
        /// 立即执行
        /// </summary>
        public bool DoItRightNow;
        /// <summary>
        /// 角色走到某一个位置执行剧情
        /// </summary>
        public float ZPos;
    }

}
