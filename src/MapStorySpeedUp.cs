/*
 * Speeds up game time during a story or a speed-up dialog by changing Time.timeScale. When
 * StoryTalkControl is 1, holding the mouse for two seconds speeds up and releasing restores normal
 * speed. Otherwise a button, saved per gamer, turns automatic 2x speed on or off. SpeedNormal also
 * runs on destroy so timeScale goes back to 1, and setting changes arrive through ClientNotifier.
 */
using System.Timers;
using Destiny.Game;
using UnityEngine;

public class MapStorySpeedUp : MonoBehaviour
{
    public UnityEngine.GameObject GoSpeedUpContainer;

    public UISprite SprSpeedBtn;
    private float PressTime;
    private bool SpeedUp;

    void Start()
    {
        UIEventListener.Get(SprSpeedBtn.gameObject).onClick = OnClickSpeedBtn;

        if (GlobalVar.StoryTalkControl != 1)
            SprSpeedBtn.spriteName = LocalCache.EnableSpeedUp ? "speed_on" : "speed_off";

        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        SpeedNormal();
    }

    void Update()
    {
        if (ZoneController.Instance == null)
        {
            return;
        }

        // Outside a story or a speed-up dialog, speed is reset and the button hidden, and the
        // return means the hold check below runs only inside one.
        if (ZoneController.Instance.ZoneContent.InStory ||
            ZoneController.Instance.ZoneContent.IsInDialogAndSpeedUp)
        {
            if (GlobalVar.StoryTalkControl != 1 && LocalCache.EnableSpeedUp && !SpeedUp)
            {
                SpeedHigh();
            }

            if (GlobalVar.StoryTalkControl != 1)
            {
                SprSpeedBtn.SetGOActive(true);
            }
        }
        else
        {
            if (SpeedUp)
            {
                SpeedNormal();
            }

            if (GlobalVar.StoryTalkControl != 1)
            {
                SprSpeedBtn.SetGOActive(false);
            }

            return;
        }

        if (GlobalVar.StoryTalkControl == 1)
        {
            if (Input.GetMouseButton(0))
            {
                // Held time resets whenever the button is released, so the two seconds must be
                // continuous.
                PressTime += Time.deltaTime;

                if (PressTime >= 2 && !SpeedUp)
                {
                    SpeedHigh();
                }
            }
            else
            {
                PressTime = 0;

                if (SpeedUp)
                {
                    SpeedNormal();
                }
            }
        }
    }

    private void OnClickSpeedBtn(GameObject go)
    {
        LocalCache.EnableSpeedUp = !LocalCache.EnableSpeedUp;
        var value = LocalCache.EnableSpeedUp ? 1 : 0;
        LocalStorage.Save<int>(LocalStorageType.SpeedUpSetting, value, LocalCache.Gamer.GamerID);
        SprSpeedBtn.spriteName = LocalCache.EnableSpeedUp ? "speed_on" : "speed_off";

        // Turning the option off while sped up restores normal speed at once; turning it on lets
        // Update apply the speed-up on the next frame.
        if (GlobalVar.StoryTalkControl != 1 && !LocalCache.EnableSpeedUp && SpeedUp)
        {
            SpeedNormal();
        }
    }

    private void SpeedHigh()
    {
        SpeedUp = true;

        if (GlobalVar.StoryTalkControl == 1)
        {
            // In hold mode the scale comes from StoryTalkTime; otherwise it is fixed at 2.
            Time.timeScale = (float)GlobalVar.StoryTalkTime;
        }
        else
        {
            Time.timeScale = 2.0f; 
        }     

        ClientNotifier.GetInstance().NotifyAll(GameLogType.MapSpeedUpNotify, null);

        if(GlobalVar.StoryTalkControl==1)
            GoSpeedUpContainer.SetActive(true);
    }

    private void SpeedNormal()
    {
        SpeedUp = false;

        Time.timeScale = 1.0f;
        if(GlobalVar.StoryTalkControl==1)
            GoSpeedUpContainer.SetActive(false);
    }

    [Observer(GameLogType.SettingChange)]
    public void OnSettingChanged(GameEvent evt)
    {
        if(GlobalVar.StoryTalkControl!=1)
            SprSpeedBtn.spriteName = LocalCache.EnableSpeedUp ? "speed_on" : "speed_off";
    }
}
