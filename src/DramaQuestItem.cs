/*
 * One row for a drama quest. SetData takes a Quest_UI, gets its status from QuestHelper, fills the
 * labels and lets renewBtnStatus show the matching marker. Clicks on the row go out through
 * OnDramaQuestClick with the quest and its status. The check button shows a tip listing unlock
 * requirements built by getUnlockText. Awake must run before SetData, because it caches the
 * collider and the window controller that the accept and complete handlers use.
 */
using UnityEngine;
using Destiny.Game;
using System;
using Destiny.Framework;

public class DramaQuestItem : MonoBehaviour, IDataFill
{
	public UISprite StatusSprite;
	public UILabel QuestNameLabel;
	public UILabel TargetTxt;

	public GameObject CompleteObj;
	public GameObject LockObj;
	public UILabel LockTitle;
    public GameObject BtnCheck;
    public Transform TextRoot;

	public UIToggle mToggle;

	/// <summary>
	/// Called from OnClick with the row's quest and status; while it is null, row clicks do
	/// nothing.
	/// </summary>
	public Action<Quest_UI, QuestStatus> OnDramaQuestClick;

	public Quest_UI DramaQuest;
	public QuestStatus Status;
    /// <summary>
    /// Found by FindObjectOfType in Awake, so it is null when no DramaQuestWindowController exists
    /// in the scene at that time.
    /// </summary>
    private DramaQuestWindowController _dramaQuestWindowController;
    private BoxCollider mCollider;

	void Awake()
	{
        mCollider = gameObject.GetComponent<BoxCollider>();
		UIEventListener.Get(BtnCheck).onClick = OnCheckClick;
        _dramaQuestWindowController = FindObjectOfType<DramaQuestWindowController>();
	}

