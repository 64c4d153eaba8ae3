/*
 * Shows one battle quest and its progress, driven by the game's turn executor rather than Unity's
 * Update: Start registers it with CoreExecutor and OnDestroy removes it. SetData sets the quest
 * type, target value and optional mob ID. On each Execute turn, the matching counter is read from
 * BattleCache, and the panel is shown whenever the count changes. A shown panel hides itself after
 * a fixed number of turns, and a finished quest plays its finish animation one second's worth of
 * turns after the last show.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleQuestUI : MonoBehaviour, IExecutable
    {
        public UILabel LabelName;

        public UILabel LabelCount;

        public Animator AnimatorShow;

        public Animator AnimatorFinish;

        public GameObject Btn;

        private string strTime;

        private int lastTime;

        private int type;

        private int value;

        private int mobid;

        private int lastValue;

        private int lastTurn;

        private int hideTurn;

        private int showFinishTurn;

        private bool finish;

        private bool isShowing;

        private float timeScale = 1f;

        private bool isPausingWhenPause = true;

        public bool IsPauseWhenGamePause
        {
            get { return isPausingWhenPause; }
            set { isPausingWhenPause = value; }
        }

        private void Start()
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            UIEventListener.Get(Btn).onClick = OnClickEvent;
        }

        private void OnDestroy()
        {
            // GameControl may already be gone during teardown, so removal is skipped when its
            // instance is null.
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void SetData(string pTitle, int pType, int pValue, int pMobID)
        {
            LabelName.text = pTitle;
            LabelCount.text = string.Empty;

            type = pType;
            value = pValue;
            mobid = pMobID;
            finish = false;
            isShowing = false;
            // Durations are in turns. With TurnPerSeconds at 10, the finish animation fires at
            // turn 10 after a show and the panel hides at turn 50.
            showFinishTurn = 1 * TurnManager.TurnPerSeconds;
            hideTurn = 5 * TurnManager.TurnPerSeconds;
            // -1 differs from any count, so the first Execute always writes the label, even at
            // zero.
            lastValue = -1;

            switch (type)
            {
                // For type 2, the value is a time limit in seconds, converted to turns and written
                // into BattleCache.TimeTurn.
                case 2:
                    BattleCache.GetInstance().TimeTurn = pValue * TurnManager.TurnPerSeconds;
                    break;
            }
        }

        private void OnClickEvent(GameObject go)
        {
            if (isShowing)
            {
                AnimatorShow.SetInteger("state", 2);
                isShowing = false;
            }
            else
            {
                AnimatorShow.SetInteger("state", 1);
                isShowing = true;
                lastTurn = 0;
            }
        }

        /// <summary>
        /// With a mob ID, only that mob's deaths count, and TryGetValue leaves 0 when none have
        /// died. With mob ID 0, all dead monsters count.
        /// </summary>
        private void DoKillUnit()
        {
            int amount = 0;
            if (mobid != 0)
            {
                BattleCache.GetInstance().DicDeadMobIDAmount.TryGetValue(mobid, out amount);
            }
            else
            {
                amount = BattleCache.GetInstance().CurrentDeadMonsterAmount;
            }

            DoCount(amount);
        }

        private void DoSpecialRuleCount()
        {
            DoCount(BattleCache.GetInstance().SpecialRuleCount);
        }

        /// <summary>
        /// Only a changed count updates the label, for example "3/10", and shows the panel again.
        /// The quest is finished only when the count equals the target exactly.
        /// </summary>
        private void DoCount(int amount)
        {
            if (lastValue != amount)
            {
                lastValue = amount;
                LabelCount.text = lastValue + "/" + value;

                AnimatorShow.SetInteger("state", 1);
                isShowing = true;
                lastTurn = 0;

                if (lastValue == value)
                {
                    finish = true;
                }
            }
        }

        private void DoTime()
        {
            if (GameControl.Instance.state != GameState.Story && BattleCache.GetInstance().TimeTurn > 0)
            {
                BattleCache.GetInstance().TimeTurn -= timeScale;
                BattleCache.GetInstance().TimeTurn = Mathf.Max(0, BattleCache.GetInstance().TimeTurn);

                lastTime = Mathf.CeilToInt(BattleCache.GetInstance().TimeTurn * TurnManager.TIME_PERTURN);

                strTime = (lastTime / 60).ToString("00") + ":" + (lastTime % 60).ToString("00");
                LabelCount.text = strTime;

                if (BattleCache.GetInstance().TimeTurn <= 0)
                {
                    finish = true;
                    AnimatorShow.SetInteger("state", 1);
                    lastTurn = 0;
                }
            }
        }

        public void Pause()
        {
        }

        public void Execute(int turn)
        {
            switch (type)
            {
                case 0:
                    DoKillUnit();
                    break;
                case 1:
                    DoSpecialRuleCount();
                    break;
            }

            // lastTurn stops growing at hideTurn, so the finish and hide steps each happen once
            // per show, until a new show resets it.
            if (lastTurn < hideTurn)
            {
                lastTurn++;

                if (finish && lastTurn == showFinishTurn)
                {
                    AnimatorFinish.enabled = true;
                }

                if (lastTurn >= hideTurn)
                {
                    AnimatorShow.SetInteger("state", 2);
                    isShowing = false;
                }
            }
        }

        public void TimeScale(float t)
        {
            timeScale = t;
        }
    }
}
