/*
 * Hire list row that shows a hero, its owner's name and fighting power, and forwards hire and
 * detail clicks with the row's ShadowHeroHire. An entry with an expiry time hides the hire button
 * and counts down its remaining seconds through a TimerManager task, which OnDisable removes.
 */
using UnityEngine;
using System;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Core;

/// <summary>
/// 雇佣兵列表子项
/// </summary>
public class HireListItem : LoopItem {

    public UILabel txtFighting;
    public UILabel txtName;
    public HeroContentItem heroItem;
    public CostValueButton btnHire;
    public UILabel txtRemainTime;
    public GameObject btnDetail;

    public Action<ShadowHeroHire> OnHireAction;
    public Action<ShadowHeroHire> OnHireDetailAction;
    private ShadowHeroHire hireHero;

    /// <summary>
    /// Remaining seconds, decremented by one on each onTimeRefresh tick.
    /// </summary>
    private int expireTime = 0;


    void Start()
    {
        UIEventListener.Get(btnHire.gameObject).onClick = onHireClick;
        UIEventListener.Get(btnDetail).onClick = onDetailClick;
    }

    void OnDisable()
    {
        // Stops the countdown when the row is hidden or recycled, so ticks do not update an
        // inactive row.
        TimerManager.RemoveTask(onTimeRefresh);
    }

    public override void SetData(object obj)
    {
        hireHero = (ShadowHeroHire)obj;
        if (hireHero == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }


        heroItem.SetData(hireHero.Hero.ToUIData() as Hero_UI);
        txtFighting.text = hireHero.Hero.Fighting.ToString();
        txtName.text = hireHero.GamerName;
        btnHire.SetButtonEnable(true, false);

        // DateTime.MinValue marks an entry without expiry, which keeps the hire button visible and
        // starts no countdown.
        if(hireHero.ExpiredTime !=  DateTime.MinValue)
        {
            UnityHelper.SetGOActive(btnHire, false);
            expireTime = (int)TimeHelper.GetRemainTime(hireHero.ExpiredTime);
            // Already expired entries show the expired text at once and register no task.
            if(expireTime <= 0)
            {
                txtRemainTime.text = ""+TranslationHelper.Translate("Msg_YGQ")+"";
                TimerManager.RemoveTask(onTimeRefresh);
            }
            else
            {
                txtRemainTime.text = TimeHelper.GetRemainTimeStr3(expireTime);
                TimerManager.AddTask(1, onTimeRefresh);
            }
        }
        else
        {
            UnityHelper.SetGOActive(btnHire, true);
            txtRemainTime.text = string.Empty;
        }
    }

    void onTimeRefresh()
    {
        expireTime -= 1;
        txtRemainTime.text = TimeHelper.GetRemainTimeStr3(expireTime);
        // Trace: starting from 2, the ticks show 1, then 0, then at -1 the expired text replaces
        // the time and the task removes itself.
        if(expireTime < 0)
        {
            txtRemainTime.text = "" + TranslationHelper.Translate("Msg_YGQ") + "";
            TimerManager.RemoveTask(onTimeRefresh);
        }
    }

    void onHireClick(GameObject go)
    {
        if(OnHireAction != null)
        {
            OnHireAction(hireHero);
        }
    }

    void onDetailClick(GameObject go)
    {
        if(OnHireDetailAction != null)
        {
            OnHireDetailAction(hireHero);
        }
    }
}
