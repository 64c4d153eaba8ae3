/*
 * Drives a quest NPC's head icon and its guide markers. Reset creates a hidden anchor point, loads
 * the NPC's quest condition and builds the talk list. RefreshQuest then passes these to
 * BattleQuestHelper.GetSpecialTalk, which can create or replace headIconTag. Each Move keeps the
 * head icon on the NPC's head and updates the markers, and it refreshes the quest when
 * ChangeQuestStatus has flagged a change. If the NPC is on the current map, the markers are an
 * anchor point above its head or an edge arrow when it is off screen. Otherwise they point at a
 * teleporter found by GetTeleporter that leads toward the NPC's map.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using System.Collections.Generic;
    using UnityEngine;
    using System;

    public class NPCQuestController : NPCExploreController
    {
        public int NpcID;

        /// <summary>
        /// Quest icon over the NPC, filled through GetSpecialTalk by ref. It is destroyed on
        /// disable.
        /// </summary>
        private Transform headIconTag;
        private UISprite headSprite;
        /// <summary>
        /// Off-screen arrow. It exists only while CreateDirection or CreateGetQuestDirection has
        /// asked for guidance.
        /// </summary>
        private Transform directionTran;
        private Transform transAnchorPoint;

        /// <summary>
        /// Half-height value passed to SetHeroAnchorDirectionPos when placing the arrow. Reset sets
        /// it to 667.
        /// </summary>
        private float halfHeight;

        /// <summary>
        /// Teleporter the markers currently point at when the NPC is on another map.
        /// </summary>
        private TeleporterClickController teleCache;
        /// <summary>
        /// Teleporter whose shown-direction flag this NPC set. DisposeTeleportor clears that flag
        /// through this reference.
        /// </summary>
        private TeleporterClickController teleLast;
        /// <summary>
        /// Map index recorded when teleCache was last looked up again after a map change.
        /// </summary>
        private int lastMapIndex;

		protected List<BattleTalkModel> ListBattleTalk;
		protected int specailTalkAmount;
		protected int specailTalkTriggerAmount;

        /// <summary>
        /// Set by ChangeQuestStatus. The next Move calls RefreshQuest once OpenTalk is false.
        /// </summary>
        protected bool UpdateTalk;
        protected bool OpenTalk;
        protected bool CloseTalk;
        protected bool WaitServerRequest;

        protected string LoadedCondition;

        public override void Reset()
        {
            base.Reset();
            this.halfHeight = 667;

			// The anchor point is created 2 units above the head and stays hidden until
			// SetDirection shows it.
			Vector3 pos = this.roleHpFloatUp.head.position;
			pos.y += 2;
            this.transAnchorPoint = BattleUIFactory.CreateBattleUI(BattleUIEnum.AnchorPoint, pos, string.Empty, 0, 0, null, null);
            this.transAnchorPoint.gameObject.SetActive(false);

            // RefreshQuest returns early while this list is null, so calls from OnEnable before
            // Reset do nothing.
            this.ListBattleTalk = new List<BattleTalkModel>();

            this.LoadedCondition = BattleQuestHelper.Load(this.NpcID);

            this.RefreshQuest();
        }

        public override void SetExplore(int exploreID,params string[] paras)
        {
            // Explore data is left unchanged while a talk is open.
            if (this.OpenTalk)
            {
                return;
            }
            base.SetExplore(exploreID, paras);
            this.RefreshQuest();
        }

        /// <summary>
        /// Marks the quest talk as changed so the next Move refreshes it, and ends the wait for a
        /// server reply.
        /// </summary>
        public void ChangeQuestStatus()
        {
            this.UpdateTalk = true;
            this.WaitServerRequest = false;
            this.CreateTeamAfter();
        }

        private void CreateTeamAfter()
        {
            // Runs once: when the NPC offers a GetQuest explore and the CreateTeamAfter flag is
            // set, it starts the matching story under condition "10" and then clears the flag.
            if (CheckExplore(ExploreType.GetQuest)&&BattleCache.GetInstance().CreateTeamAfter)
            {
                StoryPreData data = StoryPreManager.GetStoryPreDataByCondition(MobModel.mobID, MobModel.unitTag, Category, 10.ToString());
                if (data != null)
                {
                    StoryManager.Instance.StartNewStory(data.ListDialogue);
                }

                BattleCache.GetInstance().CreateTeamAfter = false;
            }
        }

        /// <summary>
        /// Returns true when a guide marker is in use. If hasDirection is true, this NPC drops its
        /// own arrow and still returns true.
        /// </summary>
        public bool CreateDirection(bool hasDirection)
        {
            if (hasDirection)
            {
                if (this.directionTran != null)
                {
                    this.DisposeTran();
                }
                return true;
            }
            if (NpcID > 0)
            {
                // && binds tighter than ||, so the NPC guides either after team creation if
                // DirectionManager marks it, or before creation if it offers a CreateTeam explore.
                if(LocalCache.Gamer.HasCreated&&DirectionManager.IsNPCGuiding(NpcID)||!LocalCache.Gamer.HasCreated&&listExplore.Has(a=>a.Type==ExploreType.CreateTeam))
                {
                    if (this.directionTran == null)
                    {
                        this.CreateTran();
                    }
                    return true;
                }
                else
                {
                    if (this.directionTran != null)
                    {
                        this.DisposeTran();
                    }
                }
            }
            return false;
        }

        public bool CreateGetQuestDirection()
        {
            // Creates an arrow only when none exists and the NPC offers a GetQuest explore. An
            // existing arrow makes this return false.
            if (this.directionTran == null&&CheckExplore(ExploreType.GetQuest))
            {
                this.CreateTran();
                return true;
            }
            return false;
        }

        private void CreateTran()
        {
            // The arrow is created at the origin and moved into place by SetDirection right away.
            this.directionTran = BattleUIFactory.CreateBattleUI(BattleUIEnum.Direction,Vector3.zero, string.Empty, 0, 0, null, null);
            this.SetDirection();
        }

        private void DisposeTran()
        {
            // Removing the arrow also hides the anchor point and gives up any teleporter this NPC
            // flagged.
            BattleUIFactory.Dispose(this.directionTran);
            this.directionTran = null;
            this.DisposeAnchorPoint();
        }

        protected override void Move()
        {
            base.Move();

            if (this.headIconTag != null)
            {
                // The head icon is hidden during story scenes. Otherwise it is moved each turn to
                // the UI position of the NPC's head.
                if (GameControl.Instance.state == GameState.Story)
                {
                    if (this.headIconTag.gameObject.activeSelf)
                    {
                        this.headIconTag.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!this.headIconTag.gameObject.activeSelf)
                    {
                        this.headIconTag.gameObject.SetActive(true);
                    }
                    headIconTag.position = BattleUIHelper.GetUIPosByWorld(this.roleHpFloatUp.head.position);
                }
            }

            // Markers are not updated while the screen is black.
            if (!BattleCache.GetInstance().BlackScreen)
            {
                this.SetDirection();
            }

            if (this.UpdateTalk)
            {
                // Refreshing waits until the talk closes. The flag stays set, so the refresh
                // happens on a later Move.
                if (this.OpenTalk)
                {
                    return;
                }

                if (this.CloseTalk)
                {
                    this.CloseTalk = false;
                }

                this.RefreshQuest();
            }
        }

        private void OnDisable()
        {
            this.DestroyHeadIconTag();
            if (this.directionTran != null)
            {
                this.DisposeTran();
            }
        }

        private void OnEnable()
        {
            this.RefreshQuest();
        }

        private void RefreshQuest()
        {

            if (this.ListBattleTalk == null)
            {
                return;
            }
            // GetSpecialTalk fills ListBattleTalk and the special talk counts, and it can set
            // headIconTag through ref.
            BattleQuestHelper.GetSpecialTalk(this.MobModel.mobID, this.MobModel.unitTag, this.Category,
				ref this.specailTalkAmount, ref this.specailTalkTriggerAmount, 
				this.ListBattleTalk, this.NpcID, this.LoadedCondition, this.listExplore, this.gameObject, this.roleHpFloatUp.head, ref this.headIconTag,dictExploreIDToParams);
            this.UpdateTalk = false;

            // The head sprite is cached only once, and its name decides in SetDirection whether
            // the anchor point is shown.
            if (this.headIconTag != null && this.headSprite == null)
            {
                this.headSprite = headIconTag.GetComponentInChildren<UISprite>();
            }
        }

        protected void DestroyHeadIconTag()
        {
            if (this.headIconTag != null)
            {
                UnityEngine.Object.Destroy(this.headIconTag.gameObject);
                this.headIconTag = null;
            }
        }

        private void DisposeAnchorPoint()
        {
            this.DisposeTeleportor();
            if (this.transAnchorPoint != null && this.transAnchorPoint.gameObject.activeSelf)
            {
                this.transAnchorPoint.gameObject.SetActive(false);
            }
        }

        private void DisposeTeleportor()
        {
            this.teleCache = null;
            if (this.teleLast != null)
            {
                this.teleLast.SetShownDirection(false);
                this.teleLast = null;
            }
        }

        /// <summary>
        /// Nothing is shown without an arrow. When NGUI is hidden, both markers are hidden.
        /// </summary>
        private void SetDirection()
        {
            if (this.directionTran == null)
            {
                return;
            }
            if (!BattleHelper.IsShowNGUI())
            {
                if (this.directionTran.gameObject.activeSelf)
                {
                    this.directionTran.gameObject.SetActive(false);
                }
                if (this.transAnchorPoint.gameObject.activeSelf)
                {
                    this.transAnchorPoint.gameObject.SetActive(false);
                }
                return;
            }
            // A MapIndex of -1 is treated the same as being on the current map.
            if (BattleCache.GetInstance().curMapIndex == this.MapIndex || MapIndex == -1)
            {
                this.DisposeTeleportor();
                if (BattleHelper.CheckInScreen(this.myTransform.position))
                {
                    Vector3 pos = this.roleHpFloatUp.head.position;
                    pos.y += 4;
                    // On screen, the anchor point is shown 4 units above the head only for the
                    // "fight", "Copy" and "transfer" icons, and the arrow is hidden.
                    if (this.headSprite != null)
                    {
                        if (this.headSprite.spriteName == "fight" || this.headSprite.spriteName == "Copy" || this.headSprite.spriteName == "transfer")
                        {
                            this.transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(pos);
                            if (!this.transAnchorPoint.gameObject.activeSelf)
                            {
                                this.transAnchorPoint.gameObject.SetActive(true);
                            }
                        }
                    }
                    if (this.directionTran.gameObject.activeSelf)
                    {
                        this.directionTran.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Off screen, the arrow is placed toward the NPC and the anchor point is
                    // hidden.
                    BattleHelper.SetHeroAnchorDirectionPos(this.myTransform.position, this.directionTran, this.halfHeight);
                    if (!this.directionTran.gameObject.activeSelf)
                    {
                        this.directionTran.gameObject.SetActive(true);
                    }
                    if (this.transAnchorPoint.gameObject.activeSelf)
                    {
                        this.transAnchorPoint.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (this.teleCache == null)
                {
					// The NPC is on another map, so its markers point at a teleporter leading
					// toward that map. The lookup is repeated only when the current map differs
					// from lastMapIndex.
					this.teleCache = GetTeleporter(this.MapIndex, 0);
                }
                else if (BattleCache.GetInstance().curMapIndex != this.lastMapIndex)
                {
                    this.DisposeTeleportor();
					this.teleCache = GetTeleporter(this.MapIndex, 0);
                    lastMapIndex = BattleCache.GetInstance().curMapIndex;             
                }
                if (this.teleCache != null)
                {
                    // The shown-direction flag lets one NPC claim a teleporter. Only the NPC that
                    // set it, with teleLast equal to teleCache, moves the markers for it.
                    if (!this.teleCache.CheckShownDirection())
                    {
                        this.teleLast = this.teleCache;
                        this.teleCache.SetShownDirection(true);
                    }
                    if (this.teleLast == this.teleCache)
                    {
                        if (BattleHelper.CheckInScreen(this.teleCache.transform.position))
                        {
                            Vector3 pos = this.teleCache.transform.position;
                            pos.y += 2;
                            this.transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(pos);
                            if (!this.transAnchorPoint.gameObject.activeSelf)
                            {
                                this.transAnchorPoint.gameObject.SetActive(true);
                            }
                            if (this.directionTran.gameObject.activeSelf)
                            {
                                this.directionTran.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (this.transAnchorPoint.gameObject.activeSelf)
                            {
                                this.transAnchorPoint.gameObject.SetActive(false);
                            }
                            BattleHelper.SetHeroAnchorDirectionPos(this.teleCache.transform.position, this.directionTran, this.halfHeight);
                            if (!this.directionTran.gameObject.activeSelf)
                            {
                                this.directionTran.gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    // No route was found, so both markers are hidden.
                    if (this.transAnchorPoint.gameObject.activeSelf)
                    {
                        this.transAnchorPoint.gameObject.SetActive(false);
                    }
                    if (this.directionTran.gameObject.activeSelf)
                    {
                        this.directionTran.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Searches DicMapIndexToTeleporterFrom from the list for index and returns the first
        /// teleporter whose MapIndex is the current map. Otherwise it recurses on each entry's
        /// ToMapIndex. It returns null when teleporters are inactive, when the table is missing or
        /// when no entry matches.
        /// </summary>
        private TeleporterClickController GetTeleporter(int index, int depth)
        {
            if (!BattleCache.GetInstance().TeleporterActive)
            {
                return null;
            }
            if (BattleCache.GetInstance().DicMapIndexToTeleporterFrom == null)
            {
                return null;
            }
            // The top call enters with depth 1. At depth 4 the loop returns null at the first
            // entry that does not match, so at most four levels are searched.
            depth++;
            if (BattleCache.GetInstance().DicMapIndexToTeleporterFrom.ContainsKey(index))
            {
                TeleporterClickController tele = null;
                List<TeleporterClickController> list = BattleCache.GetInstance().DicMapIndexToTeleporterFrom[index];
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    if (list[i].MapIndex == BattleCache.GetInstance().curMapIndex)
                    {
                        return list[i];
                    }
                    if (depth >= 4)
                    {
                        return null;
                    }
                    tele = this.GetTeleporter(list[i].ToMapIndex, depth);
                    if (tele != null)
                    {
                        return tele;
                    }
                }
                return tele;
            }
            return null;
        }

        private void OnDestroy()
        {
            // The anchor point is destroyed here. DisposeTran then hides it only if it still
            // exists and releases the arrow and teleporter flag.
            if (this.transAnchorPoint != null)
            {
                UnityEngine.Object.Destroy(this.transAnchorPoint.gameObject);
                this.transAnchorPoint = null;
            }
            this.DisposeTran();
        }
    }
}
