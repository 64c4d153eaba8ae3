/*
 * One hero row in the list used for feeding food. Pressing BtnFeed feeds one food locally at once.
 * After the button has been held for 0.5s, FixedUpdate feeds one more on each fixed step until the
 * counted feeds reach the item's count. On release, the total in pressTimes is sent in a single
 * UseItem call. PrepareAddExp changes the local hero's Exp and Level and the item Number before
 * the server is told, and RefreshDisplay redraws from that local data.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class PackageEatFoodItem : LoopItem
{
    public HeroContentItem HeroItem;
    public ProgressBar PBExp;
    public UILabel TxtState;
    public UILabel TxtExpPercent;
    public GameObject AddExpObject;
    public UILabel TxtAddExpRate;
    public GameObject BtnFeed;

    public HeroFood_UI Data;
    private PackageWindowController _packageWindowController;
    private DateTime pressTime;
    /// <summary>
    /// The number of feeds to send on release; each feed that fails is taken back out of it.
    /// </summary>
    private int pressTimes;
    /// <summary>
    /// True while the button is held; FixedUpdate feeds only while it is set.
    /// </summary>
    private bool pressed;

    void Start()
    {
        _packageWindowController = FindObjectOfType<PackageWindowController>();
        UIEventListener.Get(BtnFeed).onPress = OnFeedPress;
    }

    public override void SetData(object obj)
    {
        this.Data = (HeroFood_UI)obj;
        RefreshDisplay();
    }

    public void ReloadHero()
    {
        // Re-reads the hero from LocalCache.Gamer, replacing any local changes made while feeding,
        // then redraws.
        var _heroData = HeroHelper.GetHero(LocalCache.Gamer, Data.HeroData.HeroID, false);
        Data.HeroData = _heroData;
        RefreshDisplay();
    }

    private void RefreshDisplay()
    {
        HeroItem.SetData(Data.HeroData.ToUIData() as Hero_UI);
        LevelExpData _expData = new LevelExpData(Data.HeroData.Level, ExpType.Hero, Data.HeroData.Exp);
        // Both values negative marks max level, which shows "Max" and a full bar.
        if (_expData.LevelExp < 0 && _expData.LevelExpMax < 0)
        {
            PBExp.SetText("Max", 1);
            TxtExpPercent.text = "Max";
        }
        else
        {
            PBExp.SetValue(_expData.LevelExp, _expData.LevelExpMax);
            // Example: 150 of 600 shows "25.00%".
            TxtExpPercent.text = (_expData.LevelExp * 100f / _expData.LevelExpMax).ToString("0.00") + "%";
        }
        var _list = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
        TxtState.text = _list.Contains(Data.HeroData.HeroID) ? TranslationHelper.Translate("EquipGoOut") : string.Empty;
        // IsFavoriteFood also sets the multiplier label when it matches.
        NGUITools.SetActive(this.AddExpObject, IsFavoriteFood());
    }

    private bool IsFavoriteFood()
    {
        var _list = Data.HeroData.Data.FavouriteFoodList;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].ItemID == Data.ItemData.ItemID)
            {
                // Example: a Value of 50 shows "x1.5".
                TxtAddExpRate.text = "x" + (_list[i].Value / 100f + 1f).ToString("0.0");
                return true;
            }
        }
        return false;
    }

    private void OnFeedPress(GameObject go, bool isPressed)
    {
        // A press with 0 or less exp still counts one feed, so the release sends UseItem without
        // any local change.
        int _exp = HeroHelper.GetHeroFoodExp(Data.ItemData.ItemID, Data.HeroData.HeroID);
        if (isPressed)
        {
            pressed = true;
            pressTime = DateTime.Now;
            pressTimes = 1;
            if (_exp > 0)
            {
                if (PrepareAddExp(_exp))
                {
                    RefreshDisplay();
                }
                else
                {
                    // When the first feed fails, this drops to 0 so the release sends nothing.
                    pressTimes = 0;
                }
            }
        }
        else
        {
            pressed = false;
            if (pressTimes > 0)
            {
                _packageWindowController.UseItem(Data.ItemData.ItemID, pressTimes, Data.HeroData.HeroID);
            }
        }
    }

    //! 直接添加经验,可连续吃,处理经验溢出并消耗物品
    private bool PrepareAddExp(int exp)
    {
        // Counts the levels gained so the cap check below can roll them back.
        int _levelUp = 0;
        var _expData = new LevelExpData(Data.HeroData.Level, ExpType.Hero, Data.HeroData.Exp);
        if (_expData.LevelExpMax == -1)
        {
            // 已经满级
            return false;
        }
        if (Data.ItemData.Number <= 0)
        {
            // 没有物品
            return false;
        }
        // The hero's cap depends on the player's level, so this check reports a different message
        // than full max level.
        if (Data.HeroData.Level >= Data.HeroData.GetMaxLevel(LocalCache.Gamer.Level))
        {
            UIManager.ShowTransMessage(this, "Msg_MaxGamerLevel");
            return false;
        }
        Data.HeroData.Exp += exp;
        _expData = new LevelExpData(Data.HeroData.Level, ExpType.Hero, Data.HeroData.Exp);
        // The level rises one step at a time, and LevelExpData is rebuilt from the same Exp until
        // that Exp fits the level's range; a negative LevelExp ends the loop.
        while (_expData.LevelExp >= _expData.LevelExpMax)
        {
            if (_expData.LevelExp < 0)
            {
                break;
            }
            _levelUp++;
            Data.HeroData.Level += 1;
            _expData = new LevelExpData(Data.HeroData.Level, ExpType.Hero, Data.HeroData.Exp);
            // Going past the cap set by the player's level undoes this feed, sends the feeds
            // already counted and ends the hold so nothing is sent again on release.
            if (Data.HeroData.Level > Data.HeroData.GetMaxLevel(LocalCache.Gamer.Level))
            {
                Data.HeroData.Exp -= exp;
                Data.HeroData.Level -= _levelUp;
                pressed = false;
                _packageWindowController.UseItem(Data.ItemData.ItemID, pressTimes, Data.HeroData.HeroID);
                // The caller takes back one feed, leaving 0 so the release sends nothing.
                pressTimes = 1;
                UIManager.ShowTransMessage(this, "Msg_LevelMax");
                return false;
            }
        }
        // The item count drops only when the feed succeeds.
        Data.ItemData.Number--;
        return true;
    }

    private void FixedUpdate()
    {
        if (!pressed)
            return;
        // Stops once the counted feeds reach the item count.
        if (pressTimes >= Data.ItemData.Number)
            return;
        // 持续按住0.5s后开始连续吃
        if ((DateTime.Now - pressTime).TotalSeconds < 0.5)
            return;
        int _exp = HeroHelper.GetHeroFoodExp(Data.ItemData.ItemID, Data.HeroData.HeroID);
        // The count rises before the attempt and is taken back if the feed fails.
        pressTimes++;
        if (_exp > 0)
        {
            if (PrepareAddExp(_exp))
            {
                RefreshDisplay();
            }
            else
            {
                pressTimes--;
            }
        }
    }

}
