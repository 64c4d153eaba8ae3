/*
 * Plays the story dialogue that comes before a zone, or goes straight to the zone map when the
 * zone has no drama NPC. Start loads the sources, places the pub background and builds the two
 * speaker models. StartTalk then shows one dialogue line per call and sets itself as the dialogue
 * box's NextTodo, so each click past a finished line pulls in the next one. When the index passes
 * the end of DramaDialogueList, the box is hidden and the zone map loads.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 进入区域前的剧情对话
/// </summary>
public class DramaController : MonoBehaviour
{
    public Transform DramaBG;
    public Transform NPCParent;
    public Transform PlayerParent;
    public DramaTalk Talk;

    private GameObject _npc;
    private GameObject _player;
    private int npcMobID;
    private int gamerMobID;
    private int _TalkIndex;

    void Start()
    {
        // A zero zone ID falls back to zone 1, so the zone lookup below always has an ID to read.
        if (LocalCache.CacheZoneID == 0)
        {
            LocalCache.CacheZoneID = 1;
        }
        SourceLoader.LoadSources(false, false);
        ZoneSource zone = SourceCache<ZoneSource>.GetSource(LocalCache.CacheZoneID);
        if (zone.DramaNPCID == 0)
        {
            LoadManager.LoadZoneMap(LocalCache.CacheZoneID, false);
            return;
        }

        GameObject background = AssetBundleLoader.getInstance().CreateGameObject("Region" + LocalCache.CacheZoneID + "/Pub/pub", 0f, 0f, 0f);
        background.transform.parent = DramaBG;
        background.transform.localScale = Vector3.one;
        background.transform.localPosition = Vector3.zero;

        npcMobID = zone.DramaNPCID;
        _npc = ModelHelper.CreateModel(zone.DramaNPCID, Vector3.zero, NPCParent, 0, 0);

        List<int> heroList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
        // The player model comes from the first hero slot of the normal formation. An empty slot,
        // which holds 0, falls back to hero 1.
        int heroID = heroList[0] != 0 ? heroList[0] : 1;
        int mobID = SourceCache<HeroSource>.GetSource(heroID).MobID;
        gamerMobID = mobID;
        _player = ModelHelper.CreateModel(mobID, Vector3.zero, PlayerParent, 0, 0);

        ModelHelper.SetModelOutline(_npc, false);
        ModelHelper.SetModelOutline(_player, false);
        StartTalk();
    }

    private void StartTalk()
    {
        ZoneSource zone = SourceCache<ZoneSource>.GetSource(LocalCache.CacheZoneID);
        // _TalkIndex counts the lines already shown. After three lines it is 3, so a list of three
        // ends the drama here.
        if (zone.DramaDialogueList.Count <= _TalkIndex)
        {
            Talk.gameObject.SetActive(false);
            LoadManager.LoadZoneMap(LocalCache.CacheZoneID, false);
            return;
        }

        DramaDialogue dialogue = zone.DramaDialogueList[_TalkIndex];
        _TalkIndex++;
        // Player lines pass left = true and show the player's head on the left. NPC lines use
        // npcMobID and go on the right.
        Talk.Refresh(dialogue.Text, dialogue.IsNPC ? npcMobID : gamerMobID, !dialogue.IsNPC);
        Talk.NextTodo = StartTalk;
    }
}
