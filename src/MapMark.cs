/*
 * Draws one town marker on the zone map UI and keeps it over a world-space anchor. It picks which
 * state widgets to show (lock, condition, entry, boss or event progress) from quest, campaign and
 * level data, turns clicks into zone actions, and plays short scripted sequences when the town's
 * quests or campaign move on. SetMapPosition binds the anchor, SetTownData picks the visual state,
 * and LateUpdate follows the anchor and drives the guide pointer and arrow every frame. Each
 * sequence sets the shared LocalCache.IsInZoneDrama flag while it runs, and SetTownData waits for
 * that flag to clear before it applies the quest-driven part. A timer task counts down to a
 * quest's start date and then reruns SetTownData.
 */
using UnityEngine;
using System.Collections;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System;
using System.Linq;





public class MapMark :MonoBehaviour {
    /// <summary>
    /// Only this sprite's parent object is toggled, as the group that shows event-quest progress
    /// together with ProgressNumber and ProgressBar.
    /// </summary>
    public UISprite ProgressSprite;
    public UILabel ProgressNumber;
    /// <summary>
    /// For Explore towns the parent of this label is faded along with ParentWidget by Near and Far;
    /// other town types keep the name visible.
    /// </summary>
    public UILabel LablMapName;
    /// <summary>
    /// Kept disabled outside the scripted sequences, which enable it to play the "MapCondition",
    /// "MapOpen" and "MapBoss" states and then disable it again.
    /// </summary>
    public Animator Animator;
    public GameObject GOCondition;
    public GameObject GOLock;
    public GameObject GOLockBG;
    public GameObject GOEnter;
    public GameObject GOBoss;
    /// <summary>
    /// Source of IsInScreen; when this is unassigned the marker always counts as off screen, so the
    /// guide arrow logic is used instead of Pointer.
    /// </summary>
    public MapEventUnitBG eventBG;
    public UILabel LblCondition;
    public UILabel txtLock;
    public UISprite SprIconBoss;
    public UISprite HeadIcon;
    /// <summary>
    /// Root of the marker's visuals whose alpha is tweened by Near, Far, PlayMapOpen and the
    /// zero-duration fades in SetTownData.
    /// </summary>
    public GameObject ParentWidget;
    public GameObject UIEffect;
    /// <summary>
    /// On-screen guide pointer, switched by DisplayNextEvent; it is kept hidden while BorderEffect
    /// is showing.
    /// </summary>
    public GameObject Pointer;
    public UIProgressBar ProgressBar;
    /// <summary>
    /// Highlight shown for states that need the player's attention: a ready active quest, a pending
    /// final quest or an unbeaten boss campaign.
    /// </summary>
    public GameObject BorderEffect;
    public GameObject Light;
    /// <summary>
    /// Its sprite is swapped between "quest_unfinished" and "quest_clear_mini" in SetTownData, and
    /// most quest-driven states hide it again.
    /// </summary>
    public GameObject QuestTag;
    public GameObject QuestRewardGet;



    /// <summary>
    /// Cached in Awake so LateUpdate and DisplayNextEvent do not fetch the transform every frame.
    /// </summary>
    private Transform _MyTransform;
    /// <summary>
    /// World-space anchor assigned by SetMapPosition; LateUpdate projects it to UI space, and
    /// clicks, camera pans and NPC spawns all use its position.
    /// </summary>
    [HideInInspector]
    public Transform BindTransform;
    /// <summary>
    /// Set only through ToggleGuide; when false, DisplayNextEvent hides both the pointer and the
    /// direction arrow.
    /// </summary>
    [HideInInspector]
    public bool HasArrow = false;
    /// <summary>
    /// Set true for states that offer entry (Explore, Transport, and open or not-yet-open towns
    /// after the boss) and by PlayMapOpen; reset to false before the quest-driven cascade in
    /// SetTownData.
    /// </summary>
    [HideInInspector]
    public bool IsActive;
    /// <summary>
    /// Copied from the MapPositionTag in SetMapPosition, together with LeaveDistance.
    /// </summary>
    [HideInInspector]
    public float NearDistance = 0;
    [HideInInspector]
    public float LeaveDistance = 0;
    
    
    /// <summary>
    /// Last TownSource passed to SetTownData; RemainOpenTime and DelayToSetData reapply it to
    /// refresh the marker.
    /// </summary>
    private TownSource _Data;
    private Vector3 _HeadIconDefaultPosition;
    /// <summary>
    /// Disabled while the gamer has not been created, so the marker cannot be clicked, and enabled
    /// again in every other state.
    /// </summary>
    private BoxCollider _Collider;

    /// <summary>
    /// Clears and hides the head icon until SetTownData picks one, and routes NGUI clicks on this
    /// object to OnClickThis.
    /// </summary>
    void Awake () {
        HeadIcon.spriteName = null;
        _MyTransform = transform;
        UIEventListener.Get(this.gameObject).onClick = OnClickThis;
        HeadIcon.gameObject.SetActive(false);
        _Collider = this.GetComponent<BoxCollider>();
    }
    /// <summary>
    /// Starts the 1.5 second window that Near checks before its first fade-in, measured in real
    /// time so a paused time scale does not affect it.
    /// </summary>
    void Start () {
        _HeadIconDefaultPosition = HeadIcon.transform.localPosition;

        nearStartTime = Time.realtimeSinceStartup;
    }


