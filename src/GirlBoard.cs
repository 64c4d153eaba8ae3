/*
 * Drives a clickable character on a board. Start loads its GirlSource by GirldID, shows the first
 * dialog line and plays the first voice. It then starts two loops: an idle animation every 3
 * seconds, and a TimerManager task that triggers idle voices. A click plays a random click
 * animation and dialog line, then blocks further clicks for 3 seconds through the isPlaying flag,
 * which onPlayEnd clears. OnDestroy stops both loops and the pending timeout before playing the
 * leave voice.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny;
using Destiny.Game;
using Destiny.Core;
using System.Collections.Generic;
using System.Linq;
using System;

public class GirlBoard : MonoBehaviour
{

    public int GirldID;
    public BubbleText txtBubble;
    public AnimatorEx mAnimator;//当前动画播放者
    public GameObject btnCollider;//碰撞体
    public string defaultState;//默认判断
    public List<string> listIdleStates;
    public List<string> listClickStates;
    private GirlSource girlData;//数据
    private bool isPlaying;//是否播报中
    /// <summary>
    /// Counts consecutive idle voices sent with "0"; onIdleCheck resets it on the fifth call.
    /// </summary>
    private int shortVoiceTimes = 0;
    void Start()
    {
        girlData = SourceCache<GirlSource>.GetSource(GirldID);
        UIEventListener.Get(btnCollider).onClick = onColliderClick;
        txtBubble.OnBubbleEnd = onBubbleEndHandler;
        firstLoad();
        // The method is looked up by name, so renaming onIdleRandome without changing this string
        // stops idle animations without a compile error.
        InvokeRepeating("onIdleRandome", 3, 3);
        TimerManager.AddTask(GlobalVar.TowerIdleDuration, onIdleCheck);//闲置检测
    }
  
    void OnDestroy()
    {
        CancelInvoke("onIdleRandome");
        // Removing the pending timeout keeps onPlayEnd from firing on a destroyed board.
        TimerManager.RemoveTimeOutDo(onPlayEnd);
        TimerManager.RemoveTask(onIdleCheck);
        if (girlData != null && girlData.MobData != null)
        {
            MobHelper.TriggerUniqueVoice(girlData.MobData, VoiceTriggerType.Voice_NPC_Leave, 100, null, string.Empty, "Girl_NPC", null, false);
        }
    }
    /// <summary>
    /// 第一次显示
    /// </summary>
    void firstLoad()
    {
        bool hasGuild = GuildCache.Instance.HasGuild;//是否有帮派
        ShopDialog onlyGuild = girlData.DialogList.Get(0);
        // Entry 0 of DialogList is the opening line; when it is missing, a translated message with
        // "~~" appended is shown instead.
        string text = (onlyGuild != null) ? (onlyGuild.Dialog) : ("" + TranslationHelper.Translate("Msg_HYJRMXZXH") + "~~");
        ushort durationScond = 2;
        txtBubble.ShowText(text, durationScond);

        if (girlData != null && girlData.MobData != null)
        {
            MobHelper.TriggerUniqueVoice(girlData.MobData, VoiceTriggerType.Voice_NPC_First, 100, null, string.Empty, "Girl_NPC", null, false);
        }
    }

    /// <summary>
    /// 点击效果
    /// </summary>
    /// <param name="go"></param>
    void onColliderClick(GameObject go)
    {
        if (isPlaying)
        {
            // Clicks during the 3-second window are ignored, not queued.
            return;
        }
        string aniName = listClickStates.Random();
        mAnimator.Play(aniName, false, false, true);
        int rd = MathHelper.GetRandom(1, girlData.DialogList.Count()-1);
        ShopDialog clickDialog = girlData.DialogList.Get(rd);//随机
        txtBubble.ShowText(clickDialog.Dialog,2);
        isPlaying = true;
        TimerManager.AddTimeOutDo(3, onPlayEnd);
        if (girlData != null && girlData.MobData != null)
        {
            MobHelper.TriggerUniqueVoice(girlData.MobData, VoiceTriggerType.Voice_NPC_Notify, 100, null, string.Empty, "Girl_NPC", null, false);
        }
    }
    void onPlayEnd()
    {
        isPlaying = false;
    }

    /// <summary>
    /// 默认随机播报
    /// </summary>
    void onIdleRandome()
    {
        string aniName = listIdleStates.Random();
        mAnimator.Play(aniName,false,false,true);
    }

    /// <summary>
    /// 气泡结束
    /// </summary>
    void onBubbleEndHandler()
    {
    }

    /// <summary>
    /// 定时播报
    /// </summary>
    void onIdleCheck()
    {
        if (UICamera.isOverUI) return;
        if (girlData.MobData == null) return;
        // Trace of the counter: calls one to four pass "0" and raise shortVoiceTimes from 0 to 4,
        // then the fifth passes "1" and resets it, so the pattern repeats every five checks.
        if (shortVoiceTimes >= 4)
        {
            MobHelper.TriggerUniqueVoice(girlData.MobData, VoiceTriggerType.Voice_NPC_Idle, 50, "1", string.Empty, "Girl_NPC", null, false);
            shortVoiceTimes = 0;
        }
        else
        {
            MobHelper.TriggerUniqueVoice(girlData.MobData, VoiceTriggerType.Voice_NPC_Idle, 50, "0", string.Empty, "Girl_NPC", null, false);
            shortVoiceTimes = shortVoiceTimes + 1;
        }
    }
}
