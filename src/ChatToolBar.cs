/*
 * Pops up a menu of actions beside a chat message: whisper, add friend, join guild, challenge,
 * block or unblock, and report. Show must run first; it takes the message from the given
 * ChatDailog, turns that dialog's toggle on, picks the visible buttons from friend, guild and
 * blacklist state, and places the bar above or below the tap point. Each action works on the
 * stored message and then hides the toolbar, and OnDisable turns the dialog's toggle back off, so
 * hiding by any route resets it. Clicking the event mask hides the toolbar without acting.
 */
using Destiny.Framework;
using Destiny.Game;
using gcloud_voice;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatToolBar : MonoBehaviour
{
    public GameObject bar;
    public GameObject whisperBtn;
    public GameObject addFriendBtn;
    public GameObject AddToGuildBtn;
    public GameObject pkBtn;
    public GameObject disableBtn;
    public GameObject reportBtn;
    public GameObject eventMask;
    public GameObject disableSprite;
    public GameObject undisableLabel;
    /// <summary>
    /// Set by Show and read by every button handler, which assume Show has already run.
    /// </summary>
    private ChatMessage chatMessage;
    private ChatDailog chatDailog;
    public ReportWindow reportWindow;

    void Start()
    {
        UIEventListener.Get(whisperBtn).onClick = OnWhisperClick;
        UIEventListener.Get(addFriendBtn).onClick = OnAddFriendClick;
        UIEventListener.Get(AddToGuildBtn).onClick = OnAddGuildClick;
        UIEventListener.Get(pkBtn).onClick = OnPkClick;
        UIEventListener.Get(disableBtn).onClick = OnDisableClick;
        UIEventListener.Get(reportBtn).onClick = OnReportClick;
        UIEventListener.Get(eventMask).onClick = OnEventMaskClick;
    }

    private void OnDisableClick(GameObject go)
    {
        // Toggles the sender's blacklist entry; the sprite and label then show the action the
        // button offers next, matching the states Show sets up.
        if (BlackListHelper.Contains(chatMessage.GamerID.ToString()))
        {
            BlackListHelper.Remove(chatMessage.GamerID.ToString(), false);
            disableSprite.SetActive(true);
            undisableLabel.SetActive(false);
        }
        else
        {
            disableSprite.SetActive(false);
            undisableLabel.SetActive(true);

            // The blacklist entry is built from the message's sender fields, with the avatar
            // stored as text.
            GamerSimpleDisplay display = new GamerSimpleDisplay();
            display.GamerID = chatMessage.GamerID;
            display.Name = chatMessage.GamerName;
            display.Avatar = chatMessage.Avatar.ToString();
            display.Level = chatMessage.GamerLevel;
            BlackListHelper.Add(display, false);
        }
    }

    private void OnEventMaskClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
    public void Show(ChatDailog chatDailog, Vector3 showPos)
    {
        this.chatDailog = chatDailog;
        chatMessage = chatDailog.GetChatMsg();

        chatDailog.toolBarBtn.GetComponent<UIToggle>().value = true;

        // Friends get the challenge button and strangers the add friend button, never both.
        if (!SocialHelper.IsFriend(chatMessage.GamerID.ToString()))
        {
            pkBtn.SetActive(false);
            addFriendBtn.SetActive(true);
        }
        else
        {
            pkBtn.SetActive(true);
            addFriendBtn.SetActive(false);
        }

        // The join guild button appears only while the local gamer has no guild.
        if (LocalCache.Gamer.GuildData == null)
        {
            AddToGuildBtn.SetActive(true);
        }
        else
        {
            AddToGuildBtn.SetActive(false);
        }

        if (BlackListHelper.Contains(chatMessage.GamerID.ToString()))
        {
            disableSprite.SetActive(false);
            undisableLabel.SetActive(true);
        }
        else
        {
            disableSprite.SetActive(true);
            undisableLabel.SetActive(false);
        }

        // showPos is scaled by 1000, so the test is y above 0.4: at y 0.5 the bar sits 0.1 lower
        // and grows down from its top edge with the grid reversed; at y 0.3 it sits 0.1 higher and
        // grows up from its bottom edge.
        if (showPos.y * 1000 > 400)
        {
            bar.transform.position = showPos + new Vector3(0, -100, 0) / 1000;
            bar.GetComponent<UIGrid>().pivot = UIWidget.Pivot.Top;
            bar.GetComponent<UIGrid>().reverse = true;
            bar.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            bar.transform.position = showPos + new Vector3(0, 100, 0) / 1000;
            bar.GetComponent<UIGrid>().pivot = UIWidget.Pivot.Bottom;
            bar.GetComponent<UIGrid>().reverse = false;
            bar.GetComponent<UIGrid>().Reposition();
        }

        // Hiding the report button before the final Reposition lets the grid close the gap it
        // leaves.
        if (!GlobalVar.EnableReport)
        {
            reportBtn.SetActive(false);
        }
        bar.GetComponent<UIGrid>().Reposition();
    }

    private void OnAddFriendClick(GameObject go)
    {
        ClientHelper.SendRequest(this,
            GameRequestType.SocialFriendAdd,
            chatMessage.GamerID.ToString());

        UnityHelper.SetGOActive(this, false);
    }

    private void OnDisable()
    {
        // chatDailog stays null until Show runs, so a toolbar disabled before any Show skips the
        // reset.
        if(chatDailog != null)
        {
            chatDailog.toolBarBtn.GetComponent<UIToggle>().value = false;
        }
    }

    private void OnWhisperClick(GameObject go)
    {
        // No request is sent here; a fresh OpenParam with the sender as target and the whisper
        // channel replaces whatever the static Chat.param held.
        Chat.param = new OpenParam();
        Chat.param.size = true;
        Chat.param.target = new GamerSimpleDisplay()
        {
            GamerID = chatMessage.GamerID,
            Name = chatMessage.GamerName,
            Level = chatMessage.GamerLevel,
            Avatar = chatMessage.Avatar.ToString(),
            AvatarAura = chatMessage.AvatarAura,
            GuildID = chatMessage.GuildID.ToString()
        };
        Chat.param.channel = GlobalVar.ChannelWhisper;
        

        UnityHelper.SetGOActive(this, false);
    }
    private void OnAddGuildClick(GameObject go)
    {
        // Asks to join the sender's guild using the guild ID carried on the message.
        ClientHelper.SendRequest(this,
            GameRequestType.GuildJoin,
            chatMessage.GuildID);

        UnityHelper.SetGOActive(this, false);
    }

    private void OnPkClick(GameObject go)
    {
        // The click parameter is reused to hold the newly created confirm content.
        go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_Challenge", 0f, 0f, 0f);
        ConfirmContent_Challenge cpn = go.GetComponent<ConfirmContent_Challenge>();
        cpn.SetData(chatMessage.GamerID.ToString(), chatMessage.GamerName);
        Confirm.Show(TranslationHelper.Translate("Msg_FriendChallenge"),
            cpn,
            delegate
            {
                // An empty entry falls back to the input's default text, so the invite always
                // carries some words.
                string arenaWords = string.IsNullOrEmpty(cpn.MyWord.value) ? cpn.MyWord.defaultText : cpn.MyWord.value;
                // The callback reads chatMessage when the player confirms, so it targets whichever
                // message the field holds at that moment.
                ClientHelper.SendRequest(this,
            GameRequestType.SocialFriendFight,
            chatMessage.GamerID, arenaWords);
            },
            null,
            TranslationHelper.Translate("Msg_SendInvite"),
            string.Empty);
        // The toolbar hides at once, before the confirm is answered.
        UnityHelper.SetGOActive(this, false);
    }

    private void OnReportClick(GameObject go)
    {
        // Hands the sender ID, message text and sound ID to the report window, then hides the
        // toolbar.
        reportWindow.SetReportInfo(
            chatMessage.GamerID.ToString(),
            chatMessage.Content,
            chatMessage.SoundUniqueID);
        UnityHelper.SetGOActive(this, false);
    }
}
