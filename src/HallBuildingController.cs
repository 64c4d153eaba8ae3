/*
 * Runs the hall building screen, which has a mail tab and two reward tabs, fed by reward list
 * kinds 1 and 2. Start binds this object for client notifications, starts a looping ambient sound
 * and asks the server for new mail in batches. Completed then picks the opening tab and sets the
 * red dots. Tab clicks go through SwithContent, which refreshes only a newly chosen panel. Mail
 * actions send server requests, and the Observer handlers refresh the lists and red dots when the
 * matching game log events arrive. The reward and message detail panels are built on first use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Core;

/// <summary>
/// 大厅的控制器脚本.
/// </summary>
public class HallBuildingController : BuildUIBase
{

    /// <summary>
    /// The tab parent.
    /// </summary>
	public GameObject TabParent;
	/// <summary>
	/// tab
	/// </summary>
	public List<TabButtonBase> listTabs;
    /// <summary>
    /// The reward content.
    /// </summary>
    public PresentListContent rewardContent;
    /// <summary>
    /// The mail content.
    /// </summary>
    public MailListContent mailListContent;
    /// <summary>
    /// 系统信件面板.
    /// </summary>
    public PresentListContent presentListContent;
    /// <summary>
    /// The _reward content.
    /// </summary>
    private HallRewardContent _rewardContent;
    /// <summary>
    /// The _message content.
    /// </summary>
    private HallMessageContent _messageContent;

    /// <summary>
    /// The current tab tag.
    /// </summary>
	int currentTabTag = -1;

    /// <summary>
    /// The cur ambient sound.
    /// </summary>
	string curAmbientSound = string.Empty;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //注册客户端消息
        ClientNotifier.GetInstance().Bind(this);

        // The returned unique sound handle is kept so that OnDestroy can fade out this looping
        // sound and not another one.
        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HallAmbient, true, string.Empty, 0f, 1f, string.Empty);

        // The list is given this controller before any mail is requested, so its items can call
        // back into the mail actions here.
        mailListContent.SetController(this);
        // Only the IDs returned by MailHelper.GetNewMailIDList are queried here.
        RequestMailList();
        LocalCache.HasNewMailNotify = false;
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        // Pairs with Bind in Start, so the Observer methods stop receiving events once this object
        // is gone.
        ClientNotifier.GetInstance().Unbind(this);

        SoundManager.Instance.FadeForUniqueSound(curAmbientSound, 0);
    }

    /// <summary>
    /// Completed this instance.
    /// </summary>
    public override void Completed()
    {
        base.Completed();

        // Picks the opening tab by priority: unread mail, then kind-1 rewards, then kind-2
        // presents. For example, with no unread mail, 0 rewards and 3 presents, index 2 is
        // checked.
        var rewardCount = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1).Count;
        var mailCount = MailHelper.HasUnReadMail();
        var presentCount = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 2).Count;


        //默认显示信件tab
		if (mailCount == true)
		{
            listTabs.Get<TabButtonBase>(0).Checked = true;
		}
        else if (rewardCount > 0)
		{
            listTabs.Get<TabButtonBase>(1).Checked = true;
		}
        else if (presentCount > 0)
        {
            listTabs.Get<TabButtonBase>(2).Checked = true;
        }
		else
		{
            // With nothing pending, it falls back to the mail tab at index 0.
            listTabs.Get<TabButtonBase>(0).Checked = true;
		}
		
        _refreshRedpoint();

        // The mail list is renewed only while its component is active and enabled.
        if (mailListContent.isActiveAndEnabled)
        {
            mailListContent.RenewDisplay();
        }
    }

    /// <summary>
    /// Raises the tab button click event.
    /// </summary>
    /// <param name="tab">Tab.</param>
    public void OnTabButtonClick(TabButtonBase tab)
    {
        // Calls for a tab that is not checked are ignored, so only a checked tab switches content.
        if (!tab.Checked)
            return;

        SwithContent(tab.Value);
    }

    /// <summary>
    /// Switchs the content.
    /// </summary>
    /// <param name="value">Value.</param>
    void SwithContent(int value)
    {
        // currentTabTag starts at -1, so the first switch always refreshes. A repeat click on the
        // same tab skips a redundant refresh.
        if (currentTabTag == value)
            return;
        currentTabTag = value;

        // These are tab values, not listTabs indexes: 1 is rewards of kind 1, 2 is the mail list
        // and 3 is presents of kind 2. Any other value only records the tag.
        switch (value)
        {
            case 1:
                rewardContent.RefreshDisplay(1);
                break;
            case 2:
                mailListContent.RefreshDisplay();
                break;
            case 3:
                presentListContent.RefreshDisplay(2);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 打开查看邮件详情.
    /// </summary>
    /// <param name="record">Record.</param>
    public void OpenMailDetail(MailRecord record)
    {
        var mailID = record.UniqueID.ToString();
        // A mail with an attachment, whether claimed or not, opens the reward panel. Any other
        // mail opens the message panel and is marked read.
        if (record.HasReward || record.HasRewarded)
        {
            RewardContent.RenewMailDetail(mailID);
            NGUITools.SetActive(RewardContent.gameObject, true);
        }
        else
        {
            MessageContent.RenewMailDetail(mailID);
            NGUITools.SetActive(MessageContent.gameObject, true);

            // A mail with an empty Guid ID is only marked read locally, and MailRead is called
            // directly with the empty ID. ReadMail would return without sending anything for that
            // ID.
            if (record.UniqueID == Guid.Empty)
            {
                record.HasRead = true;
                var readEvent = new GameEvent();
                readEvent.addArgs(Guid.Empty.ToString());
                MailRead(readEvent);
            }
            else
                ReadMail(mailID);

        }
    }

    /// <summary>
    /// Refreshs the redpoint.
    /// </summary>
    void _refreshRedpoint()
    {
        // The red dots use the same list indexes as Completed: index 0 for unread mail, index 1
        // for kind-1 rewards and index 2 for kind-2 presents.
        var count = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1).Count;
		listTabs.Get<TabButtonBase>(1).RefreshPoint(count > 0);
		
        bool hasUnReadMail = MailHelper.HasUnReadMail();

        listTabs.Get<TabButtonBase>(0).RefreshPoint(hasUnReadMail);

        count = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 2).Count;
        listTabs.Get<TabButtonBase>(2).RefreshPoint(count > 0);
    }





	#region server

    /// <summary>
    /// 一次请求上限50个邮件.
    /// </summary>
	void RequestMailList()
    {
        var ids = MailHelper.GetNewMailIDList();
        // Batches the IDs to stay within the 50-mail limit per request. Each batch becomes one
        // QueryMailList call.
        var idLists = LinqHelper.Splice(ids, 50);
        var loop = idLists.Count;

        for (var i = 0; i < loop; i++)
        {
            var list = idLists.Get<List<string>>(i);
            // The template ID list is rebuilt on every pass and sent with every batch.
            var templateIDs = LocalCache.MailTemplateList.Select(mt => mt.TemplateID.ToString()).ToList();

            QueryMailList(list, templateIDs);
        }
    }

    /// <summary>
    /// Queries the mail list.
    /// </summary>
    /// <param name="mailIDList">Mail I.</param>
	public void QueryMailList(List<string> mailIDList, List<string> templateIDList)
    {
        // An empty batch sends nothing. Mail IDs are joined with ';' and template IDs with ','.
        if (mailIDList.Count > 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryMailList, string.Join(";", mailIDList.ToArray()), string.Join(",", templateIDList.ToArray()));
        }
    }

    /// <summary>
    /// Reads the mail.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
	public void ReadMail(string mailID)
	{
	    try
	    {
	        // The ID must parse as a Guid. A malformed ID makes the constructor throw, and the
	        // catch returns quietly. An empty Guid is not sent either.
	        if (new Guid(mailID) == Guid.Empty)
	            return;
	    }
	    catch (Exception)
	    {
	        return;
	    }
		// The read sound plays only when a request is actually sent.
		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HallReadMail, false);

        ClientHelper.SendRequest(this, GameRequestType.ReadMail, mailID);
	}

    /// <summary>
    /// Gets the mail reward.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
    public void GetMailReward(string mailID)
    {
        try
        {
            if (new Guid(mailID) == Guid.Empty)
                return;
        }
        catch (Exception)
        {
            return;
        }

        // Claiming a reward sends a read request first, so the mail is also marked read.
        ReadMail(mailID);

        ClientHelper.SendRequest(this, GameRequestType.GetMailReward, mailID);
    }

    /// <summary>
    /// Deletes the mail.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
	public void DeleteMail(string mailID)
	{
	    try
	    {
	        // A mail with an empty Guid ID is removed only from LocalCache.MailTable. The list and
	        // the mail tab dot are then refreshed without any server call.
	        if (new Guid(mailID) == Guid.Empty)
	        {
	            if (LocalCache.MailTable.ContainsKey(mailID))
	            {
	                LocalCache.MailTable.Remove(mailID);
	            }

	            mailListContent.RefreshDisplay();
	            listTabs.Get<TabButtonBase>(0).RefreshPoint(MailHelper.HasUnReadMail());
                return;
            }
            
	    }
	    catch (Exception)
	    {
	        // An unparseable ID deletes nothing and plays no sound.
	        return;
	    }

        ClientHelper.SendRequest(this, GameRequestType.DeleteMail, mailID);
		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HallDelMail, false);
    }

    /// <summary>
    /// 领取所有附件
    /// </summary>
    public void ReceiveAll()
    {
        ClientHelper.SendRequest(this, GameRequestType.ReceiveAll);
    }

    /// <summary>
    /// 删除所有邮件
    /// </summary>
    public void DeleteAll()
    {
        // Delete-all reuses the DeleteMail request, passing the empty Guid and an extra true flag.
        ClientHelper.SendRequest(this, GameRequestType.DeleteMail, Guid.Empty.ToString(), true);
    }



	#region Observe
	/// <summary>
	/// Mails the list query.
	/// </summary>
	/// <param name="evt">Evt.</param>
	[Observer(GameLogType.MailListQuery)]
	[Observer(GameLogType.MailListDelete)]
	public void MailListQuery(GameEvent evt)
	{
			//更新界面
	        var mails = LocalCache.MailTable.Values.ToList();
             mails.RemoveAll(m => m == null);

	        // This handler also runs on MailListDelete events, so deletes redraw the list the same
	        // way queries do.
	        mailListContent.RefreshDisplay();
	        _refreshRedpoint();
	}

	/// <summary>
	/// Mails the read.
	/// </summary>
	/// <param name="evt">Evt.</param>
	[Observer(GameLogType.MailRead)]
	public void MailRead(GameEvent evt)
	{
		var mailID = (string)evt.getArgs()[0];
        //更新界面
		mailListContent.RefreshDisplay();
        _refreshRedpoint();

        // The NPC work voice plays only when mob data is present.
        if (mobData != null)
        {
            Destiny.Game.MobHelper.TriggerUniqueVoice(mobData, VoiceTriggerType.Voice_NPC_Work, 100f, null, string.Empty, "NPCWork", null, false);
        }
    }

	/// <summary>
	/// Mails the rewarded.
	/// </summary>
	/// <param name="evt">Evt.</param>
	[Observer(GameLogType.MailGetReward)]
	public void MailRewarded(GameEvent evt)
	{
		var mailID = (string)evt.getArgs()[0];
		// Reading RewardContent creates the panel if it does not exist yet. MailReward redraws it
		// only when it is showing this mail.
		RewardContent.MailReward(mailID);
	}
    /// <summary>
    /// 全部领取
    /// </summary>
    /// <param name="evt">Evt.</param>
    [Observer(GameLogType.MailReceiveAll)]
    public void MailAllReceive(GameEvent evt)
    {
        mailListContent.RefreshDisplay();
        _refreshRedpoint();
    }

    /// <summary>
    /// Raises the reward change event.
    /// </summary>
    /// <param name="evt">Evt.</param>
    [Observer(GameLogType.RewardAdd)]
    [Observer(GameLogType.RewardGet)]
    [Observer(GameLogType.RewardRemove)]
    [Observer(GameLogType.RewardRemove_UniqueID)]
    public void OnRewardChange(GameEvent evt)
    {
        // Any reward add, get or remove refreshes both reward lists together with the red dots.
        rewardContent.RefreshDisplay(1);
        presentListContent.RefreshDisplay(2);
        _refreshRedpoint();
    }


    #endregion



	#endregion

	#region property

    /// <summary>
    /// 读取奖励信息界面.
    /// </summary>
    /// <value>The reward content.</value>
    public HallRewardContent RewardContent
    {
        get
        {
            // The panel is built once from its asset path and placed under this controller at zero
            // position and unit scale. SetController makes its buttons call back here.
            if (_rewardContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hall/HallRewardContent", 0, 0, 0);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _rewardContent = go.GetComponent<HallRewardContent>();
                _rewardContent.SetController(this);
            }
            return _rewardContent;
        }
    }

    /// <summary>
    /// 读取信息.
    /// </summary>
    /// <value>The message content.</value>
    public HallMessageContent MessageContent
    {
        get
        {
            // This is built lazily in the same way as RewardContent, so the message panel is
            // created only when the first plain mail is opened.
            if (_messageContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hall/HallMessageContent", 0, 0, 0);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _messageContent = go.GetComponent<HallMessageContent>();
                _messageContent.SetController(this);
            }
            return _messageContent;
        }
    }

    #endregion
}
