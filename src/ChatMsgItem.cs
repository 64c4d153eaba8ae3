/*
 * Fills one chat row from a ChatMessage. SetData casts the object, saves the sender's ID and calls
 * the virtual renewChat, which writes the text, background height and time and then calls
 * RenewGamerData for the avatar, name and level. Subclasses override renewChat, RenewGamerData,
 * RenewGiveStatus and GetUniqueID to change what a row shows. Start sends avatar clicks to the
 * sender's detail view using the ID saved by SetData, so a click before any SetData passes
 * Guid.Empty.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ChatMsgItem: MonoBehaviour, IDataFill
{
    public UISprite spBG;

    // 玩家名称
    public UILabel txtName;

    // 玩家等级
    public UILabel txtLevel;

    // 消息时间
    public UILabel txtTime;

    // 玩家头像
    public Player_Head playerHead;

    // 消息内容
    public UILabel txtMsgLabel;

    /// <summary>
    /// IsMineMsg treats rows whose direction is Right as the player's own.
    /// </summary>
    public MsgDirection direction;

    protected Guid CurGamer;

    protected ChatMessage chatMsg;

    // 设置消息背景框的高度
    private int bg_height = 72;

    // 消息内容高度
    private int msg_height = 26;
    /// <summary>
    /// The base row has no identity, so GuildChatTab.RenewGiveMsg with a non-null ID never matches
    /// a base row.
    /// </summary>
    public virtual string GetUniqueID()
    {
        return null;
    }

    protected virtual void Start()
    {
        UIEventListener.Get(playerHead.gameObject).onClick = OnHeadClick;
    }

    #region 设置数据

    public void SetData(object obj)
    {
        // It is cleared first, so an argument that isn't a ChatMessage leaves the row with no
        // message, while the labels keep their old text.
        chatMsg = null;
        ChatMessage data = obj as ChatMessage;
        if (data == null)
        {
            return;
        }

        CurGamer = data.GamerID;

        renewChat(data);
    }

    protected virtual void renewChat(ChatMessage msg)
    {
        // The message is stored, then the background is made 72 pixels taller than the content
        // label; for example, a 26-pixel label gives 98.
        chatMsg = msg;

        // 消息内容
        txtMsgLabel.text = msg.Content;

        // 消息背景高度 
        spBG.height = bg_height + txtMsgLabel.height;

        // Today's messages show only the time of day, and older ones only the date.
        if(DateTimeHelper.IsToday(msg.CreateTime, 0))
        {
            // 时间格式化
            txtTime.text = msg.CreateTime.ToString("HH:mm:ss");
        }
        else
        {
            // 时间格式化
            txtTime.text = msg.CreateTime.ToString("yyyy-MM-dd");
        }
        // 加载玩家数据
        RenewGamerData(msg);
    }

    public virtual void RenewGamerData(ChatMessage msg = null)
    {
        // A null message changes nothing here, so RenewGamerList's calls with null only have an
        // effect in subclasses that override this.
        if (msg != null)
        {
            // 玩家头像
            playerHead.SetData(msg.Avatar.ToString(), msg.AvatarAura, msg.VIPLevel);
        
            // 玩家名称
            txtName.text = msg.GamerName;
            
            // 玩家等级
            txtLevel.text = msg.GamerLevel + string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty;
        }
    }

    public virtual void RenewGiveStatus() { }

	private void OnSoundClick(GameObject go)
	{

	}

    /// <summary>
    /// Opens the detail view for the sender ID saved by SetData.
    /// </summary>
    private void OnHeadClick(GameObject go)
    {
        UIManager.OpenGamerDetail(CurGamer);
    }
    #endregion

    #region 是否为自己的消息
    public bool IsMineMsg
    {
        get { return this.direction == MsgDirection.Right; }
    }
    #endregion
}
