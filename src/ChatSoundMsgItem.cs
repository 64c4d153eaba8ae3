/*
 * Shows a voice message row. renewChat sizes the bubble and its click collider by duration, shows
 * the seconds and a "new" marker, and clicking the bubble decodes the stored sound and plays it
 * through the shared AudioToText component.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ChatSoundMsgItem : ChatMsgItem
{
    // 说话框
    public UISprite soundItem;

    public BoxCollider itemCollider;

    // 说话时间
    public UILabel txtVoiceTime;

	public Transform transNew;

    /// <summary>
    /// base.Start keeps the avatar click, and the bubble gets its own handler.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        UIEventListener.Get(soundItem.gameObject).onClick = OnSoundClick;
    }

    #region 设置数据
    /// <summary>
    /// Replaces the base renewChat, so SetData fills the voice bubble instead of a text line.
    /// </summary>
    protected override void renewChat(ChatMessage msg)
    {
        chatMsg = msg;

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

        // 设置音频框的宽度(超过5s后每秒增加35个像素),宽度范围150~500
        int width = MathHelper.GetBetween((msg.Seconds-5) * 35 + 150, 150, 500);
        // For example, 10 s gives (10-5)*35+150 = 325 and 2 s gives 45 before GetBetween with 150
        // and 500. The collider then takes this width and is centred at width/2, so it spans x
        // from 0 to width.
        soundItem.width = width;

        // 重新设置碰撞区的大小
        itemCollider.size = new Vector3(soundItem.width, soundItem.height, 1);

        // 重新设置Collider的中心
        itemCollider.center = new Vector3(width / 2f, 0, 0);

        // 显示时间
        txtVoiceTime.text = string.Format("{0}''", msg.Seconds);
		
		// Decoding here only tests the data; a null clip turns the bubble black.
		AudioToText gar = ChatManager.GetComponent_AudioToText();
		AudioClip clipData = gar.GetDataToClip(chatMsg.SoundData, chatMsg.SamplingRage);
		if (clipData == null)
        {
			soundItem.GetComponent<UISprite>().color = Color.black;
		}

		// The marker is shown at full scale only for unread messages from others and is otherwise
		// hidden by zero scale.
		transNew.localScale = (msg.IsNew && !msg.IsMine) ? Vector3.one : Vector3.zero;
		// 加载玩家数据
		RenewGamerData(msg);
    }

    private void OnSoundClick(GameObject go)
    {
        if (this.chatMsg == null)
        {
            return;
        }
        
        //标记读取
        chatMsg.IsNew = false;
		// The read state is cleared on the message object itself, so a later renewChat with the
		// same object keeps the marker hidden.
		transNew.localScale = Vector3.zero;

        //声音转换
		AudioToText gar = ChatManager.GetComponent_AudioToText();
		AudioClip clipData = gar.GetDataToClip(chatMsg.SoundData, chatMsg.SamplingRage);
		if (clipData == null)
        {
            UIManager.ShowTransMessage(this, "Msg_VoiceNotValid", false);
			return;
		}
		// Stops any coroutine on the shared component, such as an earlier PlayAudio, before this
		// playback starts.
		gar.StopAllCoroutines();
		gar.StartCoroutine(gar.PlayAudio(clipData.length, clipData));
    }
    #endregion
    
}
