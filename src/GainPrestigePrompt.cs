/*
 * Popup that animates a reputation gain. SetData rewinds the display to the level and experience
 * from before the gain. After OnOpenFinished sets CanProgress, FixedUpdate counts the experience
 * up and rolls over each level boundary it crosses. GoToEnd stops the count and snaps both bars to
 * the final state. The popup reports PopupContent open on enable and closed on destroy.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainPrestigePrompt : EffectAnimator
{
    public UITexture Icon;
    public UILabel txtName;
    public UILabel txtLevel;
    public ProgressBar CurExpBar;
    public ProgressBar OldExpBar;
    public GameObject BtnConfirm;

    private bool CanProgress;
    private Reputation reputationData;
    private int gainExp;
    private int totalGainExp;
    private int increaseLevel;

    private int currentExp;
    private int progressExp;
    private int baseExp;
    private int maxExp;
    private bool isEnd;
    /// <summary>
    /// This is roughly how many FixedUpdate ticks the count-up should take, because it is the
    /// divisor used to compute step.
    /// </summary>
    public float TotalFrame = 25f;
    int step = 1;

    protected override void Awake()
    {
        base.Awake();
        // Keeps the popup alive across scene loads.
        DontDestroyOnLoad(this);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
        }
    }
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReputationUp);
    }

    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }
    }

    public void SetData(Reputation reputation, int level, int exp)
    {
        if (reputation == null)
        {
            // A null reputation closes the popup instead of animating it.
            Notify.Close(this.gameObject);
            return;
        }

        RenewReputation(reputation);
        reputationData = reputation;
        gainExp = exp;
        totalGainExp = exp;
        increaseLevel = level;

        PrepareExpBar();
    }

    void RenewReputation(Reputation reputation)
    {
        string Icon_Pic = reputation.Data.Icon;

        Texture2D tex = TextureLoadManager.GetTexture("PrestigeImg/" + Icon_Pic + "_icon", false);
        if (tex == null)
        {
            tex = TextureLoadManager.GetTexture("PrestigeImg/pre_1_icon", false);
        }
        Icon.mainTexture = tex;
    }

    void PrepareExpBar()
    {
        // The step is the gain divided by TotalFrame, rounded up and at least 1. For example, 60
        // experience over 25 frames gives a step of 3, which takes about 20 ticks.
        step = Mathf.Max(1, (int)Mathf.Ceil(gainExp * 1f / TotalFrame));
        currentExp = 0;
        // progressExp is the total experience before the gain. baseExp and maxExp are the
        // thresholds of the pre-gain level and the level after it, so the fill is (progress -
        // base) / (max - base). For example, 150 within a range of 100 to 200 gives 0.5.
        progressExp = reputationData.Exp - gainExp;
        baseExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel, ExpType.Reputation, reputationData.ReputationID);
        maxExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel + 1, ExpType.Reputation, reputationData.ReputationID);
        CurExpBar.SetText("", ((progressExp - baseExp) * 1f) / (maxExp - baseExp));

        txtName.text = reputationData.Data.Name;
        txtLevel.text = (reputationData.Level - increaseLevel).ToString();
        // OldExpBar keeps the pre-gain fill as a marker while CurExpBar moves.
        OldExpBar.SetValue(((progressExp - baseExp) * 1f) / (maxExp - baseExp));
    }

    void RefreshExpBar()
    {
        // Counting stops once the remaining gain falls below zero, or once more level-ups have
        // been consumed than SetData reported.
        if (gainExp < 0)
        {
            CanProgress = false;
            return;
        }

        if (increaseLevel < 0)
        {
            CanProgress = false;
            return;
        }

        currentExp = Mathf.Max(0, currentExp);
        CurExpBar.SetText("+" + currentExp, ((progressExp - baseExp) * 1f) / (maxExp - baseExp));
    }
    void FixedUpdate()
    {
        if (!CanProgress || isEnd)
        {
            return;
        }

        // Each tick advances the running total and the displayed "+" counter by step. The stop
        // checks only happen afterwards in RefreshExpBar, so the total can pass the real gain by
        // up to step - 1.
        progressExp += step;
        currentExp += step;
        gainExp -= step;
        RefreshExpBar();

        // Passing maxExp uses up one reported level-up. The thresholds are recomputed for the next
        // level, the level label goes up, and the old marker resets to empty.
        if (progressExp >= maxExp)
        {
            increaseLevel--;

            baseExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel, ExpType.Reputation, reputationData.ReputationID);
            maxExp = Calculation.Instance().GetLevelExp(reputationData.Level - increaseLevel + 1, ExpType.Reputation, reputationData.ReputationID);
            txtLevel.text = (reputationData.Level - increaseLevel).ToString();
            OldExpBar.SetValue(0f / (maxExp - baseExp));
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        CanProgress = true;
    }

    protected override void GoToEnd()
    {
        // Runs whenever the animation is ended, whether or not the count-up had finished. It shows
        // the final level and the full gain total.
        base.GoToEnd();
        isEnd = true;
        if (reputationData == null)
        {
            return;
        }
        txtLevel.text = reputationData.Level.ToString();

        LevelExpData exp = new LevelExpData(reputationData.Level, ExpType.Reputation, reputationData.Exp, reputationData.ReputationID);
        // A negative LevelExp from LevelExpData is treated as the maximum level and shown as a
        // full bar labelled MAX.
        bool is_upgradable = (exp.LevelExp >= 0);
        if (!is_upgradable)
        {
            CurExpBar.SetText("MAX", 1);
        }
        else
        {
            CurExpBar.SetText("+" + totalGainExp, (exp.LevelExp * 1f) / exp.LevelExpMax);
        }

        // increaseLevel may already have been lowered by FixedUpdate. At zero or below, the marker
        // shows the pre-gain experience within the final level; otherwise the marker starts empty.
        if (increaseLevel <= 0)
        {
            LevelExpData lexp = new LevelExpData(reputationData.Level, ExpType.Reputation, reputationData.Exp - totalGainExp, reputationData.ReputationID);
            OldExpBar.SetValue((lexp.LevelExp * 1f) / lexp.LevelExpMax);
        }
        else
        {
            OldExpBar.SetValue(0);
        }

    }
}
