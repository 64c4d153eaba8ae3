using Destiny.Game;
using UnityEngine;

// A gamer met on a treasure map expedition: name, level and the outcome; offers to add them as a friend.
public class MeetPlayerItem : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UISprite SpriteResult;
    public GameObject BtnAddFriend;

    private TreasureMeetGamerEvent meetEvent;

    void Start()
    {
        if (BtnAddFriend != null) UIEventListener.Get(BtnAddFriend).onClick = OnAddFriendClick;
    }

    public void SetData(object obj)
    {
        meetEvent = obj as TreasureMeetGamerEvent;
        if (meetEvent == null || meetEvent.MeetGamer == null) return;
        if (TxtName != null) TxtName.text = meetEvent.MeetGamer.Name;
        if (TxtLevel != null) TxtLevel.text = meetEvent.MeetGamer.Level.ToString();
        if (SpriteResult != null) SpriteResult.spriteName = meetEvent.HasWin ? "icon_win" : "icon_lose";
        RenewStatus();
    }

    // The add button shows only for a gamer who is not a friend yet.
    public void RenewStatus()
    {
        if (meetEvent == null) return;
        UnityHelper.SetGOActive(BtnAddFriend, !SocialHelper.IsFriend(meetEvent.GamerID));
    }

    private void OnAddFriendClick(GameObject go)
    {
        TreasureWindowController controller = FindObjectOfType<TreasureWindowController>();
        if (controller != null && meetEvent != null) controller.AddFriendRequest(meetEvent.GamerID);
    }
}
