/*
 * Drives a private-chat (whisper) window: a grid of conversation icons on one side and a table of
 * message bubbles for the selected player on the other. The selected player is held in one shared
 * field; every path that changes it (enabling the window, clicking or closing an icon, an incoming
 * message from a new sender, SetChatTarget) then rebuilds the bubble table from ChatCache through
 * SetWhisperList. That method makes one bubble per message with GetDailog and places it with
 * AddDailogToTable. Layout and scrolling work on timers: grid and table repositions are scheduled
 * first, and scroll moves are scheduled a little later so they see the new layout. Update then
 * enables or greys out the controls and eases the scroll bar toward the bottom when asked.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Destiny.Game;
using Destiny.Core;
using Destiny.Framework;

namespace chat
{
    /// <summary>
    /// Handlers named in Invoke calls, such as SelectFirestOne and MoveUpOrDown, are looked up by
    /// string, so renaming them silently stops those delayed calls.
    /// </summary>
    public class ChatPrivate : MonoBehaviour
    {
        //好友GRID
        public UIGrid friendGrid;
        //头像
        public GameObject friendListIcon;
        public GameObject emojiPanel;
        public UIWidget emojiWndowBtn;
        public UIWidget moreBtn;
        public UIWidget voiceBtn;
        public UIWidget AddToGuildBtn;
        public UIWidget ReportBtn;

        public GameObject sendRecordingIcon;
        public GameObject cancelRecordingIcon;
        public GameObject moreBtnPanel;
        public GameObject voicePrompt;
        public GameObject blackListBtn;
        public GameObject pkBtn;
        public GameObject disableBtn;
        public GameObject disableIcon;
        public GameObject addFriendBtn;
        //Prefab
        public GameObject text_left;
        public GameObject text_right;
        public GameObject voice_left;
        public GameObject timestamp;
        public GameObject voice_right;


        public GameObject emoji_left;
        public GameObject emoji_right;

        public GameObject dailogTable;
        public UILabel currentChatWith;

        //发送聊天目标
        private GamerSimpleDisplay _selectedGamerDisplay;

        public UIScrollView scrollView;
        public UIScrollBar scrollBar;
        public UIScrollBar iconsScrollBar;

        /// <summary>
        /// Starts at the Unix epoch converted to local time, and is overwritten with a bubble's
        /// creation time whenever AddDailogToTable inserts a timestamp.
        /// </summary>
        private DateTime lastTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        /// <summary>
        /// The most recently added bubble; AddDailogToTable measures the gap to the next bubble
        /// from its creation time to decide whether a timestamp is needed.
        /// </summary>
        private ChatDailog lastChatDailogInTable;
        public ReportWindow reportWindow;
        public UILabel noneWhisperLabel;
        /// <summary>
        /// Set by MoveToBottom and cleared by Update once the scroll bar reaches 0.9999, so the
        /// scroll runs over several frames instead of jumping.
        /// </summary>
        private bool moveToBottom;

        void Start()
        {
            // Paired with Unbind in OnDestroy; the binding lasts for the whole object lifetime,
            // not only while the window is enabled.
            ClientNotifier.GetInstance().Bind(this); 
            UIEventListener.Get(moreBtn.gameObject).onClick = OnMoreBtnClick;
            UIEventListener.Get(blackListBtn).onClick = OnBlackListBtnClick;
            UIEventListener.Get(pkBtn).onClick = OnPkBtnClick;
            UIEventListener.Get(addFriendBtn).onClick = OnAddFriendBtnClick;
            UIEventListener.Get(disableBtn).onClick = OnAddToBlackListBtnClick;
            UIEventListener.Get(ReportBtn.gameObject).onClick = OnReportBtnClick;
            UIEventListener.Get(AddToGuildBtn.gameObject).onClick = OnAddToGuildClick;
            // When chat use is locked, the emoji and voice buttons only call ChatCannotUse, and
            // the voice drag handlers are never attached.
            if (SystemLockHelper.IsSystemLock(SystemType.ChatUse))
            {
                UIEventListener.Get(emojiWndowBtn.gameObject).onClick = ChatCannotUse;
                // onPress passes a bool as well, which is why ChatCannotUse has a two-argument
                // overload.
                UIEventListener.Get(voiceBtn.gameObject).onPress = ChatCannotUse;
            }
            else
            {
                UIEventListener.Get(emojiWndowBtn.gameObject).onClick = OnEmojiWindowBtnClick;
                UIEventListener.Get(voiceBtn.gameObject).onDragOut = OnVoiceBtnDragOut;
                UIEventListener.Get(voiceBtn.gameObject).onDragOver = OnVoiceBtnDragOver;
                UIEventListener.Get(voiceBtn.gameObject).onPress = OnVoicePress;
            }

            if (!GlobalVar.EnableReport)
                UnityHelper.SetGOActive(ReportBtn, false);
            if (GlobalVar.EnableVoice)
                voiceBtn.GetComponent<ButtonBase>().SetButtonEnable(true);
            else
                voiceBtn.GetComponent<ButtonBase>().SetButtonEnable(false);
            // 伏魔卡之重置位置需要时间
            friendGrid.Invoke("Reposition", 0.1F);
            // Runs 0.1 s after the grid reposition so the scroll view reads the new layout.
            friendGrid.transform.parent.GetComponent<UIScrollView>().Invoke("OnScrollBar", 0.2f);
        }

        /// <summary>
        /// Rebuilds the conversation list from ChatCache. The selected player is added first and
        /// toggled on, then one icon per cached whisper list, skipping the selected player, who
        /// already has an icon, and the local player. Empty avatars are replaced with "10" in the
        /// cached entry itself. Selecting a conversation and loading its messages is deferred 0.1 s
        /// to SelectFirestOne. The method adds icons without removing any, so it relies on
        /// OnDisable having emptied the grid.
        /// </summary>
        public void RefreshIconList()
        {
            // Clears the bubble table, not the icon grid.
            UnityHelper.RemoveAllChildren(dailogTable.transform, null);
            if (_selectedGamerDisplay != null)
            {
                ChatFriendIcon selectedIcon = CreateFriendIcon(_selectedGamerDisplay);
                selectedIcon.Toggle(true);
            }
            List<WhisperMessages> whisperLists = ChatCache.Instance.GetWhisperMessageLists();
            for (int i = 0; i < whisperLists.Count; i++)
            {
                WhisperMessages whisper = whisperLists[i];
                if (whisper.avatar == null || whisper.avatar == string.Empty)
                    whisper.avatar = "10";
                if (_selectedGamerDisplay != null && whisper.gamerId == _selectedGamerDisplay.GamerID.ToString())
                    continue;
                if (whisper.gamerId == LocalCache.Gamer.GamerID.ToString())
                    continue;
                GamerSimpleDisplay display = new GamerSimpleDisplay()
                {
                    GamerID = new Guid(whisper.gamerId),
                    Avatar = whisper.avatar,
                    Name = whisper.name,
                };
                CreateFriendIcon(display);
            }
            Invoke("SelectFirestOne", 0.1f);
            friendGrid.Reposition();
            friendGrid.transform.parent.GetComponent<UIScrollView>().Invoke("OnScrollBar", 0.2f);
        }

        /// <summary>
        /// If nothing is selected, selects the first icon in grid order and loads its messages. If
        /// a player is already selected, it only reloads that player's messages. With no selection
        /// and an empty grid, it does nothing.
        /// </summary>
        void SelectFirestOne()
        {
            if (_selectedGamerDisplay == null && friendGrid.transform.childCount > 0)
            {
                ChatFriendIcon firstIcon = friendGrid.GetChildList().Get(0).GetComponent<ChatFriendIcon>();
                firstIcon.Toggle(true);
                _selectedGamerDisplay = firstIcon.GetGamerData();
                List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());
                SetWhisperList(chatMessages);
            }
            else if (_selectedGamerDisplay != null)
            {
                List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());
                SetWhisperList(chatMessages);
            }
        }

        /// <summary>
        /// Every enable rebuilds the icon list, and OnDisable empties the grid, so the icon list
        /// never carries over between openings.
        /// </summary>
        void OnEnable()
        {
            RefreshIconList();
        }

        void OnDisable()
        {
            UnityHelper.RemoveAllChildren(friendGrid.transform, null);
        }

        /// <summary>
        /// GuildID is a string here; new Guid throws if it is non-null but not a valid Guid. An
        /// empty string passes the null check.
        /// </summary>
        void OnAddToGuildClick(GameObject go)
        {
            if (_selectedGamerDisplay == null ||
                _selectedGamerDisplay.GuildID == null)
                return;
            ClientHelper.SendRequest(this, GameRequestType.GuildJoin, new Guid(_selectedGamerDisplay.GuildID));
        }

        void OnReportBtnClick(GameObject go)
        {
            if (_selectedGamerDisplay == null)
                return;
            // Only the reported player's id is passed; the other two fields are left empty.
            reportWindow.SetReportInfo(_selectedGamerDisplay.GamerID.ToString(), string.Empty, string.Empty);
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        //接收聊天信息
        public void ReceiveChatMessage(ChatMessage chatMsg)
        {
            // Messages that arrive while the window is hidden are not shown, and they create no
            // icon.
            if (!gameObject.activeSelf)
                return;
            //若是自己发出的或mesageobject是被选中的人发出的，加入到窗口中
            if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID ||
                (_selectedGamerDisplay != null && chatMsg.GamerID.ToString() == _selectedGamerDisplay.GamerID.ToString()))
            {
                ChatDailog dailog = GetDailog(chatMsg);
                AddDailogToTable(dailog);
                // The table reposition runs at 0.1 s and the scroll at 0.15 s; this order matters,
                // because MoveUpOrDown checks whether the last bubble is visible after the layout
                // update.
                dailogTable.GetComponent<UITable>().Invoke("Reposition", 0.1f);
                // The view follows the new message only if the local player sent it or the bar was
                // already within 0.001 of the end. Otherwise the reader's scroll position is kept.
                if(chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID || scrollBar.value >0.999f)
                {
                    chatMsg.IsNew = false;
                    Invoke("MoveUpOrDown", 0.15f);
                }
                return;
            }
            //显示聊天头像
            int i;
            ChatFriendIcon icon;
            // If any existing icon belongs to the sender, the method returns without changing the
            // selection or the table.
            for (i = 0; i < friendGrid.transform.childCount; i++)
            {
                icon = friendGrid.transform.GetChild(i).GetComponent<ChatFriendIcon>();
                if (icon == null)//去除工会文字
                    continue;
                if (icon.GetGamerData().GamerID.ToString() == chatMsg.GamerID.ToString())
                    return;
            }
            // Prefers the cached display data; otherwise it builds one from the message's own
            // avatar, name and guild fields.
            GamerSimpleDisplay gamerDisplay = ChatCache.Instance.GetGamerDisplay(chatMsg.GamerID);
            if (gamerDisplay == null)
            {
                gamerDisplay = new GamerSimpleDisplay()
                {
                    GamerID = chatMsg.GamerID,
                    Avatar = chatMsg.Avatar.ToString(),
                    Name = chatMsg.GamerName,
                    GuildID = chatMsg.GuildID.ToString(),
                };
            }
            icon = CreateFriendIcon(gamerDisplay);
            icon.Toggle(true);
            // The new sender becomes the selection, and the table is rebuilt from the cache
            // instead of appending just this one message.
            _selectedGamerDisplay = gamerDisplay;
            ChatCache.Instance.createWhisperMessages(gamerDisplay);
            List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());
            SetWhisperList(chatMessages);
            friendGrid.Reposition();
        }

        //得到一条聊天记录对应的窗口
        ChatDailog GetDailog(ChatMessage chatMsg)
        {
            if (chatMsg.GamerIdStr != null && chatMsg.GamerIdStr != string.Empty)
                chatMsg.GamerID = new Guid(chatMsg.GamerIdStr);
            if (chatMsg.CreateTimeLong != 0)
                chatMsg.CreateTime = DateTimeHelper.CreateTimeByTimeStamp(chatMsg.CreateTimeLong);
            GameObject newDailog = null;
            if (chatMsg.Mode == ChatMode.Text)
            {
                if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
                    newDailog = Instantiate(text_right);
                else
                    newDailog = Instantiate(text_left);
            }
            else if (chatMsg.Mode == ChatMode.OnlySound)
            {
                if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
                    newDailog = Instantiate(voice_right);
                else
                    newDailog = Instantiate(voice_left);
            }
            else if (chatMsg.Mode == ChatMode.Emoji)
            {
                if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
                    newDailog = Instantiate(emoji_right);
                else
                    newDailog = Instantiate(emoji_left);
            }
            newDailog.GetComponent<ChatDailog>().SetChatMsg(chatMsg);
            newDailog.SetActive(true);
            return newDailog.GetComponent<ChatDailog>();
        }

        /// <summary>
        /// Instantiates one icon from the template, parents it under the friend grid at unit scale,
        /// and wires its click and close handlers. The caller is responsible for calling Reposition
        /// on the grid.
        /// </summary>
        ChatFriendIcon CreateFriendIcon(GamerSimpleDisplay display)
        {
            GameObject newIcon = Instantiate(friendListIcon);
            newIcon.SetActive(true);
            ChatFriendIcon chatFriendIcon = newIcon.GetComponent<ChatFriendIcon>();
            chatFriendIcon.SetGamerData(display);
            newIcon.transform.parent = friendGrid.transform;
            newIcon.transform.localScale = Vector3.one;
            UIEventListener.Get(newIcon).onClick = OnFriendIconClick;
            // The close button is a child of the icon; OnFriendCloseClick finds the icon again by
            // searching its parents.
            UIEventListener.Get(chatFriendIcon.closeBtn).onClick = OnFriendCloseClick;
            return chatFriendIcon;
        }

        //在窗口中显示聊天内容
        void AddDailogToTable(ChatDailog chatDailog)
        {
            if (lastChatDailogInTable == null || (chatDailog.GetChatMsg().CreateTime - lastChatDailogInTable.GetChatMsg().CreateTime).TotalSeconds > GlobalVar.ChatTimeStampTime)
            {
                GameObject timeStampObj = Instantiate(timestamp);
                timeStampObj.SetActive(true);
                timeStampObj.GetComponent<ChatTimeStamp>().SetTime(chatDailog.GetChatMsg().CreateTime);
                // The timestamp is parented to the bubble at local y = 72, so it sits above that
                // bubble and moves with it when the table repositions.
                timeStampObj.transform.parent = chatDailog.transform;
                timeStampObj.transform.localScale = Vector3.one;//fixed bug 0001：发表情时，表格出现显示异常
                timeStampObj.transform.localPosition = new Vector3(0, 72, 0);
                lastTime = chatDailog.GetChatMsg().CreateTime;
            }
            lastChatDailogInTable = chatDailog;
            chatDailog.transform.parent = dailogTable.transform;
            chatDailog.transform.localScale = Vector3.one;//fixed bug 0001：发表情时，表格出现显示异常
            //修复BUG145：聊天内表情出现显示不全现象
            chatDailog.transform.localPosition = new Vector3(0, 1000, 0);
            chatDailog.gameObject.SetActive(true);
        }

        public void Send(string sendText)
        {
            if (_selectedGamerDisplay == null)
                return;
            // The final false marks plain text; SendEmoji sends true. Nothing is added to the
            // table here.
            ClientHelper.SendRequest(this, GameRequestType.ChatToFriend, _selectedGamerDisplay.GamerID.ToString(), sendText, false);
        }

        public void SendEmoji(string emoji)
        {
            if (_selectedGamerDisplay == null)
                return;
            // The emoji name is wrapped in brackets, so "smile" is sent as "[smile]".
            ClientHelper.SendRequest(this, GameRequestType.ChatToFriend, _selectedGamerDisplay.GamerID.ToString(), "[" + emoji + "]", true);
        }

        /// <summary>
        /// Null targets and the local player are ignored. The whisper entry is created in ChatCache
        /// before the active check, so a target set while the window is hidden appears when
        /// RefreshIconList runs on enable.
        /// </summary>
        public void SetChatTarget(GamerSimpleDisplay gamerDisplay)
        {
            if (gamerDisplay == null)
                return;

            if (gamerDisplay.GamerID.ToString() == LocalCache.Gamer.GamerID)
                return;
            ChatCache.Instance.createWhisperMessages(gamerDisplay);
            if (!isActiveAndEnabled)
                return;
            this._selectedGamerDisplay = gamerDisplay;
            ChatFriendIcon newIcon = null;
            // Every child of friendGrid must carry a ChatFriendIcon here, because GetComponent is
            // used without a null check.
            foreach (Transform chatFriendTransform in friendGrid.transform)
            {
                if (chatFriendTransform.GetComponent<ChatFriendIcon>().GetGamerData().GamerID == gamerDisplay.GamerID)
                {
                    newIcon = chatFriendTransform.GetComponent<ChatFriendIcon>();
                    newIcon.name = "A";
                    chatFriendTransform.GetComponent<ChatFriendIcon>().Toggle(true);
                    chatFriendTransform.GetComponent<ChatFriendIcon>().SetGamerData(gamerDisplay);
                    break;
                }
            }
            // A new icon is created only when the player has none and the grid holds fewer than
            // GlobalVar.MaxWhisperGamerCount icons. At the limit, the player is still selected and
            // their messages are shown, but no icon is added.
            if (newIcon == null && friendGrid.GetChildList().Count < GlobalVar.MaxWhisperGamerCount)
            {
                newIcon = CreateFriendIcon(gamerDisplay);
                newIcon.name = "A";
                newIcon.Toggle(true);
            }
            else if (newIcon != null)
            {
                newIcon.name = "A";
                newIcon = newIcon.GetComponent<ChatFriendIcon>();
                newIcon.GetComponent<ChatFriendIcon>().SetGamerData(gamerDisplay);
                newIcon.SetGamerData(gamerDisplay);   
            }
            friendGrid.Reposition();
            friendGrid.transform.parent.GetComponent<UIScrollView>().Invoke("OnScrollBar", 0.2f);
            //将选中的人的聊天记录显示出来
            List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());
            SetWhisperList(chatMessages);
            // The coroutine re-pins both scroll views after the table and grid have changed size.
            StartCoroutine(_OnWindowSizeChanged());
        }


        /// <summary>
        /// 展现一堆聊天记录
        /// </summary>
        /// <param name="chatMessages"></param>
        public void SetWhisperList(List<ChatMessage> chatMessages)
        {
            // Clearing immediately rather than deferring matters, because the new bubbles are
            // added in the same frame and the UITable would otherwise count the old ones too.
            UnityHelper.RemoveAllChildrenImmediate(dailogTable.transform);
            for (int i=0;i<chatMessages.Count;i++)
            {
                ChatDailog dailog = GetDailog(chatMessages[i]);
                AddDailogToTable(dailog);
            }
            // 滚动条能被滚动以保证直接顶到底
            dailogTable.GetComponent<UITable>().Invoke("Reposition", 0.05F);
            Invoke("MoveUpOrDown", 0.1f);            
        }

        /// <summary>
        /// 判断滚动条处于什么位置
        /// </summary>
        public void MoveUpOrDown()
        {
            // Looks at the last bubble. If it is already visible, the content fits, and MoveToUpon
            // sets the bar to 0.01; otherwise MoveToBottom starts the eased scroll. An empty table
            // leaves the scroll untouched.
            List<Transform> childList = dailogTable.GetComponent<UITable>().GetChildList();
            if (childList.Count == 0)
                return;
            Transform trans = childList.Get(childList.Count - 1);
            if (trans.GetComponent<UIWidget>().isVisible)
                MoveToUpon();
            else
                MoveToBottom();
        }

        [ContextMenu("MoveToUpon")]
        public void MoveToUpon()
        {
            scrollView.UpdatePosition();
            scrollBar.value = 0.01f;
            scrollView.UpdateScrollbars();
        }

        [ContextMenu("MoveToBottom")]
        public void MoveToBottom()
        {
            scrollView.UpdatePosition();
            // Only raises the flag; Update performs the movement frame by frame.
            moveToBottom = true;
            scrollView.UpdateScrollbars();
        }

        void OnEmojiWindowBtnClick(GameObject go)
        {
            if (emojiPanel.activeSelf)
                emojiPanel.SetActive(false);
            else
                emojiPanel.SetActive(true);
        }

        void OnMoreBtnClick(GameObject go)
        {
            if (moreBtnPanel.activeSelf)
                moreBtnPanel.SetActive(false);
            else
            {
                moreBtnPanel.SetActive(true);
                // The challenge button is shown only for confirmed friends, and the add-friend
                // button in every other case, including when no player is selected.
                if (_selectedGamerDisplay == null || !SocialHelper.IsFriend(_selectedGamerDisplay.GamerID.ToString()))
                {
                    pkBtn.SetActive(false);
                    addFriendBtn.SetActive(true);
                }
                else
                {
                    pkBtn.SetActive(true); 
                    addFriendBtn.SetActive(false);
                }
                if (_selectedGamerDisplay != null &&
                    _selectedGamerDisplay.GuildID != null &&
                    LocalCache.Gamer.GuildData == null)//只有自己没有公会时才能跳转聊天的人的公会
                {
                    UnityHelper.SetGOActive(AddToGuildBtn, true);
                }
                else
                {
                    UnityHelper.SetGOActive(AddToGuildBtn, false);
                }
                // The buttons share a UIGrid, so it must re-layout after their visibility changes.
                AddToGuildBtn.transform.parent.GetComponent<UIGrid>().Reposition();
            }
        }

        private void OnVoicePress(GameObject go, bool press)
        {
            if (_selectedGamerDisplay == null)
                return;
            // Recording starts on press, using the whisper channel name formatted with the target
            // id.
            if (press)
            {
                voicePrompt.SetActive(true);
                sendRecordingIcon.SetActive(true);
                cancelRecordingIcon.SetActive(false);
                ChatVoiceHelper.StartRecord(string.Format(GlobalVar.ChannelWhisper, _selectedGamerDisplay.GamerID.ToString()), _selectedGamerDisplay.GamerID.ToString());
            }
            else
            {
                voicePrompt.SetActive(false);
                // Releasing over the voice button, or over no object, keeps the recording and
                // uploads it only if StopRecord(true) succeeds. Releasing over any other object
                // discards it.
                if (UICamera.hoveredObject == null || UICamera.hoveredObject == voiceBtn.gameObject)
                {
                    if (ChatVoiceHelper.StopRecord(true))
                    {
                        ChatVoiceHelper.UploadRecordedFile();
                    }
                }
                else
                {
                    ChatVoiceHelper.StopRecord(false);
                }
            }
        }

        /// <summary>
        /// Dragging off the button switches the prompt to cancel; dragging back switches it to
        /// send. The icons only change the prompt, and the release location alone decides the
        /// outcome.
        /// </summary>
        public void OnVoiceBtnDragOut(GameObject go)
        {
            sendRecordingIcon.SetActive(false);
            cancelRecordingIcon.SetActive(true);
        }

        public void OnVoiceBtnDragOver(GameObject go)
        {
            sendRecordingIcon.SetActive(true);
            cancelRecordingIcon.SetActive(false);
        }

        private void OnFriendIconClick(GameObject go)
        {
            GamerSimpleDisplay _GamerData = go.GetComponent<ChatFriendIcon>().GetGamerData();
            // Clicking the already selected player does nothing.
            if (_selectedGamerDisplay != null)
            {
                if (_selectedGamerDisplay.GamerID == _GamerData.GamerID)
                {
                    return;
                }
            }
            // Compares object references, not ids. SetWhisperList clears the table in either case.
            if (_selectedGamerDisplay != _GamerData)
            {   
                UnityHelper.RemoveAllChildrenImmediate(dailogTable.transform);
            }
            _selectedGamerDisplay = _GamerData;
            List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());              
            SetWhisperList(chatMessages);
        }

        //删除的逻辑
        private void OnFriendCloseClick(GameObject go)
        {
            // Handles the close button on an icon: removes the icon and its cached messages, then
            // selects the first remaining icon, or clears the selection if none remain.
            ChatFriendIcon selectFirendIcon = go.GetComponentInParent<ChatFriendIcon>();

            List<Transform> childList = friendGrid.GetChildList();

            // Destroy is deferred until the end of the frame, so the closing icon is removed from
            // this local list. Without that, childList.Get(0) could pick the icon being closed.
            childList.Remove(selectFirendIcon.transform);

            UnityHelper.SetGOActive(selectFirendIcon, false);
            Destroy(selectFirendIcon.gameObject);
            NGUITools.Destroy(selectFirendIcon.gameObject);
            ChatCache.Instance.RemoveWhisperChatMessage(selectFirendIcon.GetGamerData().GamerID.ToString());

            UnityHelper.RemoveAllChildrenImmediate(dailogTable.transform);
            if (childList.Count > 0)
            {
                selectFirendIcon = childList.Get(0).GetComponent<ChatFriendIcon>();
                selectFirendIcon.Toggle(true);
                this._selectedGamerDisplay = selectFirendIcon.GetGamerData();
                List<ChatMessage> chatMessages = ChatCache.Instance.GetWhisperChatMessage(_selectedGamerDisplay.GamerID.ToString());             
                SetWhisperList(chatMessages);
            }
            else
            {
                this._selectedGamerDisplay = null;
            }
            // This runs in both branches, so the scroll views are re-pinned even after the last
            // conversation is closed.
            OnWindowSizeChanged();
        }

        private void OnBlackListBtnClick(GameObject go)
        {
            UnityHelper.CreateContent<BlackListWindow>(this,  "UI/Components/BlackList/BlackListWindow", WindowManager.WindowRoot);
        }

        private void OnPkBtnClick(GameObject go)
        {
            if (_selectedGamerDisplay == null)
                return;
            go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_Challenge");
            var cpn = go.GetComponent<ConfirmContent_Challenge>();
            cpn.SetData(_selectedGamerDisplay.GamerID.ToString(),_selectedGamerDisplay.Name);
            // The confirm callback reads _selectedGamerDisplay when it runs, not when the dialog
            // opens. If the word field is empty, the field's default text is sent.
            Confirm.Show(TranslationHelper.Translate("Msg_FriendChallenge"), cpn, () =>
                {
                    string str;
                    str = string.IsNullOrEmpty(cpn.MyWord.value) ? cpn.MyWord.defaultText : cpn.MyWord.value;
                    ClientHelper.SendRequest(this, GameRequestType.SocialFriendFight, _selectedGamerDisplay.GamerID, str);
                }, null, TranslationHelper.Translate("Msg_SendInvite"), string.Empty
                );
            moreBtnPanel.SetActive(false);
        }

        private void ChatCannotUse(GameObject go)
        {
            // The true argument asks the lock check to report the lock to the player; the result
            // is discarded.
            SystemLockHelper.IsSystemLock(SystemType.ChatUse, true);
        }

        void ChatCannotUse(GameObject go , bool b)
        {
            ChatCannotUse(go);
        }

        private void OnAddFriendBtnClick(GameObject go)
        {
            if (_selectedGamerDisplay == null)
                return;
            // A repeat friend request shows a message instead of being sent again.
            if (SocialHelper.HasSendApply(_selectedGamerDisplay.GamerID.ToString()))
            {
                UIManager.ShowTransMessage(this, "Msg_SendedApply", false);
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.SocialFriendAdd, _selectedGamerDisplay.GamerID.ToString());
        }

        private void OnAddToBlackListBtnClick(GameObject go)
        {
            if (_selectedGamerDisplay == null)
            {
                return;
            }

            // Toggles the block only if the currently selected icon belongs to the same player as
            // the selection.
            ChatFriendIcon icon = ChatFriendIcon.GetSelectedOne();
            if(icon.gameObject == null)
            {
                return;
            }
            if(icon.GetGamerData().GamerID != _selectedGamerDisplay.GamerID)
            {
                return;
            }
            if (BlackListHelper.Contains(_selectedGamerDisplay.GamerID.ToString()))
            {
                BlackListHelper.Remove(_selectedGamerDisplay,true);
            }
            else
            {
                BlackListHelper.Add(_selectedGamerDisplay,true);
            }
        }


        [Observer(GameLogType.BlackListChanged_Client)]
        public void OnBlackListChanged(GameEvent evt)
        {
            // Refreshes each icon's data from ChatCache; icons whose player is not in the cache
            // keep their current data.
            foreach (Transform chatFriendTransform in friendGrid.transform)
            {
                GamerSimpleDisplay display = chatFriendTransform.GetComponent<ChatFriendIcon>().GetGamerData();
                display = ChatCache.Instance.GetGamerDisplay(display.GamerID);
                if(display!=null)
                    chatFriendTransform.GetComponent<ChatFriendIcon>().SetGamerData(display);
            }
        }

        void Update()
        {
            // Runs every frame: with a target selected, the buttons are fully opaque and
            // clickable. The emoji button drops to half opacity while its panel is open, and the
            // block button shows text for an already blocked player.
            if (_selectedGamerDisplay != null)
            {
                emojiWndowBtn.color = Color.white;
                if (emojiPanel.activeSelf)
                    emojiWndowBtn.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0.5f);
                else
                    emojiWndowBtn.GetComponent<UIWidget>().color = new Color(1, 1, 1, 1);
                voiceBtn.color = Color.white;
                moreBtn.color = Color.white;
                emojiWndowBtn.GetComponent<Collider>().enabled = true;
                voiceBtn.GetComponent<Collider>().enabled = true;
                moreBtn.GetComponent<Collider>().enabled = true;
                if (BlackListHelper.Contains(_selectedGamerDisplay.GamerID.ToString()))
                {
                    disableBtn.GetComponentInChildren<UILabel>().text = "取消屏蔽";
                    disableIcon.SetActive(false);
                }
                else
                {
                    disableBtn.GetComponentInChildren<UILabel>().text = string.Empty;
                    disableIcon.SetActive(true);
                }
                currentChatWith.text = _selectedGamerDisplay.Name;
            }
            else
            {
                // With no target, the buttons drop to 0.3 opacity, and their colliders are turned
                // off so they receive no clicks.
                emojiWndowBtn.color = new Color(1, 1, 1, 0.3f);
                voiceBtn.color = new Color(1, 1, 1, 0.3f);
                moreBtn.color = new Color(1, 1, 1, 0.3f);

                emojiWndowBtn.GetComponent<Collider>().enabled = false;
                voiceBtn.GetComponent<Collider>().enabled = false;
                moreBtn.GetComponent<Collider>().enabled = false;
                currentChatWith.text = string.Empty;
            }
            if (moveToBottom && scrollBar.value <= 0.9999)
            {
                // Halves the remaining distance to 1 each frame. From 0, the values go 0.5, 0.75,
                // 0.875, and so on; the gap is 0.5 to the power n, which first falls under 0.0001
                // after 14 frames, and the flag is then cleared.
                float value = Mathf.Lerp(scrollBar.value, 1, 0.5f);
                scrollBar.value = value;
                if (scrollBar.value >= 0.9999)
                {
                    moveToBottom = false;
                }
            }

            // The placeholder label is shown whenever the icon grid has no children.
            if(friendGrid.transform.childCount==0)
            {
                UnityHelper.SetGOActive(noneWhisperLabel, true);
            }
            else
            {
                UnityHelper.SetGOActive(noneWhisperLabel, false);
            }
        }

        public void OnWindowSizeChanged()
        {
            // StartCoroutine fails on an inactive object, so the call is skipped while the window
            // is hidden.
            if (isActiveAndEnabled && enabled)
            {
                StartCoroutine(_OnWindowSizeChanged());
            }
        }

        /// <summary>
        /// Repositions the bubble table, waits 0.01 s, and if the content does not need scrolling,
        /// sets the bar to -0.01 and applies it so the content sits against the start. It then does
        /// the same for the icon grid and its scroll bar.
        /// </summary>
        public IEnumerator _OnWindowSizeChanged()
        {
            if (isActiveAndEnabled)
            {
                dailogTable.GetComponent<UITable>().Reposition();
                //等待一下，用于防止出现10000000007问题
                yield return new WaitForSeconds(0.01F);
                if (!scrollView._ShouldMove())
                {
                    scrollView.UpdateScrollbars();
                    scrollBar.value = -0.01f;
                    scrollView.OnScrollBar();
                }
                friendGrid.Reposition();

                //等待一下，用于防止出现10000000007问题
                yield return new WaitForSeconds(0.01F);
                if (!friendGrid.transform.parent.GetComponent<UIScrollView>()._ShouldMove())
                {
                    friendGrid.transform.parent.GetComponent<UIScrollView>().UpdateScrollbars();
                    iconsScrollBar.value = -0.01f;
                    friendGrid.transform.parent.GetComponent<UIScrollView>().OnScrollBar();
                }
            }
        }

        /// <summary>
        /// Clears the cached whisper messages only; icons and bubbles already on screen are left
        /// until the next rebuild.
        /// </summary>
        [ContextMenu("清除聊天记录")]
        public void CleanCache()
        {
            ChatCache.Instance.CleanWhisperMessage();
        }
    }
}
