using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Xunit;

// J5: the setting window from the HUD button, its volume kept through the saved settings, the
// language switch, the CD-key exchange (reward, and the server's refusal) and the logout to FirstLoad.
[Collection("Engine")]
public class SettingsTests
{
    [Fact]
    public void SettingsAreKeptAndTheCDKeyIsExchangedOnce()
    {
        GameSession.EnterTown("settler");
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSetting.gameObject));
        var window = Object.FindObjectOfType<SettingWindow>();
        Assert.True(WindowManager.IsWindowOpened(WindowType.Setting));

        var slider = new GameObject("Music").AddComponent<UISlider>();
        var volume = slider.gameObject.AddComponent<BattleUISetVolume>();
        volume.SpriteBtn = slider.gameObject.AddComponent<UISprite>();
        EventDelegate.Add(slider.onChange, volume.OnChangeMusicVolum);
        slider.value = 0f;
        SoundManager.Instance.SetMusicVolume(1f);
        SettingManager.InitSettingData();
        Assert.Equal(0f, SoundManager.Instance.MusicVolume);
        Assert.Equal("button_voice_off", volume.SpriteBtn.spriteName);

        LanguageManager.SetLanguage(LanguageType.zhTW);
        Assert.Equal(LanguageType.zhTW, LanguageManager.GetCurrentLanguage());

        var exchange = window.transform.Find("ExchangeContent").gameObject.GetComponent<ExchangeContent>();
        int money = LocalCache.Gamer.Money;
        Exchange(exchange, "WELCOME", () => LocalCache.Gamer.Money == money + 1000);
        Exchange(exchange, "WELCOME", () => Shown("GamerCDKeyAlreadyUsed"));
        Exchange(exchange, "NOKEY", () => Shown("GamerCDKeyIsInvalid"));
        Assert.Equal(money + 1000, LocalCache.Gamer.Money);

        var information = window.transform.Find("InformationContent").gameObject.GetComponent<InformationContent>();
        Assert.True(Player.PressWired(information.BtnLogOut.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("FirstLoad")));
    }

    static void Exchange(ExchangeContent exchange, string key, System.Func<bool> answered)
    {
        exchange.TxtKeyCode.value = key;
        Assert.True(Player.PressWired(exchange.BtnExchange));
        Assert.True(Player.RunUntil(answered), key);
    }

    // A refusal shows the server's error in a message on screen.
    static bool Shown(string error)
    {
        return Object.FindObjectsOfType<FixedMessage>().Any(m => m.transform.Find("UIRoot/Content").GetComponent<UILabel>().text.Contains(error));
    }
}
