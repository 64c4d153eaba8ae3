/*
 * Shows one chat channel's history in a scrollable NGUI table, building a left or right bubble per
 * message, plus guild notices and replays. LoadData fills the table from the caches once Start has
 * hooked up the buttons, and the Receive methods add live entries later. Every entry goes through
 * AddDailogToTable, which adds time stamps and keeps the table at about twenty children. Update
 * and MoveToBottom share the moveToBottom flag so that scrolling to the newest entry is animated
 * over several frames. Holding the voice button records a voice message, and releasing it sends or
 * cancels it.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;
using System;
using XLua;
using System.Linq;

public class ChatHall : MonoBehaviour {

    public GameObject blackListBtn;
    public GameObject voiceBtn;
    public GameObject voicePrompt;
    public GameObject sendRecordingIcon;
    public GameObject cancelRecordingIcon;
    public GameObject emotionBtn;
    public GameObject emotionPanel;
    public GameObject unreadMsg;
    public UILabel unreadMsgLabel;

    public GameObject voiceChatDailog_left;
    public GameObject voiceChatDailog_right;
    public GameObject textChatDailog_left;
    public GameObject textChatDailog_right;
    public GameObject emojiChatDailog_left;
    public GameObject emojiChatDailog_right;

    public GameObject guildMsgItem_right;
    public GameObject guildMsgItem_left;
    public GameObject guildSystemMsgItem;
    public GameObject replayItem_left;
    public GameObject replayItem_right;

    public GameObject timeStamp;//聊天时间戳

    public UITable dailogTable;

    /// <summary>
    /// Selects which cache LoadData reads: the world tag, or a tag beginning with "g:" or "m:".
    /// </summary>
    [HideInInspector]
    public string currentChannelTag = GlobalVar.ChannelWorld;
    private bool moveToBottom;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;

    public ChatToolBar toolBar;

    private GameObject lastOnInTabel;

    /// <summary>
    /// Starts at the Unix epoch in local time, so the first message added is stamped if its time is
    /// more than ChatTimeStampTime seconds later. It only moves forward when a stamp is actually
    /// added.
    /// </summary>
    private DateTime lastTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
    // Use this for initialization
    void Start() {

        if (emotionBtn != null) {
            UIEventListener.Get(emotionBtn).onClick = OnEmotionWindowClick;
        }

        if (voiceBtn != null) {
            UIEventListener.Get(voiceBtn).onPress = OnVoiceBtnPress;
        }
        if (voiceBtn != null) {
            UIEventListener.Get(voiceBtn).onDragOut = OnVoiceBtnDragOut;
        }
        if (voiceBtn != null) {
            UIEventListener.Get(voiceBtn).onDragOver = OnVoiceBtnDragOver;
        }

        if (blackListBtn != null) {
            UIEventListener.Get(blackListBtn).onClick = OnBlackListBtnClick;
        }

		voiceBtn.GetComponent<ButtonBase>().SetButtonEnable(GlobalVar.EnableVoice,GlobalVar.EnableVoice);

        // The delay lets the channel tag be set before the history loads.
        Invoke("LoadData",0.2f);
    }


    public void LoadData() {

        // A tag matching none of the three cases loads nothing. The guild channel also loads guild
        // events after its chat messages, so those events come after the chat in the table.
        if (currentChannelTag == GlobalVar.ChannelWorld) {
            ReceiveChatMessages(ChatCache.Instance.WorldChatMessageList);
        }
        else if (currentChannelTag.StartsWith("g:")) {
            ReceiveChatMessages(ChatCache.Instance.GuildChatMessageList);
            ReceiveGuildEvents(GuildCache.Instance.ListMessage);
        }
        else if (currentChannelTag.StartsWith("m:")) {
            ReceiveChatMessages(ChatCache.Instance.MijingChatMessageList);
        }
    }

    void OnEnable() {
        // Re-lays out the table when the window reappears; the delayed size check runs after that
        // layout.
        dailogTable.Reposition();
        Invoke("OnWindowSizeChanged", 0.1f);
    }

    void OnEmotionWindowClick(GameObject go) {
        if (emotionPanel.activeSelf) {
            emotionPanel.SetActive(false);
        }
        else {
            emotionPanel.SetActive(true);
        }
    }

    void OnVoiceBtnPress(GameObject go, bool press) {
        if (press) {
            ChatVoiceHelper.StartRecord(currentChannelTag, string.Empty);
            sendRecordingIcon.SetActive(true);
            cancelRecordingIcon.SetActive(false);
        }
        else {

            // A release over nothing or over the button itself sends, and a release anywhere else
            // cancels. The upload only happens when StopRecord(true) returns true.
            if ((UICamera.hoveredObject == null) || (UICamera.hoveredObject == voiceBtn)) {
                if (ChatVoiceHelper.StopRecord(true))
                    ChatVoiceHelper.UploadRecordedFile();
            }
            else {
                ChatVoiceHelper.StopRecord(false);
            }

        }
    }

    /// <summary>
    /// Dragging off the button switches the hint to cancel. Dragging back switches it to send
    /// again, matching the release check in OnVoiceBtnPress.
    /// </summary>
    public void OnVoiceBtnDragOut(GameObject go) {
        sendRecordingIcon.SetActive(false);
        cancelRecordingIcon.SetActive(true);
    }

    public void OnVoiceBtnDragOver(GameObject go) {
        sendRecordingIcon.SetActive(true);
        cancelRecordingIcon.SetActive(false);
    }

    void OnBlackListBtnClick(GameObject go) {
        UnityHelper.CreateContent<BlackListWindow>(this
            , "UI/Components/BlackList/BlackListWindow"
            , WindowManager.WindowRoot);
    }

    public void ReceiveChatMessage(Destiny.Game.ChatMessage chatMsg) {
        var dailogItem = GetDailog(chatMsg);

        AddDailogToTable(dailogItem);

        dailogTable.Reposition();
        OnWindowSizeChanged();

        // Follows new messages only if the view was already at the bottom (bar value at least
        // 0.99) with more than one entry, or if the local player sent the message. Otherwise a
        // reader who scrolled up stays where they are.
        if ((dailogTable.GetChildList().Count > 1 && scrollBar.value >= 0.99)||chatMsg.GamerID.ToString()==LocalCache.Gamer.GamerID) {
            MoveToBottom();
        }
       
    }

    /// <summary>
    /// Blacklisted senders are skipped here. The three staggered Invokes run in order: table layout
    /// at 0.05s, the fit check at 0.1s, then the scroll to the bottom at 0.15s.
    /// </summary>
    void ReceiveChatMessages(List<Destiny.Game.ChatMessage> chatMessages) {
        for (int i = 0; i < chatMessages.Count; i++) {
            var chatMsg = chatMessages[i];
            if (Destiny.Game.BlackListHelper.Contains(chatMsg.GamerID.ToString())) {
                Debug.Log("in the black list ");
                continue;
            }          

            var dailogItem = GetDailog(chatMsg);

            AddDailogToTable(dailogItem);
        }
        dailogTable.Invoke("Reposition", 0.05f);

        Invoke("OnWindowSizeChanged", 0.1f);
        Invoke("MoveToBottom", 0.15f);
    }

    public void Clean() {
        UnityHelper.RemoveAllChildren(dailogTable.transform);
        // Sets a bar size just below zero and pushes it to the scroll view to reset the scroll
        // state after the children are removed.
        scrollBar.barSize = -0.01f;
        scrollView.OnScrollBar();
    }

    void AddDailogToTable(GameObject dailogItem) {


        ChatDailog chatDailogCheck = dailogItem.GetComponent<ChatDailog>();
        if (chatDailogCheck != null) {
            // A stamp is attached only when this message is more than ChatTimeStampTime seconds
            // after the last stamped one. For example, with a limit of 300, messages at 10:00,
            // 10:03 and 10:06 get stamps at 10:00 and 10:06 only. The stamp is a child placed 60
            // units above the bubble.
            if ((chatDailogCheck.GetChatMsg().CreateTime - lastTime).TotalSeconds > GlobalVar.ChatTimeStampTime) {
                GameObject obj = GameObject.Instantiate(timeStamp);
                obj.SetActive(true);
                obj.GetComponent<ChatTimeStamp>().SetTime(chatDailogCheck.GetChatMsg().CreateTime);
                obj.transform.parent = dailogItem.transform;

                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(0, 60, 0);
                lastTime = chatDailogCheck.GetChatMsg().CreateTime;
            }
        }


        dailogItem.transform.parent = dailogTable.transform;
        dailogItem.transform.localScale = Vector3.one;

        // Sets a rough starting spot for the item; the table's Reposition sets its final place.
        if (lastOnInTabel == null) {
            dailogItem.transform.localPosition = new Vector3(0, 0, 0);
        }
        else {
            dailogItem.transform.localPosition = lastOnInTabel.transform.localPosition + new Vector3(0, -80, 0);
        }

        
        // Once the table lists more than 20 children, the first one in its list is removed. It is
        // re-parented to this object and deactivated before Destroy because Destroy is deferred to
        // the end of the frame, and the table would otherwise still count and lay it out.
        if (dailogTable.GetChildList().Count > 20) {
            var trans = dailogTable.GetChildList().Get(0);
            trans.transform.parent = this.transform;
            trans.gameObject.SetActive(false);

            GameObject.Destroy(trans.gameObject);

            
        }

        dailogItem.SetActive(true);
    }

    private GameObject GetDailog(Destiny.Game.ChatMessage chatMsg) {
        GameObject dailogItem = null;
        // Text and voice messages pick a side by comparing GamerID with the local gamer, and emoji
        // messages use IsMine. Any other mode leaves dailogItem null, so the GetComponent call
        // below throws.
        if (chatMsg.Mode == ChatMode.Text) {
            if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID) {
                dailogItem = GameObject.Instantiate(textChatDailog_right);
            }
            else {
                dailogItem = GameObject.Instantiate(textChatDailog_left);
            }
        }
        else if (chatMsg.Mode == ChatMode.OnlySound) {
            if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID) {
                dailogItem = GameObject.Instantiate(voiceChatDailog_right);
            }
            else {
                dailogItem = GameObject.Instantiate(voiceChatDailog_left);
            }
        }
        else if (chatMsg.Mode == ChatMode.Emoji) {
            if (chatMsg.IsMine) {
                dailogItem = GameObject.Instantiate(emojiChatDailog_right);
            }
            else {
                dailogItem = GameObject.Instantiate(emojiChatDailog_left);
            }
        }

        var chatDailog = dailogItem.GetComponent<ChatDailog>();
        // The bubble's tool button opens the shared toolbar through OnToolBtnClick.
        if (chatDailog.toolBarBtn != null) {
            UIEventListener.Get(chatDailog.toolBarBtn).onClick = OnToolBtnClick;
        }
        chatDailog.SetChatMsg(chatMsg);

       

        // Prefixes the message timestamp to the clone's name, so items can be told apart by time
        // when inspected or sorted by name.
        dailogItem.name = DateTimeHelper.GetTimeStamp(chatMsg.CreateTime) + dailogItem.name;

        return dailogItem;
    }

    private GameObject GetGuildMsg(GuildTreasuremapDonateMessage message) {
        GameObject dailogItem = null;
        if (GuildUIHelper.IsMine(message)) {
            dailogItem = GameObject.Instantiate(guildMsgItem_right);
        }
        else {
            dailogItem = GameObject.Instantiate(guildMsgItem_left);
        }
        dailogItem.GetComponent<GuildMsgItem>().SetData(message);
        // When a donate item removes itself, the table is re-laid out and the fit check runs again
        // so no gap is left.
        dailogItem.GetComponent<GuildMsgItem>().OnRemoveNotify = item => {
            dailogTable.Reposition();
            OnWindowSizeChanged();
        };

        dailogItem.name = DateTimeHelper.GetTimeStamp(message.Date) + dailogItem.name;
        return dailogItem;
    }

    private GameObject GetGuildMsg(GuildOperateMessage message) {
        GameObject dailogItem = GameObject.Instantiate(guildSystemMsgItem);
        dailogItem.GetComponent<GuildSystemMsgItem>().SetData(message);

        dailogItem.name = DateTimeHelper.GetTimeStamp(message.Date) + dailogItem.name;
        return dailogItem;
    }

    private GameObject GetReplayMsg(GuildReplayMessage replay) {

        GameObject dailogItem = null;
        if (replay.GamerID.ToString() == LocalCache.Gamer.GamerID) {
            dailogItem = GameObject.Instantiate(replayItem_right);
        }
        else {
            dailogItem = GameObject.Instantiate(replayItem_left);
        }
        dailogItem.GetComponent<ChatReplayDailog>().SetData(replay);
        dailogItem.name = DateTimeHelper.GetTimeStamp(replay.Date) + dailogItem.name;
        return dailogItem;
    }

    public void ReceiveGuildEvent(GuildTreasuremapDonateMessage message) {


        var grid = dailogTable.transform;

        // Stops if a donate item with the same UniqueID is already shown, so repeated calls don't
        // add duplicates.
        foreach (Transform child in grid) {
            var guildMsgItem = child.GetComponent<GuildMsgItem>();
            if(guildMsgItem==null) {
                continue;
            }
            if (guildMsgItem.GetData().UniqueID == message.UniqueID) {
                return;
            }
        }

        var dialogItem = GetGuildMsg(message);
        AddDailogToTable(dialogItem);
    }

    public void UpdateGuildEvents() {
        // Finds the newest date among the donate items already shown. Only cached donate messages
        // strictly newer than it, and not expired, are added. For example, if the newest shown is
        // 10:00, a cached 10:00 message is skipped and a 10:05 one is added.
        var MsgItems = dailogTable.GetComponentsInChildren<GuildMsgItem>();
        var newlyTime = DateTime.MinValue;
        foreach(var msgItem in MsgItems) {
            if (msgItem.GetData() == null) {
                continue;
            }
            if(msgItem.GetData().Date>newlyTime) {
                newlyTime = msgItem.GetData().Date;
            }
        }

        var cache = GuildCache.Instance.ListMessage;
        foreach (var data in cache) {
            if (data.Date <= newlyTime) {
                continue;
            }
            if (data.HasExpired) {
                continue;
            }
            if (data is GuildTreasuremapDonateMessage) {
                ReceiveGuildEvent((GuildTreasuremapDonateMessage)data);
            }
        }

        dailogTable.Invoke("Reposition", 0.1f);
        Invoke("OnWindowSizeChanged", 0.1f);
    }

    public void ReceiveGuildEvent(GuildOperateMessage message) {

        // Attack-win and defence-lose guild operations are not shown in the chat.
        if (message.Type == GuildMessageType.GuildPointAttackWin
            || message.Type == GuildMessageType.GuildPointDefenceLose) {
            return;
        }

        var dialogItem = GetGuildMsg(message);
        AddDailogToTable(dialogItem);
    }

    public void ReceiveGuildReplayMsg(GuildReplayMessage replay) {

        var dialogItem = GetReplayMsg(replay);
        AddDailogToTable(dialogItem);
    }

    public void ReceiveGuildEvents(List<IGuildMessage> ListMessage) {

      
        for (int i = 0; i < ListMessage.Count; i++)
        {
            // Donate messages that are complete or expired are skipped. Operate and replay
            // messages go straight to their own Receive methods, and any other message type is
            // ignored.
            if (ListMessage[i] is GuildTreasuremapDonateMessage) {
                var data = ListMessage[i] as GuildTreasuremapDonateMessage;
                if (data.HasComplete) {
                    continue;
                }
                if (data.HasExpired) {
                    continue;
                }
                ReceiveGuildEvent(data);
            }
            else if (ListMessage[i] is GuildOperateMessage) {
                var data = ListMessage[i] as GuildOperateMessage;
                ReceiveGuildEvent(data);

            }else if(ListMessage[i] is Destiny.Game.GuildReplayMessage) {
                var data = ListMessage[i] as GuildReplayMessage;
                Debug.Log(data.Date);
                ReceiveGuildReplayMsg(data);
            }
        }
    }

    public void Send(string sendText) {
        // The request payload is the channel tag and the text.
        ClientHelper.SendRequest(this, GameRequestType.ChatSend, new object[] { currentChannelTag, sendText });
    }

    public void SendEmoji(string emoji) {


        // Wraps the emoji name in brackets, so "smile" is sent as "[smile]", and adds true as a
        // third payload element.
        ClientHelper.SendRequest(this, GameRequestType.ChatSend, new object[] { currentChannelTag, String.Format("[{0}]", emoji), true });
    }

	// Update is called once per frame
	void Update () {
        if (ChatVoiceHelper.Recording) {
            voicePrompt.SetActive(true);
        }
        else {
            voicePrompt.SetActive(false);
        }

        // The emoji button is drawn at half alpha while the emotion panel is open.
        if (emotionPanel.activeSelf) {
            emotionBtn.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 0.5f);
        }
        else {
            emotionBtn.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 1f);
        }

        //---------------scrollview 回到底部-------------
        if (moveToBottom && scrollBar.value <= 0.9999) {
            // Each frame moves halfway toward a target just above 1, so the bar value goes 0.5,
            // 0.75005, 0.87508 and so on. It reaches the 0.9999 cutoff in a few frames, which a
            // target of exactly 1 would approach more slowly. The else branch clears the flag once
            // the view is at the bottom or when no scroll was requested.
            float ft = Mathf.Lerp(scrollBar.value, 1.0001f, 0.5f);
            scrollBar.value = ft;

            if (scrollBar.value >= 0.9999) {
                moveToBottom = false;
            }
        }
        else {
            moveToBottom = false;
        }

        int unreadCount = 0;
        // Counts every chat bubble whose message is still marked IsNew and shows that number in
        // the unread badge. The badge is hidden when the count is zero.
        foreach (Transform t in dailogTable.transform) {
            var chatDailog = t.GetComponent<ChatDailog>();
            if(chatDailog==null) {
                continue;
            }
            var chatMessage = chatDailog.GetChatMsg();
            if (chatMessage != null && chatMessage.IsNew) {
                unreadCount++;
            }
        }
        if(unreadMsg!=null&& unreadCount>0) {
            unreadMsg.SetActive(true);
            unreadMsgLabel.text = unreadCount + string.Empty;
        }
        else if(unreadMsg != null && unreadCount == 0) {
            unreadMsg.SetActive(false);
        }
        
    }

    public void MoveToBottom() {

        // Does nothing while inactive, since the delayed Invokes can fire after the window is
        // hidden.
        if (this.isActiveAndEnabled) {

            // When the content fits without scrolling, the bar is set to 0 to pin the content to
            // the top. Otherwise the flag hands the scroll to Update.
            if (!scrollView._ShouldMove()) {
                scrollView.UpdateScrollbars();
                scrollBar.value = 0;
                scrollView.OnScrollBar();
            }
            else {
                moveToBottom = true;
                scrollView.UpdateScrollbars();
                scrollView.OnScrollBar();
            }
        }
    }

    public void OnWindowSizeChanged() {
        if (!this.isActiveAndEnabled) {
            return;
        }

        // Only acts when the content fits vertically, pinning it to the top after a layout change.
        if (!scrollView.shouldMoveVertically) {
            scrollView.UpdateScrollbars();
            scrollBar.value = 0f;
            scrollView.UpdatePosition();
        }
    }


    public void OnToolBtnClick(GameObject go) {


        // The clicked button sits inside a bubble, so its parent ChatDailog gives the message to
        // show in the toolbar.
        ChatDailog dailog = go.GetComponentInParent<ChatDailog>();

        UnityHelper.SetGOActive(toolBar, true);
        toolBar.Show(dailog, go.transform.position);
    }

}