	public void SetData(object obj)
	{
		var dramaQuest = (Quest_UI)obj;
		DramaQuest = dramaQuest;
		Status = QuestHelper.GetDramaQuestStatus(dramaQuest);


        // Rewarded quests lose their collider, so a finished row no longer receives clicks.
        mCollider.enabled = !(Status == QuestStatus.Rewarded);

		QuestNameLabel.text = dramaQuest.QuestSource.Name;
		LockTitle.text = dramaQuest.QuestSource.Name;

        // The brief is shown only for OnGoing or Complete quests and hidden for every other
        // status.
        if (Status == QuestStatus.OnGoing || Status == QuestStatus.Complete)
        {
            TargetTxt.text = dramaQuest.QuestSource.Brief;
            NGUITools.SetActive(TargetTxt.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(TargetTxt.gameObject, false);
        }

        // Repositions the table after the target text is shown or hidden, because its visibility
        // changes the layout.
        UnityHelper.RepositionUITable(TextRoot.gameObject);

		renewRank(dramaQuest.QuestSource.Rarity);
		renewBtnStatus();
	}

    private void renewRank(QuestRarity questRarity)
	{
		
	}
	/// <summary>
	/// Starts from a default look: the status sprite at scale one, the lock and complete markers at
	/// scale zero and the toggle off. Each status then overrides parts of it. Markers are hidden by
	/// scale, so their GameObjects stay active.
	/// </summary>
	private void renewBtnStatus()
	{
		StatusSprite.transform.localScale = Vector3.one;
		LockObj.transform.localScale = Vector3.zero;
		CompleteObj.transform.localScale = Vector3.zero;
        UnityHelper.SetGOActive(mToggle, false);
        // Only UnGet quests show the toggle.
        if (Status == QuestStatus.UnGet)
		{
			StatusSprite.spriteName = "exclamation_yellow";
            UnityHelper.SetGOActive(mToggle, true);
		}
        else if (Status == QuestStatus.Complete)
		{
			StatusSprite.spriteName = "question_yellow";
		}
        else if (Status == QuestStatus.OnGoing)
		{
			StatusSprite.spriteName = "question_gray";
		}
        else if (Status == QuestStatus.Locked)
		{
            
			// For locked quests the name label is cleared and LockTitle is replaced with the
			// unlock text, overwriting the name set in SetData.
			QuestNameLabel.text = string.Empty;
            LockTitle.text = QuestHelper.GetQuestUnlockText(DramaQuest);
			LockObj.transform.localScale = Vector3.one;
			StatusSprite.transform.localScale = Vector3.zero;
		}
        else if (Status == QuestStatus.Rewarded)
		{
			StatusSprite.transform.localScale = Vector3.zero;
			CompleteObj.transform.localScale = Vector3.one;
		}
	}
    /// <summary>
    /// Switching the toggle on makes the item's quest the guide quest; switching it off changes
    /// nothing.
    /// </summary>
    public void OnToggleChange(UIToggle toggle, DramaQuestItem item)
    {
        if (toggle.value && item != null)
        {
            DirectionManager.SetGuideQuest(item.DramaQuest.QuestSource.SourceID);
        }
    }

	void onDetailClick(GameObject go)
	{
        if (Status == QuestStatus.Rewarded)
            return;
    }
	// A click on the row hands its quest to the list.
	void OnClick()
	{
		if (OnDramaQuestClick != null)
			OnDramaQuestClick(DramaQuest, Status);
	}
    void OnAcceptClick(GameObject go)
	{
		// Acting only in UnGet status means a click on a quest in any other state is ignored.
		if (Status == QuestStatus.UnGet)
		{
            _dramaQuestWindowController.AcceptQuest(DramaQuest.QuestSource.QuestID);
		}
	}
	void OnCompleteClick(GameObject go)
	{
		// The quest is completed only when its status is Complete.
		if (Status == QuestStatus.Complete)
		{
            _dramaQuestWindowController.CompleteQuest(DramaQuest.QuestSource.QuestID);
		}
	}

	void OnCheckClick(GameObject go)
	{
		string text = getUnlockText();
		// The tip title is a translated text wrapped in an NGUI colour tag, and the body is the
		// requirement list.
		Tip.ShowNormalTip("[D3BE90FF]"+TranslationHelper.Translate("Msg_JSTJ")+"[-]", text, go,TipPosition.LeftAbreast);
	}

	/// <summary>
	/// Builds one line per requirement: required quests, then level, then campaigns. Met
	/// requirements get one colour prefix and unmet ones another. Requirements whose source cannot
	/// be found are skipped, and a null quest gives an empty string.
	/// </summary>
	private string getUnlockText()
	{
        if (DramaQuest == null)
            return string.Empty;
       
		string text = string.Empty;
        QuestSource questSource = DramaQuest.QuestSource;
		for (int i = 0; i < questSource.RequireQuestList.Count; i++)
		{
			QuestSource q = SourceCache<QuestSource>.GetSource(questSource.RequireQuestList[i]);
			if (q != null)
			{
				bool hasRewardedQuest = QuestHelper.HasRewardedQuest(q.SourceID);
				if (hasRewardedQuest)
				{
                    text += string.Format("[C78557FF]◆" + TranslationHelper.Translate("Msg_XQWCRW") + "[-][C0C757FF]{0}[-]\\n", q.Name);
				}
				else
				{
                    text += string.Format("[B38B6EFF]◆" + TranslationHelper.Translate("Msg_XQWCRW") + "[-][C0C757FF]{0}[-]\\n", q.Name);
				}
			}
		}
		// A level line is added only when RequireLevel is above 0; it counts as met when the
		// player's level is at least that value.
		if (questSource.RequireLevel > 0)
		{
            bool unlockLevel = LocalCache.Gamer.Level >= questSource.RequireLevel;
			if (unlockLevel)
			{
                text += string.Format("[C78557FF]◆" + TranslationHelper.Translate("Msg_XQLTDJ") + "[-][C0C757FF]{0}[-]\\n", questSource.RequireLevel);
			}
			else
			{
                text += string.Format("[B38B6EFF]◆" + TranslationHelper.Translate("Msg_XQLTDJ") + "[-][C0C757FF]{0}[-]\\n", questSource.RequireLevel);
			}
		}
		for (int i = 0; i < questSource.RequireCampaignList.Count; i++)
		{
			CampaignSource campaign = SourceCache<CampaignSource>.GetSource(questSource.RequireCampaignList[i]);
			if (campaign != null)
			{
				bool complete = CampaignHelper.CheckCampaignIsComplete(campaign.CampaignID);
				if (complete)
				{
                    text += string.Format("[C78557FF]◆" + TranslationHelper.Translate("Msg_XQWCZY") + "[-][C0C757FF]{0}[-]\\n", campaign.Name);
				}
				else
				{
                    text += string.Format("[B38B6EFF]◆" + TranslationHelper.Translate("Msg_XQWCZY") + "[-][C0C757FF]{0}[-]\\n", campaign.Name);
				}
			}
		}

		return text;
	}
}
