/*
 * Animates a reputation gain popup in which an old-progress bar fills step by step in FixedUpdate
 * until the gained experience is used up. SetData stores the reputation, the gain and the number
 * of levels gained, and PrepareExpBar rolls the display back to the state before the gain. At each
 * level threshold, FixedUpdate clears CanProgress, moves to the next level's bounds, shows that
 * level's rewards and plays a jump animation. Progress resumes only when CanProgress is set again,
 * as PrestigeEvent.Refresh does. Reaching max level, using up the gain or running out of levels
 * schedules Hide, which fades out and destroys the popup.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
public class PrestigeEvent : MonoBehaviour
{
    public PrestigeUpgrade Upgrade;

    /// <summary>
    /// Setting the flag that FixedUpdate checks resumes the bar after a level-up pause.
    /// </summary>
    void Refresh()
    {
        Upgrade.CanProgress = true;
    }
}
public class PrestigeUpgrade : EffectAnimator
{
    /// <summary>
    /// These are anchors for Content chosen by SetPosition; at least four entries are required.
    /// </summary>
    public List<Transform> _Pos;
    /// <summary>
    /// This is the number of FixedUpdate steps the whole gain is spread over.
    /// </summary>
    public float TotalFrame = 25f;

    public UIGrid _UIGrid;
    public GameObject SpecialEffects;
    public GameObject Content;
    public GameObject Full;
    public UILabel TextExp;
    public UITexture Icon;
    public UILabel txtLevel;
    public UILabel _txtLevel;
    public ProgressBar CurExpBar;
    public ProgressBar OldExpBar;
    public List<ItemIcon> ItemList;
    public bool CanProgress;

    private Reputation reputationData;
    private int gainExp;
    /// <summary>
    /// Counts the levels still to animate; each threshold crossed decrements it.
    /// </summary>
    private int increaseLevel;

    private int step = 1;
    /// <summary>
    /// currentExp is the amount shown as "+N", progressExp is the running total, and baseExp and
    /// maxExp bound the level being displayed.
    /// </summary>
    private int currentExp;
    private int progressExp;
    private int baseExp;
    private int maxExp;

    private bool  multistage = false;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    protected override void OnEnable()
    {
        // Content is parented before the base enable runs. The WindowManager callback then reports
        // a popup as open, matched by the close report in OnDestroy.
        SetPosition();
        base.OnEnable();
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
        }
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReputationUp, false);
    }

    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }
        TimerManager.RemoveTimeOutDo(Hide);
    }
    void SetPosition()
    {
        if (LocalCache.WinType == InterfaceType.ReturnMap)
        {
            Content.transform.parent = _Pos[0];
        }
        else if (LocalCache.WinType == InterfaceType.CopyWindow)
        {
            Content.transform.parent = _Pos[1];
        }
        else if (LocalCache.WinType == InterfaceType.CopyDetailContent)
        {
            Content.transform.parent = _Pos[2];
        }
        else
        {
            Content.transform.parent = _Pos[3];
        }
    }
    public void SetData(Reputation reputation, int level, int exp)
    {
        if (reputation == null)
        {
            // A null reputation closes the popup without animating anything.
            Notify.Close(gameObject);
            return;
        }
        SetPosition();
        Content.transform.localPosition = Vector3.one;


        RenewReputation(reputation);
        reputationData = reputation;
        gainExp = exp;
        increaseLevel = level;
        CanProgress = true;
        // PrepareExpBar reads reputationData, gainExp and increaseLevel, so they must be assigned
        // before this call.
        PrepareExpBar();
       
    }

    void RenewReputation(Reputation reputation)
    {
        if (reputation == null)
        {
            return;
        }

        string iconSource = reputation.Data.Icon;
        Texture2D texture = TextureLoadManager.GetTexture("PrestigeImg/" + iconSource + "_icon");
        if (texture == null)
        {
            // Falls back to a fixed icon when the reputation's own texture cannot be loaded.
            texture = TextureLoadManager.GetTexture("PrestigeImg/pre_1_icon");
        }
        Icon.mainTexture = texture;
    }

    void PrepareExpBar()
    {
        // Spreads the gain over about TotalFrame steps of at least 1 each. A gain of 60 gives
        // ceil(60 / 25) = ceil(2.4) = 3, so 20 steps; a gain of 10 gives a step of 1.
        step = Mathf.Max(1, (int)Mathf.Ceil(gainExp * 1.0f / TotalFrame));

        currentExp = 0;
        // Rolls back to the experience held before the gain. The bars treat the GetLevelExp values
        // as totals, so progressExp - baseExp is the amount into the current level. For example,
        // Exp 160, gain 70, base 50 and max 150 give progress 90 and the text "40/100".
        progressExp = reputationData.Exp - gainExp;
        baseExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel, ExpType.Reputation, reputationData.ReputationID);
        maxExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel + 1, ExpType.Reputation, reputationData.ReputationID);
        txtLevel.text = _txtLevel.text = (reputationData.Level - increaseLevel).ToString();

        // A negative next-level threshold means the starting level is already the highest. The
        // popup then shows MAX and closes after 2.
        if (maxExp < 0)/////最满级的时候
        {
            Full.SetActive(true);
            TextExp.gameObject.SetActive(false);
            OldExpBar.SetText("MAX", 1);
            CurExpBar.SetValue(0);

            // Removing before adding leaves at most one Hide pending.
            TimerManager.RemoveTimeOutDo(Hide);
            TimerManager.AddTimeOutDo(2, Hide);
            CanProgress = false;
            return;
        }

        TextExp.text = (progressExp - baseExp) + "/" + (maxExp - baseExp);

        // CurExpBar shows the target. With 40 into a level 100 wide and 70 gained, 110 exceeds
        // 100, so the bar is full. Otherwise it shows the final Exp within this level.
        if (progressExp - baseExp + gainExp > (maxExp - baseExp))
        {
            CurExpBar.SetValue(1);
        }
        else
        {
            CurExpBar.SetValue((reputationData.Exp - baseExp) * 1.0f / (maxExp - baseExp));
        }
        OldExpBar.SetText(string.Empty, (progressExp - baseExp) * 1.0f / (maxExp - baseExp));
    }

    void RefreshExpBar()
    {
        // The gain counts as spent only once it goes negative. With a step of 3 and a gain of 60,
        // it reaches 0 after 20 steps, and the 21st step ends the animation without redrawing, so
        // the last drawn values stay on screen.
        if (gainExp < 0)
        {
            TimerManager.RemoveTimeOutDo(Hide);
            TimerManager.AddTimeOutDo(2, Hide);
            CanProgress = false;
            return;
        }
        // Also stops once more thresholds have been crossed than levels were gained.
        if (increaseLevel < 0)
        {
            TimerManager.RemoveTimeOutDo(Hide);
            TimerManager.AddTimeOutDo(2, Hide);
            CanProgress = false;
            return;
        }
        currentExp = Mathf.Max(0, currentExp);
        TextExp.text = (progressExp - baseExp) + "/" + (maxExp - baseExp);
        OldExpBar.SetText("+" + currentExp, (progressExp - baseExp) * 1.0f / (maxExp - baseExp));
    }

    void FixedUpdate()
    {
        if (!CanProgress)
        {
            return;
        }
        progressExp += step;
        currentExp += step;
        gainExp -= step;

        RefreshExpBar();

        // Adding a negative gainExp removes the overshoot of the last step. For example, progress
        // 152 with the gain at -2 compares as 150.
        if (progressExp + Mathf.Min(0, gainExp) >= maxExp)///////经验值的进度超过了最大值,进度条设置为最大值，目标进度条要重置值
        {
            // Stepping pauses here until CanProgress is set again.
            CanProgress = false;
            increaseLevel--;
            baseExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel, ExpType.Reputation, reputationData.ReputationID);
            maxExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel + 1, ExpType.Reputation, reputationData.ReputationID);





            if (progressExp - baseExp + gainExp > (maxExp - baseExp))
            {
                CurExpBar.SetValue(1);
            }
            else
            {
                CurExpBar.SetValue((reputationData.Exp - baseExp) * 1.0f / (maxExp - baseExp));
            }

            // A negative maxExp for the new level marks it as the highest. The bar then shows MAX
            // and Hide is scheduled, with CanProgress left false.
            bool isFull = maxExp < 0;

            txtLevel.text = _txtLevel.text = (reputationData.Level - increaseLevel).ToString();
            if (isFull)
            {
                Full.SetActive(true);
                TextExp.gameObject.SetActive(false);
                OldExpBar.SetText("MAX", 1);
                CurExpBar.SetValue(0);

                TimerManager.RemoveTimeOutDo(Hide);
                TimerManager.AddTimeOutDo(2, Hide);

                return;
            }

            TextExp.text = (progressExp - baseExp) + "/" + (maxExp - baseExp);
            // The old bar restarts empty at the new level while the label keeps the running "+"
            // total.
            OldExpBar.SetText("+" + currentExp, 0);

            foreach (var item in reputationData.Data.ReputationRewardList)
            {
                // Only rewards listed for the level just reached are shown. They fill ItemList
                // slots in order, and the remaining slots are hidden.
                if (item.Level == reputationData.Level - increaseLevel)
                {
                    var count = item.RewardList.Count;
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        if (i < count)
                        {
                            ItemList[i].gameObject.SetActive(true);
                            ItemList[i].SetReward(item.RewardList[i]);
                        }
                        else
                        {
                            ItemList[i].gameObject.SetActive(false);
                        }
                    }

                }
            }

            _UIGrid.repositionNow = true;
            // The first level-up plays "Jump" and every later one plays "Jump2".
            if (multistage == false) {
                multistage = true;
                if (Content.GetComponent<Animator>() != null)
                    Content.GetComponent<Animator>().Play("Jump");
            }else {
                if (Content.GetComponent<Animator>() != null)
                    Content.GetComponent<Animator>().Play("Jump2");
            }
            // Turning the object off and on again reruns whatever it does on enable, so each
            // level-up replays the effect.
            SpecialEffects.SetActive(false);
            SpecialEffects.SetActive(true);
        }

    }

    void Hide()
    {
        // Fades to zero alpha over 0.2 seconds and then destroys the popup, which would otherwise
        // survive scene loads.
        TweenAlpha.Begin(gameObject, 0.2f, 0f).AddOnFinished(() => { Object.Destroy(gameObject); });
    }
}
