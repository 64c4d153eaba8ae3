/*
 * Shows one accepted quest: its name, level, difficulty sprite and assigned heroes, and a
 * countdown of remaining time that is replaced by a finish sprite once it runs out. SetQuest, or
 * SetData through IDataFill, fills the fixed fields and then starts the countdown. OnEnable
 * restarts the countdown when a quest is already set, and OnDisable removes the timer task. _sec
 * is shared between _renewStatus, which seeds it from HotelHelper, and _refresh, which displays it
 * and then decrements it.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HotelAcceptedItem : MonoBehaviour, IDataFill
{
    public UILabel QuestNameLabel;
    public UILabel QuestLevelLabel;
    public UISprite DifficultySprite;
    public Transform HeroListRoot;
    public UILabel RemainTime;
    public UISprite FinishSprite;
    public ItemIcon RewardIcon;
    public List<HeroContentItem> HeroList;

    public AdventureQuest Quest;
    /// <summary>
    /// Remaining seconds that are still to be shown. _refresh lowers it by one on each call.
    /// </summary>
    private int _sec;

    void OnDisable()
    {
        TimerManager.RemoveTask(_refresh);
    }

    void OnEnable()
    {
        if (Quest == null)
        {
            return;
        }
        _renewStatus();
    }

    public void SetQuest(AdventureQuest quest)
    {
        Quest = quest;
        DifficultySprite.spriteName = HotelUIHelper.GetDifficultySpriteName(quest.Data.QuestDifficulty);
        QuestLevelLabel.text = "Lv." + quest.Data.QuestLevel;
        QuestNameLabel.text = quest.Data.Name;
        _setHeroList(quest.HeroList);
        _renewStatus();
    }
    public void SetData(object obj)
    {
        SetQuest((AdventureQuest)obj);
    }
    private void _setHeroList(List<int> heroList)
    {
        // Slots are filled in order from the id list. With 3 slots and 2 ids, slots 0 and 1 show
        // heroes and slot 2 is hidden. Ids beyond the slot count are not shown.
        for (int i = 0, iMax = HeroList.Count; i < iMax; i++)
        {
            var hero = HeroList[i];
            if (i < heroList.Count)
            {
                var hero_Logic = HeroHelper.GetHero(LocalCache.Gamer, heroList[i]);
                hero.SetData(new Hero_UI(hero_Logic, HeroUIType.Normal));
                NGUITools.SetActive(hero.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(hero.gameObject, false);
            }
        }
        UnityHelper.RepositionUITable(HeroListRoot.gameObject);
    }

    private void _renewStatus()
    {
        _sec = HotelHelper.GetRemainSeconds(Quest);
        if (_sec <= 0)
        {
            _complete();
        }
        else
        {
            // An alpha of 0 hides the finish sprite while time remains. _complete sets the alpha
            // back to 1.
            FinishSprite.color = new Color(1, 1, 1, 0);
            _refresh();
            //开始倒计时                    
            TimerManager.AddTask(1, _refresh);
        }
    }

    private void _refresh()
    {
        // The check is below zero rather than at zero, so zero is still displayed once. Starting
        // from 1, the first call shows 1 and leaves 0, the next shows 0 and leaves -1, and the
        // call after that completes.
        if (_sec < 0)
        {
            _complete();
            return;
        }
        RemainTime.text = string.Empty + TranslationHelper.Translate("Msg_SY") + "：" + TimeHelper.GetRemainTimeStr2(_sec);
        _sec--;
    }

    private void _complete()
    {
        RemainTime.text = string.Empty;
        FinishSprite.color = new Color(1, 1, 1, 1);
        //完成倒计时
        TimerManager.RemoveTask(_refresh);
    }

}
