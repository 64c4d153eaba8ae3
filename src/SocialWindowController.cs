/*
 * Drives the social window, which has a friend list, a search panel, an apply list and a gamer
 * detail panel. The search, apply and detail panels are created from prefabs the first time their
 * property is read, placed under UIRootTransform and wired back to this controller. Request
 * methods only send a request through ClientHelper. The screen changes in the Observer-tagged
 * handlers, which run once Start has bound this object to ClientNotifier; they redraw from
 * LocalCache. Handlers check the backing fields so that an event never instantiates a panel the
 * player has not opened.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
public class SocialWindowController : WindowBase
{
    public Transform TabOuter;
    public Transform UIRootTransform;
    public GameObject NewApplyObj;
    public UILabel ApplyNum;
    public GameObject goAcceptGift;
    public UILabel txtGiftNum;
    public FriendListContent FriendListContent;

    #region 脚本工具生成的代码
    /// <summary>
    /// Stays null until the ApplyListContent property is first read; event handlers test this field
    /// to skip refreshing a panel that does not exist yet.
    /// </summary>
    private ApplyListContent _applyListContent;

    /// <summary>
    /// On first read, loads the prefab, parents it at the local origin with unit scale, links it to
    /// this controller and adds it to the toggled objects of tab child 2. This makes it show and
    /// hide with that tab, which matches case 2 in OnTabButtonClick.
    /// </summary>
    public ApplyListContent ApplyListContent
    {
        get
        {
            if (_applyListContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ApplyListContent");
                go.transform.parent = UIRootTransform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = Vector3.one;
                _applyListContent = go.GetComponent<ApplyListContent>();
                _applyListContent.SetController(this);
                UIToggledObjects toggle2 = TabOuter.GetChild(2).GetComponent<UIToggledObjects>();
                toggle2.activate.Add(go);
            }
            return _applyListContent;
        }
    }


    private SocialGamerDetailContent _socialGamerDetailContent;

    /// <summary>
    /// Created the same way, but not attached to any tab; OpenFriendDetailContent activates it
    /// explicitly.
    /// </summary>
    public SocialGamerDetailContent SocialGamerDetailContent
    {
        get
        {
            if (_socialGamerDetailContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/SocialGamerDetailContent");
                go.transform.parent = UIRootTransform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = Vector3.one;
                _socialGamerDetailContent = go.GetComponent<SocialGamerDetailContent>();
                _socialGamerDetailContent.SetController(this);
            }
            return _socialGamerDetailContent;
        }
    }


    private SearchFriendContent _searchFriendContent;

    /// <summary>
    /// Attached to the toggled objects of tab child 1, which matches case 1 in OnTabButtonClick.
    /// </summary>
    public SearchFriendContent SearchFriendContent
    {
        get
        {
            if (_searchFriendContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/SearchFriendContent");
                go.transform.parent = UIRootTransform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = Vector3.one;
                _searchFriendContent = go.GetComponent<SearchFriendContent>();
                _searchFriendContent.SetController(this);
                UIToggledObjects toggle1 = TabOuter.GetChild(1).GetComponent<UIToggledObjects>();
                toggle1.activate.Add(go);
            }
            return _searchFriendContent;
        }
    }

    #endregion

    #region event handler
    /// <summary>
    /// Binding here is what routes events to the Observer methods below; OnDestroy unbinds. Every
    /// TabOuter child gets the same click handler, which reads a TabButtonBase from the clicked
    /// object.
    /// </summary>
    void Start()
    {
        ClientNotifier.GetInstance().Bind<SocialWindowController>(this);

        this.OnReturn = OnReturnClick;

        for (var i = 0; i < TabOuter.childCount; i++)
        {
            var child = TabOuter.GetChild(i).gameObject;
                UIEventListener.Get(child).onClick = OnTabButtonClick;
        }
    }

    /// <summary>
    /// 退出销毁时调用
    /// </summary>
    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<SocialWindowController>(this);
    }

    /// <summary>
    /// FriendListContent gets its controller first, because both branches below may refresh it.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars)
    {
        this.FriendListContent.SetController(this);        

        // 如果超出缓存时间
        if (LocalCache.NextSocialQueryDate < TimeHelper.Now)
        {
            LocalCache.SocialGamerHeroTable = new Dictionary<string, List<HeroDisplay>>();
            LocalCache.SocialGamerSloganTable = new Dictionary<string, string>();
            LocalCache.Gamer.SocialData.FriendList.Clear();
            LocalCache.Gamer.SocialData.HasData = false;
        }


        // 如果没有数据则请求数据
        if (!LocalCache.Gamer.SocialData.HasData)
        {
            QueryFriend();
        }
        else
        {
            // Cached path: performs the same four refreshes that OnFriendQuery performs after a
            // fresh query.
            this.FriendListContent.RenewFriendList();
            this.FriendListContent.RenewMyData();
            this.RenewNewApply();
            this.RenewAcceptGift();
        }

        yield return 0;
    }

    /// <summary>
    /// The advance list reply is shown by OnAdvanceFriendQuery only if the search panel has already
    /// been created.
    /// </summary>
    public override void Initialize(params object[] vars)
    {
        this.QueryAdvanceFriend();
    }
    /// <summary>
    /// The detail panel is filled and shown at once. Heroes and slogan come from caches keyed by
    /// the gamer ID string, and a server query is sent only when the cached hero list is null; the
    /// slogan alone does not trigger one.
    /// </summary>
    public void OpenFriendDetailContent(SocialGamer socialGamer)
    {
        bool addable = SocialHelper.CanAddFriend(socialGamer.GamerID.ToString());

        SocialGamerDetailContent.RenewData(socialGamer, addable);
        NGUITools.SetActive(SocialGamerDetailContent.gameObject, true);
        var targetID = socialGamer.GamerID.ToString();
        var heroList = CollectionHelper.Get(LocalCache.SocialGamerHeroTable, targetID);
        var slogan = CollectionHelper.Get(LocalCache.SocialGamerSloganTable, targetID);
        if (heroList == null)
        {
            this.QuerySocialGamerDetail(socialGamer.GamerID.ToString());
        }
        else
        {
            SocialGamerDetailContent.RenewHeroListAndSlogan(targetID, heroList, slogan);
        }
    }
    /// <summary>
    /// Counts gifts in GiftList that are not in AcceptGiftList, but only while today's chest reward
    /// count is below the limit. For example, GiftList {a,b,c} with AcceptGiftList {b} gives 2 and
    /// the label "2". The icon also shows with zero gifts once RewardFriendPoint reaches
    /// SocialFriendPointMax. At the limit the icon hides and the label is left as it was.
    /// </summary>
    void RenewAcceptGift()
    {
        var socialData = LocalCache.Gamer.SocialData;
        var giftNum = 0;
        // 如果没有达到每日赠送次数
        if (socialData.RewardFriendPointChestTimes < GlobalVar.SocialFriendPointChestRewardTimes)
        {
            var giftList = socialData.GiftList;
            var acceptList = socialData.AcceptGiftList;
            for (var i = 0; i < giftList.Count; i++)
            {
                var gift = giftList[i];
                if (!acceptList.Contains(gift))
                {
                    giftNum++;
                }
            }
            this.txtGiftNum.text = giftNum > 0 ? giftNum.ToString() : string.Empty;
            goAcceptGift.SetActive(giftNum > 0 || (socialData.RewardFriendPoint >= GlobalVar.SocialFriendPointMax));
        }
        else
        {
            goAcceptGift.SetActive(false);
        }


    }
    /// <summary>
    /// The label always shows the count, including "0"; the badge object is visible only when at
    /// least one application is pending.
    /// </summary>
    public void RenewNewApply()
    {
        this.ApplyNum.text = LocalCache.Gamer.SocialData.FriendApplyList.Count.ToString();
        NGUITools.SetActive(NewApplyObj.gameObject, LocalCache.Gamer.SocialData.FriendApplyList.Count > 0);
    }
    #endregion

    #region QueryFriend
    /// <summary>
    /// 获取孕育者数据
    /// </summary>
    public void QueryFriend()
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendQuery);
    }
    /// <summary>
    /// 申请好友
    /// </summary>
    /// <param name="targetID"></param>
    public void AddFriend(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendAdd, targetID);
    }
    /// <summary>
    /// 同意好友申请
    /// </summary>
    /// <param name="targetID"></param>
    public void AcceptFriend(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendAccept, targetID);
    }
    /// <summary>
    /// 拒绝好友申请
    /// </summary>
    /// <param name="targetID"></param>
    public void DeclineFriend(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendDecline, targetID);
    }
    /// <summary>
    /// 删除或取消
    /// </summary>
    /// <param name="targetID"></param>
    public void RemoveFriend(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendRemove, targetID);
    }
    /// <summary>
    /// 赠送好友
    /// </summary>
    /// <param name="targetID"></param>
    public void SendGift(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialSendGift, targetID);
    }
    /// <summary>
    /// 请求高级好友列表
    /// </summary>
    public void QueryAdvanceFriend()
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialAdvanceFriendQuery);
    }
    public void QuerySocialGamerDetail(string targetID)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialQueryFriendHero, targetID);
    }


    public void SearchFriend(string targetCode)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendSearch, targetCode);
    }

    public void PvPFriend(string friendID, string myWord)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendFight, friendID, myWord);
    }

    public void CancelFight()
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendCancelFight);
    }

    /// <summary>
    /// Only shows a translated notice; targetID is not sent anywhere.
    /// </summary>
    public void FriendSendMessage(string targetID)
    {
        UIManager.ShowTransMessage(this, "Msg_SendFrientMessage");
    }

    #endregion

    #region OnSocialFriendPointSend    
    /// <summary>
    /// 领取
    /// </summary>
    /// <param name="e"></param>
    [Observer(GameLogType.SocialFriendPointChestReward)]
    [Observer(GameLogType.SocialFriendPointSend)]
    [Observer(GameLogType.SocialAcceptFriendPoint)]
    public void OnSocialFriendPointSend(GameEvent e)
    {
        this.FriendListContent.RenewFriendList();
        RenewAcceptGift();
    }
    #endregion

    #region OnFriendQuery
    /// <summary>
    /// 有玩家数据返回
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendListQuery)]
    public void OnFriendQuery(GameEvent evt)
    {

        this.FriendListContent.RenewFriendList();
        this.FriendListContent.RenewMyData();
        RenewNewApply();
        RenewAcceptGift();
    }
    #endregion

    #region OnFriendAdd
    /// <summary>
    /// 发送好友申请
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendAdd)]
    public void OnFriendAdd(GameEvent evt)
    {
        var isApply = (bool)evt.getArgs()[0];
        if (isApply)
        {
            var targetID = (string)evt.getArgs()[1];
            var canFight = (bool)evt.getArgs()[2];
            if (_searchFriendContent != null)
            {
                _searchFriendContent.RenewApplyStatus(targetID);
            }


        }
        else
        {
            //玩家申请片友。。。
            if (_applyListContent != null)
            {
                this.ApplyListContent.RenewApplyList();
            }
            RenewNewApply();
        }

    }
    #endregion

    #region OnFriendAccept
    /// <summary>
    /// 接受好友申请
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendAccept)]
    public void OnFriendAccept(GameEvent evt)
    {
        var isSelf = (bool)evt.getArgs()[0];
        if (isSelf)
        {
            if (_applyListContent != null)
            {
                this.ApplyListContent.RenewApplyList();
            }
        }
        else
        {
            var target = evt.GetObj<SocialGamer>(1);
            if (_applyListContent != null && this._applyListContent.HasApply(target.GamerID.ToString()))
            {
                this.ApplyListContent.RenewApplyList();
            }
        }
        this.FriendListContent.RenewFriendList();
        this.FriendListContent.RenewMyData();
        RenewNewApply();
    }
    #endregion

    #region OnFriendDecline
    /// <summary>
    /// 拒绝好友申请
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendDecline)]
    public void OnFriendDecline(GameEvent evt)
    {
        var isSelf = (bool)evt.getArgs()[0];
        var targetID = evt.GetString(1);
        if (isSelf)
        {
            if (_applyListContent != null)
            {
                this.ApplyListContent.RenewApplyList();
            }
            RenewNewApply();
        }
        else
        {
            if (_applyListContent != null && this._applyListContent.HasApply(targetID))
            {
                this.ApplyListContent.RenewApplyList();
            }
        }

    }
    #endregion

    #region OnFriendRemove
    /// <summary>
    /// 删除删除好友
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendRemove)]
    public void OnFriendRemove(GameEvent evt)
    {
        var targetID = evt.GetString(0);
        this.FriendListContent.RenewMyData();
        this.FriendListContent.RemoveFriend(targetID);
        RenewAcceptGift();
    }
    #endregion

    #region OnSocialGiftSend
    /// <summary>
    /// 赠送好友精力
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialGiftSend)]
    public void OnSocialGiftSend(GameEvent evt)
    {
        // Shows a confirmation message, then redraws the friend list and own data.
        UIManager.ShowTransMessage(this, "Msg_SendGiftSuccess");
        this.FriendListContent.RenewFriendList();
        this.FriendListContent.RenewMyData();
    }
    #endregion

    #region OnAdvanceFriendQuery
    /// <summary>
    /// 请求高级好友列表
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialAdvanceFriendQuery)]
    public void OnAdvanceFriendQuery(GameEvent evt)
    {
        // The property is read only after the field check, so it never creates the panel here.
        if (_searchFriendContent != null)
        {
            this.SearchFriendContent.ShowAdvanceFriendList(true);
        }
    }
    #endregion

    #region OnSocialFriendSearch
    /// <summary>
    /// 搜索好友
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendSearch)]
    public void OnSocialFriendSearch(GameEvent evt)
    {
        // Argument 0 must be a List of SocialGamer; the cast throws for any other type.
        var list = (List<SocialGamer>)evt.getArgs()[0];
        if (_searchFriendContent != null)
        {
            this.SearchFriendContent.RenewSearchResult(list, true);
        }
    }
    #endregion
    #region OnSocialFightFriend
    /// <summary>
    /// 好友切磋
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFightFriendSend)]
    public void OnFriendFightSend(GameEvent evt)
    {
        // Opens a 30-second waiting dialog. The tick callback runs with interval itv = 1 and
        // lowers the captured counter each time, writing whole seconds, so the first tick shows
        // "29s". The last callback passed sends CancelFight. The friend list is then redrawn for
        // the target alone.
        var targetID = evt.GetString(0);
        var nickName = evt.GetString(1);
        float time = 30;
        float counter = time,itv = 1;
        var win = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_Wait");
        var cpn = win.GetComponent<ConfirmContent_Wait>();
        cpn.SetData(targetID, nickName, time);

        CountdownConfirm.Show(string.Empty + TranslationHelper.Translate("Msg_YYZ")+string.Empty, cpn, cpn.Bar, time, string.Empty, ()=> {
            counter -= itv;
            cpn.Bar.Label.text = ((int)counter)+"s";
        }, null, ()=> {
            this.CancelFight();
        }, itv);
        this.FriendListContent.RenewFriendList(targetID);
    }
    #endregion

    #region OnSocialFriendAcceptAll
    /// <summary>
    /// 一键全部同意
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendAcceptAll)]
    public void OnFriendAcceptAll(GameEvent evt)
    {
        // Accepting everyone changes both the apply list and the friend list, so both are
        // refreshed, along with own data and the badge.
        if (_applyListContent != null)
        {
            this.ApplyListContent.RenewApplyList();
        }
        this.FriendListContent.RenewFriendList();
        this.FriendListContent.RenewMyData();
        this.RenewNewApply();
    }
    #endregion

    #region OnSocialFriendAlreadyAccept
    [Observer(GameLogType.SocialFriendAlreadyAccept)]
    public void OnFriendAlreadyAccept(GameEvent evt)
    {
        var friendID = evt.GetString(0);
        // Refreshes an existing apply list and the badge; the friend ID read from the event is not
        // used further.
        if (_applyListContent != null)
        {
            this.ApplyListContent.RenewApplyList();
        }
        this.RenewNewApply();
    }
    #endregion

    #region OnClearAllApply
    [Observer(GameLogType.SocialApplyClear)]
    public void OnClearAllApply(GameEvent evt)
    {
        // After all applications are cleared, redraws an existing apply list and the badge.
        if (_applyListContent != null)
        {
            this.ApplyListContent.RenewApplyList();
        }
        RenewNewApply();
    }
    #endregion
    public void OnReturnClick(GameObject go)
    {
        WindowManager.CloseWindow(this.windowType);
    }

    private void OnTabButtonClick(GameObject go)
    {
        // Cases 1 and 2 read the panel properties, so the first click on those tabs creates the
        // panel and registers it with that tab's toggle. Tab values outside 0–2 do nothing.
        var btn = go.GetComponent<TabButtonBase>();
        switch (btn.Value)
        {
            case 0:
                this.FriendListContent.RenewMyData();
                this.FriendListContent.RenewFriendList();
                this.RenewNewApply();
                break;
            case 1:
                this.SearchFriendContent.Reset();
                this.SearchFriendContent.ShowAdvanceFriendList(true);
                break;
            case 2:
                this.ApplyListContent.RenewApplyList();
                break;
        }
    }

}
