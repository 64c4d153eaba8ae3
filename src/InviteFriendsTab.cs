/*
 * Shows the player's invite code and link, the one-time reward for entering someone else's code,
 * and a list of rewards tied to invited friends leveling up. RenewData sends a share-data query,
 * fills the labels from the local cache, then rebuilds both reward sections. While the tab is
 * enabled it is bound to the notifier, so its Observer methods can redo parts of that work when
 * share-code or reward events arrive. listCacheItem holds the reward rows: ReShow reuses them or
 * creates new ones through _getItem, and renewRewardItemStatus walks the same list.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;


	public class InviteFriendsTab : MonoBehaviour
	{
	    public UILabel txtMyCode;
	    public UILabel txtLink;
	    public ButtonBase btnCopyCode;
	    public ButtonBase btnCopyLink;
	    public GameObject inputCodeItemObj;
	    public ItemIcon inviteItemIcon;
	    public UIInput inputCodeLabel;
	    public ButtonBase btnGetInviteReward;

	    public UIGrid gridRewardOuter;
	    /// <summary>
	    /// Reward rows kept across refreshes so ReShow can reuse them instead of creating new ones
	    /// each time.
	    /// </summary>
	    private List<InviteFriendsItem> listCacheItem = new List<InviteFriendsItem>();

	    // Use this for initialization
	    void Start()
	    {
	        UIEventListener.Get(btnCopyCode.gameObject).onClick = onCopyCodeClick;
	        UIEventListener.Get(btnCopyLink.gameObject).onClick = onCopyLinkClick;
	        UIEventListener.Get(btnGetInviteReward.gameObject).onClick = onGetInviteRewardClick;
	    }

	    void OnEnable()
	    {
	        // Binds this tab so its Observer-attributed methods can be called. OnDisable unbinds
	        // it, so a hidden tab does not react to events.
	        ClientNotifier.GetInstance().Bind(this);
	        gridRewardOuter.Reposition();
	    }

	    void OnDisable()
	    {
	        ClientNotifier.GetInstance().Unbind(this);
	    }

	    public void RenewData()
	    {
	        // The reply to this request is not read here; the labels below are filled at once from
	        // LocalCache.
	        ClientHelper.SendRequest(this, GameRequestType.QueryMyShareData);
	        // The link is the global prefix followed directly by the cached invite code.
	        txtLink.text = GlobalVar.InviteLink + LocalCache.Gamer.InviteCode;

	        renewMineCode();
	        renewShareReward();
	        renewInviteRewardList();
	    }

	    private void renewMineCode()
	    {
	        txtMyCode.text = LocalCache.Gamer.InviteCode;
	    }

	    private void renewShareReward()
	    {
	        // Only the first source of type ShareCodeBind is used; any others are ignored.
	        RewardSource rewardSource = SourceCache<RewardSource>.GetSourceList().FirstOrDefault(r => r.Type == RewardType.ShareCodeBind);
	        // A missing source counts as already claimed. The input row is then hidden and
	        // rewardSource is never read while null.
	        bool isRewardGetted = rewardSource == null || RewardHelper.IsRewardGetted(rewardSource.RewardID);
	        UnityHelper.SetGOActive(inputCodeItemObj, !isRewardGetted);
	        if (!isRewardGetted)
	        {
	            // Items take priority over values. If both lists are empty, the icon keeps
	            // whatever data it last had.
	            if (rewardSource.RewardItemList.Count > 0)
	            {
	                Item item = rewardSource.RewardItemList.FirstOrDefault();
	                inviteItemIcon.SetData(item);
	                inviteItemIcon.ShowTip = true;
	                inviteItemIcon.NeedNum = true;
	            }
	            else if (rewardSource.RewardValueList.Count > 0)
	            {
	                GameValue gameValue = rewardSource.RewardValueList.FirstOrDefault();
	                inviteItemIcon.SetGameValue(gameValue);
	                inviteItemIcon.ShowTip = true;
	                inviteItemIcon.NeedNum = true;
	            }
	        }
	        gridRewardOuter.Reposition();
	    }

	    private void renewInviteRewardList()
	    {
	        // Sources with a negative SourceVersion are left out of the list.
	        List<RewardSource> rewardSources = SourceCache<RewardSource>.GetSourceList().Where(r => r.SourceVersion >= 0 && r.Type == RewardType.ShareCodeBuddyLevelUp).ToList();
	        UnityHelper.ReShow(listCacheItem, rewardSources, _getItem);
	        gridRewardOuter.Reposition();
	    }

	    private void renewRewardItemStatus()
	    {
	        // Refreshes each existing row's status without rebuilding the list. It runs after the
	        // share query and after reward events.
	        for (int i = 0; i < listCacheItem.Count; i++)
	        {
	            listCacheItem.Get(i).RenewStatus();
	        }
	    }

	    private void onCopyCodeClick(GameObject go)
	    {
	        ShareManager.Instance.ShareInviteCode(txtMyCode.text.Trim());
	    }

	    private void onCopyLinkClick(GameObject go)
	    {
	        // Makes the same call as onCopyCodeClick, passing the trimmed text of txtMyCode.
	        ShareManager.Instance.ShareInviteCode(txtMyCode.text.Trim());
	    }

	    private void onGetInviteRewardClick(GameObject go)
	    {
	        // Empty input shows a translated message and sends nothing. Whitespace-only input
	        // passes this check and is sent as typed.
	        if (string.IsNullOrEmpty(inputCodeLabel.value))
	        {
	            UIManager.ShowMessage(this, TranslationHelper.Translate("GameExceptionType_ShareCodeIsNull"), false);
	            return;
	        }
	        ClientHelper.SendRequest(this, GameRequestType.BindShareCode, inputCodeLabel.value);
	    }

	    #region Observer

	    [Observer(GameLogType.SocialShareCodeQuery)]
	    public void OnSocialShareCodeQuery(GameEvent evt)
	    {
	        renewMineCode();
	        renewRewardItemStatus();
	    }

	    [Observer(GameLogType.RewardAdd)]
	    [Observer(GameLogType.RewardHistoryAdd)]
	    [Observer(GameLogType.RewardGet)]
	    [Observer(GameLogType.RewardRemove)]
	    public void OnRewardRenew(GameEvent evt)
	    {
	        renewShareReward();
	        renewInviteRewardList();
	        renewRewardItemStatus();
	    }

	    #endregion

	    private InviteFriendsItem _getItem(int index)
	    {
	        // Returns the row at this index, creating it from the prefab under gridRewardOuter's
	        // transform if the cache has none there.
	        return UnityHelper.CreateComponent(listCacheItem, index, "UI/Components/Activity/Components/InviteFriendsItem", gridRewardOuter.transform);
	    }
	}
