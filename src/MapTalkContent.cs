/*
 * Builds the NPC talk menu. SetData gathers guard, quest, campaign, transport, casting, find-NPC
 * and dialogue options for one NPC, spawns a MapTalkItem per option into TableContent and counts
 * them. Depending on that count it may click an option itself and hide the panel instead of
 * showing it; otherwise it sets the header, repositions the table, sizes the collider and plays
 * In. Each option's click calls into ZoneContent and then Hide, which disables colliders, plays
 * Out and deactivates the object two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class MapTalkContent : MonoBehaviour
{
    public Transform TableContent;
    public UILabel LblName;
    public UILabel LblContent;
    public Transform TableEndItem;
    public UnityEngine.BoxCollider Cllider;
    public GameObject BackGround;

    private List<MapTalkItem> ItemList = new List<MapTalkItem>();
    private ZoneContent _zoneContent;
    private ZoneController _controller;
    private GameObject _thisGO;
    private UIPanel _panel;
    private Animator _Animator;
    private BoxCollider[] _Colliders;

    /// <summary>
    /// Looked up again only while the cached reference compares equal to null.
    /// </summary>
    private ZoneContent zoneContent
    {
        get
        {
            if (_zoneContent == null)
            {
                _zoneContent = ZoneController.Instance.ZoneContent;
            }
            return _zoneContent;
        }
    }

    /// <summary>
    /// Looked up again only while the cached reference compares equal to null.
    /// </summary>
    private ZoneController controller
    {
        get
        {
            if (_controller == null)
            {
                _controller = ZoneController.Instance;
            }
            return _controller;
        }
    }

    void Awake()
    {
        _thisGO = gameObject;
        _panel = GetComponent<UIPanel>();
        _Animator = GetComponent<Animator>();
    }

    void Start()
    {
        UIEventListener.Get(BackGround).onClick = OnClickHide;
    }

    /// <summary>
    /// Returns false only for a guard NPC in the OnMoving or Finished state, after hiding the
    /// panel; every other path returns true, whether the menu is shown, an option is clicked
    /// automatically or nothing is available.
    /// </summary>
    public bool SetData(int npcID)
    {
        // Colliders are turned back on because HideContent disabled them when the menu was last
        // hidden.
        _Colliders = transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < _Colliders.Length; i++)
        {
            _Colliders[i].enabled = true;
        }
        var campaignList = MapHelper.GetShowCampaignList(controller.ZoneID, npcID, LocalCache.Gamer.CampaignHistoryList);
        var npc = SourceCache<NPCSource>.GetSource(npcID);

        // Default dialogue lines come from NPCNormalTalk split on the pipe; the loop below may
        // replace them with the text of the first conditional talk entry whose condition holds.
        var talkList = npc.NPCNormalTalk.SplitTrim("|").ToList();
        // Entries are tried in descending Type order, and the break after the text assignment
        // makes the first passing entry win.
        var npcNormalTalkList = npc.NormalTalkList.OrderByDescending(a => a.Type);
        for (int i = 0; i < npcNormalTalkList.Count(); i++)
        {
            var data = npcNormalTalkList.ElementAt(i);
            switch (data.Type)
            {
                case NPCNormalQuestType.QuestAccept:
                    // continue moves on to the next entry when the condition fails; break only
                    // leaves the switch, so the entry's text is used.
                    if (!QuestHelper.HasQuest(Convert.ToInt32(data.QuestID)))
                        continue;
                    break;
                case NPCNormalQuestType.QuestCompleted:
                    if (!QuestHelper.HasRewardedQuest(Convert.ToInt32(data.QuestID)))
                        continue;
                    break;
                case NPCNormalQuestType.TriggerQuestStep:
                    // QuestID here holds a quest id and a group separated by a colon; the entry
                    // applies only when that group's objective progress exists and is complete.
                    string[] idArry = StringHelper.SplitTrim(data.QuestID, ":");
                    int id = int.Parse(idArry[0]);
                    int group = int.Parse(idArry[1]);

                    var quest = QuestHelper.GetQuest(id);
                    if (quest == null)
                        continue;

                    var objData = quest.Data.ObjectiveList.Find(o => o.Group == group);
                    var objProgress = objData != null ? quest.ObjectiveList.Find(o => o.Code == objData.GetCode()) : null;
                    if (objProgress == null || objProgress.IsComplete == false)
                        continue;
                    {
                        break;
                    }
            }
            talkList = data.Text.SplitTrim("|").ToList();
            break;
        }



        // name holds the dialog text and goes to LblContent, while title holds the mob name and
        // goes to LblName.
        string name = npc.DialogText;
        string title = npc.Mob.Name;
        var canAcceptList = NPCHelper.GetNPCCanAcceptQuestList(npcID);
        var completeList = new List<QuestProgress>();
        var unCompleteList = new List<QuestProgress>();
        var list = new List<QuestProgress>();
        var findList = new List<QuestProgress>();
        int count = 0;
        var allItems = new List<GameObject>();
        var items = new List<GameObject>();

        NPCHelper.GetNPCCastingList(npcID, list);
        NPCHelper.GetFindNPCList(npcID, findList);
        NPCHelper.GetNPCCanCompleteQuestList(npcID, completeList, unCompleteList);

        // Null when the NPC has no guard quest, which skips all guard handling.
        QuestSource guardNPCData = NPCHelper.GetNPCGuardQuest(npcID);
        ItemList.Clear();
        // TableEndItem is detached before the children are removed so it is not destroyed with
        // them, then re-attached.
        TableEndItem.parent = null;
        UnityHelper.RemoveAllChildrenImmediate(TableContent);
        TableEndItem.parent = TableContent;

        // A guard that is waiting or refused gets start and refuse options. OnMoving and Finished
        // hide the panel and return false. WaitBattle and OnMovingAndBattle go straight to the
        // zone and return true without showing the menu.
        if (guardNPCData != null)
        {
            var currentNpc = zoneContent.MapNPCList.Find(a => a.NPCID == npcID);

            var guardData = NPCHelper.GetCurrentNPCGuard(npcID);

            if (currentNpc != null &&
                (currentNpc.GuardState == NPCGuardState.AcceptWait ||
                currentNpc.GuardState == NPCGuardState.Refuse))
            {
                var startItem = GetMapTalkItem();
                startItem.SetGuardStart(guardData.StartMenuText);
                UIEventListener.Get(startItem.gameObject).onClick = g =>
                {
                    WindowManager.OpenWindow(WindowType.Formation, false, FormationType.GuardPrepare,guardData.SourceID);
                    Hide();
                };

                var refuseItem = GetMapTalkItem();
                refuseItem.SetGuardWait(guardData.RefuseMenuText);
                UIEventListener.Get(refuseItem.gameObject).onClick = g =>
                {
                    zoneContent.OnClickNPCGuard(npcID, NPCGuardState.Refuse, string.Empty,0);
                    Hide();
                };

                // The two guard options are counted but not added to allItems.
                count += 2;
            }
            else if (currentNpc != null && currentNpc.GuardState == NPCGuardState.OnMoving)
            {
                _thisGO.SetActive(false);
                return false;
            }
            else if (currentNpc != null && currentNpc.GuardState == NPCGuardState.WaitBattle)
            {
                zoneContent.OnClickNPCGuard(npcID, currentNpc.GuardState, string.Empty,0);
                _thisGO.SetActive(false);
                return true;
            }
            else if (currentNpc != null && currentNpc.GuardState == NPCGuardState.OnMovingAndBattle)
            {
                zoneContent.OnClickNPCGuard(npcID, currentNpc.GuardState, string.Empty,0);
                _thisGO.SetActive(false);
                return true;
            }
            else if (currentNpc != null && currentNpc.GuardState == NPCGuardState.Finished)
            {
                _thisGO.SetActive(false);
                return false;
            }
        }

        // Completable quests, acceptable quests and campaigns go into allItems; uncompleted
        // quests, transports, casting, find and dialogue options do not, which matters for the
        // single-item rule at the end.
        for (int i = 0; i < completeList.Count; i++)
        {
            var questData = completeList[i];
            var item = GetMapTalkItem();
            item.SetData(questData);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickCompleteNPCQuest(npcID, questData.SourceID);
                Hide();
            };
            allItems.Add(item.gameObject);
        }
        count += completeList.Count;

        for (int i = 0; i < unCompleteList.Count; i++)
        {
            var questData = unCompleteList[i];
            var item = GetMapTalkItem();
            item.SetUnCompleteQuest(questData);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickUnCompleteNPCQuest(npcID, questData.SourceID);
                Hide();
            };
        }
        count += unCompleteList.Count;

        for (int i = 0; i < canAcceptList.Count; i++)
        {
            var questData = canAcceptList[i];
            var item = GetMapTalkItem();
            item.SetData(questData);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickNPCQuest(npcID, questData.QuestID);
                Hide();
            };
            allItems.Add(item.gameObject);
        }
        count += canAcceptList.Count;

        for (int i = 0; i < campaignList.Count; i++)
        {
            var campaignData = campaignList[i];
            var item = GetMapTalkItem();
            item.SetData(campaignData);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickNPCCampaign(npcID, campaignData.CampaignID);
                Hide();
            };
            allItems.Add(item.gameObject);
            items.Add(item.gameObject);
        }
        count += campaignList.Count;

        if (npc.TransportZoneID > 0)
        {
            var item = GetMapTalkItem();
            string text = SourceCache<ZoneSource>.GetSource(npc.TransportZoneID).Name;
            item.SetTransport(text);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickTransport(npc);
                Hide();
            };
        }
        count += npc.TransportZoneID <= 0 ? 0 : 1;

        if (npc.TransportTownID > 0)
        {
            var item = GetMapTalkItem();
            string text = SourceCache<TownSource>.GetSource(npc.TransportTownID).Name();
            item.SetTransport(text);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickTransport(npc);
                Hide();
            };
        }
        count += npc.TransportTownID <= 0 ? 0 : 1;

        if (list.Count > 0)
        {
            // Only the first casting quest gets an option.
            var questData = list[0];
            var item = GetMapTalkItem();
            var obj = questData.Data.ObjectiveList.Find(a => a.TriggerType == ObjectiveTriggerType.FindNPCAndCasting);
            // The first part and the float-parsed second part are passed on when clicked, so the
            // float is parsed only at click time.
            string[] arr = obj.Param.SplitTrim("|");
            item.SetCasting(obj.ObjectiveCompleteBrief);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickNPCCasting(npcID, questData.SourceID, arr[0], float.Parse(arr[1]));
                Hide();
            };
            count++;
        }

        if (findList.Count > 0)
        {
            var questData = findList[0];
            var item = GetMapTalkItem();
            var obj = questData.Data.ObjectiveList.Find(a => a.TriggerType == ObjectiveTriggerType.FindAreaNPC);
            item.SetGuardWait(obj.ObjectiveCompleteBrief);
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                zoneContent.OnClickFindNPC(npcID, questData.SourceID, obj.ObjectiveCompleteText);
                Hide();
            };
            count++;
        }

        if (talkList.Count > 0)
        {
            var item = GetMapTalkItem();
            item.SetDialog();
            UIEventListener.Get(item.gameObject).onClick = g =>
            {
                // A random line is picked on each click.
                zoneContent.OnClickNPCDialogue(npcID, talkList.Random());
                Hide();
            };
        }
        count += talkList.Count > 0 ? 1 : 0;

        // Auto-selection rules, tried in order: a campaign together with other options clicks the
        // first campaign; a lone campaign shows the menu; a lone dialogue option is clicked; no
        // options hides; one completable or one acceptable quest plus dialogue clicks the first
        // spawned item; one entry in allItems clicks it. For example, one acceptable quest and a
        // transport give count 2 and allItems 1, so the quest is clicked.
        if (campaignList.Count > 0 && count > 1)
        {
            var test = items.FirstOrDefault();
            if(test != null)
            {
                // Invokes the stored onClick directly, which runs the option's zone handler and
                // then Hide.
                test.GetComponent<UIEventListener>().onClick(test.gameObject);
            }

            // Hide in the clicked handler has already disabled the colliders and started Out;
            // deactivating here ends that coroutine before its wait finishes.
            _thisGO.SetActive(false);
            return true;
        }
        else if (campaignList.Count == 1 && count == 1)
        {
        }
        else if (count == 1 && talkList.Count > 0)
        {
            var test = ItemList.FirstOrDefault();
            if (test != null)
            {
                test.GetComponent<UIEventListener>().onClick(test.gameObject);
            }

            _thisGO.SetActive(false);
            return true;
        }
        else if (count == 0)
        {
            _thisGO.SetActive(false);
            return true;
        }
        else if (completeList.Count == 1 && talkList.Count > 0 && count == 2)
        {
            var test = ItemList.FirstOrDefault();
            if (test != null)
            {
                test.GetComponent<UIEventListener>().onClick(test.gameObject);
            }

            _thisGO.SetActive(false);
            return true;
        }
        else if (canAcceptList.Count == 1 && talkList.Count > 0 && count == 2)
        {
            var test = ItemList.FirstOrDefault();
            if (test != null)
            {
                test.GetComponent<UIEventListener>().onClick(test.gameObject);
            }

            _thisGO.SetActive(false);
            return true;
        }
        else if (allItems.Count == 1)
        {
            var test = allItems.FirstOrDefault();
            if (test != null)
            {
                test.GetComponent<UIEventListener>().onClick(test.gameObject);
            }

            _thisGO.SetActive(false);
            return true;
        }


        LblName.text = title;
        LblContent.text = name;

        // Moving TableEndItem out and back in makes it the last child again, after the items just
        // spawned.
        TableEndItem.parent = null;
        TableEndItem.parent = TableContent;
        var table = TableContent.GetComponent<UITable>();
        table.repositionNow = true;
        table.Reposition();
        // Height grows by 86 per counted option from a base of 194; three options give 194 + 258 =
        // 452.
        Cllider.size = new Vector3(546, 194 + 86*count);
        _Animator.CrossFade("In", 0);
        // Stops a pending HideContent, so reopening during the fade does not deactivate the panel
        // two seconds later.
        StopCoroutine("HideContent");
        return true;
    }

    private MapTalkItem GetMapTalkItem()
    {
        // Each call creates a new MapTalkItem instance, tracks it in ItemList and parents it under
        // TableContent with a reset local transform.
        var item = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapTalkItem", 0f, 0f, 0f).GetComponent<MapTalkItem>();

        ItemList.Add(item);

        item.transform.parent = TableContent;
        item.transform.localPosition = Vector3.zero;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        return item;
    }

    private void OnClickHide(GameObject go)
    {
        Hide();
    }

    private void Hide()
    {
        StartCoroutine("HideContent");
    }

    IEnumerator HideContent()
    {
        // Colliders are disabled first so no option can be clicked during Out.
        _Colliders = transform.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < _Colliders.Length; i++)
        {
            _Colliders[i].enabled = false;
        }
        _Animator.CrossFade("Out", 0);
        // Deactivation waits two seconds after Out starts.
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
