/*
 * Holds the battlefield's registries as a single shared instance. Unit controllers are kept by
 * faction category and also indexed by mob ID, unit tag, system unique tag and transform instance
 * ID. It also keeps summon and obstacle lookups, named position markers, and the scene's walls
 * sorted by z. Init must run once the scene's objects exist, because it searches for walls and
 * markers; Clear empties the registries between scenes. AddControllerToCategory and
 * RemoveControllerFromCategory keep the category lists and the mob indexes in step, and removal
 * also updates hero counts, the star rating and death counters in BattleCache. The wall methods
 * move an index over the sorted list so that a top and bottom wall bracket the current screen, and
 * the boundary methods clamp positions against the rectangle that SetBoundary stores in
 * BattleCache.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using System;
using System.Linq;
using Destiny.Game;

/// <summary>
/// 战场上单位类型
/// </summary>
public class UnitContainer
{
    //单例
    public static UnitContainer Instance = new UnitContainer();

    /// <summary>
    /// Emptied by Clear; this class does not otherwise read or write it.
    /// </summary>
    public Dictionary<string, GameObject> DicGameObject = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keyed by the integer value of FacadeCategoryEnum. A list is created on the first add to its
    /// category and stays in place, possibly empty, after removals. Lists keep insertion order, and
    /// GetControllerFromCategory preserves that order.
    /// </summary>
    private Dictionary<int/*FacadeCategoryEnum*/, List<BaseController>> dicController = new Dictionary<int, List<BaseController>>();
    //私有的唯一对象控制器字典(召唤怪物专用)
    private Dictionary<string, MobController> dicSummonDestinyBySystemUniqueTag = new Dictionary<string, MobController>();
    /// <summary>
    /// 用来存放GUID到范围范数的映射
    /// </summary>
    public Dictionary<string, RangeControl> DictGUIDToRangeControl = new Dictionary<string, RangeControl>();

    #region 私有的字典变量区

    //存在的Mob控制器(怪物)字典
    private Dictionary<int, List<MobController>> dicMobByID = new Dictionary<int, List<MobController>>();
    /// <summary>
    /// Entries are added under the tag passed to AddControllerToCategory but removed under
    /// MobModel.unitTag, so the two must agree for a removal to find the entry.
    /// </summary>
    private Dictionary<string, List<MobController>> dicMobByUnitTag = new Dictionary<string, List<MobController>>();
    //所有召唤怪物{归属玩家唯一标识GamerID + mob表中的ID,对应的MobController队列}
    private Dictionary<string, List<MobController>> dicMobBySystemUniqueTag = new Dictionary<string, List<MobController>>();
    //场景上的障碍控制器
    private Dictionary<int/*InstanceID*/, StopRoadController> dictInstanceIDToStopRoad = new Dictionary<int, StopRoadController>();
    /// <summary>
    /// Init replaces this with a new dictionary, while Clear leaves it alone.
    /// </summary>
    private Dictionary<int, MobController> dicMobByInstanceID = new Dictionary<int, MobController>();
    /// <summary>
    /// Sorted by ascending world z by FindWall and AddWall, so index 0 is the lowest wall.
    /// </summary>
    private List<Transform> transWalls = new List<Transform>();
    /// <summary>
    /// Maps a marker GameObject's name to its transform; GetPosition resolves names through it.
    /// </summary>
    private Dictionary<string, Transform> dicTransPostions = new Dictionary<string, Transform>();
    /// <summary>
    /// Init fills this with five categories, Hero, Enemy and the three Neutral kinds, but not Item
    /// or Pet.
    /// </summary>
    public List<FacadeCategoryEnum> listCategoryAll = new List<FacadeCategoryEnum>();
    #endregion

    #region 公开的变量关键字区域

    public Vector3 AncorPosition = new Vector3(); //玩家上一次走的目标位置     

    public Transform Pet;                       //宠物
    /// <summary>
    /// Created by Init and set back to null by Clear, so both revival lists are null between a
    /// Clear and the next Init.
    /// </summary>
    public List<int> MyHeroesHadRevived;
    public List<int> EnemyHeroesHadRevived;
    /// <summary>
    /// Init creates new, empty dictionaries for these; Clear does not touch them.
    /// </summary>
    public Dictionary<string, MobController> DictDestinyUnit = null;
    public Dictionary<string, MobController> DictEnemyDestinyUnit = null;
    public Dictionary<string, MobController> DictUseDestiny = null;
    public Dictionary<string, MobController> DictGodUnit = null;
    public Dictionary<string, MobController> DictEnemyGodUnit = null;
    /// <summary>
    /// Init creates it, and Clear empties it without discarding it.
    /// </summary>
    public List<MobController> ListNullMobID = null; //怪物Tag为空的队列

    /// <summary>
    /// RemoveControllerFromCategory decrements ControlUnitAmount for every removed HeroController,
    /// but decrements ControlHeroAmount only when the original category was Hero. Clear resets both
    /// to zero.
    /// </summary>
    public int ControlUnitAmount;//控制英雄数量和(当前英雄的占地总和)
    public int ControlHeroAmount;//控制英雄IDlist(英雄的占地总和) 
    public int[] ControlColAmountHero;//英雄的列数
    public List<float>[] ControlColSpaceHero; //英雄的列宽

    public int[] ControlColAmountEnemy; //敌人的列数
    public List<float>[] ControlColSpaceEnemy; //敌人的的列宽

    /// <summary>
    /// Bottom and top are the walls at curWallIndex - 1 and curWallIndex in transWalls; FindWall
    /// sets both to null when fewer than two walls exist.
    /// </summary>
    public Transform transWallBottom;
    public Transform transWallTop;
    public Transform transWallLeft;
    public Transform transWallRight;

    public Transform WallContainer;
    public Transform WallBattleRule;
    #endregion
    //当前层的墙索引
    private int curWallIndex;

    /// <summary>
    /// Private, so the static Instance is the only object of this class.
    /// </summary>
    private UnitContainer()
    {
    }

    /// <summary>
    /// Rebuilds the wall list from objects tagged "Wall". Objects named "Wall", "LeftWall" and
    /// "RightWall" must exist, because .transform is read directly from each Find result.
    /// </summary>
    private void FindWall()
    {
        WallContainer = GameObject.Find("Wall").transform;
        transWalls.Clear();
        GameObject[] wallGOs = GameObject.FindGameObjectsWithTag("Wall");
        int wallCount = wallGOs.Length;

        for (int i = 0; i < wallCount; i++)
        {
            transWalls.Add(wallGOs[i].transform);
        }

        // Sorting puts the lowest wall first. For walls at z 60, 0 and 30, the bottom becomes the
        // wall at 0, the top the wall at 30, and the index is 1.
        if (wallCount >= 2)
        {
            transWalls.Sort(new Comparison<Transform>(SortPosZ));

            transWallBottom = transWalls[0];

            curWallIndex = 1;
            transWallTop = transWalls[curWallIndex];
        }
        else
        {
            // With zero or one wall there is no pair, and curWallIndex keeps whatever value it had
            // before.
            transWallBottom = null;
            transWallTop = null;
        }

        transWallLeft = GameObject.Find("LeftWall").transform;
        transWallRight = GameObject.Find("RightWall").transform;
    }

    /// <summary>
    /// 改变上下墙的索引
    /// </summary>
    /// <param name="pos"></param>
    public void ChangeWallTopBottom(Vector3 pos)
    {
        // Steps the index up while pos is above the top wall, then down while it is below the
        // bottom wall, so the pair ends up bracketing pos. With walls at 0, 30, 60 and 90, index
        // 1, and pos.z = 70, the index goes to 2 (bottom 30, top 60) and then to 3 (bottom 60, top
        // 90), and the loop stops.
        while (transWallTop != null && pos.z > transWallTop.position.z)
        {
            curWallIndex++;

            if (curWallIndex < transWalls.Count)
            {
                transWallTop = transWalls[curWallIndex];
                transWallBottom = transWalls[curWallIndex - 1];
            }
            else
            {
                // Past the last wall there is no higher top, so the index is stepped back and the
                // highest pair stays in place.
                curWallIndex--;
                break;
            }
        }

        // A null bottom means fewer than two walls, and the downward walk is skipped.
        if (transWallBottom != null)
        {
            while (pos.z < transWallBottom.position.z)
            {
                curWallIndex--;

                if (curWallIndex >= 1)
                {
                    transWallTop = transWalls[curWallIndex];
                    transWallBottom = transWalls[curWallIndex - 1];
                }
                else
                {
                    // Index 0 would leave no wall below the top, so the index goes back to 1 and
                    // the lowest pair is kept.
                    curWallIndex++;
                    break;
                }
            }
        }
    }

    /// <param name="dir">
    /// 0 向上翻页
    /// 1 向下翻页
    /// </param>
    public void NextScreen(int dir)
    {
        // Direction 0 moves the pair up one wall, and the old top becomes the new bottom. A dir
        // other than 0 or 1 changes nothing.
        if (dir == 0)
        {
            curWallIndex++;
            // Already at the highest wall: the index is put back and both walls stay as they were.
            if (curWallIndex >= transWalls.Count)
            {
                curWallIndex = transWalls.Count - 1;
                return;
            }
            transWallBottom = transWallTop;
            transWallTop = transWalls[curWallIndex];
        }
        else
            if (dir == 1)
            {
                curWallIndex--;
                // Going down stops at index 1, so GetLastWallPosZ never reads index -1.
                if (curWallIndex < 1)
                {
                    curWallIndex = 1;
                    return;
                }
                transWallTop = transWallBottom;
                transWallBottom = transWalls[curWallIndex - 1];
            }
    }

    /// <summary>
    /// Re-sorts the list, then sets the bottom to the lowest wall and the top to whatever now sits
    /// at the unchanged index. With walls at 0, 30 and 60 and index 1, adding a wall at 15 gives
    /// the list 0, 15, 30, 60, so the top becomes the wall at 15 and the bottom the wall at 0.
    /// </summary>
    public void AddWall(Transform wall)
    {
        transWalls.Add(wall);
        transWalls.Sort(new Comparison<Transform>(SortPosZ));

        transWallBottom = transWalls[0];
        transWallTop = transWalls[curWallIndex];
    }

    public void RemoveWall(Transform wall)
    {
        // The wall is destroyed only after it is taken out of the list. The top is then re-read at
        // the index, which is first clamped to the shorter list.
        transWalls.Remove(wall);
        UnityEngine.Object.Destroy(wall.gameObject);

        // When the list gets shorter, the index is pulled back to its last valid slot. With three
        // walls, index 2, and one wall removed, the index becomes 1.
        if (curWallIndex >= transWalls.Count)
        {
            curWallIndex = transWalls.Count - 1;
        }
        transWallTop = transWalls[curWallIndex];
        // The bottom is only replaced when the removed wall was the bottom; at index 0 there is
        // nothing below, so it becomes null.
        if (transWallBottom == wall)
        {
            transWallBottom = curWallIndex >= 1 ? transWalls[curWallIndex - 1] : null;
        }

        wall = null;
    }

    /// <summary>
    /// 将上下墙调整到适合屏幕的位置
    /// </summary>
    public void SetWallToPosByScreen()
    {
        //下面的墙位置不变
        Vector3 posBottom = Vector3.zero;
        // The bottom wall goes to the start of the battle's first screen, and the top wall goes
        // ScreenCount rows higher. With StartScreen 2 and ScreenCount 3, the bottom sits at
        // wallStartPosZ + 1 × WallRowSpace and the top at wallStartPosZ + 4 × WallRowSpace. x and
        // y are zeroed, and both walls must be non-null.
        posBottom.z = MapFactory.wallStartPosZ + (BattleCache.GetInstance().StartScreen - 1) * MapFactory.WallRowSpace + 0f;
        transWallBottom.localPosition = posBottom;

        Vector3 posTop = Vector3.zero;
        posTop.z = posBottom.z + (BattleCache.GetInstance().ScreenCount + 0f) * MapFactory.WallRowSpace;
        transWallTop.localPosition = posTop;

        // Shows the moved walls again, which only takes effect outside story battles.
        ShowAllWall();
    }

    public void HideAllWall()
    {
        // Walls are toggled only when StoryID is 0, so story battles keep their walls as they are.
        if (BattleCache.GetInstance().StoryID == 0)
        {
            OperatorAllWall(false);
        }
    }

    public void ShowAllWall()
    {
        if (BattleCache.GetInstance().StoryID == 0)
        {
            OperatorAllWall(true);
        }
    }

    /// <summary>
    /// Sets every sorted wall and both side walls to the same active state. When showing, the
    /// bottom wall is then set separately: it stays visible only if CurrentNoExit is set.
    /// </summary>
    private void OperatorAllWall(bool isShow)
    {
        int count = transWalls.Count;
        for (int i = 0; i < count; i++)
        {
            transWalls[i].gameObject.SetActive(isShow);
        }
        transWallLeft.gameObject.SetActive(isShow);
        transWallRight.gameObject.SetActive(isShow);

        //特殊处理，后面的墙壁默认是隐藏的
        if (isShow)
        {
            if (BattleCache.GetInstance().CurrentNoExit)
            {
                transWallBottom.gameObject.SetActive(true);
            }
            else
            {
                transWallBottom.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// These toggles accept a null wall, and they only call SetActive when the state would actually
    /// change.
    /// </summary>
    public void HideTopWall()
    {
        if (null != transWallTop && transWallTop.gameObject.activeSelf == true)
            transWallTop.gameObject.SetActive(false);
    }

    public void HideBottomWall()
    {
        if (null != transWallBottom && transWallBottom.gameObject.activeSelf == true)
            transWallBottom.gameObject.SetActive(false);
    }

    public void ShowBottomWall()
    {
        if (null != transWallBottom && transWallBottom.gameObject.activeSelf == false)
            transWallBottom.gameObject.SetActive(true);
    }

    public void ShowTopWall()
    {
    }

    /// <summary>
    /// Reads the wall one below the current index straight from the sorted list, which is the
    /// bottom slot's wall, instead of going through transWallBottom.
    /// </summary>
    public float GetLastWallPosZ()
    {
        return transWalls[curWallIndex - 1].position.z;
    }

    /// <summary>
    /// Because the list is sorted ascending, the last wall has the highest z. Enumerable.Last
    /// throws if the list is empty.
    /// </summary>
    public float GetMaxWallPosZ()
    {
        return transWalls.Last().position.z;
    }

    /// <summary>
    /// Orders walls by ascending world-space z, which is what gives transWalls its bottom-to-top
    /// order.
    /// </summary>
    private int SortPosZ(Transform a, Transform b)
    {
        Vector3 pos = a.position;
        return pos.z.CompareTo(b.position.z);
    }


    /// <summary>
    /// Every controller goes into its category list. Only MobControllers also go into the three
    /// indexes, keyed by the mobid, UnitTag and systemUniqueTag arguments rather than by their
    /// MobModel. Passing the same controller twice adds it twice.
    /// </summary>
    public void AddControllerToCategory(BaseController controller, FacadeCategoryEnum category, int mobid = 0, string UnitTag = "", string systemUniqueTag = "")
    {
        // When mobid is 260 the method returns before any registration, so such a controller
        // appears in no list or index.
        if (mobid == 260)
        {
            return;
        }
        if (!dicController.ContainsKey((int)category))
            dicController[(int)category] = new List<BaseController>();

        //非空约束
        dicController[(int)category].Add(controller);

        //5.添加到其他容器
        MobController newController = controller as MobController;
        if (newController != null)
        {
            CollectionHelper.Add(dicMobByID, mobid, newController, false);
            CollectionHelper.Add(dicMobByUnitTag, UnitTag, newController, false);
            CollectionHelper.Add(dicMobBySystemUniqueTag, systemUniqueTag, newController, false);
        }
    }

    /// <summary>
    /// Looks up the controller by its current Category. For a HeroController it updates the hero
    /// counts, the star rating and the hero order. It then adds to a death counter and removes
    /// MobControllers from all three indexes, using the keys in their MobModel.
    /// </summary>
    public void RemoveControllerFromCategory(BaseController controller, bool isDead = false)
    {
        FacadeCategoryEnum category = controller.Category;
        if (dicController.ContainsKey((int)category))
        {
            dicController[(int)category].Remove(controller);
            if (controller as HeroController != null)
            {
                ControlUnitAmount--;//减少英雄数量
                if (controller.OriginalCategory == FacadeCategoryEnum.Hero)
                {
                    // The star rating only drops while it is above 1, so losing heroes takes 3
                    // stars to 2 and then to 1, but never lower.
                    if (BattleCache.GetInstance().battleResult.Star > 1)
                    {
                        BattleCache.GetInstance().battleResult.Star--;
                    }

                    ControlHeroAmount--;//减少英雄数量
                }

                MobControllerHelper.ChangeHeroIndex();
            }
        }

        FacadeCategoryEnum unitCategory = controller.Category;

        // Only the Enemy and Hero categories are counted as deaths; Neutral, Item, Pet and the
        // other categories are not.
        if (unitCategory == FacadeCategoryEnum.Enemy)
        {
            BattleCache.GetInstance().DiedEnemyUnitCount++;
        }
        else if (unitCategory == FacadeCategoryEnum.Hero)
        {
            BattleCache.GetInstance().DiedMyUnitCount++;
        }

        MobController newController = controller as MobController;
        // Each index removes the controller and deletes the key once its list is empty, so the
        // lookup methods return null rather than an empty list.
        if (newController != null && dicMobByID.ContainsKey(newController.MobModel.mobID))
        {
            dicMobByID[newController.MobModel.mobID].Remove(newController);
            if (dicMobByID[newController.MobModel.mobID].Count == 0)
            {
                dicMobByID.Remove(newController.MobModel.mobID);
            }
        }

        if (newController != null && dicMobByUnitTag.ContainsKey(newController.MobModel.unitTag))
        {
            dicMobByUnitTag[newController.MobModel.unitTag].Remove(newController);
            if (dicMobByUnitTag[newController.MobModel.unitTag].Count == 0)
            {
                dicMobByUnitTag.Remove(newController.MobModel.unitTag);
            }
        }

        if (newController != null && dicMobBySystemUniqueTag.ContainsKey(newController.MobModel.SystemUniqueTag))
        {
            dicMobBySystemUniqueTag[newController.MobModel.SystemUniqueTag].Remove(newController);

            if (dicMobBySystemUniqueTag[newController.MobModel.SystemUniqueTag].Count == 0)
            {
                dicMobBySystemUniqueTag.Remove(newController.MobModel.SystemUniqueTag);
            }
        }
    }

    /// <summary>
    /// Uses Dictionary.Add, so registering a second controller under the same tag throws
    /// ArgumentException; each tag holds one summon.
    /// </summary>
    public void AddSummonDestinyController(string systemUniqueTag, MobController mob)
    {
        dicSummonDestinyBySystemUniqueTag.Add(systemUniqueTag, mob);
    }

    public MobController GetSummonDestinyController(string systemUniqueTag)
    {
        MobController mob = null;
        if (dicSummonDestinyBySystemUniqueTag.ContainsKey(systemUniqueTag))
        {
            mob = dicSummonDestinyBySystemUniqueTag[systemUniqueTag];
        }

        return mob;
    }

    /// <summary>
    /// Removes whatever is stored under the mob's own MobModel.SystemUniqueTag, even if a different
    /// controller was registered under that tag.
    /// </summary>
    public void RemoveSummonDestinyController(MobController mob)
    {
        if (mob != null && dicSummonDestinyBySystemUniqueTag.ContainsKey(mob.MobModel.SystemUniqueTag))
        {
            dicSummonDestinyBySystemUniqueTag.Remove(mob.MobModel.SystemUniqueTag);
        }
    }

    /// <summary>
    /// 针对StopRoad的Key-Value对，Value的类型为StopRoadController类型
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="mob"></param>
    public void AddStopRoadController(Transform transform, StopRoadController mob)
    {
        // Keyed by the transform's instance ID through Dictionary.Add, so registering the same
        // transform twice throws.
        dictInstanceIDToStopRoad.Add(transform.GetInstanceID(), mob);
    }

    public StopRoadController GetStopRoadController(Transform trans)
    {
        StopRoadController stopRdCtler = null;
        int insID = trans.GetInstanceID();
        if (dictInstanceIDToStopRoad.ContainsKey(insID))
        {
            stopRdCtler = dictInstanceIDToStopRoad[insID];
        }

        return stopRdCtler;
    }

    /// <summary>
    /// Takes a MobController and removes the obstacle entry keyed by that mob's transform, so it
    /// only finds an obstacle registered with that same transform.
    /// </summary>
    public void RemoveStopRoadController(MobController mob)
    {
        if (mob != null && dictInstanceIDToStopRoad.ContainsKey(mob.transform.GetInstanceID()))
        {
            dictInstanceIDToStopRoad.Remove(mob.transform.GetInstanceID());
        }
    }

    public void AddMobControllerByTransform(Transform transform, MobController mob)
    {
        if (mob != null)
        {
            CollectionHelper.Set(dicMobByInstanceID, transform.GetInstanceID(), mob);
        }
    }

    public void RemoveMobControllerByTransform(Transform transform)
    {
        if (transform != null)
        {
            dicMobByInstanceID.Remove(transform.GetInstanceID());
        }
    }

    /// <summary>
    /// Returns null for a null transform and, through the given default, for a transform that is
    /// not registered.
    /// </summary>
    public MobController GetMobControllerByTransform(Transform transform)
    {
        if (transform == null)
        {
            return null;
        }

        return CollectionHelper.Get(dicMobByInstanceID, transform.GetInstanceID(), (MobController)null);
    }

    //原来是一个category中的东西改变了category。比如强化后，变成神了。从hero -> god
    public void ChangeCategory(BaseController controller, FacadeCategoryEnum fromCategory, FacadeCategoryEnum toCategory)
    {
        // Moves the controller only if the source category has a list, and creates the target list
        // if needed. It does not touch the mob indexes or the hero counts, and it does not set the
        // controller's own Category.
        if (dicController.ContainsKey((int)fromCategory))
        {
            dicController[(int)fromCategory].Remove(controller);
            if (controller as HeroController != null)
            {
                MobControllerHelper.ChangeHeroIndex();
            }
            if (!dicController.ContainsKey((int)toCategory))
                dicController[(int)toCategory] = new List<BaseController>();
            dicController[(int)toCategory].Add(controller);
        }
    }

    //Hdl:公开用途
    public Dictionary<int/*FacadeCategoryEnum*/, List<BaseController>> DicController
    {
        // Returns the live dictionary, so changes made by callers change the registry itself.
        get { return dicController; }
    }

    //为了让其他的类和方法可以直接进行控制
    public List<BaseController> GetControllerFromCategory(FacadeCategoryEnum category, bool defaultNull = false, bool justHero = false, bool getNull = false, bool excludeSummon = false)
    {
        // Builds a new list on each call. Unless getNull is set, MobControllers with bNull set and
        // OtherPlayerControllers are skipped, and excludeSummon also drops IsSummon units;
        // controllers that are not MobControllers skip both filters. For a category that was never
        // registered, the method returns null when defaultNull is set and an empty list otherwise.
        if (dicController.ContainsKey((int)category))
        {
            List<BaseController> originalList = dicController[(int)category];
            List<BaseController> resultList = new List<BaseController>();

            int count = originalList.Count;
            for (int i = 0; i < count; i++)
            {
                BaseController mob = originalList[i];
                bool notAdd = false;

                if (mob is MobController)
                {
                    if (getNull == false)
                    {
                        if ((mob as MobController).bNull || mob is OtherPlayerController)
                        {
                            notAdd = true;
                        }
                    }

                    if (excludeSummon && (mob as MobController).IsSummon)
                    {
                        notAdd = true;
                    }
                }

                if (notAdd == false)
                {
                    // justHero skips summon originals and keeps a HeroController still in the Hero
                    // category. Otherwise it keeps, in PVP or PVP-data battles,
                    // EnemyHeroControllers, and in other battles EnemyControllers or
                    // CastAbilityByCDControllers.
                    if (justHero == true)
                    {
                        MobController mobController = mob as MobController;
                        if (mobController != null && mobController.IsSummonOriginal)
                        {
                            continue;
                        }
                        if (mob is HeroController && mob.Category == FacadeCategoryEnum.Hero)
                        {
                            resultList.Add(mob);
                        }
                        else if (BattleCache.GetInstance().IsPVP || BattleCache.GetInstance().IsPVPData)
                        {
                            if (mob is EnemyHeroController)
                                resultList.Add(mob);
                        }
                        else
                        {
                            if (mob is EnemyController || mob is CastAbilityByCDController)
                                resultList.Add(mob);
                        }
                    }
                    else
                    {
                        resultList.Add(mob);
                    }
                }
            }
            return resultList;
        }
        return defaultNull == true ? null : new List<BaseController>();
    }

    /// <summary>
    /// 按照距离排序
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<BaseController> SortByDistance(List<BaseController> list, Vector3 position)
    {
        // Orders by TargetHelper's boundary distance to position, breaking ties by ascending x,
        // and returns a new list without changing the input.
        return list.OrderBy(a => TargetHelper.GetDistanceInBoundaryY(a.transform.position, position)).ThenBy(a => a.transform.position.x).ToList();
    }

    /// <summary>
    /// 为了让其他的类和方法可以直接进行控制
    /// </summary>
    /// <param name="categorys"></param>
    /// <returns></returns>
    public List<BaseController> GetControllerFromCategorys(List<FacadeCategoryEnum> categorys, bool justHero = false, bool getNull = false)
    {
        // Joins the results in the order the categories are given, so a category listed twice
        // contributes its controllers twice. A missing category adds nothing, and summons are
        // never excluded here.
        List<BaseController> resultChrList = new List<BaseController>();
        int count = categorys.Count;
        for (int i = 0; i < count; i++)
        {
            resultChrList.AddRange(GetControllerFromCategory(categorys[i], false, justHero, getNull));
        }
        return resultChrList;
    }

    /// <summary>
    /// Scans every category, including controllers with bNull set, and keeps summon originals whose
    /// owner gamer ID and owner mob ID both match.
    /// </summary>
    public List<MobController> GetAllSummonUnitByGamerID(string gamerID, int ownerMobID)
    {
        List<MobController> resultList = new List<MobController>();

        List<BaseController> mobList = GetControllerAll(true);

        for (int i = 0, length = mobList.Count; i < length; i++)
        {
            if (mobList[i] == null)
                continue;

            MobController mobController = mobList[i] as MobController;

            if (mobController == null)
                continue;

            if (mobController.IsSummonOriginal == false)
            {
                continue;
            }

            if (mobController.OwnerGamerID == gamerID && mobController.OwnerMobID == ownerMobID)
            {
                resultList.Add(mobController);
            }
        }

        return resultList;
    }

    //获得所有单位
    public List<BaseController> GetControllerAll(bool getNull = false)
    {
        // Covers all seven unit categories, Item and Pet included, with no hero filter.
        List<FacadeCategoryEnum> categorys = new List<FacadeCategoryEnum>();
        categorys.Add(FacadeCategoryEnum.Hero);
        categorys.Add(FacadeCategoryEnum.Enemy);
        categorys.Add(FacadeCategoryEnum.Neutral);
        categorys.Add(FacadeCategoryEnum.Neutral2);
        categorys.Add(FacadeCategoryEnum.Neutral3);
        categorys.Add(FacadeCategoryEnum.Item);
        categorys.Add(FacadeCategoryEnum.Pet);
        return GetControllerFromCategorys(categorys, false, getNull);
    }

    //获得除Item,pet类型以外的全部类型
    public List<BaseController> GetControllerAllMob()
    {
        // Leaves out Item and Pet, and always drops MobControllers with bNull set and
        // OtherPlayerControllers.
        List<FacadeCategoryEnum> categorys = new List<FacadeCategoryEnum>();
        categorys.Add(FacadeCategoryEnum.Hero);
        categorys.Add(FacadeCategoryEnum.Enemy);
        categorys.Add(FacadeCategoryEnum.Neutral);
        categorys.Add(FacadeCategoryEnum.Neutral2);
        categorys.Add(FacadeCategoryEnum.Neutral3);
        return GetControllerFromCategorys(categorys, false, false);
    }

    /// <summary>
    /// Scans only the given category and returns the first MobController in list order whose mobID
    /// matches, or null.
    /// </summary>
    public BaseController GetControllerFromCategoryByMobID(FacadeCategoryEnum category, int mobID)
    {
        if (dicController.ContainsKey((int)category))
        {
            MobController mob;
            for (int i = 0; i < dicController[(int)category].Count; i++)
            {
                mob = dicController[(int)category][i] as MobController;
                if (mob != null)
                {
                    if (mob.MobModel.mobID == mobID)
                    {
                        return mob;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the index's own list, so changing it changes the index.
    /// </summary>
    public List<MobController> GetControllerByMobID(int mobID)
    {
        if (dicMobByID.ContainsKey(mobID))
        {
            return dicMobByID[mobID];
        }
        return null;
    }

    /// <summary>
    /// A non-empty unit tag takes priority and the mobid is ignored; with an empty tag and a mobid
    /// of 0 or less, the result is null.
    /// </summary>
    public List<MobController> GetControllerByMobIDTag(int mobid, string unittag)
    {
        List<MobController> result = null;
        if (unittag != string.Empty)
        {
            result = GetControllerByTag(unittag);
        }
        else if (mobid > 0)
        {
            result = GetControllerByMobID(mobid);
        }
        return result;
    }

    public List<MobController> GetControllerByTag(string unitTag)
    {
        if (dicMobByUnitTag.ContainsKey(unitTag))
        {
            return dicMobByUnitTag[unitTag];
        }
        return null;
    }

    /// <summary>
    /// A null or empty tag returns null without any lookup.
    /// </summary>
    public List<MobController> GetControllerBySystemUniqueTag(string SystemUniqueTag)
    {
        if (!string.IsNullOrEmpty(SystemUniqueTag) && dicMobBySystemUniqueTag.ContainsKey(SystemUniqueTag))
        {
            return dicMobBySystemUniqueTag[SystemUniqueTag];
        }
        return null;
    }

    /// <summary>
    /// 根据方选择种类和阵营类型获取其队列
    /// </summary>
    /// <param name="selectTargetType">选择方类型(敌人还是友方)</param>
    /// <param name="listFriendsCategory">友方队列阵营类型</param>
    /// <param name="listTargetCategory">敌方队列阵营类型</param>
    /// <returns></returns>
    public List<MobController> GetTargetBySelectTargetCamp(SelectTargerCampEnum selectTargetType, List<FacadeCategoryEnum> listFriendsCategory, List<FacadeCategoryEnum> listTargetCategory, bool justHero = false)
    {
        // Friend takes the friendly category list and Enemy the target list; any other value
        // leaves the category list empty, so the result is empty.
        List<FacadeCategoryEnum> listCategory = new List<FacadeCategoryEnum>();
        switch (selectTargetType)
        {
            case SelectTargerCampEnum.Friend:
                listCategory = listFriendsCategory;
                break;
            case SelectTargerCampEnum.Enemy:
                listCategory = listTargetCategory;
                break;
        }

        List<BaseController> listController = Instance.GetControllerFromCategorys(listCategory);
        if (selectTargetType == SelectTargerCampEnum.Friend)
        {
            // For friendly targets, RemoveNoSelectByFriend filters the gathered controllers before
            // the hero check.
            MobControllerHelper.RemoveNoSelectByFriend(listController);
        }

        List<MobController> mobList = new List<MobController>();

        // 只取出英雄阵营的单位
        if (justHero == true)
        {
            listController.ForEach(a =>
            {
                // && binds tighter than ||, so a unit passes as a Hero-category HeroController, as
                // an EnemyHeroController in PVP, or as an EnemyController outside PVP. Only IsPVP
                // is checked here, not IsPVPData.
                if (a is HeroController && a.Category == FacadeCategoryEnum.Hero ||
                (BattleCache.GetInstance().IsPVP && a is EnemyHeroController || !BattleCache.GetInstance().IsPVP && a is EnemyController))
                {
                    // Even units that pass the hero check are dropped if they sit in the Neutral
                    // or Neutral3 category.
                    if (a.Category != FacadeCategoryEnum.Neutral && a.Category != FacadeCategoryEnum.Neutral3)
                    {
                        mobList.Add(a as MobController);
                    }
                }
            });
        }
        else
        {
            listController.ForEach(a => mobList.Add(a as MobController));
        }

        return mobList;
    }

    /// <summary>
    /// 查找所有可产生技能的单位，包含英雄+敌方单位
    /// </summary>
    /// <returns></returns>
    public List<MobController> GetAbilityController()
    {
        // Gathers Hero and Enemy units with the default filters, so bNull units are excluded, and
        // keeps only the ones that are MobControllers.
        List<FacadeCategoryEnum> listTargetCategory = new List<FacadeCategoryEnum> { FacadeCategoryEnum.Hero, FacadeCategoryEnum.Enemy };
        List<BaseController> listController = Instance.GetControllerFromCategorys(listTargetCategory);

        return listController.Select(a => a as MobController).Where(a => a != null).ToList();
    }

    /// <summary>
    /// Empties the per-battle registries for a scene change. dicMobByInstanceID, the Destiny and
    /// God dictionaries, the wall references and curWallIndex are left for Init and FindWall to
    /// replace.
    /// </summary>
    public void Clear()
    {
        Pet = null;
        dicController.Clear();
        //上一个场景清除的所有墙壁，在重新进场景之后，又加载出来，所以这里先清一次
        transWalls.Clear();
        listCategoryAll.Clear();
        DicGameObject.Clear();

        dicMobByID.Clear();
        dicMobByUnitTag.Clear();
        dicMobBySystemUniqueTag.Clear();

        dicSummonDestinyBySystemUniqueTag.Clear();
        dictInstanceIDToStopRoad.Clear();
        DictGUIDToRangeControl.Clear();

        if (null != ListNullMobID)
        {
            ListNullMobID.Clear();
        }

        ControlUnitAmount = 0;
        ControlHeroAmount = 0;

        // The revival lists are discarded, not just emptied; Init creates new ones.
        if (MyHeroesHadRevived != null)
        {
            MyHeroesHadRevived.Clear();
            MyHeroesHadRevived = null;
        }
        if (EnemyHeroesHadRevived != null)
        {
            EnemyHeroesHadRevived.Clear();
            EnemyHeroesHadRevived = null;
        }
    }

    //找到所有标记的位置
    public void FindPosition()
    {
        // Rebuilds the name-to-transform map from every object tagged "TransformTag".
        dicTransPostions.Clear();
        GameObject[] arrGameObject = GameObject.FindGameObjectsWithTag("TransformTag");
        for (int i = 0, length = arrGameObject.Length; i < length; i++)
        {
            CollectionHelper.Set(dicTransPostions, arrGameObject[i].name, arrGameObject[i].transform);
        }
    }

    //把新创建的物体标记，然后加到现有的表格里面去.
    public void SetPosition(GameObject go)
    {
        // Uses Dictionary.Add, so a name that is already registered throws ArgumentException.
        dicTransPostions.Add(go.name, go.transform);
    }

    /// <summary>
    /// 保持单位在世界坐标边界
    /// </summary>
    /// <param name="pV"></param>
    /// <returns></returns>
    public Vector3 GetInBoundary(Vector3 pV)
    {
        // Boundary holds min x in x, max x in z, min z in w and max z in y. With Boundary (-4,
        // 100, 4, 20), the point (6, 3, 10) becomes (4, fixed height, 20). In story mode the point
        // comes back unchanged, including y.
        if (GameControl.Instance.state == GameState.Story)
            return pV;

        if (pV.x < BattleCache.GetInstance().Boundary.x)
        {
            pV.x = BattleCache.GetInstance().Boundary.x;
        }
        else if (pV.x > BattleCache.GetInstance().Boundary.z)
        {
            pV.x = BattleCache.GetInstance().Boundary.z;
        }
        pV.y = 0.08332156f;

        if (pV.z < BattleCache.GetInstance().Boundary.w)
        {
            pV.z = BattleCache.GetInstance().Boundary.w;
        }
        else if (pV.z > BattleCache.GetInstance().Boundary.y)
        {
            pV.z = BattleCache.GetInstance().Boundary.y;
        }

        return pV;
    }

    /// <summary>
    /// Clamps only x and sets y; z is left alone. createNPC forces the clamp even in story mode,
    /// and a missing GameControl instance also leads to the clamp.
    /// </summary>
    public Vector3 GetInBoundaryOnX(Vector3 pV, bool createNPC = false)
    {
        if (GameControl.Instance != null && GameControl.Instance.state == GameState.Story && createNPC == false)
            return pV;

        if (pV.x < BattleCache.GetInstance().Boundary.x)
        {
            pV.x = BattleCache.GetInstance().Boundary.x;
        }
        else if (pV.x > BattleCache.GetInstance().Boundary.z)
        {
            pV.x = BattleCache.GetInstance().Boundary.z;
        }
        pV.y = 0.08332156f;

        return pV;
    }

    /// <summary>
    /// 受提高地图上方边界的影响，这里另外重写一个方法，使得拖拽镜头的时候，可以保持地图上方的最大边界大于战斗的最大边界
    /// </summary>
    /// <param name="pV"></param>
    /// <returns></returns>
    public Vector3 GetInBoundaryByDrag(Vector3 pV)
    {
        // Works like GetInBoundary, except that the upper z limit is a fixed 116 instead of
        // Boundary.y.
        if (GameControl.Instance.state == GameState.Story)
            return pV;

        if (pV.x < BattleCache.GetInstance().Boundary.x)
        {
            pV.x = BattleCache.GetInstance().Boundary.x;
        }
        else if (pV.x > BattleCache.GetInstance().Boundary.z)
        {
            pV.x = BattleCache.GetInstance().Boundary.z;
        }
        pV.y = 0.08332156f;

        if (pV.z < BattleCache.GetInstance().Boundary.w)
        {
            pV.z = BattleCache.GetInstance().Boundary.w;
        }
        else if (pV.z > 116f)
        {
            pV.z = 116f;
        }
        // The drag's top bound is 116, which the battle's top edge (capped at 116 by SetBoundary)
        // never passes: a z between that edge and 116 is kept.
        else if (pV.z > Mathf.Max(116f, BattleCache.GetInstance().Boundary.y))
        {
            pV.z = BattleCache.GetInstance().Boundary.y;
        }

        return pV;
    }


    //设置战斗相机边界
    public void SetBoundary()
    {
        // Without a camera to follow, the boundary is left as it was.
        if (GameControl.Instance.cameraFollow == null)
            return;

        // Battle mode 1 narrows the x range to -4..4 by writing into the shared
        // BattleConfig.BattleBoundary, and that change stays in the config.
        if (BattleCache.GetInstance().BattleMode == 1)
        {
            BattleConfig.BattleBoundary.x = -4f;
            BattleConfig.BattleBoundary.z = 4f;
        }

        BattleCache.GetInstance().Boundary = BattleConfig.BattleBoundary;
        // The top edge is 5 below the top wall's z. With wallStartPosZ 0, WallRowSpace 20,
        // StartScreen 1 and ScreenCount 3, it is 0 + 3 × 20 − 5 = 55, and any result above 116 is
        // capped at 116.
        BattleCache.GetInstance().Boundary.y = MapFactory.wallStartPosZ + (BattleCache.GetInstance().ScreenCount + BattleCache.GetInstance().StartScreen - 1f) * MapFactory.WallRowSpace - 5f;   //战场地图的上边界
        if (BattleCache.GetInstance().Boundary.y > 116f)
        {
            BattleCache.GetInstance().Boundary.y = 116f;
        }
        // The bottom edge equals the bottom wall's z from SetWallToPosByScreen; with the numbers
        // above it is 0.
        BattleCache.GetInstance().Boundary.w = MapFactory.wallStartPosZ + (BattleCache.GetInstance().StartScreen - 1f) * MapFactory.WallRowSpace;       //战场地图的下边界
    }

    //得到空得Tag的位置上
    public TransformData GetPosition(string strTransName, int mapIndex = -1, bool createNPC = false)
    {
        if (mapIndex == -1)
        {
            mapIndex = BattleCache.GetInstance().curMapIndex;
        }

        TransformData transformData = new TransformData();

        // An empty or null name returns a default TransformData.
        if (string.IsNullOrEmpty(strTransName))
        {
            return transformData;
        }

        //类似这样的表达式(17.0|11.2|0.0|3.0),表示在跨越的时候的位置.,在x是17.0f,z是11.5f,然后把Y值设置为0.0f
        if (strTransName.IndexOf("|") >= 0)
        {
            string[] strTokenList = strTransName.Split('|');
            transformData.Position = new Vector3(float.Parse(strTokenList[0]) + mapIndex * 0f, 0.0f, float.Parse(strTokenList[1]));
            transformData.Position = GetInBoundaryOnX(transformData.Position, createNPC);
            transformData.EulerAngles = new Vector3(0.0f, float.Parse(strTokenList[2]), 0.0f);
            float scaleSize = float.Parse(strTokenList[3]);
            transformData.Scale = new Vector3(scaleSize, scaleSize, scaleSize);
            return transformData;
        }

        //文本空位置,使用文件中的

        Transform targetTrans = CollectionHelper.Get(dicTransPostions, strTransName, (Transform)null);
        // An unknown marker name is logged and a default TransformData is returned.
        if (targetTrans == null)
        {
            Logger.Log(strTransName);
            return transformData;
        }
        // Takes the marker's world position but its local rotation and local scale.
        transformData.Position = targetTrans.position;
        transformData.EulerAngles = targetTrans.localRotation.eulerAngles;
        transformData.Scale = targetTrans.localScale;
        return transformData;
    }

    /// <summary>
    /// Prepares a battle: it creates new per-battle collections, then finds walls and markers by
    /// scene search, so the scene's objects must already be loaded.
    /// </summary>
    public void Init()
    {
        listCategoryAll = new List<FacadeCategoryEnum>();

        ListNullMobID = new List<MobController>();//一些Tag为空的怪物处理

        FindWall();
        FindPosition();

        //这个容器里面的东西原来是给技能获取目标用的
        listCategoryAll.Add(FacadeCategoryEnum.Hero);
        listCategoryAll.Add(FacadeCategoryEnum.Enemy);
        listCategoryAll.Add(FacadeCategoryEnum.Neutral);
        listCategoryAll.Add(FacadeCategoryEnum.Neutral2);
        listCategoryAll.Add(FacadeCategoryEnum.Neutral3);

        //宠物
        Pet = null;

        DictDestinyUnit = new Dictionary<string, MobController>();
        DictEnemyDestinyUnit = new Dictionary<string, MobController>();
        DictUseDestiny = new Dictionary<string, MobController>();
        DictGodUnit = new Dictionary<string, MobController>();
        DictEnemyGodUnit = new Dictionary<string, MobController>();

        // The new dictionary drops every transform registered in the previous scene.
        dicMobByInstanceID = new Dictionary<int, MobController>();

        MyHeroesHadRevived = new List<int>();
        EnemyHeroesHadRevived = new List<int>();
    }
}
