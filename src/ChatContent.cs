/*
 * Chat panel with a world tab and a guild tab. OnTabChange picks the active ChatTabBase and the
 * channel tag that messages are sent to. Server events bound through ClientNotifier are forwarded
 * to whichever tab is current. RenewTabStatus decides whether the guild tab is visible and whether
 * sending is allowed, and it runs again on each guild membership event. The board toggle switches
 * the message area between two heights and makes the current tab lay itself out again.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 聊天栏目
/// </summary>
public class ChatContent : MonoBehaviour
{
    public List<TabButtonBase> listTabs;
    public UIInput txtMsg;
    public ButtonBase BtnMsg;
    public ChatSendMsgBtn BtnTalk;
    public GameObject btnMsgMask;

    public GlobalChatTab TabGlobal;
    public GuildChatTab TabGuild;
    public UISprite spMsgBoard;
    public GameObject btnChangeBoard;
    public Action<bool> ChangeBoardAction;

    /// <summary>
    /// Set only by OnTabChange. The forwarding methods skip it while it is null, but
    /// onChangeBoardClick uses it directly, so a tab must have been chosen first.
    /// </summary>
    private ChatTabBase _curTab;

    /// <summary>
    /// Channel tag sent with each ChatSend request and copied to BtnTalk.
    /// </summary>
    private string curChatTag; //当前页签的频道 

    private bool isLargeBoard = false;

    void Start()
    {
        UIEventListener.Get(BtnMsg.gameObject).onClick = OnMsgClick;
        UIEventListener.Get(BtnTalk.gameObject).onClick = OnTalkClick;
        UIEventListener.Get(btnChangeBoard).onClick = onChangeBoardClick;
        if (btnMsgMask != null)
            UIEventListener.Get(btnMsgMask).onClick = onDarkMsgClick;
        txtMsg.onValidate = UIHelper.OnValidateInput;
        ClientNotifier.GetInstance().Bind(this);
        RenewTabStatus();
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    void RenewTabStatus()
    {
        // The guild tab at index 1 is hidden when the guild system is locked or the player's
        // GuildID equals the empty Guid string. Index 0 is then checked on every call, which also
        // resets the selection to the world tab.
        bool hideGuild = SystemLockHelper.IsSystemLock(SystemType.Guild) || GuildCache.Instance.GuildID == Guid.Empty.ToString();
        UnityHelper.SetGOActive(listTabs.Get(1), !hideGuild);
        listTabs.Get(0).Checked = true;

        // When chat is locked, both send buttons are disabled, BtnTalk is flagged as locked and
        // the mask object is shown.
        bool isOpen = !SystemLockHelper.IsSystemLock(SystemType.ChatUse);
        BtnMsg.SetButtonEnable(isOpen);
        UIHelper.SetButtonEnable(BtnTalk.gameObject, isOpen, true);
        BtnTalk.IsLocked = !isOpen;
        UnityHelper.SetGOActive(btnMsgMask, !isOpen);
    }

    public void RenewData()
    {
        TabGlobal.InitData();
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Only a checked tab acts, so an uncheck callback does nothing. Value 1 is world and value
        // 2 is guild; any other value leaves the current tab and tag unchanged. The guild tab
        // reloads its data each time it is picked.
        if (tab.Checked)
        {
            switch (tab.Value)
            {
                case 1:
                    curChatTag = GlobalVar.ChannelWorld;
                    TabGlobal.enabled = true;
                    TabGuild.enabled = false;
                    _curTab = TabGlobal;
                    break;
                case 2:
                    curChatTag = GuildCache.Instance.ChatTag;
                    TabGlobal.enabled = false;
                    TabGuild.enabled = true;
                    _curTab = TabGuild;
                    TabGuild.InitData();
                    break;
            }
            BtnTalk.channelTag = curChatTag;
        }
    }

    public void RenewMsgData()
    {
        if (_curTab != null)
        {
            _curTab.RenewMsgData();
        }
    }

    public void RenewGamerData()
    {
        if (_curTab != null)
        {
            _curTab.RenewGamerList();
        }
    }

    public void RenewGiveMsg(string uniqueID = null)
    {
        // Give messages exist only in the guild tab, so this call is ignored while the world tab
        // is current.
        if (_curTab == TabGuild)
        {
            TabGuild.RenewGiveMsg(uniqueID);
        }
    }

    public void ShowMsgBoard()
    {
        onChangeBoardClick(null);
    }

    void OnMsgClick(GameObject go)
    {
        bool isOpen = !SystemLockHelper.IsSystemLock(SystemType.ChatUse);
        if (!isOpen)
        {
            UIManager.ShowTransMessage(this, "Msg_ChatLock");
            return;
        }

        string msg = txtMsg.value;

        // Empty input sends nothing and leaves the field as it is. After a send, the field is
        // cleared without waiting for a reply.
        if (string.IsNullOrEmpty(msg))
            return;

        ClientHelper.SendRequest(this, GameRequestType.ChatSend, curChatTag, msg);
        txtMsg.value = string.Empty;
    }

    void OnTalkClick(GameObject go)
    {
        bool isOpen = !SystemLockHelper.IsSystemLock(SystemType.ChatUse);
        if (!isOpen)
        {
            UIManager.ShowTransMessage(this, "Msg_ChatLock");
            return;
        }
    }

    void onChangeBoardClick(GameObject go = null)
    {
        // Each call flips the board. The small board is 450 high with the button at normal scale;
        // the large board is 1000 high with the button mirrored vertically by a negative y scale.
        isLargeBoard = !isLargeBoard;
        if (ChangeBoardAction != null)
            ChangeBoardAction(isLargeBoard);
        spMsgBoard.height = !isLargeBoard ? 450 : 1000;
        // The tab uses this height in moveToBottom to judge overflow, so it must be set before the
        // reposition coroutine runs in the next frame.
        _curTab.mScrollerHeight = spMsgBoard.height;
        btnChangeBoard.transform.localScale = !isLargeBoard ? Vector3.one : new Vector3(1, -1, 1);
        StartCoroutine(_curTab.YieldToResposition());
    }

    void onDarkMsgClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.ChatUse, true))
            return;

    }
    #region 世界聊天
    #region EventObserver
    [Observer(GameLogType.ChatMessageQuery)]
    public void RenewMessageList(GameEvent evt)
    {
        RenewMsgData();
    }

    [Observer(GameLogType.ChatMessage)]
    public void RenewMessage(GameEvent evt)

    {
        RenewMsgData();
    }

    [Observer(GameLogType.GamerSimpleDisplayRenew)]
    public void GamerSimpleDisplayQuery(GameEvent evt)
    {
        RenewGamerData();
    }

    [Observer(GameLogType.ChatWhisperQuery)]
    public void RenewWhisper(GameEvent evt)
    {

    }
    #endregion
    #endregion

    #region 公会聊天
    #region EventObserver
    [Observer(GameLogType.GuildChatMsgList)]
    public void OnChatMessageQuest(GameEvent evt)
    {
        RenewMsgData();
    }

    [Observer(GameLogType.GuildChatGamerRenew)]
    public void OnGamerListRenew(GameEvent evt)
    {
        RenewGamerData();
    }
    #endregion
    #region
    [Observer(GameLogType.Guild_Want)]
    public void OnGuildGiveNotify(GameEvent evt)
    {
        string unique = evt.GetString(0);
        RenewGiveMsg(unique);
    }
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDeposit(GameEvent evt)
    {
        RenewGiveMsg();
    }

    [Observer(GameLogType.GuildWant)]
    public void OnGuildWant(GameEvent evt)
    {
        if (_curTab == TabGuild)
            TabGuild.InitData();
    }
    #endregion
    #region
    [Observer(GameLogType.GuildQuery)]
    [Observer(GameLogType.GuildDissolve)]
    [Observer(GameLogType.GuildCreate)]
    [Observer(GameLogType.GuildGamerQuit)]
    [Observer(GameLogType.GamerGuildDataUpdate)]
    public void OnGuildNotify(GameEvent evt)
    {
        // Membership changes can show or hide the guild tab and reset the selection to the world
        // tab, so the world data is reloaded as well.
        RenewTabStatus();
        TabGlobal.InitData();
    }
    #endregion
    #endregion
}
