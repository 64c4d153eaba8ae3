/*
 * Builds the talk options an NPC offers in town and the icon above its head, then acts on an
 * option once its story finishes. GetSpecialTalk fills the caller's list in a fixed order:
 * quest-talk and casting objectives, campaign battles, finishable, acceptable and in-progress
 * quests, chat lines, one-time stories, explore entries, and a fallback normal talk. Each entry
 * carries either a prepared story looked up by a "condition_value" key or bubble steps built by
 * GetBubbleTalk, and ShowIconTag then creates, updates or removes the head icon. StoryFinish
 * dispatches on the finished entry's type. One-time stories are recorded through Save, and
 * GetSpecialTalk checks the string that Load returns so it can skip stories already seen.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using System.Linq;

namespace Destiny.Game
{
    /// <summary>
    /// Holds no fields; the state its methods read or write lives in LocalCache, BattleCache,
    /// LocalStorage and the ref parameters supplied by callers.
    /// </summary>
    public class BattleQuestHelper
    {
        /// <summary>
        /// Outputs are the entries added to ListBattleTalk, the two counters and the head icon in
        /// headIconTag. Callers that want the entries must pass a list: a null argument is replaced
        /// by a local list the caller never sees, because the parameter is passed by value.
        /// LoadedCondition should be the string returned by Load for the same NPC.
        /// </summary>
        public static void GetSpecialTalk(int id, string tag, FacadeCategoryEnum category, ref int specailTalkAmount, ref int specailTalkTriggerAmount, List<BattleTalkModel> ListBattleTalk, int NpcID, string LoadedCondition, List<ExploreSource> listExplore,
                                   GameObject go, Transform head, ref Transform headIconTag, Dictionary<int, List<string>> dictParams = null)
        {
            Dictionary<string, StoryPreData> dict;
            int i;

            // Quest sections look stories up in this dictionary by "condition_value" keys, and the
            // one-time story pass later walks every entry in it.
            dict = StoryPreManager.GetDictStoryPreData(id, tag, category);

            // Both counters start from zero on every call, so a previous call's totals never carry
            // over.
            specailTalkAmount = 0;
            specailTalkTriggerAmount = 0;

            // Each section sets the icon only while it is still empty, so the first section that
            // produces an entry decides it; GetQuest and CreateTeam explore entries overwrite it
            // regardless.
            string tagIconName = string.Empty;

            if (ListBattleTalk == null)
            {
                ListBattleTalk = new List<BattleTalkModel>();
            }
            else
            {
                // Clearing keeps the caller's list instance, so each entry's Index always equals
                // its position in this call's list.
                ListBattleTalk.Clear();
            }

            bool isInterestNPC = false;
            bool showAttention = false;

            List<QuestSource> listAvaible;
            // With NpcID of zero or less, every quest section and the fallback normal talk are
            // skipped; only one-time stories and explore entries can appear.
            if (NpcID > 0)
            {
                listAvaible = NPCHelper.GetNPCCanAcceptQuestList(NpcID);

                List<QuestProgress> listReadyCompleteOnTrigger = new List<QuestProgress>();
                List<QuestProgress> listReadyCompleteNOTOnTrigger = new List<QuestProgress>();
                List<QuestProgress> listTalk;
                List<QuestProgress> listCast;

                // Splits the NPC's finishable quests into the two lists: the first feeds the
                // "finish" entries below and the second the "in progress" entries near the end.
                NPCHelper.GetNPCCanCompleteQuestList(NpcID, listReadyCompleteOnTrigger, listReadyCompleteNOTOnTrigger);

                BattleTalkModel battletalk;
                QuestSource questSource;

                listTalk = new List<QuestProgress>();
                // The code treats listTalk[i] as the quest that owns listObj[i], so the helper
                // must fill both lists in step.
                List<Objective> listObj = NPCHelper.GetNPCTalkQuestList(NpcID, listTalk);
                string storyTrigger;
                StoryPreData storyPreDataTmp;
                for (i = 0; i < listObj.Count; i++)
                {
                    Objective obj = listObj[i];

                    // Only FindNPC objectives become talk entries; any other trigger type in the
                    // list is skipped without adding anything.
                    if (obj.TriggerType != ObjectiveTriggerType.FindNPC)
                    {
                        continue;
                    }

                    questSource = listTalk[i].Data;

                    battletalk = new BattleTalkModel();
                    battletalk.Type = BattleTalkType.QuestTalk;
                    battletalk.Index = ListBattleTalk.Count;
                    ConditionEnum condition = ConditionEnum.TriggerQuestStep;
                    int QuestID = questSource.QuestID;
                    // The story key joins the condition number, quest id and objective group:
                    // quest 105, group 3 gives "<TriggerQuestStep as int>_105|3".
                    string tempStr = QuestID.ToString() + "|" + obj.Group;
                    battletalk.Value = QuestID.ToString();
                    battletalk.Content = obj.ObjectiveCompleteBrief;


                    storyTrigger = ((int)condition).ToString() + "_" + tempStr;
                    // A matching story replaces the bubble lines entirely; UseStory tells later
                    // code to play ListStep as a prepared story.
                    storyPreDataTmp = dict.Get(storyTrigger, null);
                    if (storyPreDataTmp != null)
                    {
                        battletalk.UseStory = true;
                        battletalk.StoryAfterToServer = storyPreDataTmp.StoryAfterToServer;
                        battletalk.ListStep = storyPreDataTmp.ListDialogue;
                    }
                    else
                    {
                        // Without a prepared story the objective's completion text is split into
                        // bubble steps; an empty text leaves ListStep unset.
                        GetBubbleTalk(id, battletalk, obj.ObjectiveCompleteText, tag);
                    }

                    ListBattleTalk.Add(battletalk);
                    specailTalkAmount++;

                    if (tagIconName == string.Empty)
                    {
                        tagIconName = "talk";
                    }
                }

                listCast = new List<QuestProgress>();
                // Casting objectives follow the same pattern as the talk objectives, but Value
                // holds the objective's Param rather than the quest id.
                listObj = NPCHelper.GetNPCCastingList(NpcID, listCast);
                for (i = 0; i < listObj.Count; i++)
                {
                    Objective obj = listObj[i];
                    if (obj.TriggerType != ObjectiveTriggerType.FindNPCAndCasting)
                    {
                        continue;
                    }

                    questSource = listCast[i].Data;

                    battletalk = new BattleTalkModel();
                    battletalk.Type = BattleTalkType.Gear;
                    battletalk.Index = ListBattleTalk.Count;
                    ConditionEnum condition = ConditionEnum.TriggerQuestStep;
                    int QuestID = questSource.QuestID;
                    string tempStr = QuestID.ToString() + "|" + obj.Group;
                    battletalk.Value = obj.Param;
                    battletalk.Content = obj.ObjectiveCompleteBrief;

                    storyTrigger = ((int)condition).ToString() + "_" + tempStr;
                    storyPreDataTmp = dict.Get(storyTrigger, null);
                    if (storyPreDataTmp != null)
                    {
                        battletalk.UseStory = true;
                        battletalk.StoryAfterToServer = storyPreDataTmp.StoryAfterToServer;
                        battletalk.ListStep = storyPreDataTmp.ListDialogue;
                    }
                    else
                    {
                        GetBubbleTalk(id, battletalk, obj.ObjectiveCompleteText, tag);
                    }

                    ListBattleTalk.Add(battletalk);

                    specailTalkAmount++;
                    if (tagIconName == string.Empty)
                    {
                        tagIconName = "gear";
                    }
                }

                // Campaign entries are the only ones that set showAttention, and together with
                // Wanted explore entries they set isInterestNPC, which suppresses the fallback
                // normal talk.
                List<CampaignSource> listBattle = NPCHelper.GetNPCCampaignList(NpcID);
                for (i = 0; i < listBattle.Count; i++)
                {
                    CampaignSource temp = listBattle[i];

                    battletalk = new BattleTalkModel();
                    battletalk.Type = BattleTalkType.Battle;
                    battletalk.Index = ListBattleTalk.Count;
                    int CampaignID = temp.CampaignID;
                    battletalk.Value = CampaignID.ToString();
                    battletalk.Content = temp.BattleEnterBrief;

                    // Unlike the quest sections, the battle story is looked up by condition and
                    // campaign id through StoryPreManager rather than from dict.
                    StoryPreData storyData = StoryPreManager.GetStoryPreDataByPara(id, tag, category, ConditionEnum.BeforeBattle, CampaignID.ToString());
                    if (storyData != null)
                    {
                        battletalk.UseStory = true;
                        battletalk.StoryAfterToServer = storyData.StoryAfterToServer;
                        battletalk.ListStep = storyData.ListDialogue;
                    }
                    else
                    {
                        GetBubbleTalk(id, battletalk, temp.BattleEnterNPCDialog, tag);
                    }

                    ListBattleTalk.Add(battletalk);
                    specailTalkAmount++;
                    specailTalkTriggerAmount++;
                    showAttention = true;

                    if (tagIconName == string.Empty)
                    {
                        tagIconName = "fight";
                    }
                    isInterestNPC = true;
                }

                // quest已完成
                for (i = 0; i < listReadyCompleteOnTrigger.Count; i++)
                {
                    questSource = listReadyCompleteOnTrigger[i].Data;
                    battletalk = new BattleTalkModel();

                    // Repeat and daily quests give a blue question mark, and all other quests give
                    // a yellow one.
                    if (questSource.Type == QuestType.Repeat)
                    {
                        battletalk.Type = BattleTalkType.QuestRepeatFinish;
                        if (tagIconName == string.Empty)
                        {
                            tagIconName = "question_blue";
                        }
                    }
                    else if (questSource.Type == QuestType.Daily)
                    {
                        battletalk.Type = BattleTalkType.QuestDailyFinish;
                        if (tagIconName == string.Empty)
                        {
                            tagIconName = "question_blue";
                        }
                    }
                    else
                    {
                        battletalk.Type = BattleTalkType.QuestFinish;
                        if (tagIconName == string.Empty)
                        {
                            tagIconName = "question_yellow";
                        }
                    }
                    battletalk.Index = ListBattleTalk.Count;
                    ConditionEnum condition = ConditionEnum.OwnQuestCanFinish;
                    int questSourceQuestID = questSource.QuestID;
                    battletalk.Value = questSourceQuestID.ToString();
                    battletalk.Content = questSource.Name;

                    // The finish key carries no objective group, for example "<OwnQuestCanFinish
                    // as int>_105" for quest 105.
                    storyTrigger = ((int)condition).ToString() + "_" + questSourceQuestID;
                    storyPreDataTmp = dict.Get(storyTrigger, null);
                    if (storyPreDataTmp != null)
                    {
                        battletalk.UseStory = true;
                        battletalk.StoryAfterToServer = storyPreDataTmp.StoryAfterToServer;
                        battletalk.ListStep = storyPreDataTmp.ListDialogue;
                    }
                    else
                    {
                        GetBubbleTalk(id, battletalk, questSource.CompleteDramaText, tag);
                    }

                    ListBattleTalk.Add(battletalk);
                    // Each finishable quest counts toward both the trigger count and the total
                    // count.
                    specailTalkTriggerAmount++;
                    specailTalkAmount++;
                }

                // Acceptable quests are offered only after the gamer has created their character.
                if (LocalCache.Gamer != null && LocalCache.Gamer.HasCreated == true)
                {
                    // 任务可接
                    for (i = 0; i < listAvaible.Count; i++)
                    {
                        questSource = listAvaible[i];
                        battletalk = new BattleTalkModel();
                        if (questSource.Type == QuestType.Repeat)
                        {
                            // An available repeat quest gets the QuestRepeatFinish type, so
                            // StoryFinish opens the reputation window for it instead of accepting
                            // it directly.
                            battletalk.Type = BattleTalkType.QuestRepeatFinish;
                            if (tagIconName == string.Empty)
                            {
                                tagIconName = "question_blue";
                            }
                        }
                        else if (questSource.Type == QuestType.Daily)
                        {
                            battletalk.Type = BattleTalkType.QuestDailyGet;
                            if (tagIconName == string.Empty)
                            {
                                tagIconName = "exclamation_blue";
                            }
                        }
                        else
                        {
                            battletalk.Type = BattleTalkType.QuestCanGet;
                            if (tagIconName == string.Empty)
                            {
                                tagIconName = "exclamation_yellow";
                            }
                            // Only regular quests add to the trigger count; daily and repeat
                            // quests add to the total alone.
                            specailTalkTriggerAmount++;
                        }
                        battletalk.Index = ListBattleTalk.Count;
                        ConditionEnum condition = ConditionEnum.CanGetQuest;
                        int questSourceQuestID = questSource.QuestID;
                        battletalk.Value = questSourceQuestID.ToString();
                        battletalk.Content = questSource.Name;

                        string strKey = ((int)condition).ToString() + "_" + questSourceQuestID;
                        StoryPreData storyData;
                        storyData = dict.Get(strKey, null);
                        if (storyData != null)
                        {
                            battletalk.UseStory = true;
                            battletalk.StoryAfterToServer = storyData.StoryAfterToServer;
                            battletalk.ListStep = storyData.ListDialogue;
                        }
                        else
                        {
                            GetBubbleTalk(id, battletalk, questSource.AcceptDramaText, tag);
                        }

                        ListBattleTalk.Add(battletalk);
                        specailTalkAmount++;
                    }
                }

                // 聊天室的数据
                List<Objective> listObjChat = NPCHelper.GetNPCChatQuestList(NpcID);
                // Chat entries never use a prepared story: Content holds the title and Value holds
                // the raw talk text, which is also split into bubble steps. Null objectives are
                // skipped.
                for (i = 0; i < listObjChat.Count; i++)
                {
                    Objective temp = listObjChat[i];
                    if (temp == null)
                    {
                        continue;
                    }

                    battletalk = new BattleTalkModel();
                    battletalk.Type = BattleTalkType.Chat;
                    battletalk.Index = ListBattleTalk.Count;
                    battletalk.Content = temp.ObjectiveNPCTalkTitle;
                    battletalk.Value = temp.ObjectiveNPCTalkContent;

                    GetBubbleTalk(id, battletalk, temp.ObjectiveNPCTalkContent, tag);

                    ListBattleTalk.Add(battletalk);
                    specailTalkAmount++;

                    if (tagIconName == string.Empty)
                    {
                        tagIconName = "talk";
                    }
                }

                // 任务进行中
                for (i = 0; i < listReadyCompleteNOTOnTrigger.Count; i++)
                {
                    // In-progress quests count only toward the total, not the trigger count, and
                    // always use bubble lines from the ongoing text.
                    questSource = listReadyCompleteNOTOnTrigger[i].Data;
                    battletalk = new BattleTalkModel();
                    battletalk.Type = BattleTalkType.QuestNoFinish;
                    battletalk.Index = ListBattleTalk.Count;
                    int questSourceQuestID = questSource.QuestID;
                    battletalk.Value = questSourceQuestID.ToString();
                    battletalk.Content = questSource.Name;

                    GetBubbleTalk(id, battletalk, questSource.OnGoingDramaText, tag);

                    ListBattleTalk.Add(battletalk);
                    specailTalkAmount++;

                    if (tagIconName == string.Empty)
                    {
                        tagIconName = "question_gray";
                    }
                }
            }

            string storyKey = string.Empty;
            // Runs whatever the NpcID; every story marked ClientTrigger becomes a one-time entry
            // unless it was already recorded.
            foreach (KeyValuePair<string, StoryPreData> pair in dict)
            {
                if (pair.Value.ClientTrigger == false)
                {
                    continue;
                }

                storyKey = pair.Value.Condition;
                string conV = pair.Value.ConditionValue;
                // With Condition "12" and ConditionValue "4" the key is "12|4". If LoadedCondition
                // is "3|1;12|4;", the searched text ";3|1;12|4;" contains ";12|4;", so the story
                // is skipped, while the key "2|4" would not match.
                string strKey = storyKey + "|" + conV;
                // Once a one-time story is seen, its "condition|value" key sits in LoadedCondition
                // and the story is not offered again. Only a whole ';'-terminated entry matches.
                if ((";" + LoadedCondition).IndexOf(";" + strKey + ";") >= 0)
                {
                    continue;
                }

                BattleTalkModel justOnceStory = new BattleTalkModel();
                justOnceStory.Type = BattleTalkType.JustOnceTalk;
                justOnceStory.Index = ListBattleTalk.Count;
                // Value keeps the key so StoryFinish can pass it to Save and mark the story as
                // seen.
                justOnceStory.Value = strKey;
                justOnceStory.Content = conV;
                // The dialogue steps are used directly and UseStory is left unset, unlike the
                // quest story entries.
                justOnceStory.ListStep = pair.Value.ListDialogue;
                ListBattleTalk.Add(justOnceStory);

                specailTalkAmount++;
                if (tagIconName == string.Empty)
                {
                    tagIconName = "talk";
                }
            }

            for (i = 0; i < listExplore.Count; i++)
            {
                switch (listExplore[i].Type)
                {
                    case ExploreType.GetQuest:
                    case ExploreType.GetSecretLand:
                    case ExploreType.ChooseDialogue:
                    case ExploreType.GetCopy:
                    case ExploreType.CreateTeam:
                    case ExploreType.NPCShop:
                    case ExploreType.GoodsShop:
                    case ExploreType.GetWanted:
                        // With these arguments ProcessExplore decides whether the entry is offered
                        // at all; a false result skips the entry without counting it.
                        bool ret = ExploreManager.ProcessExplore(listExplore, true, listExplore[i].Type, false, dictParams, string.Empty, null);
                        if (ret == false)
                        {
                            continue;
                        }

                        // ChooseDialogue adds no entry of its own here and only sets the icon, but
                        // it still adds to the total at the end of the case.
                        if (listExplore[i].Type == ExploreType.ChooseDialogue)
                        {
                            if (tagIconName == string.Empty)
                            {
                                tagIconName = "talk";
                            }
                        }
                        else
                        {
                            BattleTalkModel battletalk = new BattleTalkModel();

                            switch (listExplore[i].Type)
                            {
                                case ExploreType.CreateTeam:
                                    //世界首次进来
                                    if (LocalCache.Gamer.HasCreated == false)
                                    {
                                        // Before creation this entry replaces everything built so
                                        // far: the list is emptied and the icon is reset so it
                                        // becomes "window".
                                        ListBattleTalk.Clear();

                                        tagIconName = string.Empty;
                                        // The total starts at 1 here and the increment after the
                                        // switch raises it to 2, while the trigger count stays at
                                        // 1 unless later explore entries change it.
                                        specailTalkAmount = 1;
                                        specailTalkTriggerAmount = 1;
                                        // CreateTeamBefore is true only while the story is being
                                        // looked up and is cleared again right after.
                                        BattleCache.GetInstance().CreateTeamBefore = true;
                                        StoryPreData storyData = StoryPreManager.GetStoryPreDataByCondition(id, tag, category, ((int)ConditionEnum.CreateTeamBefore).ToString());
                                        if (storyData != null)
                                        {
                                            battletalk.UseStory = true;
                                            battletalk.StoryAfterToServer = storyData.StoryAfterToServer;
                                            // Value2 carries the story's ConditionValue;
                                            // StoryFinish parses it, and for an Explore entry it
                                            // runs ProcessExplore only when Value2 is empty or
                                            // equals 1.
                                            battletalk.Value2 = storyData.ConditionValue;
                                            battletalk.ListStep = storyData.ListDialogue;                                           
                                        }

                                        BattleCache.GetInstance().CreateTeamBefore = false;
                                        battletalk.Content = TextLocation.GetText("T0006");
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                    tagIconName = "window";
                                    break;
                                case ExploreType.GetQuest:
                                    // GetQuest always overwrites the icon, even when an earlier
                                    // section has already chosen one.
                                    tagIconName = "quest";
                                    break;
                                case ExploreType.GetCopy:
                                    // The chapter id comes from the explore entry's Value, and the
                                    // chapter's name becomes the option text.
                                    int chapterID = listExplore[i].Value.GetInt(0, 1);
                                    ChapterSource chapter = SourceCache<ChapterSource>.GetSource(chapterID);
                                    battletalk.Content = chapter.Name;
                                    if (tagIconName == string.Empty)
                                    {
                                        tagIconName = "Copy";
                                    }
                                    break;
                                case ExploreType.NPCShop:
                                case ExploreType.GoodsShop:
                                    battletalk.Content = listExplore[i].Name;
                                    if (tagIconName == string.Empty)
                                    {
                                        tagIconName = "shop";
                                    }
                                    break;
                                case ExploreType.GetWanted:
                                    if (tagIconName == string.Empty)
                                    {
                                        tagIconName = "Wanted";
                                    }
                                    isInterestNPC = true;
                                    // Setting -99 followed by the increment after the switch gives
                                    // -98, so this NPC ends with a negative total unless
                                    // showAttention later resets it to 1 or 2.
                                    specailTalkAmount = -99;
                                    break;
                            }

                            battletalk.Type = BattleTalkType.Explore;
                            battletalk.Index = ListBattleTalk.Count;

                            // Entries that still have no text, such as GetQuest or a CreateTeam
                            // entry without a story, fall back to a generic localized label.
                            if (string.IsNullOrEmpty(battletalk.Content))
                            {
                                battletalk.Content = TextLocation.GetText("T0005");
                            }

                            // Value holds the explore type as a number, which StoryFinish casts
                            // back to ExploreType.
                            battletalk.Value = ((int)listExplore[i].Type).ToString();


                            ListBattleTalk.Add(battletalk);

                            if (tagIconName == string.Empty)
                            {
                                tagIconName = "window";
                            }
                        }

                        specailTalkAmount++;
                        break;
                    default:
                        // Any other explore type is shown only if ProcessExplore accepts it, and
                        // only Teleporter and Follower add entries here.
                        if (ExploreManager.ProcessExplore(listExplore, true, listExplore[i].Type, false, dictParams, string.Empty, null))
                        {
                            switch (listExplore[i].Type)
                            {
                                case ExploreType.Teleporter:
                                    if (tagIconName == string.Empty)
                                    {
                                        tagIconName = "transfer";
                                    }

                                    // dictParams must be non-null and must hold a list for this
                                    // ExploreID, otherwise the lookup throws. Its first string
                                    // lists zones separated by ';', such as "12|x;15|y".
                                    string strValue = dictParams[listExplore[i].ExploreID][0];
                                    string[] strZoneTransferValue = strValue.Split(';');

                                    for (int k = 0, m = strZoneTransferValue.Length; k < m; k++)
                                    {
                                        string[] strValueSub = strZoneTransferValue[k].Split('|');
                                        // Only the part before the first '|' is read, as the zone
                                        // id; each zone becomes its own entry with its own Index.
                                        int zoneID = int.Parse(strValueSub[0]);
                                        ZoneSource zoneSource = SourceCache<ZoneSource>.GetSource(zoneID);
                                        BattleTalkModel zoneTalk = new BattleTalkModel();
                                        zoneTalk.Type = BattleTalkType.Explore;
                                        zoneTalk.Index = ListBattleTalk.Count;
                                        zoneTalk.Value = ((int)listExplore[i].Type).ToString();
                                        zoneTalk.Content = string.Format(TextLocation.GetText("T0059"), zoneSource.Name);
                                        ListBattleTalk.Add(zoneTalk);
                                        specailTalkAmount++;
                                    }

                                    break;
                                case ExploreType.Follower:
                                    // 跟班触发
                                    if (tagIconName == string.Empty)
                                    {
                                        tagIconName = "exclamation_yellow";
                                    }

                                    // The follower id comes from the same dictParams slot; an
                                    // empty value adds nothing.
                                    string strTempValue = dictParams[listExplore[i].ExploreID][0];
                                    if (!string.IsNullOrEmpty(strTempValue))
                                    {
                                        int TempValue = int.Parse(dictParams[listExplore[i].ExploreID][0]);
                                        FollowerSource followSource = SourceCache<FollowerSource>.GetSource(TempValue);
                                        if (followSource == null)
                                        {
                                            // A missing follower source moves straight on to the
                                            // next explore entry.
                                            continue;
                                        }
                                        // Uses the first talk line whose trigger is Get; with
                                        // none, the bubble text is empty and no steps are built.
                                        FollowerTalk talk = followSource.TalkList.Find(a => a.TriggerType == FollowerTriggerType.Get);
                                        string strDragValue = string.Empty;
                                        if (talk != null)
                                        {
                                            strDragValue = talk.Talk;
                                        }

                                        BattleTalkModel NPCTalk = new BattleTalkModel();
                                        NPCTalk.Type = BattleTalkType.Explore;
                                        NPCTalk.Index = ListBattleTalk.Count;
                                        NPCTalk.Value = ((int)listExplore[i].Type).ToString();
                                        NPCTalk.Content = string.Empty;

                                        GetBubbleTalk(id, NPCTalk, strDragValue, tag);

                                        ListBattleTalk.Add(NPCTalk);
                                        // After a follower entry the total is forced to 0,
                                        // discarding the counts from the earlier sections.
                                        specailTalkAmount = 0;
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                }
            }

            // The fallback normal talk appears only for an NPC with no campaign and no Wanted
            // entry, and only if it has normal talk text.
            if (NpcID > 0)
            {
                if (isInterestNPC == false)
                {
                    // The NPC source is dereferenced without a check, so it must exist for any NPC
                    // that has no campaign or Wanted entry.
                    NPCSource npcSource = SourceCache<NPCSource>.GetSource(NpcID);
                    if (string.IsNullOrEmpty(npcSource.NPCNormalTalk) == false)
                    {
                        BattleTalkModel NPCTalk = new BattleTalkModel();
                        NPCTalk.Type = BattleTalkType.Talk;
                        NPCTalk.Index = ListBattleTalk.Count;
                        NPCTalk.Content = TextLocation.GetText("T0004");
                        NPCTalk.ListStep = new List<Step>();
                        string strValue = npcSource.NPCNormalTalk;

                        //根据优先级排序
                        List<NPCNormalTalk> listTalk = npcSource.NormalTalkList.OrderByDescending(a => a.Type).ToList();

                        // Talks are tried in descending Type order. A failed check continues to
                        // the next talk, while a passing talk, or any type outside the three
                        // checked cases, supplies the text and ends the loop. If none passes, the
                        // text stays NPCNormalTalk.
                        for (int index = 0; index < listTalk.Count; index++)
                        {
                            NPCNormalTalk temp = listTalk.ElementAt(index);
                            switch (temp.Type)
                            {
                                case NPCNormalQuestType.QuestAccept:
                                {
                                    // QuestID is stored as a string and converted here; the talk
                                    // applies only while the quest is held.
                                    bool result = QuestHelper.HasQuest(System.Convert.ToInt32(temp.QuestID));
                                    if (result == false)
                                    {
                                        continue;
                                    }

                                    break;
                                }
                                case NPCNormalQuestType.QuestCompleted:
                                {
                                    // The talk applies only once the quest's reward has been
                                    // taken.
                                    bool result = QuestHelper.HasRewardedQuest(System.Convert.ToInt32(temp.QuestID));
                                    if (result == false)
                                    {
                                        continue;
                                    }

                                    break;
                                }
                                case NPCNormalQuestType.TriggerQuestStep:
                                {
                                    // QuestID here has the form "quest:group"; for example "105:3"
                                    // means objective group 3 of quest 105 must be complete.
                                    string[] questAndGroup = StringHelper.SplitTrim(temp.QuestID, ":");
                                    int questID = int.Parse(questAndGroup[0]);
                                    int group = int.Parse(questAndGroup[1]);
                                    QuestProgress quest = QuestHelper.GetQuest(questID);
                                    if (quest == null)
                                    {
                                        continue;
                                    }

                                    Objective objData = quest.Data.ObjectiveList.Find(o => o.Group == group);
                                    // The objective is matched to its progress entry by code; a
                                    // missing objective or missing progress counts as not
                                    // complete.
                                    ProgressObjective progress = objData !=null ? quest.ObjectiveList.Find(o => o.Code == objData.GetCode()) : null;
                                    if (progress == null || !progress.IsComplete)
                                    {
                                        continue;
                                    }

                                    break;
                                }

                            }
                            strValue = temp.Text;
                            break;
                        }
                        
                        NPCTalk.Value = strValue;

                        ListBattleTalk.Add(NPCTalk);
                        specailTalkAmount++;
                    }
                }
            }

            // Runs even when the list is empty, so an NPC with nothing to offer loses its icon.
            ShowIconTag(go, head, tagIconName, ref headIconTag);

            // When a campaign is present, a total above 1 becomes 1, and a total of 1 or less
            // becomes 2 with the trigger count set to 0. For example, a lone battle entry gives 1,
            // which becomes 2.
            if (showAttention)
            {
                if (specailTalkAmount > 1)
                {
                    specailTalkAmount = 1;
                }
                else
                {
                    specailTalkAmount = 2;
                    specailTalkTriggerAmount = 0;
                }
            }
        }

        /// <summary>
        /// Picks one line from a '|' list. Plain parts apply to anyone, and "text_12$15" parts
        /// apply only to frames 12 and 15. The frame is the MobID of the first hero in the show
        /// formation, or of the first hero in the current battle when no formation exists.
        /// </summary>
        public static string GetRandomTalk(string content)
        {
            List<string> listValue = new List<string>();
            Dictionary<int, List<string>> listframeID2Str = new Dictionary<int, List<string>>();
            string[] parts = StringHelper.SplitTrim(content, "|");
            for (int index = 0; index < parts.Length; index++)
            {
                if (parts[index].IndexOf('_') >= 0)
                {
                    // Each frame id listed after '_' gets the text before '_', so one text can be
                    // shared by several frames.
                    string[] textAndFrames = parts[index].Split('_');
                    string[] frameIDs = textAndFrames[1].Split('$');
                    for (int i = 0; i < frameIDs.Length; i++)
                    {
                        listframeID2Str.Add(int.Parse(frameIDs[i]), textAndFrames[0], false);
                    }
                }
                else
                {
                    listValue.Add(parts[index]);
                }
            }

            // When no part names a frame, the formation is never read and a plain line is returned
            // directly.
            if (listframeID2Str.Count == 0)
            {
                int random = MathHelper.GetRandom(0, listValue.Count -1);
                return listValue[random];
            }

            Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show);

            int mobID = 0;
            if (formation == null)
            {
                mobID = BattleCache.GetInstance().BattleInfo.GroupList[0].HeroInfoList[0].HeroID;
            }
            else
            {
                mobID = formation.HeroList[0];
            }
            
            HeroSource mob = SourceCache<HeroSource>.GetSource(mobID);
            // For example, "Hi|Yo_12$15" returns "Yo" when the hero's MobID is 15, and "Hi" for
            // any other MobID.
            int frameID = mob.MobID;
            if (listframeID2Str.ContainsKey(frameID))
            {
                int random = MathHelper.GetRandom(0, listframeID2Str[frameID].Count - 1);
                return listframeID2Str[frameID][random];
            }
            else
            {
                // If a frame-specific line exists but does not match, and there are no plain
                // lines, the result is an empty string.
                if (listValue.Count == 0)
                {
                    return string.Empty;
                }
                int random = MathHelper.GetRandom(0, listValue.Count - 1);
                return listValue[random];
            }
        }

        /// <summary>
        /// Keeps the head icon in step with the chosen name: it destroys the icon when there is no
        /// object, the object is inactive or the name is empty, and otherwise creates or updates
        /// it.
        /// </summary>
        private static void ShowIconTag(GameObject go, Transform head, string IconName, ref Transform headIconTag)
        {
            if (go == null)
            {
                if (headIconTag != null)
                {
                    GameObject.Destroy(headIconTag.gameObject);
                    headIconTag = null;
                }
                return;
            }
            if (!go.activeSelf)
            {
                // An inactive object is treated like an empty name, so its icon is removed.
                IconName = string.Empty;
            }
            if (IconName == string.Empty)
            {
                if (headIconTag != null)
                {
                    GameObject.Destroy(headIconTag.gameObject);
                    headIconTag = null;

                    return;
                }
            }
            else
            {
                // The quest prefab and the generic prefab are chosen only at creation; an icon
                // that already exists is reused as it is.
                if (headIconTag == null)
                {
                    if (IconName == "quest")
                    {
                        headIconTag = BattleUIFactory.CreateBattleUI(BattleUIEnum.NPCIconTag_Quest, head.position, string.Empty, 0, 0);
                    }
                    else
                    {
                        headIconTag = BattleUIFactory.CreateBattleUI(BattleUIEnum.NPCIconTag_GiveQuest, head.position, string.Empty, 0, 0);
                    }
                }
               
                // In a town, the quest icon shows branch progress: with 3 of 5 rewarded, Clear is
                // hidden and the bar shows 3/5; at 5 of 5, Clear is shown.
                if (IconName == "quest")
                {
                    if (BattleCache.GetInstance().TownInfo != null)
                    {
                        int townID = BattleCache.GetInstance().TownInfo.TownID;
                        int finish = QuestHelper.GetRewardedBranchQuest(townID).Count;
                        int total = QuestHelper.GetAllDramaBranchQuestByTown(townID);
                        Transform tSprite = headIconTag.Find("Container/Clear");
                        if (finish < total)
                        {
                            tSprite.gameObject.SetActive(false);
                            ProgressBar pbox = headIconTag.GetComponentInChildren<ProgressBar>();
                            pbox.SetValue(finish,total);
                        }
                        else
                        {
                            tSprite.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Other names are used directly as the sprite name, so each icon string set in
                    // GetSpecialTalk must match a sprite.
                    headIconTag.GetComponentInChildren<UISprite>().spriteName = IconName;
                }
               
            }
        }

        /// <summary>
        /// Turns '|'-separated lines into bubble steps for unit id. A line "N#text" gets flag "0",
        /// any other "X#text" gets flag "1", and a line without '#' keeps flag "0" and its full
        /// text.
        /// </summary>
        private static void GetBubbleTalk(int id, BattleTalkModel talk, string text, string unitTag)
        {
            if (!string.IsNullOrEmpty(text))
            {
                talk.ListStep = new List<Step>();
                // An empty text leaves talk.ListStep unchanged.
                string[] arrayTemp = text.Split('|');
                int count = arrayTemp.Length;
                string nextNickFlag = "0";
                for (int i = 0; i < count; i++)
                {
                    bool bBreak = false;
                    string curNickFlag = "0";
                    string currentTalk = arrayTemp[i];

                    if (arrayTemp[i].IndexOf('#') >= 0)
                    {
                        string[] curParts = arrayTemp[i].Split('#');
                        if (curParts[0] != "N")
                        {
                            curNickFlag = "1";
                        }
                        currentTalk = curParts[1];

                        // A next line without '#' counts as flag 0.
                        if (i < count - 1)
                        {
                            // The flag is recomputed for each next line, so a next line without
                            // '#' counts as "0".
                            nextNickFlag = "0";
                            if (arrayTemp[i + 1].IndexOf('#') >= 0)
                            {
                                string[] nextParts = arrayTemp[i + 1].Split('#');
                                if (nextParts[0] != "N")
                                {
                                    nextNickFlag = "1";
                                }
                            }
                            // bBreak is set when the next line has the same speaker flag as this
                            // one.
                            if (nextNickFlag == curNickFlag)
                            {
                                bBreak = true;
                            }
                        }
                    }
                    else
                    {
                        // A line without '#' always sets bBreak.
                        bBreak = true;
                    }
                    // The last line never sets bBreak. For example, "N#Hi|P#Yo|P#Bye" gives false,
                    // true, false.
                    bBreak = i == count - 1 ? false : bBreak;

                    Step bubbleTalk = StoryManager.Instance.Make_Mob_ShowBubbleDialog(id.ToString(), currentTalk, curNickFlag, bBreak, unitTag);
                    talk.ListStep.Add(bubbleTalk);
                }
            }
        }

        /// <summary>
        /// Appends the key and ';' to LoadedCondition, then stores the whole string under the NPC
        /// id followed by the gamer id. NPC 12 with gamer 345 uses the storage key "12345".
        /// </summary>
        public static void Save(string key, ref string LoadedCondition, int NpcID)
        {
            string valueSave = key + ";";
            LoadedCondition = LoadedCondition + valueSave;
            // The ';' terminator is what the IndexOf check in GetSpecialTalk relies on to match
            // only whole keys.
            LocalStorage.Save<string>(LocalStorageType.NPCJustOnceTalk, LoadedCondition, NpcID.ToString() + LocalCache.Gamer.GamerID);
        }

        public static string Load(int NpcID)
        {
            // Reads the same per-NPC, per-gamer slot that Save writes; nothing stored yields an
            // empty string.
            var value = (string)LocalStorage.Load<string>(LocalStorageType.NPCJustOnceTalk, NpcID.ToString() + LocalCache.Gamer.GamerID);
            if (value == null)
            {
                value = string.Empty;
            }
            return value;
        }

        public static void SavePhase(ref int Phase, int NpcID)
        {
            // Stores the phase in a separate storage type under the same "NpcID + GamerID" key
            // form that LoadPhase reads.
            LocalStorage.Save<int>(LocalStorageType.InterfaceItemPhase, Phase, NpcID.ToString() + LocalCache.Gamer.GamerID);
        }

        public static int LoadPhase(int NpcID)
        {
            var value = (int)LocalStorage.Load<int>(LocalStorageType.InterfaceItemPhase, NpcID.ToString() + LocalCache.Gamer.GamerID);
            return value;
        }

        /// <summary>
        /// Returns true as soon as any step is a Global_EnterBattle step; a null or empty list
        /// returns false.
        /// </summary>
        public static bool HasEnterBattle(List<Step> listStep)
        {
            bool hasEnterBattle = false;
            if (listStep != null)
            {
                for (var i = 0; i < listStep.Count; i++)
                {
                    if (listStep[i].Type == StepType.Global_EnterBattle)
                    {
                        hasEnterBattle = true;
                        break;
                    }
                }
            }
            return hasEnterBattle;
        }

        /// <summary>
        /// Stores the entry, NPC and phase in BattleCache; the phase defaults to -1 when none is
        /// given.
        /// </summary>
        public static void RecordEnterBattleInfo(BattleTalkModel battleTalkModel,  int NpcID, int itemInterfasePhase = -1)
        {
            BattleCache.GetInstance().RecordTownData_BattleTalkMode = battleTalkModel;
            BattleCache.GetInstance().RecordTownData_NpcID = NpcID;
            BattleCache.GetInstance().RecordTownData_ItemInterfacePhaseID = itemInterfasePhase;
        }

        /// <summary>
        /// Acts on an entry whose story has finished. It returns true only for QuestTalk and Gear
        /// entries, and for quest accept or finish entries that have a non-empty Value.
        /// </summary>
        public static bool StoryFinish(BattleTalkModel battleTalkModel, List<ExploreSource> listExplore, int NpcID, ref string LoadedCondition, Dictionary<int, List<string>> dictParams = null, MobController npc = null)
        {
            bool IsEventTalk = false;
            switch (battleTalkModel.Type)
            {
                case BattleTalkType.Battle:
                    // The hero position is recorded before the formation window opens, using the
                    // campaign id stored in Value.
                    TownManager.RecordHeroPosition();
                    WindowManager.OpenFormationWindow(WindowType.Formation, false,FormationType.Campaign,int.Parse(battleTalkModel.Value));                    
                    break;
                case BattleTalkType.JustOnceTalk:
                    // Value holds the "condition|value" key, so this story is skipped on later
                    // calls to GetSpecialTalk.
                    Save(battleTalkModel.Value, ref LoadedCondition, NpcID);
                    break;
                case BattleTalkType.QuestCanGet:
                case BattleTalkType.QuestDailyGet:
                    if (string.IsNullOrEmpty(battleTalkModel.Value) == false)
                    {
                        int questIDC = int.Parse(battleTalkModel.Value);
                        GameControl.Instance.AcceptQuest(questIDC);

                        IsEventTalk = true;
                    }
                    break;
                case BattleTalkType.QuestFinish:
                case BattleTalkType.QuestDailyFinish:
                    if (string.IsNullOrEmpty(battleTalkModel.Value) == false)
                    {
                        int questIDT = int.Parse(battleTalkModel.Value);
                        GameControl.Instance.QuestComplete(questIDT);

                        IsEventTalk = true;
                    }
                    break;
                case BattleTalkType.QuestRepeatFinish:
                    int questID = int.Parse(battleTalkModel.Value);
                    // Available and finishable repeat quests both come here, with Value holding
                    // the quest id.
                    WindowManager.OpenWindow(WindowType.ReputationNPC, false, questID);
                    break;
                case BattleTalkType.QuestTalk:
                    GameControl.Instance.ClickNPC(NpcID);
                    
                    IsEventTalk = true;
                    break;
                case BattleTalkType.Gear:
                    GameControl.Instance.TownFindNPCAndCasting(NpcID);
                    
                    IsEventTalk = true;
                    break;
                case BattleTalkType.ChooseDialogue:
                    // Index is the entry's position in the list built by GetSpecialTalk.
                    ChooseDialogueManager.ChooseOne(battleTalkModel.Index);
                    GameControl.Instance.ClickNPC(NpcID);
                    break;
                case BattleTalkType.Explore:
                    // Value2 is set only by the CreateTeam story; otherwise the explore step
                    // always runs.
                    int explore2ndPass = 1;
                    if (string.IsNullOrEmpty(battleTalkModel.Value2) == false)
                    {
                        explore2ndPass = int.Parse(battleTalkModel.Value2);
                    }
                    if (explore2ndPass == 1)
                    {
                        ExploreType exploreType = (ExploreType)int.Parse(battleTalkModel.Value);
                        // Index is passed as a string so that ProcessExplore can tell apart
                        // entries of the same type, such as several teleport zones.
                        ExploreManager.ProcessExplore(listExplore, false, exploreType, false, dictParams, battleTalkModel.Index.ToString(), npc);
                    }
                    break;
                default:
                    break;
            }
            return IsEventTalk;
        }
    }
}
