/*
 * Chooses and plays speech for the map units of a zone. CheckDialog reads the zone's latest
 * campaign history and fills dialogList with the campaign dialogs for a win, a loss or a
 * not-yet-challenged state. PlayTalk then shows each entry over a unit, chaining through the
 * yieldTotalk coroutine every 4 seconds until the list is empty. Talk picks a random unit to play
 * a greeting or self-talk sound; isTalk blocks new talk until a coroutine resets it, and the
 * static listTalked keeps each mob and sound pair from repeating. yieldTotalk is started on the
 * ZoneContent passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class MapTalkController
{
    ZoneContent _zoneContent;
    public int lastSoundID;
    /// <summary>
    /// Static, so the record of played sounds is shared by all instances, and each new controller
    /// replaces it with an empty list.
    /// </summary>
    static List<string> listTalked;
    List<string> listDialog;
    SoundManager soundManager;
    bool isTalk;
    bool hasDialog;
    List<MapDialog> dialogList;
    public MapTalkController(ZoneContent controller)
    {
        listDialog = new List<string>();
        listTalked = new List<string>();
        _zoneContent = controller;
        soundManager = SoundManager.Instance;
    }
    public void CheckToTalk()
    {
        if (hasDialog)
            return;
    }
    void Talk()
    {
        if (isTalk)
            return;
        // A result of 0 takes the greeting branch; any other value takes the self-talk branch.
        var rnd = MathHelper.GetRandom(0, 1);
        var list = _zoneContent.UnitList;
        if (rnd == 0)//被动交互语音
        {
            var mobs = list.FindAll(t => t.HasGreeting == true);
            if (mobs.Count == 0)
                return;
            MapUnit from = mobs.Random();
            MobSource fromMob = from.MobData;

            var mobList = fromMob.MobSoundList.Where(t => t.Type == SoundTriggerType.Greeting).ToList();
            if (mobList == null || mobList.Count == 0)
                return;
            // The greeting entry names the addressed mob, and the exchange only goes ahead if a
            // unit of that mob is present in this zone.
            int toMob = mobList.Random().ToMobID;
            MapUnit to = list.Find(t => t.MobID == toMob);
            if (to != null)
            {
                int soundID = MobHelper.GetSound(fromMob, SoundTriggerType.AboutOther, new List<int>() { toMob });
                if (soundID > 0)
                {
                    // Keys join mob and sound IDs, so mob 12 with sound 305 gives "12_305", and
                    // each pair plays at most once until listTalked is replaced.
                    if (listTalked.Contains(fromMob.MobID + "_" + soundID))
                        return;
                    // Set before the bubble is shown, so later Talk calls return early until
                    // TalkFinished or TalkToReplay clears it.
                    isTalk = true;
                    from.ShowAudioBubble(1);
                    listTalked.Add(fromMob.MobID + "_" + soundID);
                    lastSoundID = soundID;
                }
            }
        }
        else//主动交互语音
        {
            MapUnit from = list.Random();
            int fromMobID = from.MobID;
            // Looks the mob data up by ID instead of reading from.MobData as the greeting branch
            // does.
            var fromMob = SourceCache<MobSource>.GetSource(fromMobID);
            int soundID = MobHelper.GetSound(fromMob, SoundTriggerType.TalkToSelf);
            if (soundID > 0)
            {
                if (listTalked.Contains(fromMobID + "_" + soundID))
                    return;
                isTalk = true;
                from.ShowAudioBubble(2);
                listTalked.Add(fromMobID + "_" + soundID);
                lastSoundID = soundID;
            }
        }

    }

    System.Collections.IEnumerator TalkToReplay(float seconds, MapUnit unit, int toMob)
    {
        yield return new UnityEngine.WaitForSeconds(seconds);
        // Asks the addressed unit for an AboutSelf reply about toMob; when there is none, the
        // exchange ends here and isTalk is cleared.
        int soundID = MobHelper.GetSound(unit.MobData, SoundTriggerType.AboutSelf, new List<int>() { toMob });
        if (soundID > 0)
        {
            unit.ShowAudioBubble(2);
            lastSoundID = soundID;
        }
        else
        {
            isTalk = false;
        }
    }

    System.Collections.IEnumerator TalkFinished(float seconds)
    {
        yield return new UnityEngine.WaitForSeconds(seconds);
        isTalk = false;
    }

    System.Collections.IEnumerator yieldToResponse(float sec, MapUnit unit)
    {
        yield return new UnityEngine.WaitForSeconds(sec);
    }


    /// <summary>
    /// 战斗之前检查有没有对话
    /// </summary>
    public void CheckDialog()
    {
        var historyList = CampaignHelper.GetCampaignHistoryByZone(LocalCache.CacheZoneID);   //通关存储历史,获取地图服内通关历史信息
        CampaignSource campaignSource = null;
        if (historyList != null && historyList.Count > 0)
        {
            // Only the most recent history entry decides which dialog applies.
            var last = historyList.LastOrDefault();
            if (last != null)
            {
                campaignSource = SourceCache<CampaignSource>.GetSource(last.CampaignID);
                if (last.WinTimes > 0) //通关次数,打胜过
                {
                    //胜利对话

                    var sources = _getCampaignDialogByType(campaignSource, MapDialogType.Win);
                    // A won campaign uses its Win dialogs. If it has none, the next campaign found
                    // in HashNextCampaigns supplies its not-yet-challenged dialogs; if no next
                    // campaign is mapped, dialogList keeps its previous contents.
                    if (sources.Count > 0)
                    {
                        dialogList = sources;
                    }
                    else if (LocalCache.HashNextCampaigns.ContainsKey(last.CampaignID))   //查看下个关卡是否已经解锁
                    {
                        int id = LocalCache.HashNextCampaigns[last.CampaignID];
                        campaignSource = SourceCache<CampaignSource>.GetSource(id);
                        dialogList = _getCampaignDialogByType(campaignSource, MapDialogType.UnChallange); //该关卡尚未挑战对话
                    }
                }
                else   //尚未打胜过
                {
                    // The campaign is recorded but never won, so the loss dialogs apply.
                    dialogList = _getCampaignDialogByType(campaignSource, MapDialogType.Fail);  //失败对话
                }
            }
        }
        else   //未有历史记录
        {
            // With no history, the zone's default campaign supplies the not-yet-challenged
            // dialogs.
            campaignSource = SourceCache<CampaignSource>.GetSource(_zoneContent.DefaultCampaign);
            dialogList = _getCampaignDialogByType(campaignSource, MapDialogType.UnChallange); //该关卡尚未挑战对话
        }

        if (dialogList == null || dialogList.Count == 0)
            return;

        // hasDialog is only raised here; PlayTalk lowers it once the list has been drained.
        hasDialog = true;
    }

    public void PlayTalk()
    {

        if (dialogList != null && dialogList.Count > 0)
        {
            var item = dialogList.Get(0);

            MapUnit unit = null;
            // Position is one-based, so 3 selects UnitList[2], while 0 or a negative value falls
            // back to the first unit.
            if (item.Position > 0) //找到这个对话的对象
            {
                unit = _zoneContent.UnitList[item.Position - 1];
            }
            else       //如果没有手动填写角色,使用第一个地图角色
            {
                unit = _zoneContent.UnitList[0];
            }
            _zoneContent.StartCoroutine(yieldTotalk(unit, item.Talk));

            // The head is removed now, but the coroutine's next PlayTalk call runs 4 seconds
            // later, so that call sees the following entry.
            dialogList.RemoveAt(0);
        }
        else
        {
            hasDialog = false;
        }
    }
    /// <summary>
    /// 播放关卡对话
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    System.Collections.IEnumerator yieldTotalk(MapUnit unit,string text=null)
    {
        unit.ShowText(text);
        // Each line stays up for 4 seconds before the next one is shown; the chain ends when
        // PlayTalk finds the list empty.
        yield return new UnityEngine.WaitForSeconds(4);
        PlayTalk();
    }

    /// <summary>
    /// 根据事件类型获取对话
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    List<MapDialog> _getCampaignDialogByType(CampaignSource source,MapDialogType type)
    {
        // Always returns a new list, empty for a null source, with matches kept in the source's
        // DialogList order.
        List<MapDialog> result = new List<MapDialog>();
        if (source == null)
            return result;

        var n = source.DialogList.Count;
        for (int i = 0; i < n; i++)
        {
            var item = source.DialogList[i];
            if (item.Type == type)
            {
                result.Add(item);
            }
        }
        return result;
    }
}
