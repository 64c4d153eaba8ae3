/*
 * Drives one entry in a list of whisper partners, showing the avatar, name, online state, unread
 * badge and selection highlight. SetGamerData supplies the gamer and uses the copy already held in
 * ChatCache when there is one. Otherwise it asks the server and stays bound to ClientNotifier
 * until the GamerSimpleDisplayQuery event brings the cached copy. A static selectedOne is shared
 * by all icons, so selecting one deselects the previous one, whether by click or through Toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ChatFriendIcon : MonoBehaviour
{
  public GameObject msgCountSign;
  public UILabel msgCountLabel;
  public GamerAvatarIcon gamerAvatarIcon;
  public UILabel nameLabel;
  public UILabel state;
  public GameObject closeBtn;
  public UISprite bg;

  /// <summary>
  /// Shared by every icon, so at most one entry is highlighted at a time.
  /// </summary>
  static ChatFriendIcon selectedOne;


  GamerSimpleDisplay display;
  UIWidget thisWidget;


  void Start()
  {
    thisWidget = GetComponent<UIWidget>();
    UIEventListener.Get(this.gameObject).onClick += thisOnClick;
  }

  public static ChatFriendIcon GetSelectedOne()
  {
    return selectedOne;
  }

  private void thisOnClick(GameObject go)
  {
    // The gameObject check uses Unity's overloaded null test, so a previously selected icon that
    // has been destroyed is left alone.
    if (selectedOne != null && selectedOne.gameObject != null)
    {
      selectedOne.Select(false);
    }
    selectedOne = this;
    selectedOne.Select(true);
  }

  void Update()
  {
    if (display == null) return;

    // The unread count is polled from ChatCache every frame, but only while the icon is on screen.
    if (thisWidget.isVisible)
    {
      int unreadCount = ChatCache.Instance.GetUnreadWhisperCount(display.GamerID.ToString());
      if (unreadCount > 0)
      {
        msgCountSign.SetActive(true);
        msgCountLabel.text = unreadCount + "";
      }
      else
      {
        msgCountSign.SetActive(false);
      }
    }
  }


  public void SetGamerData(GamerSimpleDisplay display)
  {
    if (display == null)
      return;
    var cached = ChatCache.Instance.GetGamerDisplay(display.GamerID);

    if (cached != null)
    {
      this.display = cached;
    }
    else
    {
      this.display = display;
      // The passed-in display is shown until the server reply fills the cache.
      ClientHelper.SendRequest(this,
        GameRequestType.QueryGamerSimpleDisplayList,
        new object[] { string.Join(";", new List<string>() { display.GamerID.ToString() }.ToArray()) });
      ClientNotifier.GetInstance().Bind(this);
    }
    RefreshDisplay();
  }

  void RefreshDisplay()
  {
    gamerAvatarIcon.SetSimpleGamer(this.display);
    if (nameLabel != null)
    {
      nameLabel.text = display.Name;
    }
    if (display.IsOnline)
    {
      state.text = "在线";
	  state.color = NGUIText.ParseColor24("13FF00FF",0);
	  
    }
    else
    {
	  state.color = NGUIText.ParseColor24("656565FF",0);
      // A gamer away for more than 30 days shows only the translated label. Anyone else also gets
      // a duration, built from the remaining time to the logout time with its sign flipped.
      if (DateTime.Now - display.LastLogoutTime > TimeSpan.FromDays(30))
      {
        state.text = "" + TranslationHelper.Translate("Msg_LXn");
      }
      else
      {
        var remainTime = (int)TimeHelper.GetRemainTime(display.LastLogoutTime);
        state.text = "" + TranslationHelper.Translate("Msg_LXn") + "" + TimeHelper.GetRemainTimeStr7(-remainTime);
      }
    }
  }

  public void Refresh()
  {
    RefreshDisplay();
  }

  [Observer(GameLogType.GamerSimpleDisplayQuery)]
  public void GamerSimpleDisplayRefresh(GameEvent evt)
  {
    GamerSimpleDisplay display = ChatCache.Instance.GetGamerDisplay(this.display.GamerID);
    if (display != null)
    {
      this.display = display;
      RefreshDisplay();
      // Unbinding is delayed by 0.1 seconds through Invoke, which looks Unbind up by name, so
      // renaming that method would quietly stop the call.
      Invoke("Unbind", 0.1f);
    }
  }

  public void Unbind()
  {
    ClientNotifier.GetInstance().Unbind(this);
  }

  void OnDestroy()
  {
    Unbind();
  }

  public GamerSimpleDisplay GetGamerData()
  {
    return display;
  }

  void Select(bool b)
  {
    if (b)
    {
      bg.color = Color.white;
      closeBtn.SetActive(true);
    }
    else
    {
      // An unselected entry dims its background to 30% alpha and hides its close button.
      bg.color = new Color(1, 1, 1, 0.3f);
      closeBtn.SetActive(false);
    }
  }

  public void Toggle(bool b)
  {
    if (b)
    {
      if (selectedOne != null && selectedOne.gameObject != null)
      {
        selectedOne.Select(false);
      }
      selectedOne = this;
      selectedOne.Select(true);
    }
    else if (selectedOne == this)
    {
      selectedOne.Select(false);
      selectedOne = null;
    }
    Select(b);
  }
}
