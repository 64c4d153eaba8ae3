/*
 * Loading screen for a two-player match that shows a top and a bottom player, each with a progress
 * bar, and an exit button locked by a countdown. InitTop and InitBottom fill each side from a
 * BattleGroupInfo. For ranking matches they also add win and loss counts from the cached battle
 * info. The top bar eases toward its target in Update, while the bottom bar jumps straight to each
 * new value. Once the 30 second countdown has run out, OnExit tears down the loading screen and
 * sends the player back to the last town or to zone map 0.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;

public class LoadingPKWindow : MonoBehaviour
{
    /// <summary>
    /// Seconds the exit button stays locked after Awake.
    /// </summary>
    private const float UPDATE_LEFT_TIME = 30f;
    /// <summary>
    /// Percentage points the top bar advances per frame toward its target.
    /// </summary>
    private const int INNER_TENSION = 5;

    public UILabel LabelNameTop;
    public GamerAvatarIcon GamerTop;
    public UILabel LabelLvTop;
    public UILabel LabelFightingTop;
    public ProgressBar LoadingProgressTop;
    public GameObject GoGlowTop;

    public UILabel LabelNameBottom;
    public GamerAvatarIcon GamerBottom;
    public UILabel LabelLvBottom;
    public UILabel LabelFightingBottom;
    public ProgressBar LoadingProgressBottom;
    public GameObject GoGlowBottom;

    public GameObject GoExit;
    public UILabel LblExitTime;
    public GameObject GoMark;
    public UILabel LblExitText;
    public UILabel LblServerTop;
    public UILabel LblServerBottom;

    public UILabel GroupNameTop;
    public UILabel GroupNameBottom;

    private float time;

    private int currentProgressBottom;

    private int currentProgressTop;

    private int topProgress;

    private void Awake()
    {
        UIEventListener.Get(GoExit).onClick = OnExit;
        time = UPDATE_LEFT_TIME;
        LblExitText.text = TextLocation.GetText("T0040");
        // CeilToInt rounds up, so 29.2 remaining seconds show as 30.
        LblExitTime.text = Mathf.CeilToInt(time) + TextLocation.GetText("T0039");
    }

    public void InitTop(Destiny.Game.BattleGroupInfo group)
    {
        this.LabelNameTop.text = @group.ControllerName;
        this.GamerTop.SetBattleGroup(@group);
        if (LabelLvTop != null)
        {
            LabelLvTop.text = @group.Level.ToString();
        }

        if (this.LabelFightingTop != null)
        {
            LabelFightingTop.text = @group.Fighting.ToString();
        }

        LoadingProgressTop.SetText("0%", 0f);

        if (GoGlowTop != null)
        {
            GoGlowTop.SetActive(false);
        }

        LblServerTop.text = string.Empty;

        // Everything below applies only to ranking matches with both gamer displays present.
        // Otherwise the side keeps its level and fighting text, and GroupNameTop is left unset.
        BattleInfo info = Destiny.Game.BattleCache.GetInstance().BattleInfo;
        if (info == null)
        { 
            return;
        }

        if (info.Type != BattleType.RankingMatch)
        { 
            return; 
        }

        RankingMatchGamerDisplay display = null;
        if (info.Var.MyRankingMatchGamerDisplay == null)
        {
            return;
        }

        if (info.Var.TargetRankingMatchGamerDisplay == null)
        {
            return;
        }

        // GamerID is compared as a string with the player's own ID; a match shows the player's own
        // record, and any other group gets the target's record.
        display = group.GamerID == info.Var.MyRankingMatchGamerDisplay.GamerID.ToString() ? info.Var.MyRankingMatchGamerDisplay : info.Var.TargetRankingMatchGamerDisplay;

        LblServerTop.text = string.Format(TextLocation.GetText("T0064"), display.Win, display.Lose);

        if (LabelLvTop != null)
        {
            LabelLvTop.text = string.Empty;
        }

        int level = group.FormationGroupLevel;
        // This branch is always taken here, since other battle types returned above, so ranking
        // matches always show formation level 5.
        if (info.Type == BattleType.RankingMatch)
        {
            level = 5;
        }
        UIHelper.SetFormationGroupInfo(GroupNameTop, group.FormationGroupID, level);
    }

    public void InitBottom(Destiny.Game.BattleGroupInfo group)
    {
        this.LabelNameBottom.text = group.ControllerName;
        this.GamerBottom.SetBattleGroup(group);
        if (LabelLvBottom != null)
        {
            LabelLvBottom.text = @group.Level.ToString();
        }

        if (this.LabelFightingBottom != null)
        {
            LabelFightingBottom.text = @group.Fighting.ToString();
        }

        LoadingProgressBottom.SetText("0%", 0f);

        if (GoGlowBottom != null)
        {
            GoGlowBottom.SetActive(false);
        }

        LblServerBottom.text = string.Empty;

        BattleInfo info = Destiny.Game.BattleCache.GetInstance().BattleInfo;
        if (info == null)
        { 
            return;
        }

        if (info.Type != BattleType.RankingMatch)
        { 
            return; 
        }

        RankingMatchGamerDisplay display = null;
        if (info.Var.MyRankingMatchGamerDisplay == null)
        {
            return;
        }

        if (info.Var.TargetRankingMatchGamerDisplay == null)
        {
            return;
        }

        // Same choice as in InitTop: the player's own record on a matching GamerID, the target's
        // record otherwise.
        display = group.GamerID == info.Var.MyRankingMatchGamerDisplay.GamerID.ToString() ? info.Var.MyRankingMatchGamerDisplay : info.Var.TargetRankingMatchGamerDisplay;

        LblServerBottom.text = string.Format(TextLocation.GetText("T0064"), display.Win, display.Lose);

        if (LabelLvBottom != null)
        {
            LabelLvBottom.text = string.Empty;
        }

        int level = group.FormationGroupLevel;
        if (info.Type == BattleType.RankingMatch) 
        {
            level = 5;
        }
        UIHelper.SetFormationGroupInfo(GroupNameBottom, group.FormationGroupID, level);
    }

    /// <summary>
    /// 释放资源需要等一帧
    /// </summary>
    public void PlayIn(bool loadAddition = true)
    {
        NGUITools.SetActive(gameObject, true);
    }

    public void SetProgressTop(int progress)
    {
        if (progress <= currentProgressTop)
        {
            return;
        }
        // Only the target is stored; Update moves the displayed value toward it.
        currentProgressTop = progress;
    }

    void Update()
    {
        // Example: at 0 with a target of 12, three frames show 5, 10 and then 12 after clamping.
        if (topProgress < currentProgressTop)
        {
            topProgress += INNER_TENSION;
            if (topProgress > currentProgressTop)
            {
                topProgress = currentProgressTop;
            }
            this.LoadingProgressTop.SetText(string.Format("{0}%", topProgress), topProgress / 100f);
            // The glow appears only once the shown value reaches exactly 100.
            if (topProgress == 100 && GoGlowTop != null)
            {
                GoGlowTop.SetActive(true);
            }
        }
        
        if (time > 0)
        {
            // Time.deltaTime is scaled time, so the countdown follows Time.timeScale.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = 0f;
                // When the countdown ends, the mark and the countdown label are hidden and the
                // exit button stops ignoring clicks.
                GoMark.SetActive(false);
                LblExitTime.gameObject.SetActive(false);
            }
            else
            {
                LblExitTime.text = Mathf.CeilToInt(time) + TextLocation.GetText("T0039");
            }
        }
    }

    public void SetProgressBottom(int progress)
    {
        if (progress <= currentProgressBottom)
        {
            return;
        }
        currentProgressBottom = progress;
        // Unlike the top bar, the bottom bar jumps straight to the new value.
        this.LoadingProgressBottom.SetText(string.Format("{0}%", progress), progress / 100f);
        if (progress == 100 && GoGlowBottom != null)
        {
            GoGlowBottom.SetActive(true);
        }
    }

    public void PlayOut()
    {
        Destroy(LoadManager.PKRoot.gameObject);
    }

    public void OnExit(GameObject go)
    {
        // Clicks are ignored until the countdown has reached zero.
        if ( time > 0)
        { 
            return;
        }

        if (Destiny.Game.BattleCache.GetInstance().IsCrossServer )
        {
            Destiny.Game.BattleCache.GetInstance().NextTryEnterCrossBattleTime = Time.realtimeSinceStartup + 10f;
        }

        // Sets the next allowed cross-battle entry attempt to ten seconds from now, in real time
        // since startup, for any battle.
        Destiny.Game.BattleCache.GetInstance().NextTryEnterCrossBattleTime = Time.realtimeSinceStartup + 10f;

        if (Destiny.Game.GameControl.Instance != null)
        {
            Destiny.Game.GameControl.Instance.HidePKLoading();
        }
        LoadingRoot.Destroy();
        
        // A nonzero LastTownID returns the player to that town and is then reset to 0 so it is
        // used once; otherwise zone map 0 is loaded.
        if (Destiny.Game.BattleCache.GetInstance().LastTownID != 0)
        {
            Destiny.Game.BattleCache.GetInstance().ReturnTown = true;
            BattleMessageControl.GetInstance().SendEnterTown(Destiny.Game.BattleCache.GetInstance().LastTownID);
            Destiny.Game.BattleCache.GetInstance().LastTownID = 0;
        }
        else
        {
            LoadManager.LoadZoneMap(0, false);
        }

        // For cross-server battles the flag is cleared and the cross-server connection is dropped.
        if (BattleCache.GetInstance().IsCrossServer)
        {
            BattleCache.GetInstance().IsCrossServer = false;
            Destiny.Framework.GameClient.Instance().Disconnect_CrossServer_Timeout();
            Destiny.Game.BattleCache.GetInstance().NextTryEnterCrossBattleTime = Time.realtimeSinceStartup + 10f;
        }
    }
}
