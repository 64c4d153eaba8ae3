/*
 * Opens the notice activity window once, when the client game view initializes, listing every
 * notice that passes its checks. The component survives scene loads, binds to ClientNotifier in
 * Start and unbinds in OnDestroy. HasTrigger blocks a second opening until FixDataManager.Clear
 * resets it. A notice is listed only if it is within its time window, was not ignored today by
 * this gamer, and matches none of its hide events.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ImageNoticeController : MonoBehaviour
{
    public bool HasTrigger = false;
    void Start()
    {
        DontDestroyOnLoad(this);
        ClientNotifier.GetInstance().Bind(this);
    }
    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    [Observer(GameLogType.ClientGameViewInitialize)]
    public void OnInitGameView(GameEvent evt)
    {
        if (HasTrigger)
        {
            return;
        }
        if (LocalCache.Gamer.Level < GlobalVar.ImageNoticeShowLevel)
        {
            return;
        }
        // The event's first bool marks the front case. If the event is missing or the flag is
        // false, the window is not shown while the novice flow is active.
        bool front = evt != null && evt.GetBool(0);
        if (!front)
        {
            //由于设计新手和展示的冲突，展示不开
            if (NoviceManager.InNovice())
            {
                return;
            }
        }
       
        // If the message listener still has effects queued, nothing is shown for this event.
        if (ClientListener.getInstance() != null &&
            ClientListener.getInstance().MsgListener != null &&
             ClientListener.getInstance().MsgListener.listEffects.Count > 0)
        {
            return;
        }
        List<NoticeSource> sourceList = _getDisplayNotice();
        if (sourceList.Count > 0)
        {
            WindowManager.OpenWindow(WindowType.NoticeActivity, false, sourceList);
            // HasTrigger is set only when the window actually opens, so an empty list lets a later
            // event try again.
            HasTrigger = true;
        }

    }

    private List<NoticeSource> _getDisplayNotice()
    {
        var source = new List<NoticeSource>();

        var sourceList = SourceCache<NoticeSource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();

        for (int i = 0, iMax = sourceList.Count; i < iMax; i++)
        {
            var s = sourceList.Get(i);
            if (checkNoticeCanShow(s))
            {
                source.Add(s);
            }
        }
        return source;
    }

    /// <summary>
    /// DateTime.MinValue in EndTime or StartTime means that side is unbounded. A notice is hidden
    /// once EndTime &lt;= now and shown from StartTime onward, so EndTime equal to now hides it and
    /// StartTime equal to now shows it.
    /// </summary>
    private bool checkNoticeCanShow(NoticeSource source)
    {
        //时间限制判断    
        if (source.EndTime != DateTime.MinValue && source.EndTime <= TimeHelper.Now)
        {
            return false;
        }
        if (source.StartTime != DateTime.MinValue && source.StartTime > TimeHelper.Now)
        {
            return false;
        }

        //是否忽略 保持每人每天屏蔽的功能
        var f = LocalStorage.Load<int>(LocalStorageType.NoticeImage_Ignore, source.NoticeID + "&" + LocalCache.Gamer.GamerID + "&" + TimeHelper.Now.ToDisplay("yyyy-MM-dd"));
        if ((int)f == 1)
        {
            return false;
        }

        //特殊条件隐藏判断
        var list = source.HideEventList;
        // Any single matching hide event hides the notice. Types not listed in the switch are
        // ignored.
        for (int i = 0; i < list.Count; i++)
        {
            var he = list.Get(i);
            switch (he.Type)
            {
                case NoticeHideType.LoginDayOver:
                    if (LocalCache.Gamer.LoginDays > he.Value)
                    {
                        return false;
                    }
                    break;
                case NoticeHideType.HasPet:
                    if (LocalCache.Gamer.GetPet(he.Value) != null)
                    {
                        return false;
                    }
                    break;
                case NoticeHideType.QuestCompete:
                    if (QuestHelper.HasRewardedQuest(he.Value))
                    {
                        return false;
                    }
                    break;
                case NoticeHideType.NewGamerDaysOver:
                    if (LocalCache.Gamer.IsNoviceQuestExpired())
                    {
                        return false;
                    }
                    break;
                case NoticeHideType.GetReward:
                    if (RewardHelper.IsRewardGetted(he.Value))
                    {
                        return false;
                    }
                    break;
            }
        }
        return true;
    }
}
