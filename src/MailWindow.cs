/*
 * A tabbed window that hosts a reward list (type 1), the mail list and a present list (type 2). It
 * sends mail and reward requests to the server and refreshes its views when its Observer methods
 * receive matching game events. It is bound to ClientNotifier only while enabled, so events that
 * arrive while disabled do not reach it. Prepare chooses the starting tab and Start requests new
 * mail. The reward and message detail panels are created lazily on first use. In listTabs, index 0
 * carries the mail red point, index 1 the type-1 rewards and index 2 the type-2 rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

public class MailWindow : WindowBase
{    
    public List<TabButtonBase> listTabs;
    public PresentListContent rewardContent;
    public PresentListContent presentContent;
    public MailListContent mailListContent;

    private HallRewardContent _rewardContent;
    private HallMessageContent _messageContent;

    /// <summary>
    /// Starts at -1 so the first selection of any other value always refreshes its content.
    /// </summary>
    private int currentTabTag = -1;
    private string curAmbientSound = string.Empty;

    /// <summary>
    /// Creates the detail prefab under this window on first access, placed at the origin with unit
    /// scale and linked back to the window. If Unity destroys the object, the null check passes
    /// again and the panel is rebuilt.
    /// </summary>
    public HallRewardContent RewardContent
    {
        get
        {
            if (_rewardContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hall/HallRewardContent");
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _rewardContent = go.GetComponent<HallRewardContent>();
                _rewardContent.SetWindow(this);
            }
            return _rewardContent;
        }
    }

    public HallMessageContent MessageContent
    {
        get
        {
            if (_messageContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hall/HallMessageContent");
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _messageContent = go.GetComponent<HallMessageContent>();
                _messageContent.SetWindow(this);
            }
            return _messageContent;
        }
    }

    void OnEnable()
    {
        // Paired with the Unbind in OnDisable, so the Observer methods only receive events while
        // the window is enabled.
        ClientNotifier.GetInstance().Bind<MailWindow>(this);
    }

    void Start()
    {
        OnReturn = (go) => 
        {
            WindowManager.CloseWindow(windowType);
        };

        mailListContent.SetWindow(this);
        // Start runs once per instance, so new mail is requested only on the window's first
        // activation, not on every reopen.
        RequestMailList();
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind<MailWindow>(this);
    }    

    /// <summary>
    /// Tab priority is unread mail, then type-1 rewards, then type-2 rewards, and the mail tab is
    /// the default. Red points are refreshed before the base preparation runs.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars)
    {
        bool hasReward = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1).Count > 0;
        bool hasMail = MailHelper.HasUnReadMail();
        bool hasDataMap = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 2).Count > 0;
        if (hasMail)
        {
            listTabs.Get(0).Checked = true;
        }
        else if (hasReward)
        {
            listTabs.Get(1).Checked = true;
        }
        else if (hasDataMap)
        {
            listTabs.Get(2).Checked = true;
        }
        else
        {
            listTabs.Get(0).Checked = true;
        }

        _refreshRedpoint();

        return base.Prepare(vars);
    }    

    #region 标签切换

    public void OnTabButtonClick(TabButtonBase tab)
    {
        // Only the tab that becomes checked switches content. SwithContent then skips a value that
        // is already shown.
        if (!tab.Checked) 
            return;
        SwithContent(tab.Value);        
    }

    private void SwithContent(int value)
    {
        if (currentTabTag == value) return;
        currentTabTag = value;
        // Tab value 1 shows type-1 rewards, 2 the mail list and 3 type-2 presents; any other value
        // only updates currentTabTag.
        switch (value)
        {
            case 1:
                {
                    rewardContent.RefreshDisplay(1);
                    break;
                }
            case 2:
                {
                    mailListContent.RefreshDisplay();                    
                    break;
                }
            case 3:
                {
                    presentContent.RefreshDisplay(2);
                    break;
                }
        }
    }
    #endregion

    #region 刷新显示
    /// <summary>
    /// Mail with a pending or claimed reward opens the reward panel; all other mail opens the
    /// message panel and is marked read. A record with an empty GUID exists only locally: it is
    /// flagged read in place, and MailRead is called directly with a synthetic event so the list
    /// and red points refresh without a server round trip.
    /// </summary>
    public void OpenMailDetail(MailRecord record)
    {
        string uid = record.UniqueID.ToString();
        if (record.HasReward || record.HasRewarded)
        {
            RewardContent.RenewMailDetail(uid);
            NGUITools.SetActive(RewardContent.gameObject, true);
        }
        else
        {
            MessageContent.RenewMailDetail(uid);
            NGUITools.SetActive(MessageContent.gameObject, true);

            if (record.UniqueID == Guid.Empty)
            {
                record.HasRead = true;
                var readEvent = new GameEvent();
                readEvent.addArgs(Guid.Empty.ToString());
                MailRead(readEvent);
            }
            else
            {
                ReadMail(uid);
            }            
        }        
    }
    #endregion


    private void _refreshRedpoint()
    {
        var gr = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 1);
        bool hasReward = gr.Count > 0;
        listTabs.Get(1).RefreshPoint(hasReward);

        bool hasMail = MailHelper.HasUnReadMail();
        listTabs.Get(0).RefreshPoint(hasMail);
        
        gr = RewardHelper.GetHallPresentList(LocalCache.Gamer.RewardList, 2);
        hasReward = gr.Count > 0;
        listTabs.Get(2).RefreshPoint(hasReward);
    }

    #region 邮件请求相关
    /// <summary>
    /// Each group produced by Splice(50) is sent as its own query, paired with the full list of
    /// cached template IDs.
    /// </summary>
    private void RequestMailList()
    {
        var list = MailHelper.GetNewMailIDList();
        var idlist = list.Splice(50);
        for (var i = 0; i < idlist.Count; i++)
        {
            var arrid = idlist.Get(i);
            var arrtemp = LocalCache.MailTemplateList.Select(mt => mt.TemplateID.ToString()).ToList();
            QueryMailList(arrid,arrtemp);
        }
    }

    /// <summary>
    /// Mail IDs are joined with ';' and template IDs with ','. For example, IDs ["a","b"] with
    /// templates [3,7] send "a;b" and "3,7". An empty ID list sends nothing.
    /// </summary>
    public void QueryMailList(List<string> mailIDList, List<string> templateIDList)
    {
        if (mailIDList.Count > 0)
        {
            ClientHelper.SendRequest(this,
                GameRequestType.QueryMailList,
                new object[] 
                {
                    string.Join(";", mailIDList.ToArray()), 
                    string.Join(",", templateIDList.ToArray())
                });
        }
    }

    /// <summary>
    /// A malformed string (the Guid constructor throws) or an empty GUID returns silently, with no
    /// sound and no request.
    /// </summary>
    public void ReadMail(string mailID)
    {
        try
        {
            var uid = new Guid(mailID);

            if (uid == Guid.Empty)
                return;
        }
        catch (Exception e)
        {
            return;
        }

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HallReadMail);
        ClientHelper.SendRequest(this, GameRequestType.ReadMail, new object[] { mailID });
    }

    /// <summary>
    /// Sends a read request before the reward request; each one checks the ID itself.
    /// </summary>
    public void GetMailReward(string mailID)
    {
        try
        {
            var uid = new Guid(mailID);

            if (uid == Guid.Empty)
                return;
        }
        catch (Exception e)
        {
            return;
        }

        ReadMail(mailID);
        ClientHelper.SendRequest(this, GameRequestType.GetMailReward, new object[] { mailID });
    }

    /// <summary>
    /// A record with an empty GUID is only removed from the local cache, followed by a refresh of
    /// the list and the mail red point. Any other valid GUID sends a delete request and plays the
    /// delete sound. A malformed string does nothing.
    /// </summary>
    public void DeleteMail(string mailID)
    {
        try
        {
            var uid = new Guid(mailID);

            if (uid == Guid.Empty)
            {
                if (LocalCache.MailTable.ContainsKey(mailID))
                    LocalCache.MailTable.Remove(mailID);

                mailListContent.RefreshDisplay();
                listTabs.Get(0).RefreshPoint(MailHelper.HasUnReadMail());
                return;
            }
        }
        catch (Exception e)
        {
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.DeleteMail, new object[] { mailID });
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HallDelMail);
    }

    public void ReceiveAll()
    {
        ClientHelper.SendRequest(this, GameRequestType.ReceiveAll);
    }

    public void DeleteAll()
    {
        // Sends the empty GUID string with true, while the list's delete-read button sends 0 with
        // true.
        ClientHelper.SendRequest(this, GameRequestType.DeleteMail, new object[] { Guid.Empty.ToString(), true });
    }
    #endregion


    /// <summary>
    /// Handles both query and delete results by rebuilding the mail list and every red point.
    /// </summary>
    [Observer(GameLogType.MailListQuery)]
    [Observer(GameLogType.MailListDelete)]
    public void MailListQuery(GameEvent evt)
    {
        var mailList = LocalCache.MailTable.Values.ToList();
        mailList.RemoveAll(m => m == null);
        mailListContent.RefreshDisplay();

        _refreshRedpoint();
    }    

    [Observer(GameLogType.MailRead)]
    public void MailRead(GameEvent evt)
    {        
        var uid = (string)evt.getArgs()[0];
        mailListContent.RefreshDisplay();

        _refreshRedpoint();
    }

    [Observer(GameLogType.MailGetReward)]
    public void MailRewarded(GameEvent evt)
    {
        var uid = (string)evt.getArgs()[0];
        // Reading RewardContent creates the reward panel if it does not exist yet.
        RewardContent.MailReward(uid);
    }

    [Observer(GameLogType.MailReceiveAll)]
    public void MailAllReceive(GameEvent evt)
    {
        mailListContent.RefreshDisplay();

        _refreshRedpoint();
    }

    #region 奖励信息
    /// <summary>
    /// Any reward change refreshes both reward lists and the red points, whichever tab is showing.
    /// </summary>
    [Observer(GameLogType.RewardAdd)]
    [Observer(GameLogType.RewardRemove)]
    [Observer(GameLogType.RewardRemove_UniqueID)]
    [Observer(GameLogType.RewardGet)]
    public void OnRewardChange(GameEvent evt)
    {
        rewardContent.RefreshDisplay(1);
        presentContent.RefreshDisplay(2);
        _refreshRedpoint();
    }
    #endregion

    #region 获取奖励
    public void OnGetRewardEvent(int rewardID, string uniqueID)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetReward, new object[] { rewardID, uniqueID });
    }

    /// <summary>
    /// An empty list sends nothing. Otherwise the unique IDs are joined with commas; for example,
    /// two rewards give "id1,id2".
    /// </summary>
    public void GetAllReward(List<Reward> listReward)
    {
        if (listReward.Count == 0)
            return;

        var uids = string.Join(",", listReward.Select(i => i.UniqueID.ToString()).ToArray());
        ClientHelper.SendRequest(this, GameRequestType.GetAllRewardByUniqueID, new object[] { uids });
    }
    #endregion
}
