/*
 * Displays one academy queue slot in one of five states picked from the AcademyQueue_UI passed to
 * SetData: locked, not installed, idle, working or complete. SetData first calls Reset, which
 * hides the state objects and cancels the countdown task, and then turns on only the objects for
 * the chosen state. In the working state a TimerManager task runs OnRefresh, which counts
 * remainTimes down, updates the label and progress bar, and switches to the complete display when
 * it reaches zero. Each button and the fragment icon report the current queueID through
 * OnClickAction.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class AcademyCultureItem : UnityEngine.MonoBehaviour, IDataFill
{
    #region 组件

    //解锁
    public GameObject unlockObj;

    public UILabel unlockText;

    public GameObject ConditionObj;

    //进行中
    public GameObject blueObj;

    //空闲
    public GameObject idleObj;

    //加号
    public GameObject AddPlusObj;

    //倒计时
    public ProgressBar PBTimeRemain;
    public GameObject TimeObj;
    public GameObject BtnCancel;
    public UILabel workTimeText;

    //培养的英雄碎片
    public ItemIcon heroItemFrag;
    public GameObject EffectObj;

    //完成
    public GameObject yellowObj;
    public GameObject BtnGetReward;

    //安装
    public GameObject InstallObj;
    public GameObject BtnInstall;
    public UISprite InstallCostIcon;
    public UILabel InstallCostTxt;

    //事件
    public System.Action<int,bool> OnClickAction;

    #endregion

    #region 数据
    /// <summary>
    /// Null for a locked slot or after Reset; OnRefresh hands it to SetCompleteData when the
    /// countdown ends.
    /// </summary>
    AcademyQueueData queueData;
    /// <summary>
    /// Stays 0 for a locked slot, so clicks on a locked slot report 0.
    /// </summary>
    int queueID;

    /// <summary>
    /// Time left in the working state, taken from TimeHelper.GetRemainTime and lowered by one on
    /// each OnRefresh tick.
    /// </summary>
    int remainTimes;

    /// <summary>
    /// The hero's ProduceDuration, used as the maximum of the progress bar.
    /// </summary>
    int totalTimes;

    #endregion

    #region

    void Awake()
    {
        // The four buttons share OnButtonClick, and the fragment icon uses OnCancelClick, which
        // reports the same (queueID, true).
        UIEventListener.Get(BtnCancel).onClick = OnButtonClick;
        UIEventListener.Get(BtnInstall).onClick = OnButtonClick;
        UIEventListener.Get(BtnGetReward).onClick = OnButtonClick;
        UIEventListener.Get(AddPlusObj).onClick = OnButtonClick;
        UIEventListener.Get(heroItemFrag.gameObject).onClick = OnCancelClick;
    }

    void OnDestroy()
    {
        // Removing the task stops OnRefresh from running on a destroyed item.
        TimerManager.RemoveTask(OnRefresh);
    }

    public void SetData(object data)
    {
        AcademyQueue_UI queuedata = (AcademyQueue_UI)data;
        // Clearing first keeps a reused item from showing the previous state or running a second
        // countdown.
        Reset();

        if (queuedata.QueueData != null)
        {
            queueData = queuedata.QueueData;
            queueID = queueData.QueueID;

            if (queueData.Status == AcademyQueueStatus.NoInstall)//未安装
            {
                SetInstallData(queueData, queuedata.QueueSource);
            }
            else if (queueData.Status == AcademyQueueStatus.Idle)//空闲
            {
                SetIdleData(queueData);
            }
            else if (queueData.Status == AcademyQueueStatus.Working)//工作中
            {
                // A Working queue that has already finished goes straight to the complete display
                // and starts no timer.
                if (queueData.HasComplete)
                {
                    SetCompleteData(queueData);
                }
                else
                {
                    SetWorkingData(queueData);
                }
            }
        }
        else//未解锁
        {
            // With no QueueSource, a locked slot stays blank after Reset.
            if (queuedata.QueueSource != null)
            {
                SetUnlockData(queuedata.QueueSource);
            }
        }
    }

    void SetUnlockData(AcademySource acadeyData)
    {
        NGUITools.SetActive(unlockObj, true);
        NGUITools.SetActive(ConditionObj, true);

        // If RequireGamerLevel is 0, the label keeps the empty text from Reset; level 15 shows
        // "Lv.15  " followed by the translated text.
        if (acadeyData.RequireGamerLevel > 0)
            unlockText.text = string.Format("Lv.{0}  " + TranslationHelper.Translate("Msg_JSn"), acadeyData.RequireGamerLevel);
    }

    //空闲
    void SetIdleData(AcademyQueueData queueData)
    {
        NGUITools.SetActive(blueObj, true);
        NGUITools.SetActive(idleObj, true);
        NGUITools.SetActive(AddPlusObj, true);
        // A value of 0 out of 1 leaves the bar empty.
        PBTimeRemain.SetValue(0, 1);
    }

    //安装
    void SetInstallData(AcademyQueueData queueData, AcademySource academyData)
    {
        NGUITools.SetActive(unlockObj, true);
        NGUITools.SetActive(InstallObj, true);

        // Only the first cost is shown; an empty list leaves the icon and text as they were.
        if (academyData.RequireValueList.Count > 0)
        {
            var value = academyData.RequireValueList[0];
            InstallCostIcon.spriteName = UIHelper.GetCostTypeSpriteName(value.Type);
            InstallCostTxt.text = value.Value.ToDigital();
        }
    }

    //工作中
    void SetWorkingData(AcademyQueueData queueData)
    {
        NGUITools.SetActive(blueObj, true);
        NGUITools.SetActive(BtnCancel, true);
        NGUITools.SetActive(TimeObj, true);
        NGUITools.SetActive(EffectObj, true);

        NGUITools.SetActive(heroItemFrag.gameObject, true);
        heroItemFrag.SetData(new Item() { ItemID = queueData.HeroData.FragmentItemID });


        totalTimes = queueData.HeroData.ProduceDuration;
        // For example, with ProduceDuration 3600 and 900 left, the bar shows 2700 of 3600.
        remainTimes = (int)TimeHelper.GetRemainTime(queueData.FinishTime);

        // If the finish time has already passed, no timer starts and the label and bar are not
        // set.
        if (remainTimes > 0)
        {
            workTimeText.text = TimeHelper.GetRemainTimeStr5(remainTimes);
            TimerManager.AddTask(1, OnRefresh);

            PBTimeRemain.SetValue(totalTimes - remainTimes, totalTimes);
        }
    }

    //完成
    void SetCompleteData(AcademyQueueData queueData)
    {
        NGUITools.SetActive(yellowObj, true);
        NGUITools.SetActive(blueObj, false);

        workTimeText.text = string.Empty;

        // The try keeps an exception from the fragment icon from stopping the method, so the
        // reward button is still shown.
        try
        {
            NGUITools.SetActive(heroItemFrag.gameObject, true);

            if (queueData != null && queueData.HeroData != null)
            {
                heroItemFrag.SetData(new Item() { ItemID = queueData.HeroData.FragmentItemID });
            }
        }
        catch (System.Exception e)
        {
            Logger.Log(e.ToString());
        }

        NGUITools.SetActive(BtnGetReward, true);
    }

    void OnRefresh()
    {
        // When remainTimes goes from 1 to 0, the task is removed and the complete display is
        // shown.
        remainTimes--;

        workTimeText.text = TimeHelper.GetRemainTimeStr5(Mathf.RoundToInt(remainTimes));

        PBTimeRemain.SetValue(totalTimes - remainTimes, totalTimes);

        if (remainTimes <= 0)
        {
            TimerManager.RemoveTask(OnRefresh);

            SetCompleteData(queueData);
        }
    }

    void Reset()
    {
        queueData = null;
        queueID = 0;
        heroItemFrag.Reset();
        NGUITools.SetActive(unlockObj, false);
        NGUITools.SetActive(ConditionObj, false);
        unlockText.text = string.Empty;
        NGUITools.SetActive(blueObj, false);
        NGUITools.SetActive(yellowObj, false);
        NGUITools.SetActive(idleObj, false);
        NGUITools.SetActive(AddPlusObj, false);
        NGUITools.SetActive(EffectObj, false);
        NGUITools.SetActive(BtnCancel, false);
        workTimeText.text = string.Empty;
        NGUITools.SetActive(heroItemFrag.gameObject, false);
        NGUITools.SetActive(BtnGetReward, false);
        NGUITools.SetActive(InstallObj, false);

        // Cancels any countdown from the previous data.
        TimerManager.RemoveTask(OnRefresh);
    }

    public void OnButtonClick(GameObject go)
    {
        if (OnClickAction != null)
        {
            OnClickAction(queueID, true);
        }
    }

    public void OnCancelClick(GameObject go)
    {
        if (OnClickAction != null)
        {
            OnClickAction(queueID, true);
        }
    }

    #endregion
}
