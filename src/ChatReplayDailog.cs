/*
 * Shows one shared battle replay in the chat list and lets the player play it back. SetData stores
 * the message, fills the two fighter names and an HH:mm time, then fills the sharer's avatar,
 * level line and guild title from the guild cache. When the cache lacks that gamer, SetData sends
 * a guild display query instead, and DisplayRefresh fills the same fields once the cache has the
 * entry. The replay button, wired in Start, hands the stored arena history or guild point record
 * to BattleMessageControl according to the battle type.
 */
using Destiny.Game;
using UnityEngine;

public class ChatReplayDailog : MonoBehaviour
{
    public GamerAvatarIcon icon;

    private GuildGamerDisplay gamerDisplay;
    public GameObject replayBtn;
    public UILabel nameLabel;
    public UILabel gamerNameLabel1;
    public UILabel gamerNameLabel2;
    public UILabel timeLabel;
    public UISprite guildTitleSprite;
    public UILabel guildTitleLabel;
    /// <summary>
    /// Set by SetData and read by the click handler, GuildDisplay and DisplayRefresh, so SetData
    /// must run before any of them.
    /// </summary>
    private GuildReplayMessage replayMsg;

    private void Start()
    {
        if (replayBtn != null)
        {
            UIEventListener.Get(replayBtn).onClick = OnReplayClick;
        }
    }

    private void OnReplayClick(GameObject go)
    {
        // Only the arena and guild point types start a replay; any other battle type makes the
        // click do nothing.
        if (replayMsg.BattleType == BattleType.Arena)
        {
            BattleMessageControl.GetInstance()
                .ReplayBattle(replayMsg.ArenaChallengeHistory);
        }
        else if (replayMsg.BattleType == BattleType.GuildPoint)
        {
            BattleMessageControl.GetInstance()
                .ReplayBattle(replayMsg.GuildPointBattleRecord);
        }
    }

    public void SetData(GuildReplayMessage replayMsg)
    {
        this.replayMsg = replayMsg;
        gamerNameLabel1.text = replayMsg.Gamer1;
        gamerNameLabel2.text = replayMsg.Gamer2;
        // Hours and minutes in 24-hour form with no day, so a message sent at 14:05 shows 14:05.
        timeLabel.text = replayMsg.Date.ToString("HH:mm");
        // The local gamer's own entry comes straight from MyGuildGamer; the numeric ID is turned
        // into a string to compare with the cached gamer ID.
        if (replayMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
        {
            GuildDisplay(GuildCache.Instance.MyGuildGamer);
        }
        else
        {
            var display =
                GuildCache.Instance.GetGamerDisplay(replayMsg.GamerID);
            if (display == null)
            {
                // Binding before the request lets DisplayRefresh, marked as an observer of the
                // guild display query, run when an answer arrives and read the cache again.
                ClientNotifier.GetInstance().Bind(this);
                string value = ";";
                var temp = new System.Collections.Generic.List<string>();
                temp.Add(replayMsg.GamerID.ToString());
                // Joining a one-item list with ';' yields just the ID, e.g. ID 1234 becomes
                // "1234"; the request carries the local guild ID plus this text.
                string content = string.Join(value, temp.ToArray());
                ClientHelper.SendRequest(this,
                    GameRequestType.GuildQueryGamerDisplay,
                    LocalCache.Gamer.GuildData.GuildID, content);
            }
            else
            {
                GuildDisplay(display);
            }
        }
    }

    public GuildReplayMessage GetData()
    {
        // Null until SetData has run.
        return replayMsg;
    }

    private void GuildDisplay(GuildGamerDisplay display)
    {
        // Without the title label nothing is filled, not even the icon or the name line.
        if (guildTitleLabel == null)
        {
            return;
        }

        icon.SetGuildGamer(display);
        if (nameLabel != null)
        {
            // Level and name sit inside a color tag closed by [-], and a fixed text for the battle
            // type is appended after it; other battle types get no suffix.
            nameLabel.text = "[C09B6CFF]Lv." + display.Level +
                             "    " + display.GamerName + "[-]";
            switch (replayMsg.BattleType)
            {
                case BattleType.Arena:
                    nameLabel.text += "分享了勇者试炼的战斗录像";
                    break;
                case BattleType.GuildPoint:
                    nameLabel.text += "据点战的战斗录像";
                    break;
            }
        }

        // Each of the three titles sets its own label text and sprite; for any other title both
        // keep their previous values, yet the sprite is still shown.
        if (display.Title == Destiny.Game.Title.Leader)
        {
            guildTitleLabel.text = "会长";
            guildTitleSprite.spriteName = "playerTitle_1";
        }
        else if (display.Title == Destiny.Game.Title.Governor)
        {
            guildTitleLabel.text = "副会长";
            guildTitleSprite.spriteName = "playerTitle_2";
        }
        else if (display.Title == Destiny.Game.Title.Normal)
        {
            guildTitleLabel.text = "成员";
            guildTitleSprite.spriteName = "playerTitle_3";
        }

        UnityHelper.SetGOActive(guildTitleSprite, true);
    }

    [Observer(GameLogType.GuildGamerDisplayQuery)]
    public void DisplayRefresh(GameEvent evt)
    {
        GuildGamerDisplay display =
            GuildCache.Instance.GetGamerDisplay(replayMsg.GamerID);
        // May run for replies about other gamers; while this gamer is still missing from the cache
        // nothing changes.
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

    private void Update()
    {
    }
}
