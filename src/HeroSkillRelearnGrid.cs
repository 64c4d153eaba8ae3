/*
 * Plays the relearn animation: a highlight steps through a set of icons, lap after lap, and slows
 * until it stops on the result. RenewData fills the icons with the current ability and its
 * candidates. RenewResult starts a run, and Update steps the highlight every curSpeed frames.
 * Shine-end callbacks count shineFrame down; at zero, the result icon is marked and OnAniEndAction
 * fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroSkillRelearnGrid : MonoBehaviour
{
    public int Item_Max_Num = 16;
    public int Speed_Rate = 3;
    public int Run_Times = 4;
    public int Slow_Num = 5;
    public int Slow_Speed = 3;
    public List<RelearnAbilityIcon> listAbilityIcon;
    public Action OnAniEndAction;

    private UIGrid gridOuter;
    private List<AbilitySource> displayAbilityList;
    private Ability_UI mAbilityUI;
    /// <summary>
    /// Frames between highlight steps. It grows by Speed_Rate after each full lap and by Slow_Speed
    /// on each step near the end.
    /// </summary>
    private int curSpeed = 1;
    private int newIndex;
    /// <summary>
    /// Remaining shine-end callbacks. Zero means idle, and Update then does nothing.
    /// </summary>
    private int shineFrame = 0;
    private int shineIndex = 0;
    private int curFrame = 0;
    private bool isShine = false;
    private RelearnAbilityIcon curShineItem = null;

    void Start()
    {
        listAbilityIcon.ForEach(t =>
        {
            t.OnShineEndAction = onRewardItemShineHandler;
        });
    }

    void OnDisable()
    {
        // Clearing shineFrame stops an unfinished run when the grid is hidden.
        shineFrame = 0;
    }

    public void RenewData(Ability_UI abilityUI)
    {
        mAbilityUI = abilityUI;
        if (displayAbilityList == null)
        {
            displayAbilityList = new List<AbilitySource>();
        }
        else
        {
            displayAbilityList.Clear();
        }


        // Slot 0 holds the current ability, followed by 15 candidates, giving 16 slots to match
        // the default Item_Max_Num.
        displayAbilityList.Add(abilityUI.Data);
        displayAbilityList.AddRange(getCanLearnAbility(abilityUI));

        // Here i is the icon count and iMax the running index. An icon whose source matches the
        // current ability ID gets the true flag.
        for (int i = listAbilityIcon.Count, iMax = 0; iMax < i; ++iMax)
        {
            RelearnAbilityIcon obj = listAbilityIcon.Get(iMax);
            AbilitySource source = displayAbilityList.Get(iMax);
            obj.SetData(source, source != null && abilityUI.AbilityID == source.AbilityID);
        }
    }

    public void RenewResult(Ability_UI newAbility)
    {
        mAbilityUI = newAbility;
        int index = displayAbilityList.FindIndex(t => t != null && t.AbilityID == newAbility.AbilityID);
        newIndex = index;
        curShineItem = null;
        // The count is four laps of 16 plus index + 1; e.g. index 2 gives 67. If one shine ends
        // per step, the 67th step from slot 0 lands on slot 2.
        shineFrame = Item_Max_Num * Run_Times + index + 1;
        curFrame = 0;
        curSpeed = 1;
        shineIndex = 0;
        startShine();
    }

    private void startShine()
    {
        if (curShineItem != null)
        {
            curShineItem.OnShineEnd();
        }
        if (shineFrame == 0)
        {
            return;
        }
        curShineItem = listAbilityIcon.Get(shineIndex);
        curShineItem.PlayAni();

        shineIndex++;
        if (shineIndex >= Item_Max_Num)
        {
            shineIndex = 0;
            curSpeed = curSpeed + Speed_Rate;
        }
        // Once fewer than Slow_Num callbacks remain, each step also adds Slow_Speed. For example,
        // curSpeed reaches 13 after four laps, then 16, 19 and so on.
        if (shineFrame < Slow_Num)
        {
            curSpeed = curSpeed + Slow_Speed;
        }
    }

    void onRewardItemShineHandler(RelearnAbilityIcon item)
    {
        shineFrame--;
        if (shineFrame == 0)
        {
            curShineItem.PlayResultState();
            if (OnAniEndAction != null)
            {
                OnAniEndAction();
            }
            listAbilityIcon.ForEach(t => t.IsCurrent = false);
            RelearnAbilityIcon icon = listAbilityIcon.Get(newIndex);
            if (icon != null)
            {
                icon.IsCurrent = true;
            }
        }
    }

    void Update()
    {
        if (shineFrame == 0)
        {
            return;
        }
        curFrame++;
        if (curFrame % curSpeed == 0)
        {
            curFrame = 0;
            startShine();
        }
    }

    private List<AbilitySource> getCanLearnAbility(Ability_UI abilityUI)
    {
        // Abilities whose root the hero already has are left out of the candidates.
        List<int> ignoreIDList = abilityUI.Hero.AbilityList.Select(a => a.Data.RootID).ToList();
        string key = string.Format("BRA:{0}", abilityUI.Hero.Data.BasicRoleID);

        List<int> abilityIdsForBasicRole = GlobalDataCache<List<int>>.Get(key);
        List<int> sampleList = abilityIdsForBasicRole.Where(a => ignoreIDList.IndexOf(a) < 0).ToList();
        // Seeding with HeroID makes the padding repeat for the same hero. While fewer than 15
        // candidates remain, the list is reshuffled and its first entry added, so duplicates can
        // appear.
        System.Random rd1 = new System.Random(abilityUI.Hero.HeroID);
        List<int> needList = sampleList.Take(15).ToList();
        while (needList.Count < 15)
        {
            sampleList = sampleList.Shuffle(rd1);
            needList.Add(sampleList.FirstOrDefault());
        }

        // Rarities above Epic map to Legendary. Each root ID becomes the first source with that
        // root and rarity, or null when none matches.
        Rarity newRarity = abilityUI.Data.Rarity > Rarity.Epic ? Rarity.Legendary : abilityUI.Data.Rarity;        
        return needList.Select(t => SourceCache<AbilitySource>.GetSourceList().Find(s => s.RootID == t && s.Rarity == newRarity)).ToList();
    }
}
