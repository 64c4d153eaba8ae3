/*
 * Drives a two-tab technology screen: tab 0 renews the module content and tab 1 renews the study
 * content, each through OnTabChange and swithContent. Awake labels the tabs and subscribes two
 * notification types that re-run checkRedPoint, and OnDestroy removes both. Initialize first asks
 * the server for the technology list when none is cached; otherwise it selects tab 0 and renews
 * the module content. In both Start and Initialize, a one-frame coroutine then switches to tab 1
 * during the novice flow. The ambient sound started in Start is faded out in OnDisable.
 */
using UnityEngine;
using System.Collections;
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;

public class AcademyBuildingController : BuildUIBase
{
    public List<TabButtonBase> ListTabs;
    public TechnologyModuleContent moduleContent;
    public TechnologyStudyContent studyContent;
    private Transform contentOuter;
    /// <summary>
    /// Id returned by PlaySoundReturnUniqueByType; OnDisable needs it to fade that exact sound.
    /// </summary>
    string curAmbientSound = string.Empty;
    public override void Awake()
    {
        base.Awake();

        ListTabs.Get(0).SetText(TranslationHelper.Translate("Msg_ZBKJ"));
        ListTabs.Get(1).SetText(TranslationHelper.Translate("Msg_XSKJ"));
        contentOuter = transform.Find("Content");

        // Both notification types go to onRemoveNotify, which only re-runs checkRedPoint.
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, this.onRemoveNotify);
        NotifyManager.Instance.AddAction(NotifyType.Academy_Technology, this.onRemoveNotify);

    }

    public override void Completed()
    {
        base.Completed();
        checkRedPoint();

    }

    void Start()
    {
        ClientNotifier.GetInstance().Bind<AcademyBuildingController>(this);

        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.AcademyAmbient, true);

        ListTabs.Get(0).Checked = true;

        StartCoroutine(NoviceOpenTab1());
    }

    void OnDisable()
    {
        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechCoin, false);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.TechModule, false);
        }
        // Fades the sound to 0.0f by its stored id.
        SoundManager.Instance.FadeForUniqueSound(curAmbientSound, 0.0f);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<AcademyBuildingController>(this);
        NotifyManager.Instance.RemoveAction(NotifyType.Academy_Technology, this.onRemoveNotify);
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, this.onRemoveNotify);
    }

    public override void Initialize(params object[] vars)
    {
        // Without cached tech data, this sends the request and returns, so tab selection and
        // content renewal are skipped in this call.
        if (!LocalCache.Gamer.TechData.HasData)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryTechnologyList);
            return;
        }

        ListTabs.Get(0).Checked = true;

        moduleContent.RenewData();

        StartCoroutine(NoviceOpenTab1());
    }

    IEnumerator NoviceOpenTab1()
    {
        // Waiting one frame puts the tab-1 selection after the tab-0 selection made just before
        // the coroutine started.
        yield return null;

        if (NoviceManager.InNovice())
        {
            ListTabs.Get(1).Checked = true;

            studyContent.RenewData();
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Skips tabs that are becoming unchecked, so only the newly checked tab renews content.
        if (!tab.Checked)
            return;
        this.swithContent(tab.Value);
    }

    /// <summary>
    /// Tab values other than 0 or 1 do nothing.
    /// </summary>
    void swithContent(int value)
    {
        switch (value)
        {
            case 0:
                moduleContent.RenewData();
                break;
            case 1:
                studyContent.RenewData();
                break;
        }
    }

    [Observer(GameLogType.TechProductLineReward)]
    [Observer(GameLogType.TechProductLineRenew)]
    public void OnTechOperator(GameEvent evt)
    {
        // The voice is triggered only when mobData is set.
        if (mobData != null) 
            MobHelper.TriggerUniqueVoice(mobData, VoiceTriggerType.Voice_NPC_Work, 100f, null, string.Empty, "NPCWork", null, false);
    }

    void onBubbleNotify(NotifyType type)
    {
        checkRedPoint();
    }

    void onRemoveNotify(NotifyType type, object obj)
    {
        checkRedPoint();
    }

    bool checkRedPoint()
    {
        // Only tab 0 shows this red point.
        bool result = BubbleManager.Instance.CheckNotify(NotifyType.Academy_Technology);

        ListTabs.Get(0).RefreshPoint(result);

        return result;
    }
}
