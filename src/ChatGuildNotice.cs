/*
 * Cycles through guild battle notices in a label, one every five seconds, and hides itself when
 * none are left. StartPlay gathers new notices through UpdateEvents, shows the panel and displays
 * the first one; Update then dequeues the rest on a timer. UpdateEvents turns attack-win and
 * defence-lose guild messages newer than a saved timestamp into formatted, dated text. It then
 * saves the newest processed time for each gamer, so the same messages are not announced again.
 */
using System;
using Destiny;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ChatGuildNotice : MonoBehaviour
{
  public bool autoClose;
  public UILabel contentLabel;
  public bool loop = true;

  Queue<string> notices = new Queue<string>();
  float changeTime = 5f;

  /// <summary>
  /// The field is static, so every instance shares the last announced time, and it is loaded from
  /// storage only while it still holds MinValue.
  /// </summary>
  private static DateTime lastEventTime = DateTime.MinValue;

  void Start()
  {
    StartPlay();
  }

  void Update()
  {
    // Once the queue is empty and the last notice has had its five seconds, the panel is
    // deactivated.
    if (notices.Count == 0 && changeTime <= 0)
    {
      if (!this.gameObject.activeSelf) return;
      UnityHelper.SetGOActive(this, false);
      return;
    }

    changeTime -= Time.deltaTime;
    if (changeTime <= 0 && notices.Count > 0)
    {
      changeTime = 5f;
      string notice = notices.Dequeue();
      setNotice(notice);
    }
  }

  public void StartPlay()
  {
	UpdateEvents();
    // With nothing new to announce, the panel is never shown.
    if (notices == null || notices.Count == 0)
    {
      return;
    }
    Show();
    changeTime = 5f;
    string notice = notices.Dequeue();
    setNotice(notice);
  }

  void setNotice(string notice)
  {
    contentLabel.text = notice;
  }

  [ContextMenu("Show")]
  public void Show()
  {
    if (notices == null || notices.Count == 0)
    {
      return;
    }
    this.gameObject.SetActive(true);
    Color color = GetComponent<UIWidget>().color;
    color.a = 1;
    GetComponent<UIWidget>().color = color;
    // Disabling the tween stops a fade in progress from lowering the alpha that was just reset to
    // 1.
    GetComponent<TweenAlpha>().enabled = false;
  }

  [ContextMenu("Hide")]
  public void Hide()
  {
    TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
    tweenAlpha.ResetToBeginning();
    tweenAlpha.PlayForward();
  }

  public void SetActiveFalse()
  {
    this.gameObject.SetActive(false);
  }

  public void UpdateEvents()
  {
    if (!GlobalVar.ChatGuildNoticeOpen)
    {
      return;
    }

    if (DateTime.MinValue == lastEventTime)
    {
      object obj = LocalStorage.Load<string>(LocalStorageType.GuildNoticeTimeSign, LocalCache.Gamer.GamerID);
      if (obj != null)
      {
        try
        {
          // A stored value that fails to parse is ignored and MinValue stays in place, so every
          // unexpired message counts as new.
          lastEventTime = System.Convert.ToDateTime(obj);
        }
        catch
        {
        }
      }
    }

	var guildMessages = GuildCache.Instance.ListMessage;
    IGuildMessage message;
    foreach (var messages in guildMessages)
    {
      message = messages;
      // Messages at or before the saved time were announced already, and expired ones are skipped
      // without moving the timestamp.
      if (message.Date <= lastEventTime)
      {
        continue;
      }

      if (message.HasExpired)
      {
        continue;
      }

      // The timestamp moves forward for every new, unexpired message, including types that produce
      // no notice.
      if (message.Date > lastEventTime)
      {
        lastEventTime = message.Date;
      }

      if (message.Type == GuildMessageType.GuildPointAttackWin)
      {
        string notice = TranslationHelper.Translate(
          "MSG_GUILD_POINT_ATTACK_WIN");
        // Data is split on underscores, with the guild point ID at index 0 and a percentage at
        // index 1. For example, "12_35" gives point 12 and "35%", and missing fields fall back to
        // 0 or empty.
        string[] datas = ((GuildOperateMessage)message).Data.Split('_');
        int guildPointID = LinqHelper.GetInt(datas, 0, 0);
        GuildPointSource guildPointSource = SourceCache<GuildPointSource>.GetSource(guildPointID);
        // Point, town and zone are looked up in a chain so the text can name both the zone and the
        // point.
        TownSource townSource = SourceCache<TownSource>.GetSource(guildPointSource.TownID);
        ZoneSource zoneSource = SourceCache<ZoneSource>.GetSource(townSource.ZoneID);
        notice = string.Format(notice,
          ((GuildOperateMessage)message).OperatorGamerName,
          zoneSource.Name, guildPointSource.Name,
          LinqHelper.GetString(datas, 1, string.Empty) + "%") +
                   "  [c09b6c]" + message.Date.ToString("yyyy-MM-dd HH:mm:ss") + "[-]";
        notices.Enqueue(notice);
      }
      if (message.Type == GuildMessageType.GuildPointDefenceLose)
      {
        string notice = TranslationHelper.Translate(
          "MSG_GUILD_POINT_DEFENCE_LOSE");
        string[] datas = ((GuildOperateMessage)message).Data.Split('_');
        int guildPointID = LinqHelper.GetInt(datas, 0, 0);
        // This message type also carries a guild name at index 2, which becomes the first format
        // argument.
        string guildName = LinqHelper.GetString(datas, 2, string.Empty);
        GuildPointSource guildPointSource = SourceCache<GuildPointSource>.GetSource(guildPointID);
        TownSource townSource = SourceCache<TownSource>.GetSource(guildPointSource.TownID);
        ZoneSource zoneSource = SourceCache<ZoneSource>.GetSource(townSource.ZoneID);
        notice = string.Format(notice, guildName,
          ((GuildOperateMessage)message).OperatorGamerName,
          zoneSource.Name, guildPointSource.Name,
          LinqHelper.GetString(datas, 1, string.Empty) + "%") +
                   "  [c09b6c]" + message.Date.ToString("yyyy-MM-dd HH:mm:ss") + "[-]";
        notices.Enqueue(notice);
      }
    }
    // The time is stored to the second as yyyy-MM-dd HH:mm:ss and read back with
    // Convert.ToDateTime on the next load.
    LocalStorage.Save<string>(LocalStorageType.GuildNoticeTimeSign, lastEventTime.ToString("yyyy-MM-dd HH:mm:ss"),
      LocalCache.Gamer.GamerID);
    LocalStorage.SaveToLocal();
  }
}
