/*
 * Drives the town's guide markers. Before all stories finish, Update refreshes on a half-second
 * timer; after that it refreshes only when BattleCache sets NeedUpdateGuid. Each refresh collects
 * active NPC quest controllers and item direction tags and passes a shared hasDirection flag
 * through their calls. It then tries the local secret-land item, then teleporters to other maps.
 * As a last fallback it shows an exit rectangle anchored under a named UI object. If that object
 * is missing, needFindExit makes Update retry the placement every frame.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class DirectionControl : MonoBehaviour
    {
        private float cdTime;
        private List<NPCQuestController> listNPC;
        private List<DirectionTagControl> listItem;
        /// <summary>
        /// Passed to the off-screen arrow placement and used for the fallback arrow position. Start
        /// sets it to 667.
        /// </summary>
        private float halfHeight;
        private float curTime;
        /// <summary>
        /// Stays false until StoryManager reports all stories finished. Until then Update polls
        /// every 0.5 seconds and the exit rectangle is never shown.
        /// </summary>
        private bool firstLoaded;
        private TownSource townSource;
        private Transform transExclamation;
        public Transform tranAnchorExit;
        /// <summary>
        /// When false, the exit rectangle is still parented and positioned but kept inactive.
        /// </summary>
        public bool TransAnchorExitEnable = true;
        /// <summary>
        /// Teleporter cached for lastMapIndex by CreateExitDirection. It is recomputed only when
        /// the current map index changes, and the starting -1 forces the first lookup.
        /// </summary>
        private Transform teleCache;
        private int lastMapIndex;
        private Transform tranDirectionExit;
        private Vector3 vecExitPos;
        private Vector3 vecExitEuler;
        /// <summary>
        /// Set when the exit rectangle's parent object cannot be found yet. Update then retries the
        /// placement every frame.
        /// </summary>
        private bool needFindExit;

        private void Start()
        {
            listNPC = new List<NPCQuestController>();
            listItem = new List<DirectionTagControl>();
            cdTime = 1f;
            halfHeight = 667f;
            // With halfHeight 667 this is (0, -467, 0), the fallback arrow position. The euler
            // value turns that arrow 180 degrees.
            vecExitPos = new Vector3(0f, -halfHeight + 200f, 0f);
            vecExitEuler = new Vector3(0f, 0f, 180f);
            // The exit rectangle is created once and hidden here. CreateExitRectangle parents it
            // later.
            tranAnchorExit = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIRectangle, new Vector3(0, 0, 0));
            tranAnchorExit.gameObject.SetActive(false);

            lastMapIndex = -1;
            needFindExit = false;
            firstLoaded = false;

            if (BattleCache.GetInstance().TownInfo != null)
            {
                // townSource stays null without TownInfo, which makes every UpdateGuid call return
                // at once.
                townSource = SourceCache<TownSource>.GetSource(BattleCache.GetInstance().TownInfo.TownID);
            }
            DirectionManager.AutoRenewDirection();
        }

        private void Update()
        {
            // The tick that finds all stories finished still runs UpdateGuid, now with firstLoaded
            // set, so that refresh may already show the exit.
            if (!firstLoaded)
            {
                curTime += Time.deltaTime;
                if (curTime >= 0.5f)
                {
                    curTime = 0f;
                    if (StoryManager.Instance.CheckAllStoryFinish())
                    {
                        firstLoaded = true;
                    }
                    UpdateGuid();
                }
            }
            else
            {
                // After the first load, a refresh runs only when NeedUpdateGuid is set, while the
                // exit placement retry runs every frame.
                if (BattleCache.GetInstance().NeedUpdateGuid && StoryManager.Instance.CheckAllStoryFinish())
                {
                    UpdateGuid();
                }
                NeedFindExit();
            }
        }

        /// <summary>
        /// Rebuilds the guide markers in priority order: NPCs in this map, item tags, the local
        /// secret-land item, teleporters toward other maps, and finally the exit rectangle when
        /// nothing else claimed a direction.
        /// </summary>
        private void UpdateGuid()
        {
            if (townSource == null)
            {
                return;
            }

            // These early returns leave NeedUpdateGuid set, so a flagged refresh is tried again on
            // later frames until the screen state allows it.
            if (!BattleHelper.IsShowNGUI())
            {
                return;
            }

            if (BattleCache.GetInstance().BlackScreen)
            {
                return;
            }

            if (!BattleCache.GetInstance().IsTownPointerActive)
            {
                return;
            }

            GetNPCList();
            if (DirectionManager.HasNoDirectGuide())
            {
                if (tranAnchorExit != null)
                {
                    tranAnchorExit.gameObject.SetActive(false);
                }
                BattleCache.GetInstance().NeedUpdateGuid = false;
                return;
            }
            // hasDirection goes into each controller's call and comes back updated, so later calls
            // see whether an earlier one already made a direction.
            bool hasDirection = false;

            int count = listNPC.Count;
            for (int i = 0; i < count; i++)
            {
                hasDirection = listNPC[i].CreateDirection(hasDirection);
            }

            count = listItem.Count;
            for (int i = 0; i < count; i++)
            {
                hasDirection = listItem[i].CreateNPCDirection(hasDirection);
            }

            bool isInQuest = QuestHelper.IsTownSecretLandInQuestTarget(townSource.TownID);
            // hasGuide becomes true when any SecretLand guide points to a secret land whose TownID
            // is this town.
            bool hasGuide = false;
            List<QuestGuide> questGuidList = DirectionManager.GetGuideList();
            count = questGuidList.Count;
            for (int i = 0; i < count; i++)
            {
                if (questGuidList[i].Type == QuestGuideType.SecretLand)
                {
                    SecretLandSource source = SourceCache<SecretLandSource>.GetSource(questGuidList[i].SourceID);
                    if (source.TownID == townSource.TownID)
                    {
                        hasGuide = true;
                        break;
                    }
                }
            }

            // Handles only the first item that can explore for a secret land; the loop breaks
            // after it. Its direction shows only when no direction exists yet and a matching guide
            // does. Taking the direction clears hasGuide, so OtherMapDirection will not also mark
            // a secret-land teleporter.
            List<BaseController> listItemController = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item);
            if (listItemController != null)
            {
                ItemExploreController item = null;
                for (int i = 0; i < listItemController.Count; i++)
                {
                    item = listItemController[i] as ItemExploreController;
                    if (item != null && item.CheckExplore(ExploreType.GetSecretLand))
                    {
                        DirectionTagControl d = item.GetComponent<DirectionTagControl>();
                        if (hasDirection || !hasGuide)
                        {
                            d.DisposeDirection();
                        }
                        else
                        {
                            d.CreateDirection();
                            hasGuide = false;
                            hasDirection = true;
                        }

                        // The exclamation effect is created once under that item while the town's
                        // secret land is a quest target, and destroyed when it is not.
                        if (isInQuest)
                        {
                            if (transExclamation == null)
                            {
                                transExclamation = EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Battle/Common/Effect/mark_exclamationadd_zi", 0, -1, 1f, item.transform, false);
                                if (transExclamation != null)
                                {
                                    transExclamation.localPosition = new Vector3(0f, 3.4f, -0.5f);
                                }
                            }
                        }
                        else
                        {
                            if (transExclamation != null)
                            {
                                EffectFactory.DestroyEffect(transExclamation);
                                transExclamation = null;
                            }
                        }
                        break;
                    }
                }
            }

            // The exit rectangle is the final fallback. It needs no direction from any earlier
            // step, a created gamer and a finished first load.
            hasDirection = OtherMapDirection(hasGuide, hasDirection);
            if (!hasDirection && LocalCache.Gamer.HasCreated && firstLoaded)
            {
                CreateExitRectangle();
            }
            else
            {
                if (tranAnchorExit != null)
                {
                    tranAnchorExit.gameObject.SetActive(false);
                }
            }

            BattleCache.GetInstance().NeedUpdateGuid = false;
        }

        private void NeedFindExit()
        {
            if (needFindExit)
            {
                CreateExitRectangle();
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch. One holds active NPCQuestController units from the
        /// Neutral category. The other holds the direction tags on active ItemInterfaceController
        /// units from the Item category, each tag given its item's NpcID. Items without a
        /// DirectionTagControl are skipped.
        /// </summary>
        private void GetNPCList()
        {
            listNPC.Clear();
            List<BaseController> listNPCTmp = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral);
            listNPCTmp.ForEach(
                delegate (BaseController a)
                {
                    if (a is NPCQuestController)
                    {
                        if (a.gameObject.activeSelf)
                        {
                            listNPC.Add(a as NPCQuestController);
                        }
                    }
                });

            listItem.Clear();
            listNPCTmp = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item);
            listNPCTmp.ForEach(
                delegate (BaseController a)
                {
                    if (a is ItemInterfaceController)
                    {
                        if (a.gameObject.activeSelf)
                        {
                            ItemInterfaceController item = a as ItemInterfaceController;
                            DirectionTagControl d = a.GetComponent<DirectionTagControl>();
                            if (d != null)
                            {
                                d.NpcID = item.NpcID;
                                listItem.Add(d);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Clears all teleporter directions, then returns at once if a direction already exists.
        /// Otherwise each guided NPC whose map is known (not -1) and differs from the current map
        /// gets a teleporter marker, so several NPCs can mark several teleporters. Only when none
        /// did and hasSecret is set does it look for a secret-land item entry.
        /// </summary>
        private bool OtherMapDirection(bool hasSecret, bool hasDirection)
        {
            // clear last;
            BattleManager.ClearAllTelepporterDirection();

            if (hasDirection)
            {
                return hasDirection;
            }
            if (StoryPreManager.DictNpcToMap == null)
            {
                return hasDirection;
            }
            // npc first
            foreach (var pair in StoryPreManager.DictNpcToMap)
            {
                if (DirectionManager.IsNPCGuiding(pair.Key))
                {
                    int destMapIndex = pair.Value;
                    // the npc is not in the map now
                    if (BattleCache.GetInstance().curMapIndex != destMapIndex && destMapIndex != -1)
                    {
                        destMapIndex = GetNpcCurrentInMap(pair.Key, destMapIndex);
                        CreateTeleporterDirection(destMapIndex);
                        hasDirection = true;
                    }
                }
            }

            // second, check if can go to the map that secret land has
            if (hasDirection)
            {
                return hasDirection;
            }

            if (hasSecret)
            {
                foreach (var pair in StoryPreManager.DictItemToMap)
                {
                    // Keys are split on '|' with the item type first. A first part of "0" is
                    // skipped; any other is parsed with int.Parse, which throws FormatException if
                    // it is not numeric.
                    var tmps = pair.Key.Split('|');
                    if (tmps[0] == "0")
                    {
                        continue;
                    }
                    else
                    {
                        BattleItemType type = (BattleItemType)int.Parse(tmps[0]);
                        if (type == BattleItemType.SecretLand)
                        {
                            // The first SecretLand entry decides. The loop stops there even when
                            // its map index is -1 and no marker is made.
                            int destMapIndex = pair.Value;
                            if (destMapIndex != -1)
                            {
                                CreateTeleporterDirection(destMapIndex);
                                hasDirection = true;
                            }
                            break;
                        }
                    }
                }
            }

            return hasDirection;
        }

        /// <summary>
        /// Marks the teleporter leading toward the given map, unless that map is the current one. A
        /// DirectionTagControl is added when missing, and its map index is taken from the
        /// teleporter itself.
        /// </summary>
        private void CreateTeleporterDirection(int mapIndex)
        {
            if (mapIndex == BattleCache.GetInstance().curMapIndex)
            {
                return;
            }
            TeleporterClickController tele = BattleHelper.GetTeleporter(mapIndex, 0);
            if (tele != null)
            {
                DirectionTagControl direction = tele.GetComponent<DirectionTagControl>();
                if (direction == null)
                {
                    direction = tele.gameObject.AddComponent<DirectionTagControl>();
                }
                direction.SetMapIndex(tele.MapIndex);
                direction.CreateDirection();
            }
        }

        /// <summary>
        /// Finds which map the NPC is in now. The map of its shown-NPC tag wins, then the map
        /// holding its unit, otherwise the stored map. With oldMapIndex 3, a tag lookup of -1 and a
        /// unit lookup of 5, the result is 5.
        /// </summary>
        private int GetNpcCurrentInMap(int npcid, int oldMapIndex)
        {
            int newMapIndex = oldMapIndex;

            string tag = StoryPreManager.DictNpcToTag[npcid];
            int tmpMapIndex = StoryPreManager.GetMapIndexByShowNPC(tag);
            if (tmpMapIndex != -1)
            {
                newMapIndex = tmpMapIndex;
            }
            else
            {
                tmpMapIndex = StoryPreManager.GetMapIndexByUnit(npcid);
                if (tmpMapIndex != -1)
                {
                    newMapIndex = tmpMapIndex;
                }
            }

            return newMapIndex;
        }

        /// <summary>
        /// Does nothing while the rectangle is already shown. On first use it parents the rectangle
        /// under the object named Btn_Return_Area at a fixed local offset. If that object does not
        /// exist yet, needFindExit makes Update call this again each frame.
        /// </summary>
        private void CreateExitRectangle()
        {
            if (!tranAnchorExit.gameObject.activeSelf)
            {
                if (tranAnchorExit.parent == null)
                {
                    GameObject tmpGo = GameObject.Find("Btn_Return_Area");
                    if (tmpGo == null)
                    {
                        needFindExit = true;
                        return;
                    }
                    needFindExit = false;
                    tranAnchorExit.parent = tmpGo.transform;
                    tranAnchorExit.localPosition = new Vector3(112.26f, -14.25f, 0f);
                    tranAnchorExit.localScale = Vector3.one;
                }
                tranAnchorExit.gameObject.SetActive(TransAnchorExitEnable);
            }
        }

        /// <summary>
        /// On a map change it clears the cached teleporter and searches again only when the new map
        /// is flagged NoExit. A teleporter on screen gets the rectangle placed two world units
        /// above it and the arrow hidden. An off-screen teleporter gets the arrow placed through
        /// SetHeroAnchorDirectionPos. With no teleporter cached, the arrow sits at vecExitPos
        /// turned 180 degrees.
        /// </summary>
        private void CreateExitDirection()
        {
            if (BattleCache.GetInstance().curMapIndex != lastMapIndex)
            {
                teleCache = null;
                lastMapIndex = BattleCache.GetInstance().curMapIndex;

                List<BattleMap> battleMapList = BattleCache.GetInstance().CurrentBattleSource.BattleMapList;
                if (battleMapList[lastMapIndex].NoExit)
                {
                    teleCache = GetTeleporter(lastMapIndex);
                    if (teleCache == null)
                    {
                        tranAnchorExit.gameObject.SetActive(false);
                        if (tranDirectionExit != null)
                        {
                            tranDirectionExit.gameObject.SetActive(false);
                        }
                    }
                }
            }

            if (teleCache != null)
            {
                if (BattleHelper.CheckInScreen(teleCache.position, 0, 200))
                {
                    Vector3 pos = teleCache.position;
                    pos.y += 2;
                    tranAnchorExit.position = BattleUIHelper.GetUIPosByWorld(pos);
                    tranAnchorExit.gameObject.SetActive(TransAnchorExitEnable);
                    if (tranDirectionExit == null)
                    {
                        tranDirectionExit = BattleUIFactory.CreateBattleUI(BattleUIEnum.Direction, Vector3.zero);
                    }
                    tranDirectionExit.gameObject.SetActive(false);
                }
                else
                {
                    if (tranDirectionExit == null)
                    {
                        tranDirectionExit = BattleUIFactory.CreateBattleUI(BattleUIEnum.Direction, Vector3.zero);
                    }
                    BattleHelper.SetHeroAnchorDirectionPos(teleCache.position, tranDirectionExit, halfHeight);
                    tranAnchorExit.gameObject.SetActive(false);
                    tranDirectionExit.gameObject.SetActive(true);
                }
                
            }
            else
            {
                if (tranDirectionExit == null)
                {
                    tranDirectionExit = BattleUIFactory.CreateBattleUI(BattleUIEnum.Direction, Vector3.zero);
                }
                tranAnchorExit.gameObject.SetActive(false);
                tranDirectionExit.gameObject.SetActive(true);
                tranDirectionExit.localPosition = vecExitPos;
                tranDirectionExit.localEulerAngles = vecExitEuler;
            }
        }

        /// <summary>
        /// Depth-first search over the teleporters leaving a map. It returns the first one whose
        /// destination has an exit; otherwise it searches onward from each NoExit destination in
        /// list order. It returns null when teleporters are inactive, the map has no entry, or no
        /// path reaches a map with an exit.
        /// </summary>
        private Transform GetTeleporter(int index)
        {
            if (!BattleCache.GetInstance().TeleporterActive)
            {
                return null;
            }
            Transform trans = null;
            if (!BattleCache.GetInstance().DicMapIndexToTeleporterTo.ContainsKey(index))
            {
                return trans;
            }
            List<TeleporterClickController> list = BattleCache.GetInstance().DicMapIndexToTeleporterTo[index];
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (!BattleCache.GetInstance().CurrentBattleSource.BattleMapList[list[i].ToMapIndex].NoExit)
                {
                    return list[i].transform;
                }
                else
                {
                    trans = GetTeleporter(list[i].ToMapIndex);
                    if (trans != null)
                    {
                        return trans;
                    }
                }
            }
            return trans;
        }
    }
}
