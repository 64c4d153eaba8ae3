/*
 * Runs the main dungeon HUD. On Start it binds its Observer handlers to ClientNotifier, wires the
 * exit, invite, message, gamer and complete buttons, and creates the chat display. Initialize
 * supplies the dungeon and controller: it passes the controller to the sub-panels and sets the
 * name label, button layout and stored difficulty. Monster-change events rebuild the progress text
 * from MijingCache's current room, and invite-query events open the invite panel. Each Open*
 * method shows or hides one sub-panel, filling it from MijingCache.Instance.MijingInfo on open.
 * Exit always asks for confirmation first; guild boss mode then leaves through the controller, and
 * other modes open settlement.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingUIContent : MonoBehaviour
    {

        /// <summary>
        /// Parent under which Start creates the small chat display.
        /// </summary>
        public Transform transChatDailogShow;

        public MijingBossKillContent BossKillContent;

        public MijingUIGetReward GetRewardUI;
        public MijingPickCardContent PickCardContent;

        public MijingNoticeContent NoticeContent;

        // 结算面板
        public MijingResultContent ResultContent;
        
        public ButtonBase BtnExit;
        public ButtonBase btnComplete;


        public GameObject goTime;
        public UILabel MiJingNameLabel;
        public UILabel MiJingRoomNameLabel;
        public UILabel MijingProgressLabel;
        public MijingMyHeroContent MyHeroContent;
        public MijingTeamContent MyMijingTeamContent;
        //商店
        public MijingShopContent MijingShopContent;
        //换队长角色ui
        public ChangeLeaderHeroContent ChangeLeaderHeroContent;
        //地图
        public MijingMapContent MijingMapContent;

        public MijingPlayerContent mjPlayerContent;

        public InvitePlayerContent inviteContent;
        public Transform btnListTrans;
        public UIGrid gridButtons;
        
        public ButtonBase btnMessage;
        public ButtonBase btnGamer;
        public ButtonBase btnInvite;

        public UILabel txtCurGamerNum;

        /// <summary>
        /// Set only by Initialize; the guild boss exit confirmation calls LeaveMiJing on it, so
        /// Initialize must run before that path is confirmed.
        /// </summary>
        MijingController _controller;

        /// <summary>
        /// Assigned in Initialize. renewInvitedNum and ShowComplete check it for null, but
        /// RenewMiJingRoom and RenewRemainScore read it directly and need Initialize to have run.
        /// </summary>
        MiJing mMijing;
        /// <summary>
        /// First entry in the local gamer's display list whose MiJingID matches the dungeon, or
        /// null when none matches.
        /// </summary>
        MiJingDisplay mDisplay;

        void Start()
        {
            // Registers the Observer-tagged handlers below; OnDestroy unbinds them so events never
            // reach a destroyed component.
            ClientNotifier.GetInstance().Bind(this);

            #region 事件创建
            UIEventListener.Get(BtnExit.gameObject).onClick = OnExitClick;
            UIEventListener.Get(btnInvite.gameObject).onClick = OnInviteClick;

            UIEventListener.Get(btnMessage.gameObject).onClick = OnMessageClick;
            UIEventListener.Get(btnGamer.gameObject).onClick = OnGamerClick;
            // The complete button shares the exit handler, so finishing a run goes through the
            // same confirmation and settlement path.
            UIEventListener.Get(btnComplete.gameObject).onClick = OnExitClick;
            #endregion

            // Created once at start; the larger chat window is created separately and lazily by
            // ChatMijinWindow.
            UnityHelper.CreateContent<ChatController>(this, "UI/Components/Chat2/ChatDailogShow", transChatDailogShow);
            RenewHero();
        }
        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        private ChatController _chatMijinWindow = null;
        public ChatController ChatMijinWindow
        {
            get
            {
                // Built on first access under this object's parent and reused afterwards, so the
                // window is only instantiated when the message button is first clicked.
                if (_chatMijinWindow == null)
                {
                    _chatMijinWindow = UnityHelper.CreateContent<ChatController>(this, "UI/Components/Chat2/ChatMijinWindow", this.transform.parent);
                }

                return _chatMijinWindow;
            }
        }
		
        public void Initialize(MiJing mj, MijingController controller)
        {
            _controller = controller;

            // Each sub-panel gets the same controller before any of them is filled with data.
            ResultContent.SetController(controller);
            PickCardContent.SetController(controller);
            ChangeLeaderHeroContent.SetController(controller);
            MyHeroContent.SetController(controller);
            MijingMapContent.SetController(controller);

            mMijing = mj;
            mDisplay = LocalCache.Gamer.MiJingDisplayList.Find(t => t.MiJingID == mMijing.MiJingID);
            // In single non-treasure dungeons the current difficulty is stored at entry;
            // ShowComplete stores the raised value when the run ends.
            if (mMijing.Data.Mode == MiJingMode.Single && mMijing.Data.Type != MiJingType.Treasure)
            {
                MijingHelper.SetDifficulty(mMijing.MiJingID, mMijing.Difficulty);
            }

            MiJingNameLabel.text = mj.Data.Name;
            MyHeroContent.Initialize(mj);

			// Single mode hides the button list by scaling it to zero instead of deactivating it.
			// Otherwise the list is 190 wide in guild boss mode and 270 in every other mode.
			if (mj.Mode == MiJingMode.Single) {
				btnListTrans.localScale = Vector3.zero;
			} else {
				btnListTrans.localScale = Vector3.one;
				btnListTrans.GetComponent<UIWidget>().width = mj.Mode == MiJingMode.GuildBoss? 190 : 270;
			}
            // The invite button is visible only in Multiple mode.
            UnityHelper.SetGOActive(btnInvite, mj.Mode == MiJingMode.Multiple);
            renewInvitedNum();
            // Lays the buttons out again after the invite button's visibility has changed.
            gridButtons.Reposition();

            // The complete button stays hidden until ShowComplete.
            UnityHelper.SetGOActive(btnComplete, false);
        }
        #region 邀请相关
        private void renewInvitedNum()
        {
            if (mMijing == null)
                return;
       
            List<MiJingGamer> gamerList = mMijing.GamerList;
            // Shows the player count, with the cap added when it is positive. For example, 2
            // gamers with MemberNumber 4 gives "2/4", and with MemberNumber 0 just "2".
            txtCurGamerNum.text = string.Empty + gamerList.Count;

            if (mMijing.Data.MemberNumber > 0)
                txtCurGamerNum.text += "/" + mMijing.Data.MemberNumber;

        }
        #endregion
        public void RenewHero()
        {
        }

        public void ShowComplete()
        {
            // Hides the timer and shows the complete button in place of running-time display.
            goTime.SetActive(false);
            UnityHelper.SetGOActive(btnComplete, true);

            // 更新下一次的难度
            if (mMijing != null)
            {
                if (mMijing.Data.Mode == MiJingMode.Single || mMijing.Data.Mode == MiJingMode.SingleActivity)
                {
                    if (mMijing.Data.Type != MiJingType.Treasure)
                    {
                        int maxDifficulty = 0;
                        if (mMijing.Data.Mode == MiJingMode.Single)
                        {
                            maxDifficulty = GlobalVar.MaxMijingDifficulty;
                        }
                        else if (mMijing.Data.Mode == MiJingMode.SingleActivity)
                        {
                            maxDifficulty = GlobalVar.MaxActivityMiJingDifficulty;
                        }
                        // Raises the stored difficulty by one, capped per mode. For example,
                        // difficulty 3 with cap 5 stores 4, and difficulty 5 stays 5.
                        int diff = Mathf.Min(mMijing.Difficulty + 1, maxDifficulty);
                        MijingHelper.SetDifficulty(mMijing.MiJingID, diff);
                    }
                }
            }
        }

        public void RenewMiJingRoom(MiJingRoom room)
        {
            MiJingRoomNameLabel.text = room.Data.Name;

            if (mMijing.Mode == MiJingMode.GuildBoss)
            {
                // Guild boss mode shows damage dealt instead of room score. For example, boss
                // HPPercent 0.254 gives 0.746, shown as "75%"; when no boss is found it shows
                // 100%.
                var boss = MijingHelper.GetBoss(mMijing);
                double hpPercent = boss != null ? (1 - boss.HPPercent) : 1;
                // The [c09b6c]…[-] markup is NGUI colour syntax, so only the caption is tinted and
                // the number stays white.
                MijingProgressLabel.text = "[c09b6c]" + TranslationHelper.Translate("Msg_JINDU") + "[-] " + (hpPercent * 100).ToString("f0") + "%";
                MijingProgressLabel.color = Color.white;
                return;
            }

            // Safe houses show no progress text.
            if (room.Data.IsSafeHouse)
            {
                MijingProgressLabel.text = string.Empty;
                return;
            }
            
            int remainScore = MijingHelper.GetRoomRemainScore(room);
            // A positive remaining score is shown as a number. Zero or less shows the translated
            // message in light green (162/255, 1, 0).
            if (remainScore > 0)
            {
                MijingProgressLabel.text = "[c09b6c]" + TranslationHelper.Translate("Msg_SYJF") + "[-] " + remainScore;
                MijingProgressLabel.color = Color.white;
            }
            else
            {
                MijingProgressLabel.text = string.Empty + TranslationHelper.Translate("Msg_YQKGFJ") + string.Empty;
                MijingProgressLabel.color = new Color(162f / 255f, 1f, 0f);
            }
        }

        /// <summary>
        /// Uses the same text rules as RenewMiJingRoom's non-guild-boss branch, reading the room
        /// from MijingCache. In guild boss mode it leaves the label unchanged.
        /// </summary>
        void RenewRemainScore(int score)
        {
            if (mMijing.Mode != MiJingMode.GuildBoss)
            {
                MiJingRoom room = MijingCache.Instance.CurRoom;
                if (room.Data.IsSafeHouse)
                {
                    MijingProgressLabel.text = string.Empty;
                    return;
                }

                int remainScore = MijingHelper.GetRoomRemainScore(room);
                if (remainScore > 0)
                {
                    MijingProgressLabel.text = "[c09b6c]" + TranslationHelper.Translate("Msg_SYJF") + "[-] " + remainScore;
                    MijingProgressLabel.color = Color.white;
                }
                else
                {
                    MijingProgressLabel.text = string.Empty + TranslationHelper.Translate("Msg_YQKGFJ") + string.Empty;
                    MijingProgressLabel.color = new Color(162f / 255f, 1f, 0f);
                }
            }
        }

        public void RenewMiJingRemainTime(int second, bool auto)
        {
            MyHeroContent.RenewRemainTime(second, auto);
        }
			
        [Observer(GameLogType.MiJingMonsterChange)]
        public void OnMiJingScoreRenew(GameEvent evt)
        {
            MiJingRoom room = MijingCache.Instance.CurRoom;
            // A monster change refreshes both the progress text and the player count.
            RenewMiJingRoom(room);

            renewInvitedNum();
        }

        [Observer(GameLogType.MiJingInviteQuery)]
        public void OnMijingInviteQuery(GameEvent e)
        {
            // Unity's object truth test skips the event when the invite panel is missing or
            // destroyed. Argument 0 is the invite list and argument 1 the online list.
            if (inviteContent)
            {
                List<GamerMiJingInviteDisplay> inviteList = e.GetObj<List<GamerMiJingInviteDisplay>>(0);
                List<GamerMiJingInviteDisplay> onlineList = e.GetObj<List<GamerMiJingInviteDisplay>>(1);
                
                UnityHelper.SetGOActive(inviteContent, true);
                inviteContent.InitData(inviteList, onlineList);
            }
        }

        #region 点击

        /// <summary>
        /// 询问退出
        /// </summary>
        public void OnExitClick(GameObject go)
        {
            // Reads the dungeon from the cache, not from mMijing, so this handler does not depend
            // on Initialize for its mode check.
            MiJing tmpMijing = MijingCache.Instance.MijingInfo;
            if (tmpMijing.Mode == MiJingMode.GuildBoss)
            {
                string content = TranslationHelper.Translate("Msg_LKGHBM") + "？";
                MiJingGamer member = MijingHelper.GetMember(tmpMijing, LocalCache.Gamer.GamerID);
                // A member with zero challenge times gets an extra warning appended to the
                // question.
                if (member != null && member.ChallengeTimes == 0)
                {
                    content += TranslationHelper.Translate("Msg_MYCYGZDMPJHFH");
                }

                Confirm.Show(//"确认"
                    TranslationHelper.Translate("Msg_QD"),
                    content,
                    () =>
                    {
                        // Guild boss leaves directly through the controller without opening the
                        // result panel.
                        _controller.LeaveMiJing();
                    }
                    );
            }
            else
            {
                Confirm.Show(//"确认"
                    "" + TranslationHelper.Translate("Msg_QD") + "",
                    "" + TranslationHelper.Translate("Msg_JSBCMJM") + "？",
                    () =>
                    {
                        // Other modes open the settlement panel instead of leaving immediately.
                        OpenLeaveResult(true);
                    }
                    );
            }
        }

        public void OpenLeaveResult(bool isOpen)
        {
            if (isOpen)
            {
                MiJing tmpMijing = MijingCache.Instance.MijingInfo;
                MiJingGamer tmpMiJingGamer = MijingHelper.GetMember(tmpMijing, LocalCache.Gamer.GamerID);

                // 先向服务器发送结算请求
                ClientHelper.SendRequest(this, GameRequestType.MiJingCalculate, new object[]{ tmpMijing.UniqueID.ToString()});
                // The panel is shown and filled from cached data right after the request is sent,
                // without waiting for a reply.
                NGUITools.SetActive(ResultContent.gameObject, true);
                ResultContent.SetResultData(tmpMijing, tmpMiJingGamer);
            }
            else
            {
                NGUITools.SetActive(ResultContent.gameObject, false);
            }
        }

        public void OpenShop(bool isOpen, int roomID, string npcTag, string title, string content, List<MiJingShopItem> shopItemList)
        {
            if (isOpen)
            {       
                // Items are filled in before the shop is activated.
                MijingShopContent.RenewShopItem(roomID, npcTag, title, content, shopItemList);
                NGUITools.SetActive(MijingShopContent.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(MijingShopContent.gameObject, false);
            }
        }

        public void OpenPickCardContent(bool isOpen)
        {
            if (isOpen)
            {
                MiJing mj = MijingCache.Instance.MijingInfo;
                MiJingGamer tmpMiJingGamer = MijingHelper.GetMember(mj, LocalCache.Gamer.GamerID);
                NGUITools.SetActive(PickCardContent.gameObject, true);
                PickCardContent.SetData(tmpMiJingGamer, mj);
            }
            else
            {
                NGUITools.SetActive(PickCardContent.gameObject, false);
            }
        }

        public void OpenChangeHero(bool isOpen, HPHero hpHero, HeroDisplay heroDisplay)
        {
            if (isOpen)
            {
                NGUITools.SetActive(ChangeLeaderHeroContent.gameObject, true);
                ChangeLeaderHeroContent.SetData(hpHero, heroDisplay);
            }
            else
            {
                NGUITools.SetActive(ChangeLeaderHeroContent.gameObject, false);
            }
        }

        public void OpenMap(bool isOpen)
        {
            if (isOpen)
            {
                MiJing tmpMijing = MijingCache.Instance.MijingInfo;
                MijingMapContent.SetData(tmpMijing);

                NGUITools.SetActive(MijingMapContent.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(MijingMapContent.gameObject, false);
            }
        }

        void OnInviteClick(GameObject go)
        {
            // Only sends the query. The invite panel is opened by OnMijingInviteQuery when a
            // MiJingInviteQuery event arrives.
            ClientHelper.SendRequest(this, GameRequestType.QueryMiJingInviteGamerList);
        }

        void OnGamerClick(GameObject go)
        {
            UnityHelper.SetGOActive(mjPlayerContent, true);
            mjPlayerContent.RenewData();
        }

        void OnMessageClick(GameObject go)
        {
            // The first click creates the window through the ChatMijinWindow property.
            ChatMijinWindow.gameObject.SetActive(true);
        }
        #endregion
    }
}
