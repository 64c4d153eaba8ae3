/*
 * Shows a hero's experience bar and level, lists the experience foods the hero can eat (highest
 * rarity first), and lets the player feed a food by pressing and holding its item. A press applies
 * one food at once on the local Hero through prepareAddExp, and FixedUpdate keeps applying more
 * while the button stays down. pressTimes counts the foods applied locally but not yet reported.
 * That count goes once to the window controller's FeedHeroExp on release, when the item runs out,
 * or when the hero hits the level cap. SetData must run first because it supplies the hero, bar
 * and label, and SetWindowController must run before any press can send a request.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
public class HeroEatFoodContent : MonoBehaviour
{
    /// <summary>
    /// Set by SetData; ExpBar is used without a null check, while RefreshDisplay skips txtLevel
    /// when it is null.
    /// </summary>
    ProgressBar ExpBar;
    UILabel txtLevel;
    public Transform FoodListRoot;
    public GameObject EmptyObj;

    private Hero _currentHero;
    private HeroWindowController _heroWindowController;

    private bool levelMax; //已经满级了

    //长按相关
    private DateTime pressTime; //按下按键的时间
    /// <summary>
    /// Foods applied locally in the current press and not yet sent; cleared to 0 whenever
    /// prepareAddExp sends them itself.
    /// </summary>
    private int pressTimes; //按了多少次了
    private List<HeroEatFoodItem> list_foodList = new List<HeroEatFoodItem>();
    /// <summary>
    /// The item last pressed; FixedUpdate and prepareAddExp read its Food, so OnFoodPress must set
    /// it before pressed turns true.
    /// </summary>
    HeroEatFoodItem currentUseItem;

    private bool pressed; //是否按下按钮

    public void SetData(Hero hero, ProgressBar bar, UILabel _txtLevel)
    {
        ExpBar = bar;
        txtLevel = _txtLevel;

        _currentHero = hero;

        RefreshDisplay();
        RefreshFoodList();
    }

    /// <summary>
    /// Updates only when the ids match; the food list is not rebuilt here.
    /// </summary>
    public void TryRefreshHero(Hero hero)
    {
        if (hero.HeroID != _currentHero.HeroID)
        {
            return;
        }

        _currentHero = hero;
        RefreshDisplay();
    }

    /// <summary>
    /// 刷新经验道具的列表
    /// </summary>
    public void RefreshFoodList()
    {
        // Sorted by Data.Rarity descending, so the rarest food is listed first.
        var foodItemList = LocalCache.Gamer.ItemList.GetHeroExpFoodList(_currentHero.HeroID).OrderByDescending(t => t.Data.Rarity).ToList(); //英雄可用经验道具列表


        //设置英雄的升级道具列表
        List<FoodItem_UI> bundleFoodItemUIList = foodItemList.ToFoodItemUI(_currentHero);
        // ReShow gets the new data together with _getFoodDetailItem, which makes an item view for
        // an index when one is needed.
        this.list_foodList.ReShow(bundleFoodItemUIList, _getFoodDetailItem);

        this.FoodListRoot.gameObject.RepositionUITable();

        // If the held item's food is gone from the refreshed list, the repeat stops so FixedUpdate
        // does not keep feeding it.
        if (currentUseItem != null && !bundleFoodItemUIList.Has(fui => fui.ItemID == currentUseItem.Food.ItemID))
            pressed = false;

        bool room = bundleFoodItemUIList.Count > 0;
        // EmptyObj is shown or hidden by scale: zero when any food exists, one when the list is
        // empty.
        EmptyObj.transform.localScale = room ? Vector3.zero : Vector3.one;
    }

    public void SetWindowController(HeroWindowController _controller)
    {
        _heroWindowController = _controller;
    }

    private void RefreshDisplay()
    {
        Hero_UI heroUI = new Hero_UI(_currentHero, HeroUIType.ItemUse);

        if (txtLevel != null)
        {
            txtLevel.text = _currentHero.Level.ToString();
        }

        // MaxLevel depends on the gamer's level, so it is recomputed on every refresh.
        _currentHero.MaxLevel = _currentHero.GetMaxLevel(LocalCache.Gamer.Level);//重新刷新最新等级

        LevelExpData expData = new LevelExpData(_currentHero.Level, ExpType.Hero, _currentHero.Exp, 0);
        levelMax = (expData.LevelExp < 0 && expData.LevelExpMax < 0) || (_currentHero.Exp >= _currentHero.MaxExp);
        if (levelMax)
        {
            ExpBar.SetText("100.00%", 1.0f);
        }
        else
        {
            // Example: LevelExp 150 of LevelExpMax 600 gives per 0.25 and the text "25.00%".
            float per = (float)expData.LevelExp / (float)expData.LevelExpMax;
            ExpBar.SetText((expData.LevelExp * 100.0f / expData.LevelExpMax).ToString("0.00") + "%", per);
        }
    }

    /// <summary>
    /// Auto-repeat for a held press.
    /// </summary>
    private void FixedUpdate()
    {
        if (!pressed)
            return;

        //如果还没有到下一个时间点，继续等待
        if ((DateTime.Now - pressTime).TotalSeconds < 0.5)
            return;

        var foodItem = currentUseItem.Food;
        if (foodItem.Number <= 0)
            return;

        // The food is counted before it is applied. On failure the count goes back down, clamped
        // at 0 because the cap branch of prepareAddExp may already have sent it and set it to 0.
        pressTimes++;
        if (LocalCache.HeroExpItemTable.ContainsKey(foodItem.ItemID))
        {
            int exp = HeroHelper.GetHeroFoodExp(foodItem.ItemID, _currentHero.HeroID);
            if (prepareAddExp(_currentHero, exp))
                this.RefreshDisplay();
            else
            {
                pressTimes = Math.Max(0, pressTimes - 1);
                pressed = false;
            }
        }
    }

    private void OnFoodPress(GameObject go, bool isPress)
    {
        int currentHeroId = _currentHero.HeroID;
        HeroEatFoodItem HeroItem = go.GetComponent<HeroEatFoodItem>();

        // The repeat stops before the new item is handled, so a press on a non-experience item
        // leaves nothing repeating.
        pressed = false;
        currentUseItem = HeroItem;

        FoodItem_UI foodItem = currentUseItem.Food;
        if (!LocalCache.HeroExpItemTable.ContainsKey(foodItem.ItemID))
            return;

        int exp = HeroHelper.GetHeroFoodExp(foodItem.ItemID, currentHeroId);
        if (isPress)
        {
            pressed = true;
            this.pressTime = DateTime.Now;
            // The count starts at 1 for the food applied right away and goes back to 0 if that
            // food could not be applied.
            this.pressTimes = 1;
            if (prepareAddExp(_currentHero, exp))
                this.RefreshDisplay();
            else
                this.pressTimes = 0;
        }
        else
        {
            pressed = false;
            // A count already sent by prepareAddExp was cleared to 0, so a release after that
            // sends nothing more.
            if (this.pressTimes > 0)
            {
                //请求加经验
                _heroWindowController.FeedHeroExp(_currentHero.HeroID, foodItem.ItemID, pressTimes);
            }
        }
    }

    /// <summary>
    /// 在本地计算英雄的等级与经验
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="exp"></param>
    private bool prepareAddExp(Hero hero, int exp)
    {
        // Returns true only when one food was applied locally: exp added, a level gained for each
        // threshold crossed, and the food count lowered by one. The early false returns leave the
        // hero and the food unchanged.
        int levelUp = 0;
        LevelExpData expData = new LevelExpData(hero.Level, ExpType.Hero, hero.Exp, 0);
        FoodItem_UI foodItem = currentUseItem.Food;
        // A LevelExpMax of -1 means the current level has no next level.
        if (expData.LevelExpMax == -1)
        {
            //等级已经拔到顶了
            UIManager.ShowTransMessage(this, "Msg_MaxGamerLevel", false);
            return false;
        }

        if (foodItem.Number <= 0)
            return false;

        //重新设置最大等级，防止有玩家升级带来的影响
        hero.MaxLevel = hero.GetMaxLevel(LocalCache.Gamer.Level);

        if (hero.Exp >= hero.MaxExp)
        {
            //经验已经到顶了，等级拔到顶了
            UIManager.ShowTransMessage(this, "Msg_MaxGamerLevel", false);
            return false;
        }
        hero.Exp += exp;
        expData = new LevelExpData(hero.Level, ExpType.Hero, hero.Exp, 0);
        // Each pass adds one level while LevelExp reaches LevelExpMax, and stops if LevelExp turns
        // negative. If the added exp crosses two thresholds, levelUp ends at 2.
        while (expData.LevelExp >= expData.LevelExpMax)
        {
            if (expData.LevelExp < 0)
                break;
            levelUp++;
            hero.Level += 1;
            expData = new LevelExpData(hero.Level, ExpType.Hero, hero.Exp, 0);
            // At the cap, this food's exp and every level gained in this call are undone. The
            // pending count, which already includes this food, is then sent, and the food's Number
            // is left as it was.
            if (hero.Level >= hero.GetMaxLevel(LocalCache.Gamer.Level))
            {
                hero.Exp -= exp;
                hero.Level -= levelUp;
                //如果已经无法升级了，直接吃满
                _heroWindowController.FeedHeroExp(_currentHero.HeroID, foodItem.ItemID, pressTimes);
                pressTimes = 0;
                return false;
            }
        }

        // The food count drops only after the exp has been applied.
        foodItem.Number -= 1;

        //刷新输入框 如果该道具已使用完毕，就将之干掉
        if (foodItem.Number > 0)
            currentUseItem.Refresh();
        else
        {
            // The exhausted item is hidden instead of rebuilt. The held press ends here and sends
            // its count, so the later release finds pressTimes cleared and pressed false.
            NGUITools.SetActive(currentUseItem.gameObject, false);
            FoodListRoot.gameObject.RepositionUITable();
            pressed = false;
            if (this.pressTimes > 0)
            {
                _heroWindowController.FeedHeroExp(_currentHero.HeroID, foodItem.ItemID, pressTimes);
                pressTimes = 0;
            }
        }

        return true;
    }

    /// <summary>
    /// 获取角色升级物品预览
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private HeroEatFoodItem _getFoodDetailItem(int index)
    {
        //创建物件对象
        Func<HeroEatFoodItem> createFunc = () =>
        {

            // Each new item is loaded from the HeroEatFoodItem prefab, placed under FoodListRoot
            // with unit scale and zero position, and wired to OnFoodPress for both press and
            // release.
            GameObject original = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hero/HeroEatFoodItem", null) as GameObject;
            GameObject newOne = GameObject.Instantiate(original) as GameObject;
            newOne.transform.parent = FoodListRoot.transform;
            newOne.transform.localScale = Vector3.one;
            newOne.transform.localPosition = Vector3.zero;
            HeroEatFoodItem originalDetail = newOne.GetComponent<HeroEatFoodItem>();

            //是否长按
            UIEventListener.Get(newOne).onPress = this.OnFoodPress;
            return originalDetail;
        };

        return UnityHelper.GetOrCreateNewComponent(this.list_foodList, index, createFunc);
    }
}
