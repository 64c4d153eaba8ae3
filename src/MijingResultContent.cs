/*
 * Shows the result screen after a mijing run: labels that depend on the mode, scores counted up in
 * three animation steps, reward icons, and, for ranked single modes, a top ladder panel that
 * slides between two positions. SetResultData fills the fields for the mode. SetScoreData stores
 * the scores and builds reward icons, while DisplayEvent1 to DisplayEvent3 reveal them and set
 * flags, so a later SetScoreData replays steps already reached instead of zeroing them. Start
 * requests the ladder and binds to ClientNotifier, whose observer methods pass this mijing's entry
 * to SetRanData. Buttons hand off to the controller.
 */
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;
using MiJingMode = Destiny.Game.MiJingMode;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MijingResultContent : EffectAnimator
{
    public UILabel WinBattleLabel;
    public UILabel WinScoreLabel;
    public NumberAddEffect numWinScore;
    public UILabel RemainTimeLabel;

    public UISprite timeScoreIcon;
    public UILabel TimeScoreLabel;
    public NumberAddEffect numTimeScore;


    public UILabel DifficultyLabel;
    public UISprite difficultyScoreIcon;
    public UILabel DifficultyScoreLabel;
    public NumberAddEffect numDifScore;

    public GameObject NewRecord;
    public UILabel HighScoreLabel;
    public UILabel ThisTimeLabel;
    public NumberAddEffect numCurScore;
    public UILabel TryAgainLabel;

    public GameObject onlyLevel;
    public UILabel txtLeavePrefix;
    public GameObject BtnTryAgain;
    public GameObject btnOnlyLeave;
    public GameObject BtnGoPickCard;
    public Transform RewardValueOuter;

    public GameObject NewRecoredEffectObj;

    //大排名在下面，翻转动画
    public ButtonBase btnLeft;
    public ButtonBase btnRight;
    public TweenPosition tweenAnim;

    public List<SecretLandRankItem> rankList = new List<SecretLandRankItem>();
    public SecretLandRankItem SelfRank;

    public GameObject goMultipleTip;
    public UILabel txtMultipleTip;
    public UIGrid gridBottomBtns;

    List<ItemIcon> list_rewardValue = new List<ItemIcon>();

    int tryAgainTimes = 0;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(BtnTryAgain).onClick = onTryAgainClick;
        UIEventListener.Get(btnOnlyLeave.gameObject).onClick = OnLeaveClick;
        UIEventListener.Get(BtnGoPickCard).onClick = onGoPickClick;
        UIEventListener.Get(btnLeft.gameObject).onClick = OnLeftBtn;
        UIEventListener.Get(btnRight.gameObject).onClick = OnRightBtn;
        UnityHelper.SetGOActive(btnLeft, false);
        UnityHelper.SetGOActive(btnRight, false);

        // When a slide ends, an x below -300 means the panel sits at the far end, so only the left
        // button is shown; otherwise only the right one. Both stay hidden until the first slide
        // ends.
        EventDelegate.Add(tweenAnim.onFinished, () =>
        {
            if (tweenAnim.value.x < -300)//到底了
            {
                UnityHelper.SetGOActive(btnLeft, true);
                UnityHelper.SetGOActive(btnRight, false);
            }
            else
            {
                UnityHelper.SetGOActive(btnLeft, false);
                UnityHelper.SetGOActive(btnRight, true);
            }
        });
        // The slide stays off until DisplayEvent3 turns it on for the ranked modes.
        tweenAnim.enabled = false;
    }

    void Start()
    {
        SendRankData();
        // Binding registers the Observer methods below; OnDestroy unbinds it.
        ClientNotifier.GetInstance().Bind<MijingResultContent>(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<MijingResultContent>(this);
    }

    MijingController _controller;
    public void SetController(MijingController controller)
    {
        _controller = controller;
    }

    public void SendRankData()
    {
        mMijing = MijingCache.Instance.MijingInfo;
        goMultipleTip.SetActive(mMijing.Mode == MiJingMode.Multiple);

        // && binds tighter than ||, so the ladder is queried for SingleActivity, or for Single
        // when the type is not Treasure. DisplayEvent3 uses the same rule to enable the slide.
        if (mMijing.Mode == MiJingMode.SingleActivity ||
mMijing.Mode == MiJingMode.Single && mMijing.Data.Type != MiJingType.Treasure)
        {
            if (mMijing != null)
            {
                ClientHelper.SendRequest(this, GameRequestType.QueryMiJingTopLadderList, mMijing.MiJingID);
            }
        }
    }

    void SetRanData(MiJingLadderTopDisplay topData)
    {
        if (topData == null)
            return;

        // Entries are sorted by Rank ascending and fill the rank items in order; with 5 items and
        // 3 entries, the last two items are hidden.
        List<MiJingLadder> datas = topData.TopGamerList.OrderBy(t => t.Rank).ToList();

        for (int i = 0; i < rankList.Count; i++)
        {
            SecretLandRankItem item = rankList[i];
            if (datas.Count <= i)
            {
                UnityHelper.SetGOActive(item, false);
            }
            else
            {
                MiJingLadder ladder = datas[i];
                item.SetData(ladder);
            }

        }

        MiJingLadder myBest = topData.SelfLadder;
        // When SelfLadder's Key equals Guid.Empty, an entry is built locally from the best record.
        // CompareValue is score*1000 plus difficulty level, so score 250 at level 3 gives 250003.
        // Rank falls back to 99999 when GetMyLadder returns null, and the score values are 0
        // without a record.
        if (myBest.Key == Guid.Empty)
        {
            MiJingBestRecord record = LocalCache.Gamer.MiJingData.BestRecordList.Find(r => r.MiJingID == mMijing.MiJingID);
            MiJingLadder mine = SecretLandUIHelper.GetMyLadder(mMijing.MiJingID);
            myBest = new MiJingLadder()
            {
                CompareValue = (record != null ? record.Score * 1000 + record.DifficultyLevel : 0),
                DiffcultyLevel = (record != null ? record.DifficultyLevel : 0),
                Rank = mine != null ? mine.Rank : 99999,
                Display = new GamerLadderDisplay()
                {
                    AvatarAura = LocalCache.Gamer.AvatarAura,
                    GamerName = LocalCache.Gamer.GamerName,
                    HeadIndex = LocalCache.Gamer.Avatar,
                    Level = LocalCache.Gamer.Level
                },
                SourceID = mMijing.MiJingID,
                Score = (record != null ? record.Score : 0)
            };
        }
        SelfRank.SetData(myBest);

    }

    /// <summary>
    /// Stores the scores for the DisplayEvent steps and builds reward icons. Each non-null hero-exp
    /// item from HeroExpItemCache takes the next icon slot, then energy takes the slot after them.
    /// Icons are reused by index from list_rewardValue.
    /// </summary>
    public void SetScoreData(int score, int timeScore, int extraScore, int finalScore, int highScore, int highScoreDiff, bool newRecord, int heroExp, int gamerExp, int energy)
    {
        mMijing = MijingCache.Instance.MijingInfo;

        mScore = score;
        mTimeScore = timeScore;
        mExtraScore = extraScore;
        mFinaleScore = finalScore;
        mNewRecored = newRecord;

        int index = 0;
        if (heroExp > 0)
        {
            var items = HeroExpItemCache.GetExpItemList(heroExp);
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var item = CollectionHelper.Get(items, i);
                    if (item != null)
                    {
                        ItemIcon icon = _getItemIcon(index);
                        icon.SetData(item);
                        index++;
                    }
                }
            }
        }
        if (energy > 0)
        {
            ItemIcon icon = _getItemIcon(index);
            icon.SetGameValue(new GameValue(GameValueType.Energy, energy));
            icon.NeedNum = true;
        }
        UnityHelper.RepositionUITable(RewardValueOuter.gameObject);

        // Counters start at zero until their animation step fires; if a step already fired, it is
        // replayed so the counters show the new values. Single modes use three counters, Multiple
        // only the win score.
        if (!triggered1)
        {
            if (mMijing.Mode == MiJingMode.SingleActivity ||
                mMijing.Mode == MiJingMode.Single)
            {
                numWinScore.SetNumber(0);
                numTimeScore.SetNumber(0);
                numDifScore.SetNumber(0);
            }
            else
            {
                numWinScore.SetNumber(0);
            }
        }
        else
        {
            DisplayEvent1();
        }


        if (!triggered2)
        {
            numCurScore.SetNumber(0);
        }
        else
        {
            DisplayEvent2();
        }
        if (triggered3)
            DisplayEvent3();

        string hss = TranslationHelper.Translate("Msg_ZGJF") + "：" + highScore;
        // The difficulty of the best score is appended only outside Multiple mode and only for a
        // positive high score.
        if (mMijing.Mode != MiJingMode.Multiple && highScore > 0)
        {
            hss += string.Format("({0})", UIHelper.GetMiJingDifficultyText(highScoreDiff));
        }
        HighScoreLabel.text = hss;


        UnityHelper.SetGOActive(NewRecoredEffectObj, false);
    }

    public void SetResultData(MiJing mj, MiJingGamer member)
    {
        mMember = member;
        var winBattle = MijingHelper.GetVar(mj, MiJingVarType.WinTimes);
        WinBattleLabel.text = winBattle.ToString();
        // Time and difficulty do not apply here, so their labels show "-" and their icons are
        // scaled to zero. The tip gets MiJingMultiplePickCardTimes minus MultipleFinishTimes, so 3
        // and 1 give 2; once the limit is reached, the pick button is disabled instead.
        if (mj.Mode == MiJingMode.Multiple)//多人
        {
            UnityHelper.SetGOActive(TryAgainLabel, false);
            onlyLevel.SetActive(true);
            BtnGoPickCard.GetComponent<ButtonBase>().Text = TranslationHelper.Translate("Msg_JSJL");
            if (member.MultipleFinishTimes < GlobalVar.MiJingMultiplePickCardTimes)
            {

                txtMultipleTip.text = string.Format(TranslationHelper.Translate("Msg_JSJLMJCSTS"), GlobalVar.MiJingMultiplePickCardTimes - member.MultipleFinishTimes);
            }
            else
            {
                txtMultipleTip.text = string.Format(TranslationHelper.Translate("Msg_JSJLYJCZSJTS"), 4);
                BtnGoPickCard.GetComponent<ButtonBase>().SetButtonEnable(false, true, false);
            }
            RemainTimeLabel.text = "-";
            timeScoreIcon.transform.localScale = Vector3.zero;
            TimeScoreLabel.GetComponent<NumberAddEffect>().enabled = false;
            TimeScoreLabel.text = "-";

            DifficultyLabel.text = "-";
            difficultyScoreIcon.transform.localScale = Vector3.zero;
            DifficultyLabel.color = Color.white;
            DifficultyScoreLabel.GetComponent<NumberAddEffect>().enabled = false;
            DifficultyScoreLabel.text = "-";
            DifficultyScoreLabel.color = Color.white;

            txtLeavePrefix.enabled = false;
            gridBottomBtns.Reposition();

        }
        else//单机
        {
            onlyLevel.SetActive(false);
            // Remaining time is clamped at zero: MaxTime 60000 with TotalTime 65000 shows 0.
            int remainMs = Math.Max(0, member.MaxTime - member.TotalTime);
            RemainTimeLabel.text = TimeHelper.GetRemainTimeStr3(remainMs);

            //难度
            string diffStr = UIHelper.GetMiJingDifficultyText(mj.Difficulty);
            Color diffColor = MijingHelper.GetDifficultyColor(mj.Difficulty);

            DifficultyLabel.text = diffStr;
            DifficultyLabel.color = diffColor;

            tryAgainTimes = mj.TryTimes;
            var maxTryTimes = mj.MaxTryTimes;
            // Shows the tries left over the maximum: MaxTryTimes 3 with TryTimes 1 reads 2/3. The
            // retry button is darkened once all tries are used.
            TryAgainLabel.text = string.Format("" + TranslationHelper.Translate("Msg_ZCTZ") + "{0}/{1}", maxTryTimes - tryAgainTimes, maxTryTimes);
            //重试按钮
            ButtonBase btnTryAgain = BtnTryAgain.GetComponent<ButtonBase>();
            btnTryAgain.SetDark(tryAgainTimes >= mj.MaxTryTimes, false);
            gridBottomBtns.Reposition();
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // Switching off and then on makes Unity run the objects' OnDisable and OnEnable again,
        // restarting anything started there.
        UnityHelper.SetGOActive(txtLeavePrefix, false);
        UnityHelper.SetGOActive(txtLeavePrefix, true);
        if (mMijing != null && mMijing.Mode != MiJingMode.Multiple)
        {
            UnityHelper.SetGOActive(TryAgainLabel, false);
            UnityHelper.SetGOActive(TryAgainLabel, true);
        }
    }

    void onGoPickClick(GameObject go)
    {
        // Opens the pick-card panel and closes this result view through the controller's UI
        // content.
        _controller.UIContent.OpenPickCardContent(true);
        _controller.UIContent.OpenLeaveResult(false);
    }

    void OnLeaveClick(GameObject go)
    {
        // While the member has fewer than MiJingMultiplePickCardTimes finishes, leaving asks for
        // confirmation and shows the remaining count; otherwise, or with no member, it leaves at
        // once.
        if (mMember != null && mMember.MultipleFinishTimes < GlobalVar.MiJingMultiplePickCardTimes)
        {
            string msg = string.Format(TranslationHelper.Translate("Msg_LKMJ_Content"), GlobalVar.MiJingMultiplePickCardTimes - mMember.MultipleFinishTimes);
            Confirm.Show("Msg_LKMJ", msg, () =>
            {
                _controller.LeaveMiJing();
            }, null, "Msg_LK", "Msg_QX");
        }
        else
        {
            _controller.LeaveMiJing();
        }
    }

    void onTryAgainClick(GameObject go)
    {
        // tryAgainTimes comes from SetResultData; no retry is sent once it reaches MaxTryTimes.
        if (tryAgainTimes >= mMijing.MaxTryTimes)
        {
            UIManager.ShowMessage(this, "" + TranslationHelper.Translate("Msg_MYZSCSL") + "");
            return;
        }

        if (mMijing.Mode == MiJingMode.SingleActivity
            || mMijing.Data.Mode == MiJingMode.Single && mMijing.Data.Type != MiJingType.Treasure)
        {
            // For ranked modes, the current difficulty is stored through MijingHelper before
            // retrying.
            MijingHelper.SetDifficulty(mMijing.MiJingID, mMijing.Difficulty);
        }

        _controller.TryAgain();
    }

    void OnLeftBtn(GameObject go)
    {
        // Zero delay starts the slide at once; both buttons stay hidden until onFinished shows one
        // of them.
        tweenAnim.delay = 0;
        tweenAnim.PlayReverse();
        UnityHelper.SetGOActive(btnLeft, false);
        UnityHelper.SetGOActive(btnRight, false);
    }

    void OnRightBtn(GameObject go)
    {
        tweenAnim.delay = 0;
        tweenAnim.PlayForward();
        UnityHelper.SetGOActive(btnLeft, false);
        UnityHelper.SetGOActive(btnRight, false);
    }





    #region 重用函数
    /// <summary>
    /// Returns the reward icon at index, creating one under RewardValueOuter with zero local
    /// position and unit scale when list_rewardValue has none there.
    /// </summary>
    ItemIcon _getItemIcon(int index)
    {
        ItemIcon script = UnityHelper.GetOrCreateNewComponent(list_rewardValue, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
            go.transform.parent = RewardValueOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ItemIcon itemScript = go.GetComponent<ItemIcon>();
            return itemScript;
        });
        return script;
    }
    #endregion

    #region 观察者


    [Observer(GameLogType.MiJingTopLadderList)]
    public void OnMiJingTopLadderList(GameEvent evt)
    {
        // The ladder list arrives as the event's first object; the entry for the current mijing is
        // picked out, and SetRanData ignores a null result.
        List<MiJingLadderTopDisplay> topData = evt.GetObj<List<MiJingLadderTopDisplay>>(0);
        MiJingLadderTopDisplay selectData = topData.Find(t => t.MiJingID == mMijing.MiJingID);
        SetRanData(selectData);
    }

    [Observer(GameLogType.MiJingTopLadder)]
    public void OnMiJingTopLadder(GameEvent evt)
    {

        // evt is not read; the list comes from LocalCache instead.
        List<MiJingLadderTopDisplay> topData = LocalCache.MijingLadderListTop5;
        MiJingLadderTopDisplay selectData = topData.Find(t => t.MiJingID == mMijing.MiJingID);
        SetRanData(selectData);
    }


    #endregion

    #region 动画事件触发
    /// <summary>
    /// Set once each DisplayEvent step has run, so SetScoreData knows whether to show zero or the
    /// real values.
    /// </summary>
    bool triggered1 = false;
    bool triggered2 = false;
    bool triggered3 = false;

    MiJing mMijing;
    MiJingGamer mMember;
    /// <summary>
    /// Scores saved by SetScoreData for the DisplayEvent steps.
    /// </summary>
    int mScore, mTimeScore, mExtraScore, mFinaleScore;
    bool mNewRecored;
    public void DisplayEvent1()
    {
        triggered1 = true;
        if (mMijing.Mode == MiJingMode.SingleActivity ||
            mMijing.Mode == MiJingMode.Single)
        {
            numWinScore.SetNumber(mScore);
            numTimeScore.SetNumber(mTimeScore);
            numDifScore.SetNumber(mExtraScore);
        }
        else
        {
            numWinScore.SetNumber(mScore);
        }
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MiJingResultPoint, false, "", 1f, -1f, "");
    }
    public void DisplayEvent2()
    {
        triggered2 = true;
        numCurScore.SetNumber(mFinaleScore);
    }
    public void DisplayEvent3()
    {
        triggered3 = true;
        // The effect object is turned off before being set to mNewRecored, so a new record
        // activates it afresh.
        UnityHelper.SetGOActive(NewRecord, mNewRecored);
        UnityHelper.SetGOActive(NewRecoredEffectObj, false);
        UnityHelper.SetGOActive(NewRecoredEffectObj, mNewRecored);
        if (mMijing.Mode == MiJingMode.SingleActivity ||
            (mMijing.Mode == MiJingMode.Single && mMijing.Data.Type != MiJingType.Treasure))
        {
            tweenAnim.enabled = true;
        }
    }
    #endregion
}
