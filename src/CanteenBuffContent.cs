/*
 * Shows the canteen meal buff panel. It has a fullness bar, the meals whose buff is active, and
 * the remaining meals with edible ones listed first. firstLoad rebuilds all of this from
 * LocalCache.Gamer.CanteenData and the meal UI list. It runs after Prepare and again on each
 * observed meal or canteen event, which the notifier delivers once Start has bound this instance.
 * Items for both grids come from one shared cache, listCacheItems. Clicking an item sends an
 * EatMeal request, plays a sound and may trigger a voice line from a random hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Destiny.Framework;
using Destiny.Game;

public class CanteenBuffContent : WindowBase
{
    public UILabel txtTitle;

    /// <summary>
    /// 体力值
    /// </summary>
    public ProgressBar pbGamerFull;

    /// <summary>
    /// One pool for both grids: eaten meals take the first slots and uneaten meals follow, and
    /// _getBuffItem reparents each slot to whichever grid it is filling this time.
    /// </summary>
    public List<CanteenBuffItem> listCacheItems = new List<CanteenBuffItem>();

    public UILabel txtTips;
    public UIScrollView mScroller;
    public UITable tableGridOuter;

    public UILabel txtEatTitle;
    public UIGrid gridEatOuter;
    public UILabel txtEatNone;
    public UILabel txtFoodTitle;
    public UIGrid gridFoodOuter;

    /// <summary>
    /// Binding lets the notifier deliver the Observer-tagged events below; OnDestroy unbinds to
    /// match.
    /// </summary>
    void Start()
    {
        ClientNotifier.GetInstance().Bind<CanteenBuffContent>(this);
        txtEatTitle.text = "已食用";
        txtEatNone.text = "暂无食用套餐";
        txtFoodTitle.text = "未食用";
        txtTips.text = "每日0点重置";
        txtTitle.text = "套餐增益";
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<CanteenBuffContent>(this);
    }

    /// <summary>
    /// Lays out both grids and the outer table again each time the panel is enabled.
    /// </summary>
    void OnEnable()
    {
        gridEatOuter.Reposition();
        gridFoodOuter.Reposition();
        tableGridOuter.Reposition();
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // Waits one frame before building the lists.
        yield return 0;

        firstLoad();
    }

    private void reset()
    {
        // i fixes the count before the loop; each cached item is moved back under this window's
        // transform and hidden.
        for (int i = listCacheItems.Count, j = 0; j < i; j++)
        {
            // 清除上次添加的
            CollectionHelper.Get<CanteenBuffItem>(listCacheItems, j).transform.parent = base.transform;
            UnityHelper.SetGOActive(CollectionHelper.Get<CanteenBuffItem>(listCacheItems, j), false);
        }
    }

    private void firstLoad()
    {
        GamerCanteenData _gamerCanteen = LocalCache.Gamer.CanteenData;
        if (_gamerCanteen == null)
        {
            return;
        }

        int maxFull = CanteenHelper.GetGamerMaxFull();
        // Fullness is clamped to the maximum and the bar shows the remaining room: with maxFull
        // 100, FullValue 130 gives 0 of 100 and FullValue 40 gives 60 of 100.
        int currentFull = Mathf.Min(maxFull, _gamerCanteen.FullValue);
        pbGamerFull.SetValue(maxFull - currentFull, maxFull);
        
        List<Meal_UI> allMealList = CanteenUIHelper.GetMealUIList();

        // 已食用
        List<Meal_UI> activeBuffList = allMealList.FindAll(t => t.HasBuff);
        // listIndex continues from the eaten section into the uneaten one, so with 2 eaten and 3
        // uneaten meals the uneaten items use cache slots 2, 3 and 4.
        int activeCount = activeBuffList.Count;
        int listIndex = 0;
        for (int i = 0; i < activeCount; i++)
        {
            CanteenBuffItem buff = _getBuffItem(listIndex, gridEatOuter.transform);
            buff.SetData(activeBuffList[i]);
            listIndex++;
        }
        gridEatOuter.Reposition();

        UnityHelper.SetGOActive(txtEatNone, activeBuffList.Count == 0);

        // 未食用
        List<Meal_UI> otherBuffList = allMealList.Where(t => !t.HasBuff).OrderByDescending(t => t.CanEat).ToList();
        // The list above sorts by CanEat descending, putting edible meals first while keeping the
        // original order within each group.
        activeCount = otherBuffList.Count;
        for (int i = 0; i < activeCount; i++)
        {
            CanteenBuffItem buff = _getBuffItem(listIndex, gridFoodOuter.transform);
            buff.SetData(otherBuffList[i]);
            listIndex++;
        }
        gridFoodOuter.Reposition();
        // The uneaten title is hidden when every meal already has its buff.
        UnityHelper.SetGOActive(txtFoodTitle, !(otherBuffList.Count == 0));

        tableGridOuter.Reposition();

        // Turning the scroll view off and on again re-runs its disable and enable handling after
        // the content has changed.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    private void OnEatClick(int mealID)
    {
        ClientHelper.SendRequest(this, GameRequestType.EatMeal, mealID);

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.CanteenEatFood);

        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Normal);
        // With no normal formation the voice comes from any owned hero, otherwise from a random
        // hero in that formation; nothing plays if no hero is picked.
        Hero hero = formation == null ? LinqHelper.Random<Hero>(LocalCache.Gamer.HeroList) : LinqHelper.Random<Hero>(HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, false, false));
        if (hero != null)
        {
            MobHelper.TriggerUniqueVoice(hero.Mob, VoiceTriggerType.Voice_TakeFood, 100, null, string.Empty, "Hero_Detail");
        }
    }

    private void OnGotoClick(GameObject gi)
    {
        WindowManager.CloseWindow(windowType);
        TowerManager.OpenRoom(TowerRoomType.Canteen, 1);
    }

    #region Process Observer

    /// <summary>
    /// Both handlers rebuild the whole panel, and MealEat, MealActive and CanteenRecipeAdd are
    /// tagged on both, so each of those events runs firstLoad twice.
    /// </summary>
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.MealActive)]
    [Observer(GameLogType.CanteenRecipeAdd)]
    [Observer(GameLogType.MealEat)]
    [Observer(GameLogType.MealRenew)]
    public void OnMealResponse(GameEvent evt)
    {
        firstLoad();
    }

    [Observer(GameLogType.MealEat)]
    [Observer(GameLogType.CanteenRecipeAdd)]
    [Observer(GameLogType.MealActive)]
    [Observer(GameLogType.CanteenQuery)]
    public void OnCanteenQuery(GameEvent evt)
    {
        firstLoad();
    }

    #endregion

    private CanteenBuffItem _getBuffItem(int index, Transform outer)
    {
        // The item is reparented and its local transform reset on every call, so a slot reused
        // from the other grid is placed correctly.
        CanteenBuffItem ret = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/Canteen/CanteenBuffItem", outer);
        ret.transform.parent = outer;
        ret.transform.localPosition = Vector3.zero;
        ret.transform.localRotation = Quaternion.Euler(Vector3.zero);
        ret.transform.localScale = Vector3.one;

        // Reassigned on every fetch so both new and reused items send their clicks to OnEatClick.
        ret.ButtonClick = OnEatClick;

        UnityHelper.SetGOActive(ret, true);
        return ret;
    }
}
