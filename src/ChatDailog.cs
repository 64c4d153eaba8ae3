/*
 * Fills one chat bubble prefab from a ChatMessage and keeps it up to date. SetChatMsg must run
 * first. It stores the message, fills whichever optional labels and sprites the prefab has wired,
 * and decides the unread sign. Update, the click handlers and DisplayRefresh all read that stored
 * message: a voice click downloads and plays the clip, and an avatar click opens the sender's
 * details. If the sender's guild title is not cached, the bubble binds to ClientNotifier and
 * queries the server, then fills the title when the GuildGamerDisplayQuery event arrives;
 * OnDestroy unbinds.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Destiny;
using Destiny.Game;
using UnityEngine;

public class ChatDailog : MonoBehaviour
{
	public UILabel textContent;
	public UILabel nameAndTextContent;
	public UILabel nameLabel;
	public GamerAvatarIcon icon;
	public UISprite emoji;
	public UILabel voiceSecond;
	private ChatMessage chatMsg;
	public GameObject unreadSign;
	private UIWidget thisWidget;
	public UISprite voiceBar;
	public bool emojiToText;
	public GameObject toolBarBtn;
	public UISprite guildTitleSprite;
	public UILabel guildTitleLabel;

	void Start()
	{
		thisWidget = GetComponent<UIWidget>();

		if (voiceBar != null)
		{
			UIEventListener.Get(voiceBar.gameObject).onClick = OnVoiceClick;
		}

		if (icon != null)
		{
			UIEventListener.Get(icon.gameObject).onClick = OnIconClick;
		}
	}

	void Update()
	{
		if (chatMsg == null) return;

		// A new message counts as read only once its bubble is actually visible, and IsNew is
		// cleared on the message object itself.
		if (chatMsg.IsNew && thisWidget.isVisible)
		{
			chatMsg.IsNew = false;
			if (unreadSign != null)
			{
				unreadSign.SetActive(false);
			}
		}
	}

	public void SetChatMsg(ChatMessage chatMsg)
	{
		this.chatMsg = chatMsg;
		if (icon != null)
		{
			icon.SetNormal(chatMsg.Avatar, 0, chatMsg.AvatarAura);
		}
		if (nameLabel != null)
		{
			nameLabel.text = "Lv." + chatMsg.GamerLevel + "    " + chatMsg.GamerName;
		}
		if (voiceSecond != null)
		{
			voiceSecond.text = chatMsg.Seconds.ToString() + "\"";
		}
		if (voiceBar != null)
		{
			// The bar grows with the clip length, so a 5-second clip gives 160 + 50 = 210.
			voiceBar.width = 160 + chatMsg.Seconds * 10;
		}
		if (chatMsg.offline && textContent != null)
		{
			// Messages flagged offline get grey text, with 95 on each channel.
			textContent.color = new Color(95 / 255f, 95 / 255f, 95 / 255f);
		}

		if (unreadSign != null)
		{
			unreadSign.SetActive(!chatMsg.IsNew);
		}

		if (chatMsg.Mode == ChatMode.Emoji)
		{
			// Emoji content carries its sprite name in the three characters after the first, so
			// "[001]" yields "001".
			string emojiName = chatMsg.Content.Substring(1, 3);
			if (emojiToText == false && emoji != null)
			{
				emoji.spriteName = emojiName;
			}
			else
			{
				if (textContent != null)
				{
					textContent.text = chatMsg.EmojiToText();
				}
				if (nameAndTextContent != null)
				{
					// The sender's name is wrapped in an NGUI color tag ([rrggbb]...[-]) from
					// stringToColor, so the local gamer's own name gets its own color.
					nameAndTextContent.text = "[" + stringToColor(chatMsg.GamerID.ToString()) + "]" + chatMsg.GamerName + ":[-]    " + chatMsg.EmojiToText();
				}
			}
		}
		else if (chatMsg.Mode == ChatMode.Text)
		{
			string content = chatMsg.Content;
			if (textContent != null)
			{
				textContent.text = content;
			}
			if (nameAndTextContent != null)
			{
				if (content == null)
				{
					content = string.Empty;
				}
				// Han characters count double toward a limit of 20. For example, 8 Han plus 5
				// Latin characters weigh 13 + 8 = 21, so the text is cut to its first 10
				// characters and "....." is appended.
				if (content.Length + GetHanNumFromString(content) > 20)
				{
					content = content.Substring(0, 10) + ".....";
				}
				nameAndTextContent.text = "[" + stringToColor(chatMsg.GamerID.ToString()) + "]" + chatMsg.GamerName + ":[-]    " + content;
			}
		}

		// This block sets the unread sign's final state, after the earlier SetActive. It shows
		// only for voice messages from another gamer whose sound ChatCache has not marked as
		// played.
		if (unreadSign != null)
		{
			unreadSign.SetActive(false);
			if (this.chatMsg.Mode == ChatMode.OnlySound && chatMsg.GamerID.ToString() != LocalCache.Gamer.GamerID &&
			    !ChatCache.Instance.IsSoundPlayed(this.chatMsg.SoundUniqueID))
			{
				unreadSign.SetActive(true);
			}
		}

		if (guildTitleLabel != null)
		{
			// The local gamer's title comes straight from their own guild record, while other
			// gamers are looked up in the guild cache.
			if (chatMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
			{
				GuildDisplay(GuildCache.Instance.MyGuildGamer);
			}
			else
			{
				var display = GuildCache.Instance.GetGamerDisplay(chatMsg.GamerID);
				if (display == null)
				{
					// Binding before the request lets DisplayRefresh receive the query event. The
					// request sends the local gamer's guild ID with a semicolon-joined list that
					// holds one ID.
					ClientNotifier.GetInstance().Bind(this);
					string ids = string.Join(";", new System.Collections.Generic.List<string>()
						{chatMsg.GamerID.ToString()}.ToArray());
					ClientHelper.SendRequest(this, GameRequestType.GuildQueryGamerDisplay,
						new object[] {LocalCache.Gamer.GuildData.GuildID, ids});
				}
				else
				{
					GuildDisplay(display);
				}
			}

		}
	}

	private void GuildDisplay(GuildGamerDisplay display)
	{
		if (guildTitleLabel == null)
		{
			return;
		}
		// A title outside these three cases leaves the label and sprite unchanged, but the sprite
		// is still activated.
		switch (display.Title)
		{
			case Title.Leader:
				guildTitleLabel.text = "会长";
				guildTitleSprite.spriteName = "playerTitle_1";
				break;
			case Title.Governor:
				guildTitleLabel.text = "副会长";
				guildTitleSprite.spriteName = "playerTitle_2";
				break;
			case Title.Normal:
				guildTitleLabel.text = "成员";
				guildTitleSprite.spriteName = "playerTitle_3";
				break;
		}
		UnityHelper.SetGOActive(guildTitleSprite, true);
	}

	[Observer(GameLogType.GuildGamerDisplayQuery)]
	public void DisplayRefresh(GameEvent evt)
	{
		// The answer is read back from the guild cache, and nothing changes if this gamer's entry
		// is still missing.
		var display = GuildCache.Instance.GetGamerDisplay(chatMsg.GamerID);
		if (display == null)
		{
			return;
		}

		if (guildTitleLabel == null)
		{
			return;
		}
		GuildDisplay(display);
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public ChatMessage GetChatMsg()
	{
		return chatMsg;
	}

	private void OnVoiceClick(GameObject go)
	{
		if (chatMsg == null || chatMsg.Mode != ChatMode.OnlySound)
		{
			return;
		}
		// Clicking the bar hides the unread sign right away.
		ChatVoiceHelper.DownloadAndPlay(chatMsg.SoundUniqueID);
		unreadSign.SetActive(false);
	}

	private void OnIconClick(GameObject go)
	{
		UIManager.OpenGamerDetail(chatMsg.GamerID);
	}

	private void OnReplayClick(GameObject go)
	{
	}

	private string stringToColor(string id)
	{
		if (id == LocalCache.Gamer.GamerID.ToString())
		{
			return "66ebc0";
		}
		return "ffdd78";
	}

	public static int GetHanNumFromString(string str)
	{
		int count = 0;
		// Each character is tested on its own against the CJK range U+4E00 to U+9FA5, so the
		// result is how many characters fall in that range. An empty string gives 0.
		string pattern = "^[\\u4E00-\\u9FA5]{0,}$";
		Regex rg = new Regex(pattern);
		for (int i = 0; i < str.Length; i++)
		{
			if (rg.IsMatch(str[i].ToString()))
				count++;
		}
		return count;
	}
}
