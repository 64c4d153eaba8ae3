/*
 * Runs NPC interaction on the zone map by queueing drama steps: speech bubbles, progress bars,
 * camera moves and unit removal. Click handlers build a list of AreaNPCDrama steps, store a
 * follow-up action in the shared field _DramaFinishTodo, and pass the list to TryDoDrama.
 * DoDramaAction pops one step at a time into the PlayDrama coroutine, which calls DoDramaAction
 * again when the step ends. Once the queue is found empty, the stored action runs. Handlers that
 * assign _DramaFinishTodo replace whatever action was pending. RefreshNPCQuestState reads quest
 * data in LocalCache to play show effects and sounds on map NPCs, and the guard handlers move
 * escort NPCs through NPCGuardState.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public partial class ZoneContent : MonoBehaviour
{
    #region 临时方法
    /// <summary>
    /// Makes three passes: area NPC entries, quests the gamer holds, then every known quest source.
    /// All work happens before the single yield at the end, so the whole refresh runs as soon as
    /// StartCoroutine is called, and the coroutine ends one frame later.
    /// </summary>
    public IEnumerator RefreshNPCQuestState()
    {
        #region JY
        // npcState starts at Hide and only rises. QuestComplete is set freely, QuestWithObject
        // only when not already complete, and QuestCanAccept only when neither, so a complete
        // marker always wins over the others.
        AreaNPCState npcState = AreaNPCState.Hide;
        // An area entry with QuestID 0 carries no quest. Quests already held or not acceptable are
        // passed over.
        for (int q = 0; q < LocalCache.CurrentAreaNPCDataList.Count; q++)
        {
            int qAreaID = LocalCache.CurrentAreaNPCDataList[q].QuestID;
            if (qAreaID == 0)
            {
                continue;
            }
            //如果是已经完成的任务，就不显示
            if (LocalCache.Gamer.QuestList.Exists(n => n.SourceID == qAreaID))
            {
                continue;
            }
            //如果任务不能接
            if (!LocalCache.Gamer.CanAcceptQuest(qAreaID))
            {
                continue;
            }
            //如果是需要等级的任务
            QuestSource qSource = SourceCache<QuestSource>.GetSource(qAreaID);
            // A LevelUp quest above the gamer's level ends this pass at once. For example,
            // RequireLevel 20 with gamer level 15 sets Hide and breaks out of the loop.
            if (qSource.Type == QuestType.LevelUp)
            {
                if (qSource.RequireLevel > LocalCache.Gamer.Level)
                {
                    npcState = AreaNPCState.Hide;
                    break;
                }
            }
        }
        // Second pass over held quests. A finished quest, or one whose objectives are done apart
        // from their object, sets QuestComplete. Otherwise objectives that point at an area NPC
        // set QuestWithObject and may play the show effect.
        for (int i = 0; i < LocalCache.Gamer.QuestList.Count; i++)
        {
            QuestProgress questData = LocalCache.Gamer.QuestList[i];
            if (questData.HasComplete)
            {
                // Each destination NPC found on this map sets QuestComplete. NPCs in other areas
                // are not in MapNPCList, so they are not found.
                for (int n = 0; n < questData.Data.DestNPCIDList.Count; n++)
                {
                    MapNPC mapNPC = MapNPCList.Find(mn => mn.NPCID == questData.Data.DestNPCIDList[n]);
                    //可能因为不在当前区域所以没有找到
                    if (mapNPC != null)
                    {
                        npcState = AreaNPCState.QuestComplete;
                    }
                }
            }
            else if (questData.IsCompleteIgnoreObj())
            {
                // When the turn-in NPC differs from the giver, completion counts only if that NPC
                // is on this map. A zero CompleteNPCID, or one equal to FromNPCID, marks the quest
                // complete whatever the map.
                if (questData.Data.CompleteNPCID != 0 && questData.Data.FromNPCID != questData.Data.CompleteNPCID)
                {
                    //返回委托人任务
                    MapNPC mapNPC = MapNPCList.Find(mn => mn.NPCID == questData.Data.CompleteNPCID);
                    //可能因为不在当前区域所以没有找到
                    if (mapNPC != null)
                    {
                        npcState = AreaNPCState.QuestComplete;
                    }
                }
                else
                {
                    npcState = AreaNPCState.QuestComplete;
                }
            }
            else
            {
                foreach (ProgressObjective op in questData.ObjectiveList)
                {
                    // Only these three trigger types tie an objective to a map NPC through its
                    // TargetID.
                    if (op.TriggerType == ObjectiveTriggerType.FindAreaNPC || op.TriggerType == ObjectiveTriggerType.TownInvestigate || op.TriggerType == ObjectiveTriggerType.GetOnlineReward)
                    {
                        MapNPC mapNPC = MapNPCList.Find(mn => mn.NPCID == op.TargetID);
                        if (mapNPC != null)
                        {
                            if (npcState != AreaNPCState.QuestComplete)
                            {
                                npcState = AreaNPCState.QuestWithObject;
                            }

                            // For an active quest, a hidden NPC gets the show effect, and an NPC
                            // showing some other marker gets the effect plus the head-tip sound.
                            // An NPC already showing QuestWithObject or QuestComplete gets
                            // nothing. For an inactive quest, only a hidden NPC gets the effect
                            // and sound.
                            if (questData.IsActive)
                            {
                                if (mapNPC.NPCState == AreaNPCState.Hide)
                                {
                                    //加载特效
                                    _controller.LoadNPCEffect("NPC_Show", mapNPC.Position);
                                }
                                else if (mapNPC.NPCState != AreaNPCState.QuestWithObject && mapNPC.NPCState != AreaNPCState.QuestComplete)
                                {
                                    //加载特效
                                    _controller.LoadNPCEffect("NPC_Show", mapNPC.Position);
                                    //接完任务播放音效
                                    SoundManager.Instance.Play(SoundType.UI, SoundManager.UI_NPCHeadTip);
                                }

                            }
                            else
                            {
                                if (mapNPC.NPCState == AreaNPCState.Hide)
                                {
                                    //加载特效
                                    _controller.LoadNPCEffect("NPC_Show", mapNPC.Position);
                                    //接完任务播放音效
                                    SoundManager.Instance.Play(SoundType.UI, SoundManager.UI_NPCHeadTip);
                                }
                            }
                        }
                    }
                }
            }
        }

        //之前找的是本地的NPC，如果NPC不属于本地，就永远找不到了
        for (int i = 0; i < LocalCache.QuestList.Count; i++)
        {
            // Third pass: keeps only quests the gamer could accept now and that are attached to an
            // NPC entry in the current area.
            QuestSource qSource = LocalCache.QuestList[i];

            //如果已经做过的任务不需要显示
            if (LocalCache.InvalidQuestIDList.Contains(qSource.QuestID))
            {
                continue;
            }

            //如果已经在任务里,清除以前的效果
            if (LocalCache.Gamer.QuestList.Exists(n => n.SourceID == qSource.QuestID))
            {
                continue;
            }

            //等级不够
            if (LocalCache.Gamer.Level < qSource.RequireLevel)
            {
                continue;
            }

            //任务本身的属性不允许
            if (!LocalCache.Gamer.CanAcceptQuest(qSource.QuestID))
            {
                continue;
            }

            //现在改的条件，要保证地图内有NPC才显示
            bool isQuestIn = LocalCache.CurrentAreaNPCDataList.Exists(n => n.QuestID == qSource.QuestID);
            if(!isQuestIn)
            {
                continue;
            }
            //如果是重复任务就检查时间(要标记为重复的才检查)
            if (qSource.Type == QuestType.Daily || qSource.Type == QuestType.DailyAvailableTwice)
            {
                QuestLogData qlData = LocalCache.Gamer.QuestLogList.Find(n => n.QuestID == qSource.QuestID);
                long serverTime = 0;

                //需要判定当前时间是否为任务开启时间的前一个小时
                serverTime = Destiny.Core.ServerTime.UnixTimestamp;
                DateTime dt = Destiny.Core.ServerTime.UTCTime;

                if (qlData != null && serverTime < qlData.ExpireTime && !qSource.DailyAllowAcceptAnyTime)
                {
                    continue;
                }
            }


            //任务显示的优先级最高，如果是一个人多任务，NPC会切换到这个状态
            //现在改的，如果身上任务优先级高就切换到身上优先的状态
            if (npcState != AreaNPCState.QuestComplete && npcState != AreaNPCState.QuestWithObject)
            {
                npcState = AreaNPCState.QuestCanAccept;
            }

            bool isIn = LocalCache.CurrentAreaNPCDataList.Exists(n => n.QuestID == qSource.QuestID);
            MapNPC npc = null;
            if (isIn)
            {
                //如果已经做过的任务不需要显示
                if (LocalCache.InvalidQuestIDList.Contains(qSource.QuestID))
                {
                    continue;
                }

                //1.有评价要求将此过滤掉，则过滤(如果要求松鼠的评价大于等于3，此时谷雨接取主任务后不是直接显示在身上，而是显示在可接任务上,
                //而需要出现的松鼠已在别的区域，只能导致该松鼠消失(因不在当前地图内显示，逻辑中自动安松鼠显示了) 
                //2.还有NPC的显示是在NPC实现时加载的 所以不要提前返回，导致没有加载NPC

                int npcID = LocalCache.CurrentAreaNPCDataList.Find(n => n.QuestID == qSource.QuestID).MapNPCID;
                // The NPC is found through the area entry's MapNPCID. It stays null when that NPC
                // is not spawned on this map, and then no effect plays.
                npc = MapNPCList.Find(mn => mn.NPCID == npcID);
            }
            else
            {
                //如果已经做过的任务不需要显示
                if (LocalCache.InvalidQuestIDList.Contains(qSource.TriggerTargetQuestID))
                {
                    continue;
                }


                //1.有评价要求将此过滤掉，则过滤(如果要求松鼠的评价大于等于3，此时谷雨接取主任务后不是直接显示在身上，而是显示在可接任务上,
                //而需要出现的松鼠已在别的区域，只能导致该松鼠消失(因不在当前地图内显示，逻辑中自动安松鼠显示了) 
                //2.还有NPC的显示是在NPC实现时加载的 所以不要提前返回，导致没有加载NPC
            }


            if (npc != null)
            {

                // A hidden NPC gets the effect and sound. An NPC showing no quest marker gets them
                // only when the quest's ActiveNPC flag is set. An NPC already showing any of the
                // three quest markers is left alone.
                if (npc.NPCState == AreaNPCState.Hide)
                {
                    //加载特效
                    _controller.LoadNPCEffect("NPC_Show", npc.Position);
                    SoundManager.Instance.Play(SoundType.UI, SoundManager.UI_NPCHeadTip);
                }
                else if (npc.NPCState != AreaNPCState.QuestWithObject && npc.NPCState != AreaNPCState.QuestCanAccept && npc.NPCState != AreaNPCState.QuestComplete)
                {
                    //如果是激活的 就闪烁 闪完再变Nei状态
                    if (qSource.ActiveNPC)
                    {
                        _controller.LoadNPCEffect("NPC_Show", npc.Position);
                        //接完任务播放音效
                        SoundManager.Instance.Play(SoundType.UI, SoundManager.UI_NPCHeadTip);
                    }
                }



            }
        }

        yield return null;
        #endregion
    }
    #endregion


    /// <summary>
    /// Does nothing when OnClickNPC has not yet created the talk panel.
    /// </summary>
    public void HideTalkContent()
    {
        if (TalkContent == null)
            return;
        if (TalkContent.gameObject.activeSelf)
        {
            TalkContent.gameObject.SetActive(false);
        }
    }

    #region NPC相关
    /// <summary>
    /// Ignored while the formation window is open. The talk panel is created on the first click and
    /// reused after that.
    /// </summary>
    public void OnClickNPC(int npcID)
    {
        if (WindowManager.IsWindowOpened(WindowType.Formation))
        {
            return;
        }
        if (TalkContent == null)
        {
            TalkContent = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapTalkContent").GetComponent<MapTalkContent>();
            UIHelper.AddToUIRoot(TalkContent.transform);
        }
        TalkContent.gameObject.SetActive(true);
        // When SetData accepts the NPC, the selection marker is placed on it at 0.4 of its Radius,
        // so Radius 5 gives scale 2. Otherwise the marker is moved to (1000, 0, 0), the same spot
        // OnNPCGuardStart uses.
        if (TalkContent.SetData(npcID))
        {
            MapNPC mn = MapNPCList.Find(a => a.NPCID == npcID);
            CurrentActionNPC = mn;
            NPCSelectEffect.position = mn.transform.position;
            NPCSelectEffect.localScale = Vector3.one * mn.Radius * 0.4f;
        }
        else
        {
            NPCSelectEffect.position = new Vector3(1000, 0, 0);
        }
    }

    /// <summary>
    /// Checks the target zone's level, plays the transport dialogue, and travels when the dialogue
    /// ends. It enters the town when TransportTownID is above 0 and loads the zone map otherwise.
    /// </summary>
    public void OnClickTransport(NPCSource npcSource)
    {
        int zoneID = npcSource.TransportZoneID;
        int townID = npcSource.TransportTownID;
        string transportTagName = npcSource.TransportTagName;
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();

        //区域可能不止跨到当前区域的一个区域
        ZoneSource toZoneSource = SourceCache<ZoneSource>.GetSource(zoneID);
        // A missing zone source skips the level check. RequireLevel 999 or higher shows a fixed
        // not-open message; a lower level is shown through RequireLevelText formatted with that
        // level.
        if (toZoneSource != null && toZoneSource.RequireLevel > LocalCache.Gamer.Level)
        {
            if (toZoneSource.RequireLevel >= 999)
            {
                Alert.Show(TranslationHelper.Translate("Msg_WFQWXDT"), TranslationHelper.Translate("Msg_ZoneNotOpen"), null, string.Empty, false);
            }
            else
            {
                Alert.Show(TranslationHelper.Translate("Msg_WFQWXDT"), string.Format(toZoneSource.RequireLevelText, toZoneSource.RequireLevel), null, string.Empty, false);
            }
            return;
        }

        // With no FirstTransportText the regular text always plays. Only this branch also sets
        // Gamer.ZoneID and NextTransportPos before entering the town.
        if (string.IsNullOrEmpty(npcSource.FirstTransportText))
        {
            draList.AddRange(GetDramaFromText(npcSource.TransportText, npcSource.NPCID));
            _DramaFinishTodo = () =>
            {

                if (townID > 0)
                {
                    TownSource ts = SourceCache<TownSource>.GetSource(townID);

                    LocalCache.CacheZoneID = ts.ZoneID;
                    LocalCache.Gamer.ZoneID = ts.ZoneID;
                    ZoneController.NextTransportPos = ts.MapPosTag;
                    TownManager.EnterToUnitByUnitTagInTown(townID, npcSource.TransportTagName,true);
                }
                else
                {
                    LoadManager.LoadZoneMap(zoneID);
                }
            };
            TryDoDrama(draList);
        }
        else
        {
            // The stored value "1", keyed by the gamer's GamerID combined with the NPC's NPCID,
            // marks that this gamer has already seen the first-time text for this NPC.
            if((string)LocalStorage.Load<string>(LocalStorageType.ClickNPCRecord, LocalCache.Gamer.GamerID + npcSource.NPCID) == "1")
            {
                draList.AddRange(GetDramaFromText(npcSource.TransportText, npcSource.NPCID));
                _DramaFinishTodo = () =>
                {
                    if (townID > 0)
                    {
                        TownSource ts = SourceCache<TownSource>.GetSource(townID);
                        LocalCache.CacheZoneID = ts.ZoneID;

                        TownManager.EnterToUnitByUnitTagInTown(townID, npcSource.TransportTagName,true);
                    }
                    else
                    {
                        LoadManager.LoadZoneMap(zoneID);
                    }
                };
                TryDoDrama(draList);
            }
            else
            {
                draList.AddRange(GetDramaFromText(npcSource.FirstTransportText, npcSource.NPCID));
                _DramaFinishTodo = () =>
                {

                    if (townID > 0)
                    {
                        TownSource ts = SourceCache<TownSource>.GetSource(townID);
                        LocalCache.CacheZoneID = ts.ZoneID;

                        TownManager.EnterToUnitByUnitTagInTown(townID, npcSource.TransportTagName,true);
                    }
                    else
                    {
                        LoadManager.LoadZoneMap(zoneID);
                    }
                };
                TryDoDrama(draList);
                // Saving right after the drama is queued means FirstTransportText plays only once
                // per gamer and NPC, and later clicks take the branch above.
                LocalStorage.Save<string>(LocalStorageType.ClickNPCRecord, "1", LocalCache.Gamer.GamerID + npcSource.NPCID);
                _controller.AirShipDirty = true;
            }
        }
    }


    /// <summary>
    /// Plays the text as bubbles spoken by npcID, then reports the find to ZoneController.
    /// </summary>
    public void OnClickFindNPC(int npcID, int questID, string text) //查找NPC
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        draList.AddRange(GetDramaFromText(text, npcID));
        _DramaFinishTodo = () =>
        {
            //OnFindNPC 原来只在ZoneController里面调用
            ZoneController.Instance.OnFindNPC(npcID);
        };
        TryDoDrama(draList);
    }

    /// <summary>
    /// Builds a single progress-bar step. The time is stored as a string in Param1 and parsed back
    /// in PlayDrama, so 2.5 becomes "2.5" and a 2.5 second wait.
    /// </summary>
    public void OnClickNPCCasting(int npcID, int questID, string castName, float time)
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        AreaNPCDrama palyerTalk = new AreaNPCDrama();
        palyerTalk.DramaType = AreaDramaType.ProgressBar;
        palyerTalk.Text = castName;
        palyerTalk.Param1 = time.ToString();
        draList.Add(palyerTalk);
        _DramaFinishTodo = () =>
        {
            ZoneController.Instance.OnClickNPCCasting(npcID);
        };
        TryDoDrama(draList);
    }

    public void OnClickNPCCampaign(int npcID, int campaignID)
    {
        // Plays the campaign's entry dialogue as the NPC, then hands the campaign to the
        // controller.
        CampaignSource csc = SourceCache<CampaignSource>.GetSource(campaignID);
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        draList.AddRange(GetDramaFromText(csc.BattleEnterNPCDialog, npcID));
        _DramaFinishTodo = () =>
        {
            _controller.OnClickCampaign(campaignID);
        };
        TryDoDrama(draList);
    }

    public void OnClickQuestWithOutNPC(int questID)
    {
        QuestSource qSource = SourceCache<QuestSource>.GetSource(questID);
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        //如果有委托人，加上委托人的台词,只有有婷婷才播放任务对白
        draList.AddRange(qSource.AcceptDramaList.ToList());
        _DramaFinishTodo = () =>
        {
            ClientHelper.SendRequest(this, GameRequestType.QuestAccept, questID);
        };
        TryDoDrama(draList);
    }

    public void OnClickNPCQuest(int npcID, int questID)
    {
        QuestSource qSource = SourceCache<QuestSource>.GetSource(questID);
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        //如果有委托人，加上委托人的台词,只有有婷婷才播放任务对白
        draList.AddRange(GetDramaFromText(qSource.AcceptDramaText, npcID));
        //直接NPC身上的任务对白
        draList.AddRange(qSource.AcceptDramaList.ToList());
        _DramaFinishTodo = () =>
        {
            ClientHelper.SendRequest(this, GameRequestType.QuestAccept, questID);
        };
        TryDoDrama(draList);
    }

    public void OnClickUnCompleteNPCQuest(int npcID, int questID)
    {
        // No finish action is set, so any action already pending from an earlier call stays in
        // place and runs when this queue empties.
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        QuestSource qSource = SourceCache<QuestSource>.GetSource(questID);
        draList.AddRange(GetDramaFromText(qSource.OnGoingDramaText, npcID));
        TryDoDrama(draList);
    }

    public void OnClickCompleteNPCQuest(int npcID, int questID)
    {
        // Plays the completion text and configured steps, then sends the QuestComplete request.
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        QuestSource qSource = SourceCache<QuestSource>.GetSource(questID);
        draList.AddRange(GetDramaFromText(qSource.CompleteDramaText, npcID));
        draList.AddRange(qSource.CompleteDramaList.ToList());
        _DramaFinishTodo = () =>
        {
            ClientHelper.SendRequest(this, GameRequestType.QuestComplete, questID);
        };
        TryDoDrama(draList);
    }

    public void OnClickTownInvestigate(int questID, int townID)
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        QuestSource qSource = SourceCache<QuestSource>.GetSource(questID);
        TownSource ts = SourceCache<TownSource>.GetSource(townID);
        // Builds a fixed 3-second progress bar labelled with the translated text plus "...",
        // followed by the quest's CompleteDramaList, and then triggers the town investigation.
        AreaNPCDrama progress = new AreaNPCDrama();
        progress.DramaType = AreaDramaType.ProgressBar;
        progress.Text = String.Concat(string.Empty, TranslationHelper.Translate("Msg_DCZ"), "...");
        progress.Param1 = "3";
        draList.Add(progress);
        draList.AddRange(qSource.CompleteDramaList.ToList());

        _DramaFinishTodo = () =>
        {
            ZoneController.Instance.OnClickTownInvestigate(townID);
        };
        TryDoDrama(draList);
    }

    public void OnClickNPCDialogue(int npcID, string randomText)
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        // The "N#" prefix makes the first segment spoken by npcID, as segments without "#" are
        // too. Every step is tagged TalkNPC, and no finish action is set.
        draList.AddRange(GetDramaFromText("N#" + randomText, npcID));
        draList.ForEach(a => a.DramaAction = DramaType.TalkNPC);
        TryDoDrama(draList);
    }

    /// <summary>
    /// 点击怪物NPC,怪物防御的属性
    /// </summary>
    public void OnClickNPCGuard(int npcID, NPCGuardState type, string selectedHeroID = "", int petID = 0)
    {
        // Branches on the guard state. Prepare plays the start talk and then starts the guard with
        // the chosen hero and pet. Refuse plays the refuse talk and resets the NPC to Prepare.
        // OnMoving does nothing. Both battle states enter battle at once without any drama.
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        NPCGuardSource guardData = NPCHelper.GetCurrentNPCGuard(npcID);
        MapNPC mn = MapNPCList.Find(a=>a.NPCID == npcID);
        if (type == NPCGuardState.Prepare)
        {
            draList.AddRange(GetDramaFromText(guardData.StartTalk, npcID));
            _DramaFinishTodo = () =>
            {
                ZoneController.Instance.OnStartNPCGuard(guardData.NPCGuardID,selectedHeroID,petID);
            };

        }
        else if (type == NPCGuardState.Refuse)
        {
            draList.AddRange(GetDramaFromText(guardData.RefuseTalk, npcID));
            mn.SetGuardState(NPCGuardState.Prepare);
        }
        else if (type == NPCGuardState.OnMoving)
        {
            return;
        }
        else if (type == NPCGuardState.OnMovingAndBattle)
        {
            // With no path nodes, the battle is entered with an empty tag.
            NPCGuardNode firstNode = guardData.PathNodeList.FirstOrDefault();
            ZoneController.Instance.EnterGuardBattle(guardData.NPCGuardID, firstNode != null ? firstNode.Tag : string.Empty);
            return;
        }
        else if (type == NPCGuardState.WaitBattle)
        {
            // The battle node is the one after the current guard tag. The NPC's countdown is
            // switched off before entering battle.
            NPCGuardNode node = guardData.GetNextNode(LocalCache.CurrentNPCGuardData.Tag);
            mn.EnableBattleCountDown = false;
            ZoneController.Instance.EnterGuardBattle(guardData.NPCGuardID, node.Tag);
            return;
        }
        else if (type == NPCGuardState.Finished)
        {
            // Finished and Failed both move the camera to the guard NPC, play the talk, then move
            // the camera back and run the reward or cancel coroutine.
            draList.Add(new AreaNPCDrama()
            {
                DramaType = AreaDramaType.CameraMoveTo,
                Param1=guardData.NPCID.ToString(),
            });
            draList.AddRange(GetDramaFromText(guardData.WinTalk, guardData.NPCID));
            // Param1 "0" finds no NPC unless one has ID 0, so PlayDrama sends the camera back to
            // FirstUnit.
            draList.Add(new AreaNPCDrama()
            {
                DramaType = AreaDramaType.CameraMoveTo,
                Param1 = "0",
            });

            _DramaFinishTodo = () =>
            {
                StartCoroutine(PlayFinishGuard(guardData));
            };
        }
        else if (type == NPCGuardState.Failed)
        {
            draList.Add(new AreaNPCDrama()
            {
                DramaType = AreaDramaType.CameraMoveTo,
                Param1 = guardData.NPCID.ToString(),
            });
            draList.AddRange(GetDramaFromText(guardData.LoseTalk, guardData.NPCID));
            draList.Add(new AreaNPCDrama()
            {
                DramaType = AreaDramaType.CameraMoveTo,
                Param1 = "0",
            });

            _DramaFinishTodo = () =>
            {
                StartCoroutine(PlayCancelGuard(guardData));
            };
        }
        TryDoDrama(draList);
    }

    /// <summary>
    /// Waits for the reward request to finish. Quests sync at once, unless the unlock-function
    /// popup sequence is running, in which case only a flag is set so the sync happens later.
    /// </summary>
    IEnumerator PlayFinishGuard(NPCGuardSource guardData)
    {
        yield return StartCoroutine(_controller.RequestForNPCGuardRewardAndFinishGuard(guardData));
        if (UnlockFunctionPopManager.Instance.IsStart == false)
        {
            QuestManager.SyncQuest();
        }
        else
        {
            UnlockFunctionPopManager.Instance.IsNeedSyncQuest = true;
        }
    }


    IEnumerator PlayCancelGuard(NPCGuardSource guardData)
    {
        // Waits for the cancel to finish, then always syncs quests.
        yield return StartCoroutine(_controller.CancelNPCGuard(guardData.NPCGuardID));
        QuestManager.SyncQuest();
    }

    public void OnNPCGuardWaitBattle(NPCGuardSource guardData,Action callback)
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        // Picks one random "|"-separated entry from HelpTalk, so it yields one bubble step. The
        // steps are tagged ChangeNPCState, and the caller's callback becomes the finish action.
        draList.AddRange(GetDramaFromText(LinqHelper.Random(guardData.HelpTalk.SplitTrim( "|")),guardData.NPCID));
        draList.ForEach(a => a.DramaAction = DramaType.ChangeNPCState);
        _DramaFinishTodo = callback;
        TryDoDrama(draList);
    }

    public void OnNPCGuardBattleWin(NPCGuardSource guardData,bool excuteNow)
    {
        List<AreaNPCDrama> draList = new List<AreaNPCDrama>();
        // Picks one random entry from FinishBattleText. When excuteNow is false nothing is queued.
        draList.AddRange(GetDramaFromText(LinqHelper.Random(guardData.FinishBattleText.SplitTrim("|")), guardData.NPCID));
        if (excuteNow)
        {
            TryDoDrama(draList);
        }
    }

    /// <summary>
    /// 开始护送
    /// </summary>
    public void OnNPCGuardStart(NPCGuardData data)
    {
        // Attack guards start OnMovingAndBattle and Guard guards start OnMoving. Other types, or
        // an NPC missing from this map, leave the state unchanged. The selection marker is moved
        // aside in every case.
        NPCGuardSource source = SourceCache<NPCGuardSource>.GetSource(data.GuardID);

        int npcID = source.NPCID;
        MapNPC mn = MapNPCList.Find(a => a.NPCID == npcID);
        if (mn != null)
        {
            if (source.Type == NPCGuardType.Attack)
            {
                mn.SetGuardState(NPCGuardState.OnMovingAndBattle);
            }
            else if (source.Type == NPCGuardType.Guard)
            {
                mn.SetGuardState(NPCGuardState.OnMoving);
            }
        }
        NPCSelectEffect.position = new Vector3(1000, 0, 0);
    }

    /// <summary>
    /// 恢复护送
    /// </summary>
    public void OnNPCGuardRenew(NPCGuardData data)
    {
        // Same state mapping as OnNPCGuardStart, but the selection marker is not moved.
        NPCGuardSource source = SourceCache<NPCGuardSource>.GetSource(data.GuardID);

        int npcID = source.NPCID;
        MapNPC mn = MapNPCList.Find(a => a.NPCID == npcID);
        if (mn != null)
        {
            if (source.Type == NPCGuardType.Attack)
            {
                mn.SetGuardState(NPCGuardState.OnMovingAndBattle);
            }
            else if (source.Type == NPCGuardType.Guard)
            {
                mn.SetGuardState(NPCGuardState.OnMoving);
            }
        }
    }

    public void OnNPCGuardEnd(NPCGuardData data)
    {
        // Returns the escort NPC to Prepare unless it is absent from this map or already in
        // Prepare.
        NPCGuardSource source = SourceCache<NPCGuardSource>.GetSource(data.GuardID);
        int npcID = source.NPCID;
        MapNPC mn = MapNPCList.Find(a => a.NPCID == npcID);
        if (mn == null)
        {
            return;
        }
        if (mn.GuardState == NPCGuardState.Prepare)
        {
            return;
        }
        mn.SetGuardState(NPCGuardState.Prepare);
    }



    /// <summary>
    /// Plays the drama for the first complete objective whose Code matches, then stops. The index i
    /// is shared by the progress objectives, the source objectives and ObjectiveDramaConfigList, so
    /// these must line up.
    /// </summary>
    public void OnNPCQuestProgress(QuestProgress qp, string code)
    {
        List<AreaNPCDrama> dramaList = new List<AreaNPCDrama>();
        int npcID = qp.Data.CompleteNPCID;
        for (int i = 0; i < qp.ObjectiveList.Count; i++)
        {
            ProgressObjective op = qp.ObjectiveList[i];
            if (op.Code != code || !op.IsComplete)
            {
                continue;
            }

            // If fewer drama configs exist than needed, for example i = 2 with only 2 configs,
            // nothing is added. The empty list still reaches TryDoDrama, and with an idle queue
            // that runs any pending finish action at once.
            if (qp.Data.ObjectiveDramaConfigList.Count <= i)
            {
                break;
            }

            // The speaker defaults to CompleteNPCID, but a FindAreaNPC objective speaks through
            // its TriggerValue NPC.
            if (qp.Data.ObjectiveList[i].TriggerType == ObjectiveTriggerType.FindAreaNPC)
            {
                npcID = qp.Data.ObjectiveList[i].TriggerValue;
            }
            dramaList.AddRange(GetDramaFromText(qp.Data.ObjectiveList[i].ObjectiveCompleteText, npcID));
            dramaList.AddRange(qp.Data.ObjectiveDramaConfigList[i].DramaList);
            break;
        }
        TryDoDrama(dramaList);
    }

    public void OnGamerLevelUp()
    {
        // Passes the level-up on to every town point of the map.
        TownPointList.ForEach(a => a.OnGamerLevelUp());
    }

    #endregion

    #region 对白相关
    //根据文本生成对白数据
    private List<AreaNPCDrama> GetDramaFromText(string text, int npcID)
    {
        // Null or empty text gives an empty list. Each "|" segment becomes one ShowBubble step.
        // "N#text" is spoken by npcID, "k#text" gets Param1 "-k" (the k-th party unit), and a
        // segment without "#" is spoken by npcID. For example, "N#Hi|1#Yes" with npcID 42 gives
        // (42, "Hi") and ("-1", "Yes").
        List<AreaNPCDrama> dramaList = new List<AreaNPCDrama>();
        if (string.IsNullOrEmpty(text) == false)
        {
            string[] textList = text.SplitTrim("|");
            for (int i = 0; i < textList.Length; i++)
            {
                AreaNPCDrama palyerTalk = new AreaNPCDrama();
                palyerTalk.DramaType = AreaDramaType.ShowBubble;

                if (textList[i].Contains("#"))
                {
                    string[] para = textList[i].SplitTrim("#");
                    if (para[0] == "N")
                    {
                        palyerTalk.Param1 = npcID.ToString();
                    }
                    else
                    {
                        palyerTalk.Param1 = "-" + para[0];
                    }
                    palyerTalk.Text = para[1];
                }
                else
                {
                    palyerTalk.Param1 = npcID.ToString();
                    palyerTalk.Text = textList[i];
                }
                dramaList.Add(palyerTalk);
            }
        }
        return dramaList;
    }

    #endregion

    #region 主角冒泡

    /// <summary>
    /// Keeps a pool of bubbles. The first inactive one is reused, and a new one is created and
    /// added only when every bubble is active. The bubble returned is always activated and shown.
    /// </summary>
    public MapBubble GetMapBubble()
    {
        MapBubble mb = null;
        for (int i = 0; i < _MapBubbleList.Count; i++)
        {
            if (_MapBubbleList[i].isActiveAndEnabled)
            {
                continue;
            }
            mb = _MapBubbleList[i];
            break; 
        }

        if (mb == null)
        {
            mb = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapBubbleChangtai").GetComponent<MapBubble>();
            UIHelper.AddToUIRoot(mb.transform);
            _MapBubbleList.Add(mb);
        }
        mb.gameObject.SetActive(true);
        mb.Show();
        return mb;
    }
    #endregion

    private void TryDoDrama(List<AreaNPCDrama> list)
    {
        // Sorts only the new list. Appended steps are not merged with the order of steps already
        // queued.
        list = list.OrderBy(a => a.PlayOrder).ToList();

        // While steps are still queued, the new ones go to the end of the queue. Otherwise the
        // list replaces the queue and playback starts here.
        if (CurrentDramaList.Count > 0)
        {
            CurrentDramaList.AddRange(list.ToList());
        }
        else
        {
            CurrentDramaList = list.ToList();
            DoDramaAction();
        }
    }

    public bool IsInDrama
    {
        get
        {
            // The last popped step is no longer in the list while it plays, so _IsInDrama keeps
            // this true until DoDramaAction finds the queue empty.
            return CurrentDramaList.Count > 0 || _IsInDrama;
        }
    }

    public bool IsInDialog
    {
        get
        {
            // True while an active bubble is still revealing its text (neither fully shown nor
            // disposing) and no window is open.
            return _MapBubbleList.Has(a => a.isActiveAndEnabled && a.IsAllAppear == false  && a.IsDisposeAppear == false) && WindowManager.HasOpenedWindow == false;
        }
    }

    public bool IsInDialogAndSpeedUp
    {
        get
        {
            // Adds the condition that some bubble has PauseTalkTimer set; that bubble may be a
            // different one from the bubble matched by the first check.
            return _MapBubbleList.Has(a => a.isActiveAndEnabled && a.IsAllAppear == false && a.IsDisposeAppear == false) && WindowManager.HasOpenedWindow == false &&
                _MapBubbleList.Has(a => a.PauseTalkTimer == true);
        }
    }

    /// <summary>
    /// The named points of the map (towns, NPCs, chests, transports), found once under the zone.
    /// </summary>
    public List<MapPositionTag> PointPositionList
    {
        get
        {
            if (_PointPositionList == null)
            {
                // The search includes inactive children. The list is cached on first use, so tags
                // added later are not seen.
                _PointPositionList = GetComponentsInChildren<MapPositionTag>(true).ToList();
            }
            return _PointPositionList;
        }
    }

    /// <summary>
    /// A zone change that starts on this map: the party is placed, as on any entry.
    /// </summary>
    void OnNewZoneChangeStart()
    {
        InitUnits();
    }

    /// <summary>
    /// Over an obstacle the party boards the airship: only the leader stays shown.
    /// </summary>
    void _changeAirPlane(bool isFly)
    {
        // Returns early when the display already matches, so units are not toggled again.
        // FirstUnit is never hidden.
        if (IsAirPlaneDisplay == isFly)
        {
            return;
        }
        IsAirPlaneDisplay = isFly;
        for (int i = 0; i < UnitList.Count; i++)
        {
            if (UnitList[i] != FirstUnit)
            {
                UnitList[i].gameObject.SetActive(!isFly);
            }
        }
    }

    /// <summary>
    /// Plays the next queued drama step; when the queue is empty the pending action runs.
    /// </summary>
    void DoDramaAction()
    {
        // An empty queue ends the drama and runs the pending action.
        if (CurrentDramaList.Count == 0)
        {
            _IsInDrama = false;
            // The action is taken and the field cleared before it runs, so an action that queues a
            // new drama with its own finish action does not have that action wiped.
            Action todo = _DramaFinishTodo;
            _DramaFinishTodo = null;
            if (todo != null)
            {
                todo();
            }
            return;
        }
        _IsInDrama = true;
        AreaNPCDrama drama = CurrentDramaList[0];
        // The step is removed before it starts, so the queue holds only steps still waiting.
        CurrentDramaList.RemoveAt(0);
        StartCoroutine(PlayDrama(drama));
    }

    IEnumerator PlayDrama(AreaNPCDrama drama)
    {
        // Param1 names the actor: an NPC ID, or "-n" for the n-th unit of the party.
        int actorID = 0;
        // A Param1 that does not parse leaves actorID at 0.
        int.TryParse(drama.Param1, out actorID);
        MapNPC npc = MapNPCList.Find(a => a.NPCID == actorID);
        switch (drama.DramaType)
        {
            case AreaDramaType.ShowBubble:
                // A negative ID picks a party unit, so "-1" gives UnitList[0]. An index beyond the
                // party size, or an unknown NPC, gives no speaker, and the step is skipped.
                // Otherwise the step waits until the bubble closes.
                Transform speaker = actorID < 0 && -actorID <= UnitList.Count ? UnitList[-actorID - 1].transform : npc != null ? npc.transform : null;
                if (speaker != null && !string.IsNullOrEmpty(drama.Text))
                {
                    MapBubble bubble = GetMapBubble();
                    bubble.SetPosition(speaker);
                    bubble.Refresh(drama.Text);
                    while (bubble.IsActive)
                    {
                        yield return null;
                    }
                }
                break;
            case AreaDramaType.ProgressBar:
                float seconds = 0f;
                // An unparsable time gives 0 seconds. A new bar is created for each step, and the
                // step waits the full time.
                float.TryParse(drama.Param1, out seconds);
                MapProgressBar bar = AssetBundleLoader.getInstance().CreateGameObject(ResourcesPath.BATTLE_UI_ProgressBar).GetComponent<MapProgressBar>();
                UIHelper.AddToUIRoot(bar.transform);
                bar.SetData(drama.Text, seconds);
                yield return new WaitForSeconds(seconds);
                break;
            case AreaDramaType.CameraMoveTo:
                // Switches the camera target and continues without waiting. With no matching NPC
                // the camera falls back to FirstUnit.
                CameraFollow.follow = npc != null ? npc.transform : FirstUnit != null ? FirstUnit.myTransform : null;
                break;
            case AreaDramaType.KillUnit:
                // Removes the NPC from MapNPCList before destroying it, so later lookups no longer
                // find it.
                if (npc != null)
                {
                    MapNPCList.Remove(npc);
                    Destroy(npc.gameObject);
                }
                break;
        }
        // Every case ends here, so the queue keeps advancing. Drama types not handled above pass
        // straight through.
        DoDramaAction();
    }
}