    /// <summary>
    /// Removes whichever obstacle and collider the anchor has, whether SetMapPosition added them or
    /// found them, and stops the countdown task. It also clears the shared drama flag, which
    /// releases any DelayToSetData loop waiting on it.
    /// </summary>
    void OnDestroy()
    {
        LocalCache.IsInZoneDrama = false;
        if (BindTransform != null)
        {
            NavMeshObstacle nmo = BindTransform.GetComponent<NavMeshObstacle>();
            if (nmo != null)
            {
                Destroy(nmo);
            }
            SphereCollider sc = BindTransform.GetComponent<SphereCollider>();
            if (sc != null)
            {
                Destroy(sc);
            }
        }
        TimerManager.RemoveTask(RemainOpenTime);
    }
    /// <summary>
    /// Starts true, so the first Near call can only fade in through the timed branch, and Far must
    /// run before the plain branch applies.
    /// </summary>
    private bool isNearing = true;
	/// <summary>
	/// Runs after other updates so the marker follows the anchor's final position for the frame;
	/// the position is written only when the projected value has changed.
	/// </summary>
	void LateUpdate(){

		if(BindTransform!=null){
			Vector3 position=MapHelper.GetUIPosFromWoldPos(BindTransform.position);
			if(position!=_MyTransform.position)
				_MyTransform.position=position;
		}
        // Called every frame, so pointer and arrow visibility follow guide, dialog and screen
        // changes without any extra notification.
        DisplayNextEvent();

        if (ZoneController.Instance == null)
        {
            return;
        }

        if (ZoneController.Instance.ZoneContent == null)
        {
            return;
        }
    }

    /// <summary>
    /// Set in Start; Near then raises it to 1e10 so its elapsed-time branch can succeed only once.
    /// </summary>
    private float nearStartTime;

    public TownSource TownSource {
        get {
            return _Data;
        }
    }

    /// <summary>
    /// Seconds left until the active quest's StartDate; counted down by RemainOpenTime and also
    /// shown in the alert that OnClickThis opens.
    /// </summary>
    private int remainOpenSeconds = 0;
    /// <summary>
    /// Registered with TimerManager with interval 1. Each call shows the current count and then
    /// lowers it by one; on the first call that finds zero, it unregisters itself, clears the text
    /// and reruns SetTownData with the stored data. Example: starting from 3, the calls show 3, 2
    /// and 1, and the fourth call refreshes the marker.
    /// </summary>
    private void RemainOpenTime()
    {
        if (remainOpenSeconds > 0)
        {
            txtLock.text = TranslationHelper.Translate("Msg_KFSYSJ") + " " + TimeHelper.GetTimeText(remainOpenSeconds);
            remainOpenSeconds--;
        }
        else
        {
            TimerManager.RemoveTask(RemainOpenTime);
            txtLock.text = string.Empty;
            SetTownData(_Data);
        }
    }

    /// <summary>
    /// Ignores clicks until data is set and the gamer exists, and during a zone drama or dialog.
    /// Otherwise it records this marker as the current action mark, plays a bounce (scale to 1.2
    /// over 0.15 s, then back to 1 over 0.1 s) and dispatches on the town's state in priority
    /// order.
    /// </summary>
    void OnClickThis(GameObject go)
    {
        if (_Data == null)
            return;
        if (!LocalCache.Gamer.HasCreated)
            return;
        if (ZoneController.Instance.ZoneContent.IsInDrama)
            return;
        if (ZoneController.Instance.ZoneContent.IsInDialog)
            return;

        ZoneController.Instance.ZoneContent.CurrentActionMark = this;
        TweenScale.Begin(Animator.gameObject, 0.15f, Vector3.one * 1.2f).SetOnFinished(() =>
        {
            TweenScale.Begin(Animator.gameObject, 0.1f, Vector3.one);
        });

        // When the first unit is more than 3 units away, it walks to a point 1.5 units from the
        // anchor on the side facing the unit, and then re-enters this method. Example: unit at
        // (10,0,0) and anchor at the origin gives distance 10 and move point (1.5,0,0); on arrival
        // the distance is 1.5, so dispatch goes ahead, with the guards and bounce repeated.
        float distance = (ZoneController.Instance.ZoneContent.FirstUnit.myTransform.position - BindTransform.position).magnitude;
        if (distance > 3f)
        {
            Vector3 movePoint = BindTransform.position + (ZoneController.Instance.ZoneContent.FirstUnit.myTransform.position - BindTransform.position).normalized * 1.5f;
            ZoneController.Instance.ZoneContent.FirstUnit.SetMoveNearClick(movePoint, () =>
            {
                ZoneController.Instance.ZoneContent.FirstUnit.StopMove();
                OnClickThis(go);
            });
            return;
        }

        // A positive chapter id takes precedence over every other town type or quest state.
        if (_Data.CopyChapterID > 0)
        {
            ZoneController.Instance.OnClickChapter(_Data.CopyChapterID);
            return;
        }

        // Transport and Explore towns are entered straight away, with no quest or campaign checks.
        if (_Data.Type == TownType.Transport || _Data.Type == TownType.Explore)
        {
            ZoneController.Instance.EnterTown(_Data.TownID);
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ExcuteEnterTown);
            return;
        }

        // A town whose active quest is neither held nor rewarded reacts to clicks only with the
        // bounce.
        if (!QuestHelper.HasQuest(_Data.ActiveQuestID) && !QuestHelper.HasRewardedQuest(_Data.ActiveQuestID))
            return;

        // The active quest is in progress. The checks run in order: start date not reached opens
        // an alert with the countdown; town level not met shows a message; quest level or guide
        // content not met opens the guide content; otherwise the investigation starts.
        if (QuestHelper.HasQuest(_Data.ActiveQuestID))
        {
            QuestSource questData = SourceCache<QuestSource>.GetSource(_Data.ActiveQuestID);
            DateTime targetTime = questData.StartDate;
            if (TimeHelper.Now < targetTime)
            {
                string msg = TranslationHelper.Translate("Msg_MXDZWKFQNXDD") + "\n" + TranslationHelper.Translate("Msg_KFSYSJ") + "：" + TimeHelper.GetTimeText(remainOpenSeconds);
                Alert.Show(_Data.Name, msg, null, string.Empty, false);
            }
            else if (_Data.RequireLevel > LocalCache.Gamer.Level)
            {
                UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_GamerLevelNotEnough"), _Data.RequireLevel), false);
            }
            else if (questData.CompleteRequireLevel > LocalCache.Gamer.Level
                || _Data.GuideCopyList.Has(a => !LocalCache.Gamer.CopyHistoryList.Exists(b => b.CopyID == a && !(b.StarLevel < 3)))
                || _Data.GuideDungeonList.Has(a => !LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Exists(b => b.SecretLandID == a && !(b.StarLevel < 3))))
            {
                MapTownGuideContent.OpenContent(_Data.TownID);
            }
            else
            {
                ZoneController.Instance.ZoneContent.OnClickTownInvestigate(_Data.ActiveQuestID, _Data.TownID);
            }
            return;
        }

