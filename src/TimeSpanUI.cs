using Destiny.Game;
using Destiny.Core;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于显示战斗倒计时的脚本
/// </summary>
public class TimeSpanUI : MonoBehaviour, IExecutable
{
    private string strTime;

    /// <summary>
    /// 回合时间
    /// </summary>
    private int turnTime = 0;

    /// <summary>
    /// 单位:s
    /// </summary>
    private int lastTime = 0;

    private int curTimeOutMode = 0;

    /// <summary>
    /// 显示倒计时的label
    /// </summary>
    private UILabel lblTime;

    private int timeNum1 = 0;
    private int timeNum2 = 0;
    private float timeScale = 1;
    private bool isPausingWhenPause = true;


    void Awake()
    {
        lblTime = GetComponent<UILabel>();
    }

    void Start()
    {
        if (GameControl.Instance == null)
        {
#if UNITY_EDITOR
            Debug.Log("TimerUP::Start(), GameControl is None");
#endif
            return;
        }
        GameControl.Instance.CoreExecutor.AddExecutable(this, false);
        curTimeOutMode = 0; 
    }


    #region IExecutable 成员

    public bool IsPauseWhenGamePause
    {
        get
        {
            return isPausingWhenPause;
        }
        set
        {
            isPausingWhenPause = value;
        }
    }

    public void Pause()
    {
    }

    public void Execute(int turn)
    {
        if (curTimeOutMode != BattleCache.GetInstance().TimeOutMode)
        {
            curTimeOutMode = BattleCache.GetInstance().TimeOutMode;
            if (curTimeOutMode == (int)TimeOutMode.CounterTimeMode)
            {
                if (transform.parent.gameObject.activeSelf)
                {
                    transform.parent.gameObject.SetActive(false);
                }

                return;
            }
            if (!transform.parent.gameObject.activeSelf)
            {
                transform.parent.gameObject.SetActive(true);
            }

        }

        if (curTimeOutMode != (int)TimeOutMode.CounterTimeMode && GameControl.Instance.state != GameState.Story && BattleCache.GetInstance().TimeTurn> 0)
        {
            BattleCache.GetInstance().TimeTurn -= timeScale;
            BattleCache.GetInstance().SpendTurn += timeScale;


            turnTime = Mathf.CeilToInt(BattleCache.GetInstance().TimeTurn);


            lastTime = Mathf.CeilToInt(turnTime * TurnManager.TIME_PERTURN);


            timeNum1 = lastTime / 60;
            timeNum2 = lastTime % 60;

            strTime = (timeNum1 >= 10 ? timeNum1.ToString() : "0" + timeNum1) + ":" +
                      (timeNum2 >= 10 ? timeNum2.ToString() : "0" + timeNum2);


            lblTime.text = strTime;


            SetTimeAlert();

        }
    }
    private void SetTimeAlert()
    {
        if (BattleCache.GetInstance().BattleMode == (int)BattleMode.Camp)
        {
            return;
        }

        if (BattleCache.GetInstance().CurrentBattleSource == null || BattleCache.GetInstance().CurrentBattleSource.CloseTimeAlert)
        {
            return;
        }

        if (BattleCache.GetInstance().TimeTurn == 900)
        {
            List<BaseController> bList = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false, true, false);
            int aa = Random.Range(0, bList.Count);
            if (aa >= bList.Count)
            {
                return;
            }
            if (bList[aa] != null)
            {
                SloganBubbleControl bb = bList[aa].gameObject.AddComponent<SloganBubbleControl>();
                bb.SetData(bList[aa], TextLocation.GetText("T0062"));
            }
        }
        else if (BattleCache.GetInstance().TimeTurn == 300)
        {
            List<BaseController> bList = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false, true, false);
            int aa = Random.Range(0, bList.Count);
            if (aa >= bList.Count)
            {
                return;
            }
            if (bList[aa] != null)
            {
                SloganBubbleControl bb = bList[aa].gameObject.AddComponent<SloganBubbleControl>();
                bb.SetData(bList[aa], TextLocation.GetText("T0063"));
            }
        }

    }
    public void TimeScale(float t)
    {
        timeScale = t;
    }

    void OnDestroy()
    {
        if (GameControl.Instance != null)
        {
            GameControl.Instance.CoreExecutor.RemoveExecutable(this);
        }
    }

    #endregion
}
