using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Text;
using UnityEngine;

    public class GamerChatContent : MonoBehaviour
    {
        public GameObject MsgBottom;
        public UILabel txtGamer;
        public UILabel txtWords;
        public Transform transVoice;
        public UILabel txtVoiceTime;
        public UISprite spVoice;
        public Transform transRedpoint;

        public GameObject btnChat;

        public ButtonBase btnMail;

        public UILabel unreadMsgCountLabel;
        public GameObject unreadPoint;

        private void Awake()
        {
            WindowManager.GamerChatCtx = this;
            transRedpoint.localScale = Vector3.zero;

        }

        void Start()
        {
            ClientNotifier.GetInstance().Bind<GamerChatContent>(this);

            UIEventListener.Get(btnChat).onClick = OnChatClick;
            UIEventListener.Get(btnMail.gameObject).onClick = onMailClick;
            UIEventListener.Get(MsgBottom).onClick = OnMsgClick;
            renewStatus();
            refreshPoint();

        }

        private void OnEnable()
        {
            refreshPoint();

        }

        private void OnDestroy()
        {
            WindowManager.GamerChatCtx = null;
            ClientNotifier.GetInstance().Unbind<GamerChatContent>(this);
        }

        /// <summary>
        /// 聊天是否解锁，解锁状态显示，否则隐藏
        /// </summary>
        public void renewStatus()
        {
            bool is_unLock = !SystemLockHelper.IsSystemLock(SystemType.ChatCheck);
            UnityHelper.SetGOActive(gameObject, is_unLock);

            UnityHelper.SetGOActive(btnMail, !SystemLockHelper.IsSystemLock(SystemType.Tower));
         }

        private void renewData(ChatMessage msg)
        {
            if (msg != null)
            {
                UnityHelper.SetGOActive(MsgBottom, true);
                txtGamer.text = string.Format("{0}：", msg.GamerName);
                if (msg.HasSound)
                {
                    txtWords.text = string.Empty;
                    transVoice.localScale = Vector3.one;
                    int width = msg.Seconds * 10 + 130;
                    int len = MathHelper.GetBetween(width, 100, 280);
                    spVoice.width = len;
                    txtVoiceTime.text = string.Format("'{0}''", msg.Seconds);
                    transRedpoint.localScale = msg.IsNew ? Vector3.one : Vector3.zero;
                }
                else if (msg.Mode == ChatMode.Text)
                {
                    string text = UIHelper.ToTruncat(msg.Content, 8, "...");
                    text = text.Replace("\n", string.Empty);
                    txtWords.text = text;
                    transVoice.localScale = Vector3.zero;
                    transRedpoint.localScale = Vector3.zero;
                }
                else if (msg.Mode == ChatMode.Emoji)
                {
                    txtWords.text = msg.EmojiToText();
                    transVoice.localScale = Vector3.zero;
                    transRedpoint.localScale = Vector3.zero;
                }
            }
        }

        [Observer(GameLogType.ChatMessage)]
        public void RenewMessage(GameEvent evt)
        {
            string curChannel1 = evt.GetString(0);
            if (curChannel1 != GlobalVar.ChannelWorld)
            {
                return;
            }
            if (WindowManager.IsWindowOpened(WindowType.Association))
            {
                return;
            }
            ChatMessage chatMessage = evt.GetObj<ChatMessage>(1);
            if (chatMessage != null)
            {
                renewData(chatMessage);
            }
        }

        [Observer(GameLogType.ChatWhisperQuery)]
        public void RenewWhisper(GameEvent evt)
        {
        }

        [Observer(GameLogType.MailListDelete)]
        [Observer(GameLogType.MailRead)]
        [Observer(GameLogType.MailReceiveAll)]
        [Observer(GameLogType.RewardHistoryAdd)]
        [Observer(GameLogType.MailListAdd)]
        [Observer(GameLogType.RewardAdd)]
        [Observer(GameLogType.RewardRemove)]
        [Observer(GameLogType.RewardGet)]
        public void OnRewardAdd(GameEvent evt)
        {
            refreshPoint();
        }

        private void OnChatClick(GameObject go)
        {
            WindowManager.OpenWindow(WindowType.Association, false, 4);
        }

        private void onMailClick(GameObject go)
        {
            WindowManager.OpenWindow(WindowType.MailWindow, false);
        }

        private void OnMsgClick(GameObject go)
        {
            UnityHelper.SetGOActive(MsgBottom, false);
            WindowManager.OpenWindow(WindowType.Association, false, 4);
        }

        //刷新战斗信箱，邮箱状态  红点
        private void refreshPoint()
        {
            //战斗信箱
            var list = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1);
            bool isRed = list.Count > 0;

            //邮箱
            bool mailUnread = MailHelper.HasUnReadMail();

            int unReadMail = MailHelper.GetUnReadMailNum();
            int hallReward = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 0).Count;

            this.btnMail.txtNum.text = (unReadMail + hallReward).ToString();

        }

        private void Update()
        {
            int unreadMsgCnt = ChatCache.Instance.GetUnreadWhisperCount();
            if (unreadMsgCnt > 0)
            {
                unreadPoint.SetActive(true);
                unreadMsgCountLabel.text = unreadMsgCnt + string.Empty;
            }
            else
            {
                unreadPoint.SetActive(false);
            }
        }

    }