        // The active quest is rewarded from here on; every event quest must be rewarded before the
        // final quest or boss can be reached.
        if (_Data.EventQuestList.Has(a => !QuestHelper.HasRewardedQuest(a)))
        {
            UIManager.ShowFixedMessage(string.Empty + TranslationHelper.Translate("Msg_XYXWCQZRW") + string.Empty, false);
            return;
        }
        // The final quest is not held and the boss campaign is unfinished, so the final quest is
        // started through the no-NPC quest path.
        if (!QuestHelper.HasQuest(_Data.FinalQuestID) && !CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID))
        {
            ZoneController.Instance.ZoneContent.OnClickQuestWithOutNPC(_Data.FinalQuestID);
            return;
        }
        // The final quest is held but the campaign is not complete, so the click opens the boss
        // campaign.
        if (!CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID))
        {
            ZoneController.Instance.OnClickCampaign(_Data.BossCampaignID);
            return;
        }
        // With the campaign complete, a closed town does nothing, and a special lock shows its
        // text as a bubble over the first unit instead of entering.
        if (!MapHelper.IsTownOpen(_Data))
            return;
        if (MapHelper.IsTownInSpecialLock(_Data))
        {
            ZoneController.Instance.ZoneContent.FirstUnit.ShowBubble(MapHelper.GetTownSpecialLockText(_Data));
            return;
        }
        ZoneController.Instance.EnterTown(_Data.TownID);
    }

    /// <summary>
    /// Recomputes only the held-active-quest state, using the same order as SetTownData, when the
    /// player's level changes; every other state is left as it is. Unlike SetTownData, it also
    /// keeps the icon gray while guide copies or dungeons lack three stars, and it never toggles
    /// BorderEffect.
    /// </summary>
    public void OnGamerLevelUp()
    {
        if (_Data == null)
            return;
        if (_Data.Type == TownType.Explore)
            return;
        if (_Data.Type == TownType.Transport)
            return;
        if (QuestHelper.HasQuest(_Data.ActiveQuestID))
        {
            GOCondition.SetActive(true);
            GOLock.SetActive(false);
            GOLockBG.SetActive(true);
            Animator.enabled = false;
            ProgressSprite.transform.parent.gameObject.SetActive(false);
            QuestSource questData = SourceCache<QuestSource>.GetSource(_Data.ActiveQuestID);
            DateTime targetTime = questData.StartDate;
            if (TimeHelper.Now < targetTime)
            {
                // Whole seconds until the start date, truncated by the int cast; for example, 90.7
                // seconds left starts the countdown at 90.
                remainOpenSeconds = (int)(targetTime - TimeHelper.Now).TotalSeconds;
                TimerManager.AddTask(1, RemainOpenTime);
                HeadIcon.spriteName = "question_gray";
                HeadIcon.MakePixelPerfect();
                GOCondition.SetActive(false);
                GOLock.SetActive(true);
            }
            else if (_Data.RequireLevel > LocalCache.Gamer.Level)
            {
                // The town level requirement is written to the lock label with GOLock shown,
                // whereas the quest completion level below goes to the condition label with
                // GOCondition kept visible.
                txtLock.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + _Data.RequireLevel;
                HeadIcon.spriteName = "question_gray";
                HeadIcon.MakePixelPerfect();
                GOCondition.SetActive(false);
                GOLock.SetActive(true);
            }
            else if (questData.CompleteRequireLevel > LocalCache.Gamer.Level)
            {
                LblCondition.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + questData.CompleteRequireLevel;
                HeadIcon.spriteName = "question_gray";
                HeadIcon.MakePixelPerfect();
            }
            else if (_Data.GuideCopyList.Has(a => !LocalCache.Gamer.CopyHistoryList.Exists(b => b.CopyID == a && !(b.StarLevel < 3))))
            {
                LblCondition.text = string.Empty;
                HeadIcon.spriteName = "question_gray";
                HeadIcon.MakePixelPerfect();
            }
            else if (_Data.GuideDungeonList.Has(a => !LocalCache.Gamer.SecretLandData.SecretLandHistoryList.Exists(b => b.SecretLandID == a && !(b.StarLevel < 3))))
            {
                LblCondition.text = string.Empty;
                HeadIcon.spriteName = "question_gray";
                HeadIcon.MakePixelPerfect();
            }
            else
            {
                LblCondition.text = string.Empty;
                HeadIcon.spriteName = "question_yellow";
                HeadIcon.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// Main state selector. It sets the name, hides everything and disables clicks before the gamer
    /// exists, updates the quest tag and the reward box, handles Explore and Transport, defers
    /// while a zone drama runs, and then cascades through the active quest, event quests, final
    /// quest, boss campaign and town lock. firstEnterZone only decides whether an open town starts
    /// faded out.
    /// </summary>
    public void SetTownData(TownSource source, bool firstEnterZone = false) {
        _Data = source;

        LablMapName.text = MapHelper.Name(_Data);
        
        if (!LocalCache.Gamer.HasCreated)
        {
            GOCondition.SetActive(false);
            GOLock.SetActive(false);
            GOLockBG.SetActive(false);
            GOEnter.SetActive(false);
            GOBoss.SetActive(false);
            ParentWidget.SetActive(false);
            ProgressSprite.transform.parent.gameObject.SetActive(false);
            Light.SetActive(false);
            _Collider.enabled = false;
            QuestTag.SetActive(false);
            return;
        }
        _Collider.enabled = true;
        ParentWidget.SetActive(true);

        // The tag compares rewarded branch quests with the town's drama branch quest total.
        // Example: 2 of 3 gives "quest_unfinished" and 3 of 3 gives "quest_clear_mini". Apart from
        // Explore and Transport, only the open, unlocked final state leaves this tag as set here;
        // the other cascade branches hide it.
        int BranchQuestCount = QuestHelper.GetRewardedBranchQuest(TownSource.TownID).Count;
        int MainQuestCount = QuestHelper.GetAllDramaBranchQuestByTown(TownSource.TownID);

        if (MainQuestCount > 0)
        {
            QuestTag.SetActive(true);

            if (BranchQuestCount < MainQuestCount)
            {
                QuestTag.GetComponent<UISprite>().spriteName = "quest_unfinished";
            }
            else
            {
                QuestTag.GetComponent<UISprite>().spriteName = "quest_clear_mini";
            }

        }
        else
        {
            QuestTag.SetActive(false);
        }
        if (DramaQuestHelper.IsDramaQuestHasRewardBox(_Data.TownID))
        {
            QuestRewardGet.SetActive(true);
        }
        else
        {
            QuestRewardGet.SetActive(false);
        }
        // A closed Explore town hides its whole marker; an open one shows only the entry icon,
        // with the widget and name set to alpha 0 at once until Near fades them in.
        if (_Data.Type == TownType.Explore)
        {
            if (!MapHelper.IsTownOpen(_Data))
            {
                gameObject.SetActive(false);
                return;
            }
            GOCondition.SetActive(false);
            GOLock.SetActive(false);
            GOLockBG.SetActive(false);
            GOEnter.SetActive(true);
            GOBoss.SetActive(false);
            ProgressSprite.transform.parent.gameObject.SetActive(false);
            Light.SetActive(false);

            IsActive = true;
            TweenAlpha.Begin(ParentWidget.gameObject, 0, 0);
            TweenAlpha.Begin(LablMapName.transform.parent.gameObject, 0, 0);
            return;
        }

        // Transport towns are handled like open Explore towns, except that the name label keeps
        // its alpha.
        if (_Data.Type == TownType.Transport)
        {
            GOCondition.SetActive(false);
            GOLock.SetActive(false);
            GOLockBG.SetActive(false);
            GOEnter.SetActive(true);
            GOBoss.SetActive(false);
            ProgressSprite.transform.parent.gameObject.SetActive(false);
            Light.SetActive(false);
            IsActive = true;

            TweenAlpha.Begin(ParentWidget.gameObject, 0, 0);
            return;
        }

        // The coroutine is hosted on ZoneController, so it keeps running even if this marker
        // object is inactive. The quest tag and reward box above are still updated before
        // deferring.
        if (LocalCache.IsInZoneDrama)
        {
            ZoneController.Instance.StartCoroutine(DelayToSetData(firstEnterZone));
            return;
        }
        // Clears these before the cascade so that only the branch that applies turns them back on.
        IsActive = false;
        if (BorderEffect.activeSelf){
            BorderEffect.SetActive(false);
        }
        // Neither held nor rewarded means the town is still locked: lock icon, no head icon, no
        // progress.
        if (!QuestHelper.HasQuest(_Data.ActiveQuestID) && !QuestHelper.HasRewardedQuest(_Data.ActiveQuestID))
        {
            GOCondition.SetActive(false);
            GOLock.SetActive(true);
            GOLockBG.SetActive(true);
            ProgressSprite.transform.parent.gameObject.SetActive(false);
            Animator.enabled = false;
            HeadIcon.spriteName = null;
            QuestTag.SetActive(false);
        }
        else
        {
            if (QuestHelper.HasQuest(_Data.ActiveQuestID))
            {
                GOCondition.SetActive(true);
                GOLock.SetActive(false);
                GOLockBG.SetActive(true);
                Animator.enabled = false;
                ProgressSprite.transform.parent.gameObject.SetActive(false);
                QuestSource questData = SourceCache<QuestSource>.GetSource(_Data.ActiveQuestID);
                DateTime targetTime = questData.StartDate;
                // Same countdown setup as OnGamerLevelUp and PlayMapCondition: gray icon, lock
                // shown, and text from RemainOpenTime until it reruns this method.
                if (TimeHelper.Now < targetTime)
                {
                    remainOpenSeconds = (int)(targetTime - TimeHelper.Now).TotalSeconds;
                    TimerManager.AddTask(1, RemainOpenTime);
                    HeadIcon.spriteName = "question_gray";
                    HeadIcon.MakePixelPerfect();
                    GOCondition.SetActive(false);
                    GOLock.SetActive(true);
                }
                else if (_Data.RequireLevel > LocalCache.Gamer.Level)
                {
                    txtLock.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + _Data.RequireLevel;
                    HeadIcon.spriteName = "question_gray";
                    HeadIcon.MakePixelPerfect();
                    GOCondition.SetActive(false);
                    GOLock.SetActive(true);
                }
                else if (questData.CompleteRequireLevel > LocalCache.Gamer.Level)
                {
                    LblCondition.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + questData.CompleteRequireLevel;
                    HeadIcon.spriteName = "question_gray";
                    HeadIcon.MakePixelPerfect();
                }
                else
                {
                    LblCondition.text = string.Empty;
                    HeadIcon.spriteName = "question_yellow";
                    HeadIcon.MakePixelPerfect();
                    // Only the ready state (yellow question mark) highlights the border; the gray
                    // waiting states leave it off.
                    if (!BorderEffect.activeSelf)
                    {
                        BorderEffect.SetActive(true);
                    }
                }
                QuestTag.SetActive(false);
            }
            else if (_Data.EventQuestList.Has(a => !QuestHelper.HasRewardedQuest(a)))
            {
                GOCondition.SetActive(false);
                GOLock.SetActive(false);
                GOLockBG.SetActive(false);
                GOEnter.SetActive(false);
                GOBoss.SetActive(false);
                Animator.enabled = false;
                HeadIcon.spriteName = null;
                ProgressSprite.transform.parent.gameObject.SetActive(true);
                int finishCount = _Data.EventQuestList.Count(a => QuestHelper.HasRewardedQuest(a));

                ProgressNumber.text = finishCount + "/" + _Data.EventQuestList.Count;
                ProgressBar.value = (finishCount * 1f) / _Data.EventQuestList.Count;
                QuestTag.SetActive(false);
            }
            else if ((!QuestHelper.HasQuest(_Data.FinalQuestID) && !CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID)))
            {
                GOCondition.SetActive(false);
                GOLock.SetActive(false);
                GOLockBG.SetActive(false);
                GOEnter.SetActive(false);
                GOBoss.SetActive(true);
                ProgressNumber.transform.parent.gameObject.SetActive(false);
                HeadIcon.spriteName = "exclamation_yellow";
                HeadIcon.MakePixelPerfect();
                Light.SetActive(false);
                if (!BorderEffect.activeSelf)
                {
                    BorderEffect.SetActive(true);
                }
                QuestTag.SetActive(false);
            }
            else if (!CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID))
            {
                GOCondition.SetActive(false);
                GOLock.SetActive(false);
                GOLockBG.SetActive(false);
                GOEnter.SetActive(false);
                GOBoss.SetActive(true);
                ProgressNumber.transform.parent.gameObject.SetActive(false);
                Light.SetActive(false);
                HeadIcon.spriteName = "fight";
                HeadIcon.MakePixelPerfect();
                if (!BorderEffect.activeSelf)
                {
                    BorderEffect.SetActive(true);
                }
                QuestTag.SetActive(false);
            }
            else
            {
                // The campaign is complete: a closed town shows the entry icon tinted black, a
                // special lock shows the lock look, and otherwise the entry icon is white.
                if (!MapHelper.IsTownOpen(_Data))
                {
                    GOCondition.SetActive(false);
                    GOLock.SetActive(false);
                    GOLockBG.SetActive(false);
                    GOEnter.SetActive(true);
                    GOBoss.SetActive(false);
                    Light.SetActive(false);
                    HeadIcon.spriteName = null;
                    ProgressNumber.transform.parent.gameObject.SetActive(false);
                    GOEnter.GetComponent<UISprite>().color = Color.black;
                    IsActive = true;
                    QuestTag.SetActive(false);
                }
                else if (MapHelper.IsTownInSpecialLock(_Data))
                {
                    GOCondition.SetActive(false);
                    GOLock.SetActive(true);
                    GOLockBG.SetActive(true);
                    ProgressSprite.transform.parent.gameObject.SetActive(false);
                    Animator.enabled = false;
                    HeadIcon.spriteName = null;
                    QuestTag.SetActive(false);
                }
                else
                {
                    GOCondition.SetActive(false);
                    GOLock.SetActive(false);
                    GOLockBG.SetActive(false);
                    GOEnter.SetActive(true);
                    GOBoss.SetActive(false);
                    Light.SetActive(false);
                    HeadIcon.spriteName = null;
                    ProgressNumber.transform.parent.gameObject.SetActive(false);
                    Animator.enabled = false;
                    GOEnter.GetComponent<UISprite>().color = Color.white;
                    IsActive = true;

                    // Only on first entry to the zone is the open marker faded to zero so that
                    // Near can reveal it.
                    if (firstEnterZone)
                    {
                        TweenAlpha.Begin(ParentWidget.gameObject, 0, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls every frame until the shared flag clears, then reapplies the latest _Data, so a newer
    /// SetTownData call made while waiting is the one applied.
    /// </summary>
    IEnumerator DelayToSetData(bool firstEnterZone)
    {
        while (LocalCache.IsInZoneDrama)
        {
            yield return null;
        }
        SetTownData(_Data, firstEnterZone);
    }

    /// <summary>
    /// Maps an action type and id to one sequence, checked in order. If all event quests are now
    /// rewarded and the boss is unbeaten, type 2 with an event id plays the boss reveal instead of
    /// the progress fill. Other cases: type 2 with an event id fills progress, type 3 with the
    /// finished boss id opens the town, and type 2 or 1 with the active quest id plays the NPC exit
    /// or the condition reveal. Any other input does nothing.
    /// </summary>
    public void DoTownAction(int actionType, int id)
    {
        if (!LocalCache.Gamer.HasCreated)
            return;

        if (!_Data.EventQuestList.Has(a => !QuestHelper.HasRewardedQuest(a)))
        {
            if (!CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID))
            {
                if (actionType == 2 && _Data.EventQuestList.Has(a => a == id))
                {
                    ZoneController.Instance.StartCoroutine(PlayMapBoss());
                    return;
                }
                
            }
        }
        if (actionType == 2 && _Data.EventQuestList.Contains(id))
        {
            ZoneController.Instance.StartCoroutine(PlayCompleteQuest());
            return;
        }
        if (CampaignHelper.CheckCampaignIsComplete(_Data.BossCampaignID))
        {
            if (actionType == 3 && _Data.BossCampaignID == id)
            {
                ZoneController.Instance.StartCoroutine(PlayMapOpen());
                return;
            }
        }
        
        if (actionType == 2 && _Data.ActiveQuestID == id)
        {
            ZoneController.Instance.StartCoroutine(PlayNPCMoveOut(id));
            return;
        }
        if (actionType == 1 && _Data.ActiveQuestID == id)
        {
            ZoneController.Instance.StartCoroutine(PlayMapCondition());
            return;
        }

    }


    /// <summary>
    /// The newly rewarded quest is already counted, so the bar starts one step back and fills in
    /// 0.02 steps per frame. Example: 4 events with 3 rewarded starts at "2/4" (0.5), climbs toward
    /// 0.75 over about 13 frames, then shows "3/4". The camera's smooth value is saved and restored
    /// around the pan to the anchor.
    /// </summary>
    IEnumerator PlayCompleteQuest()
    {
        Logger.Log("zone drama start");
        LocalCache.IsInZoneDrama = true;
        int finishCount = _Data.EventQuestList.Count(a => QuestHelper.HasRewardedQuest(a));
        finishCount--;
        ProgressNumber.text = (finishCount) + "/" + _Data.EventQuestList.Count;
        ProgressBar.value = (finishCount * 1f) / _Data.EventQuestList.Count;

        ZoneContent content = ZoneController.Instance.ZoneContent;
        float baseSmooth = content.CameraFollow.smooth;
        content.CameraFollow.smooth = 1;
        content.CameraFollow.SetFollowSmooth(BindTransform);
        
        yield return new WaitForSeconds(1f);

        for (float i = (finishCount * 1f) / _Data.EventQuestList.Count; i <= (finishCount + 1) / (_Data.EventQuestList.Count * 1f); i += 0.02f)
        {
            ProgressBar.value = i;
            yield return null;
        }
        finishCount++;
        ProgressNumber.text = finishCount + "/" + _Data.EventQuestList.Count;

        yield return new WaitForSeconds(0.3f);
        
        content.CameraFollow.SetFollowSmooth(content.FirstUnit.myTransform);
        content.CameraFollow.smooth = baseSmooth;

        LocalCache.IsInZoneDrama = false;
        Logger.Log("zone drama end");
    }

    /// <summary>
    /// Shows the locked look, pans to the anchor unless the novice flow is active, plays
    /// "MapCondition" for 3.5 s, and then applies the same active-quest cascade as SetTownData,
    /// without the border. The camera is restored only when it was moved.
    /// </summary>
    IEnumerator PlayMapCondition() {
        Logger.Log("zone drama start");
        LocalCache.IsInZoneDrama = true;
        GOCondition.SetActive(false);
        GOLock.SetActive(true);
        GOLockBG.SetActive(true);
        Animator.enabled = false;
        HeadIcon.spriteName = null;
        ProgressSprite.transform.parent.gameObject.SetActive(false);
        ZoneContent content = ZoneController.Instance.ZoneContent;

        float baseSmooth = content.CameraFollow.smooth;
        if (!NoviceManager.InNovice())
        {
            content.CameraFollow.smooth = 1;
            content.CameraFollow.SetFollowSmooth(BindTransform);
        }

        yield return new WaitForSeconds(1F);
        
        Animator.enabled = true;
        Animator.Play("MapCondition");
        yield return new WaitForSeconds(3f);
        
        yield return new WaitForSeconds(0.5F);
        Animator.enabled = false;
        GOCondition.SetActive(true);
        GOLock.SetActive(false);
        GOLockBG.SetActive(true);
        Animator.enabled = false;

        QuestSource questData = SourceCache<QuestSource>.GetSource(_Data.ActiveQuestID);
        DateTime targetTime = questData.StartDate;
        if (TimeHelper.Now < targetTime)
        {
            remainOpenSeconds = (int)(targetTime - TimeHelper.Now).TotalSeconds;
            TimerManager.AddTask(1, RemainOpenTime);
            HeadIcon.spriteName = "question_gray";
            HeadIcon.MakePixelPerfect();
            GOCondition.SetActive(false);
            GOLock.SetActive(true);
        }
        else if (_Data.RequireLevel > LocalCache.Gamer.Level)
        {
            txtLock.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + _Data.RequireLevel;
            HeadIcon.spriteName = "question_gray";
            HeadIcon.MakePixelPerfect();
            GOCondition.SetActive(false);
            GOLock.SetActive(true);
        }
        else if (questData.CompleteRequireLevel > LocalCache.Gamer.Level)
        {
            LblCondition.text = string.Empty + TranslationHelper.Translate("Msg_XYLT") + "Lv." + questData.CompleteRequireLevel;
            HeadIcon.spriteName = "question_gray";
            HeadIcon.MakePixelPerfect();
        }
        else
        {
            LblCondition.text = string.Empty;
            HeadIcon.spriteName = "question_yellow";
            HeadIcon.MakePixelPerfect();
        }

        if (!NoviceManager.InNovice())
        {
            content.CameraFollow.SetFollowSmooth(content.FirstUnit.myTransform);
            content.CameraFollow.smooth = baseSmooth;
        }

        LocalCache.IsInZoneDrama = false;
        Logger.Log("zone drama end");

    }
    /// <summary>
    /// Reveals the NPCs whose visibility depends on this quest. All of them are hidden first, then
    /// each one is spawned at the anchor and sent to its tagged point, 0.8 s apart. The sequence
    /// waits, polling every 0.3 s, until none is still running, then restores their icons and
    /// obstacles.
    /// </summary>
    IEnumerator PlayNPCMoveOut(int questID) {
        Logger.Log("zone drama start");
        LocalCache.IsInZoneDrama = true;
        ZoneController.Instance.ZoneContent.RefreshNPCList();
        List<MapNPC> npcList = ZoneController.Instance.ZoneContent.MapNPCList.ToList();
        npcList = npcList.Where(a =>
        {
            NPCSource npcData = SourceCache<NPCSource>.GetSource(a.NPCID);
            return npcData.RequireCompleteQuestVisible == questID;
        }).ToList();

        ZoneContent content = ZoneController.Instance.ZoneContent;
        float baseSmooth = content.CameraFollow.smooth;
        content.CameraFollow.smooth = 1;
        content.CameraFollow.SetFollowSmooth(BindTransform);
        // The anchor's carving obstacle is turned off while NPCs start on it, so the hole it cuts
        // in the NavMesh does not block their paths; it is turned back on one second after they
        // settle.
        NavMeshObstacle nmo = BindTransform.GetComponent<NavMeshObstacle>();
        if (nmo != null)
        {
            nmo.enabled = false;
        }
        for (int i = 0; i < npcList.Count; i++)
        {
            npcList[i].gameObject.SetActive(false);
            npcList[i].HeadIcon.enabled = false;
            npcList[i].HeadName.gameObject.SetActive(false);
        }
        for (int i = 0; i < npcList.Count; i++)
        {
            MapNPC npc = npcList[i];
            NPCSource npcData = SourceCache<NPCSource>.GetSource(npc.NPCID);
            MapPositionTag pos = MapHelper.GetPosByTag(ZoneController.Instance.ZoneContent.PointPositionList, npcData.TagName);
            npc.gameObject.SetActive(true);
            npc.transform.position = BindTransform.position;
            // The agent is enabled and the same NPC's obstacle disabled while it walks, because an
            // agent and an obstacle on one object should not both be active.
            npc.playerAgent.enabled = true;
            npc.Obstacle.enabled = false;
            npc.HeadIcon.enabled = false;
            yield return new WaitForSeconds(0.3f);
            npc.StartMove(pos.transform.position);
            yield return new WaitForSeconds(0.5f);
        }
        while (npcList.Has(a => a.IsRunning))
        {
            yield return new WaitForSeconds(0.3f);
        }
        for (int i = 0, len1 = npcList.Count; i < len1; i++)
        {
            MapNPC npc = npcList[i];
            npc.playerAgent.enabled = false;
            npc.Obstacle.enabled = true;
            npc.HeadIcon.enabled = true;
            npc.HeadName.gameObject.SetActive(true);
            npc.playerAgent.enabled = false;
        }

        yield return new WaitForSeconds(1f);
        nmo = BindTransform.GetComponent<NavMeshObstacle>();
        if (nmo != null)
        {
            nmo.enabled = true;
        }
        content.CameraFollow.SetFollowSmooth(content.FirstUnit.myTransform);
        content.CameraFollow.smooth = baseSmooth;
        LocalCache.IsInZoneDrama = false;
        Logger.Log("zone drama end");

    }
    /// <summary>
    /// Switches to the boss look at once, then waits for any zone drama or dialog in ZoneContent to
    /// end before panning. It plays "MapOpen" for 5 s with the widget at full alpha, and leaves the
    /// entry icon tinted black with the progress bar hidden.
    /// </summary>
    IEnumerator PlayMapOpen() {
        Logger.Log("zone drama start");
        LocalCache.IsInZoneDrama = true;


        yield return new WaitForSeconds(0.3f);


        GOCondition.SetActive(false);
        GOLock.SetActive(false);
        GOLockBG.SetActive(false);
        GOEnter.SetActive(false);
        GOBoss.SetActive(true);
        ProgressNumber.transform.parent.gameObject.SetActive(false);
        ProgressSprite.enabled = false;
        ProgressNumber.enabled = false;
        while (ZoneController.Instance.ZoneContent.IsInDrama)
        {
            yield return new WaitForSeconds(0.3f);
        }

        while (ZoneController.Instance.ZoneContent.IsInDialog)
        {
            yield return new WaitForSeconds(0.3f);
        }
        ZoneContent content = ZoneController.Instance.ZoneContent;
        float baseSmooth = content.CameraFollow.smooth;
        content.CameraFollow.smooth = 1;
        content.CameraFollow.SetFollowSmooth(BindTransform);
        
        yield return new WaitForSeconds(1);
        
        Animator.enabled = true;
        Animator.Play("MapOpen");
        IsActive = true;
        TweenAlpha.Begin(ParentWidget.gameObject, 0, 1);
        yield return new WaitForSeconds(5);
        
        Animator.enabled = false;
        GOEnter.GetComponent<UISprite>().color = Color.black;
        ProgressBar.gameObject.SetActive(false);
        Light.SetActive(false);
        
        content.CameraFollow.SetFollowSmooth(content.FirstUnit.myTransform);
        content.CameraFollow.smooth = baseSmooth;

        LocalCache.IsInZoneDrama = false;
        Logger.Log("zone drama end");
    }

    /// <summary>
    /// Waits for other zone drama or dialog to end, shows event progress one step back and fills it
    /// like PlayCompleteQuest. It then switches to the boss look and plays "MapBoss" with its sound
    /// for 5 s. Example: 3 events all rewarded fills from "2/3" (about 0.667) to 1.0 and then shows
    /// "3/3".
    /// </summary>
    IEnumerator PlayMapBoss() {
        Logger.Log("zone drama start");
        LocalCache.IsInZoneDrama = true;


        yield return new WaitForSeconds(0.3f);

        while (ZoneController.Instance.ZoneContent.IsInDrama)
        {
            yield return new WaitForSeconds(0.3f);
        }

        while (ZoneController.Instance.ZoneContent.IsInDialog)
        {
            yield return new WaitForSeconds(0.3f);
        }


        ZoneContent content = ZoneController.Instance.ZoneContent;


        GOCondition.SetActive(false);
        GOLock.SetActive(false);
        GOLockBG.SetActive(false);
        GOEnter.SetActive(false);
        GOBoss.SetActive(false);
        ProgressSprite.transform.parent.gameObject.SetActive(true);
        Animator.enabled = false;

        int finishCount = _Data.EventQuestList.Count(a => QuestHelper.HasRewardedQuest(a));
        finishCount--;
        ProgressNumber.text = (finishCount) + "/" + _Data.EventQuestList.Count;
        ProgressBar.value = (finishCount * 1f) / (_Data.EventQuestList.Count);

        float baseSmooth = content.CameraFollow.smooth;
        content.CameraFollow.smooth = 1;
        content.CameraFollow.SetFollowSmooth(BindTransform);
        
        yield return new WaitForSeconds(1);

        for (float i = (finishCount * 1f) / _Data.EventQuestList.Count; i <= (finishCount + 1) / (_Data.EventQuestList.Count * 1f); i += 0.02f)
        {
            ProgressBar.value = i;
            yield return null;
        }
        finishCount++;
        ProgressNumber.text = finishCount + "/" + _Data.EventQuestList.Count;

        yield return new WaitForSeconds(0.3f);
        GOCondition.SetActive(false);
        GOLock.SetActive(false);
        GOLockBG.SetActive(false);
        GOEnter.SetActive(false);
        GOBoss.SetActive(true);
        Light.SetActive(false);
        Animator.enabled = false;
        Animator.enabled = true;
        Animator.Play("MapBoss");

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.BossActive);
        yield return new WaitForSeconds(5);
        Animator.enabled = false;
        Light.SetActive(false);
        content.CameraFollow.SetFollowSmooth(content.FirstUnit.myTransform);
        content.CameraFollow.smooth = baseSmooth;
        LocalCache.IsInZoneDrama = false;
        Logger.Log("zone drama end");
    }

    /// <summary>
    /// Binds the anchor and makes sure it has a carving capsule obstacle of radius 1.1, so
    /// navigation routes around the town, and a sphere collider of radius 1. Existing components
    /// are reused and reconfigured, and the anchor object is moved to the UI layer.
    /// </summary>
    public void SetMapPosition(MapPositionTag target)
    {

        this.BindTransform = target.transform;
        NearDistance = target.NearDistance;
        LeaveDistance = target.LeaveDistance;
        NavMeshObstacle nm = BindTransform.GetComponent<NavMeshObstacle>();
        if (nm == null)
        {
            nm = BindTransform.gameObject.AddComponent<NavMeshObstacle>();
        }
        nm.carving = true;
        nm.shape = NavMeshObstacleShape.Capsule;
        nm.radius = 1.1f;
        nm.gameObject.layer = Layer.UI;
        SphereCollider sc = BindTransform.GetComponent<SphereCollider>();
        if (sc == null)
        {
            sc = BindTransform.gameObject.AddComponent<SphereCollider>();
        }
        sc.radius = 1f;
    }


    public void ToggleGuide(bool showArrow)
    {
        HasArrow = showArrow;
    }

    /// <summary>
    /// Fades in over 0.5 s. After Far, it runs on the first call. Before any Far, it runs only once
    /// at least 1.5 s have passed since Start, and then nearStartTime is pushed to 1e10 so that
    /// branch cannot fire again.
    /// </summary>
    public void Near()
    {
        if (!isNearing)
        {
            TweenAlpha.Begin(ParentWidget.gameObject, 0.5f, 1);
            if (_Data.Type == TownType.Explore)
            {
                TweenAlpha.Begin(LablMapName.transform.parent.gameObject, 0.5f, 1);
            }
            isNearing = true;
        }
        else if (Time.realtimeSinceStartup - nearStartTime > 1.5f)
        {
            nearStartTime = 10000000000f;
            TweenAlpha.Begin(ParentWidget.gameObject, 0.5f, 1);
            if (_Data.Type == TownType.Explore)
            {
                TweenAlpha.Begin(LablMapName.transform.parent.gameObject, 0.5f, 1);
            }
            isNearing = true;
        }
    }
    /// <summary>
    /// Fades out over 0.5 s only when leaving the near state, so repeated calls do not restart the
    /// tween.
    /// </summary>
    public void Far()
    {
        if (isNearing)
        {
            TweenAlpha.Begin(ParentWidget.gameObject, 0.5f, 0);
            if (_Data.Type == TownType.Explore)
            {
                TweenAlpha.Begin(LablMapName.transform.parent.gameObject, 0.5f, 0);
            }
            isNearing = false;
        }
    }

    public bool IsInScreen
    {
        get { return eventBG == null ? false : eventBG.IsInScreen; }
    }

    private Vector3 localArrowPos;
    private MapDirectionArrow _directionArrow;
    /// <summary>
    /// Created from the asset bundle on first access and then reused. The hide checks in
    /// DisplayNextEvent test the backing field first, so hiding never creates it; only the show
    /// path does.
    /// </summary>
    public MapDirectionArrow DirectionArrow
    {
        get
        {
            if (_directionArrow == null)
            {
                _directionArrow = AssetBundleLoader.getInstance()
                    .CreateGameObject("UI/Components/Map/DirectionArrow")
                    .GetComponent<MapDirectionArrow>();
            }
            return _directionArrow;
        }
    }


    /// <summary>
    /// Chooses between the on-screen pointer and the off-screen arrow. On screen, the pointer is
    /// shown only when a direction guide exists and the border is off, and the arrow is hidden. Off
    /// screen, the arrow is hidden during dialog or when there is no guide; otherwise it is shown
    /// and aimed using the marker's UI position, while the pointer keeps its state.
    /// </summary>
    void DisplayNextEvent()
    {
        if (!HasArrow)
        {
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            if (NGUITools.GetActive(Pointer))
            {
                Pointer.SetActive(false);
            }
            return;
        }
        if (this.IsInScreen)
        {
            if (DirectionManager.HasNoDirectGuide() && NGUITools.GetActive(Pointer))
            {
                Pointer.SetActive(false);
            }
            else if (!NGUITools.GetActive(Pointer) && !BorderEffect.activeSelf && !DirectionManager.HasNoDirectGuide())
            {
                Pointer.SetActive(true);
            }
            else if (NGUITools.GetActive(Pointer) && BorderEffect.activeSelf)
            {
                Pointer.SetActive(false);
            }
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            return;
        }

        if (ZoneController.Instance != null && ZoneController.Instance.ZoneContent.IsInDialog)
        {
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            return;
        }
        if (DirectionManager.HasNoDirectGuide())
        {
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            return;
        }
        if (!NGUITools.GetActive(DirectionArrow.gameObject))
        {
            DirectionArrow.gameObject.SetActive(true);
            Logger.Log("debug");
        }
        if (ZoneController.Instance == null)
        {
            return;
        }

        if (ZoneController.Instance.ZoneContent.FirstUnit == null)
        {
            return;
        }

        DirectionArrow.RefreshPosAndAngle(_MyTransform.localPosition);
    }
}
