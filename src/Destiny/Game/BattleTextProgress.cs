/*
 * Shows progress on a battle special rule in a title and a count label. SetData stores the rule
 * type, target value and mob ID. For a time-count rule, it also seeds the shared
 * BattleCache.TimeTurn. CoreExecutor calls Execute each turn, which refreshes the label for
 * kill-count and special-rule types.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class BattleTextProgress : MonoBehaviour, IExecutable
    {
        public UILabel LabelName;
        public UILabel LabelCount;
        public UIProgressBar ProgressBar;

        public int ControlType;
        private string strTime;

        private int lastTime = 0;

        private int type;
        private int value;
        private int mobid;
        private float timeScale = 1;
        private bool isPausingWhenPause = true;

        /// <summary>
        /// Execute runs only after this registration, and OnDestroy removes it.
        /// </summary>
        private void Start()
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
        }

        void OnDestroy()
        {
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

            switch (type)
            {
                // Kill-count rules need no setup because counts are read on every turn.
                case (int)SpecialRuleTypeEnum.KillOrientRule:
                    break;
                case (int)SpecialRuleTypeEnum.TimeCountRule:
                    // Converts seconds into turns in BattleCache, where other code can read it.
                    // For example, 90 seconds becomes 90 × TurnPerSeconds turns.
                    BattleCache.GetInstance().TimeTurn = pValue * TurnManager.TurnPerSeconds;
                    break;
                default:
                    break;
            }
        }

        private void DoKillUnit()
        {
            int count = 0;

            // A nonzero mob ID counts deaths of that mob only. TryGetValue leaves 0 when none has
            // died. An ID of 0 counts every dead monster.
            if (mobid != 0)
            {
                BattleCache.GetInstance().DicDeadMobIDAmount.TryGetValue(mobid, out count);
            }
            else
            {
                count = BattleCache.GetInstance().CurrentDeadMonsterAmount;
            }

            // Example: 3 kills with a target of 10 shows "3/10".
            LabelCount.text = count + "/" + value;
        }

        private void DoSpecialRuleCount()
        {
            LabelCount.text = BattleCache.GetInstance().SpecialRuleCount + "/" + value;
        }

        private void DoTime()
        {
            if (GameControl.Instance.state != GameState.Story && BattleCache.GetInstance().TimeTurn > 0)
            {
                BattleCache.GetInstance().TimeTurn -= timeScale;
                BattleCache.GetInstance().TimeTurn = Mathf.Max(0, BattleCache.GetInstance().TimeTurn);
                lastTime = Mathf.CeilToInt(BattleCache.GetInstance().TimeTurn * TurnManager.TIME_PERTURN);

                if (this.ControlType == (int)BattleTypeControl.TextProgress)
                {
                    strTime = (lastTime / 60).ToString("00") + ":" + (lastTime % 60).ToString("00");
                    LabelCount.text = strTime;
                }               
                else
                {
                    ProgressBar.value = lastTime * 1f / value;
                }
            }
        }

        public bool IsPauseWhenGamePause
        {
            get { return this.isPausingWhenPause; }
            set { this.isPausingWhenPause = value; }
        }

        public void Pause()
        { }

        public void Execute(int turn)
        {
            // Any other type, including the time-count rule, changes nothing here per turn.
            switch (type)
            {
                case (int)SpecialRuleTypeEnum.KillOrientRule:
                    DoKillUnit();
                    break;
                case (int)SpecialRuleTypeEnum.SpecialRule:
                    DoSpecialRuleCount();
                    break;
                default:
                    break;
            }
        }

        public void TimeScale(float t)
        {
            timeScale = t;
        }
    }
}
