using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The setting window from the HUD button, its volume kept through the saved settings, the
// language switch, its tabs (the information page, and the CD-key exchange on tab 2 while the server's setting has it
// open), the CD-key exchange (reward, and the server's refusal) and the logout to FirstLoad.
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
        // The window opens on the information page alone; tab 2 turns to the exchange page alone.
        GameObject informationPage = window.transform.Find("InformationContent").gameObject;
        GameObject exchangePage = window.transform.Find("ExchangeContent").gameObject;
        Assert.True(Player.RunUntil(() => informationPage.activeInHierarchy));
        Assert.False(exchangePage.activeSelf);
        TabButtonBase exchangeTab = window.listTabs.Find(t => t.Value == 2);
        Assert.True(exchangeTab.gameObject.activeInHierarchy);
        Player.Press(exchangeTab);
        Assert.True(exchangePage.activeInHierarchy);
        Assert.False(informationPage.activeSelf);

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

        var exchange = exchangePage.GetComponent<ExchangeContent>();
        int money = LocalCache.Gamer.Money;
        Exchange(exchange, "WELCOME", () => LocalCache.Gamer.Money == money + 1000);
        Exchange(exchange, "WELCOME", () => Shown("GamerCDKeyAlreadyUsed"));
        Exchange(exchange, "NOKEY", () => Shown("GamerCDKeyIsInvalid"));
        Assert.Equal(money + 1000, LocalCache.Gamer.Money);

        Player.Press(window.listTabs.Find(t => t.Value == 1));
        Assert.True(informationPage.activeInHierarchy);
        Assert.False(exchangePage.activeSelf);
        var information = informationPage.GetComponent<InformationContent>();
        Assert.True(Player.PressWired(information.BtnLogOut.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("FirstLoad")));

        // With the exchange closed by the server's setting (31: the CD key is open), the window shows no tab 2.
        GameSession.Server.State.GlobalVar[31] = 0;
        try { GameSession.EnterTown("settler"); } finally { GameSession.Server.State.GlobalVar[31] = 1; }
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSetting.gameObject));
        window = Object.FindObjectOfType<SettingWindow>();
        informationPage = window.transform.Find("InformationContent").gameObject;
        Assert.True(Player.RunUntil(() => informationPage.activeInHierarchy));
        Assert.False(window.listTabs.Find(t => t.Value == 2).gameObject.activeSelf);
        Assert.False(window.transform.Find("ExchangeContent").gameObject.activeSelf);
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
