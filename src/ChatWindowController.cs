/*
 * Window host for ChatContent. It binds to ClientNotifier for its lifetime, closes itself on
 * return, and forwards world and guild chat events to ChatContent's renew methods, which pass them
 * on to the current tab. ChatContent binds the same events on its own, so its handlers may also
 * run for each event.
 */
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class ChatWindowController : WindowBase
{
    #region
    public ChatContent ChatContent;
    #endregion

    #region 协会
    public ButtonBase btnGuild;//协会button
    public GameObject objGuild;
    public UISprite spGuildIcon;//协会level
    public ProgressBar pbGuildExp;
    public UILabel txtGuildLebel;
    public GameObject btnTribute; //捐献
    public ButtonBase btnHelp; //帮助
    public GameObject btnGuildShop; //协会商店
    public GameObject btnHire;
    public GameObject btnMoneyQuest;
    public GameObject btnActivity;

    #endregion

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        // The return handler is replaced in Start and closes this window by its own windowType.
        OnReturn = delegate (GameObject gameObject)
        {
            WindowManager.CloseWindow(windowType);
        };
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
    }

    #region 世界聊天
    #region EventObserve

    [Observer(GameLogType.ChatMessageQuery)]
    public void RenewMessageList(GameEvent evt)
    {
        ChatContent.RenewMsgData();
    }

    [Observer(GameLogType.ChatMessage)]
    public void RenewMessage(GameEvent evt)

    {
        ChatContent.RenewMsgData();
    }

    [Observer(GameLogType.GamerSimpleDisplayRenew)]
    public void GamerSimpleDisplayQuery(GameEvent evt)
    {
        ChatContent.RenewGamerData();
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
        ChatContent.RenewMsgData();
    }

    [Observer(GameLogType.GuildChatGamerRenew)]
    public void OnGamerListRenew(GameEvent evt)
    {
        ChatContent.RenewGamerData();
    }
    #endregion
    #region 协会操作相关
    [Observer(GameLogType.Guild_Want)]
    public void OnGuildGiveNotify(GameEvent evt)
    {
        // Passes null, so the guild tab gets no unique ID here. ChatContent's own handler for this
        // event reads the ID from the event instead.
        ChatContent.RenewGiveMsg(null);
    }
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDeposit(GameEvent evt)
    {
        ChatContent.RenewGiveMsg();
    }
    #endregion
    #endregion
}
