/*
 * Drives a friend-list panel: it fills a LoopGrid with sorted friend rows, shows the player's own
 * code and counters, and runs the friend-point chest progress bar, all read from
 * LocalCache.Gamer.SocialData. RenewFriendList is the main rebuild path. It builds display rows,
 * sorts them by the current mode, pushes them to the grid, wires row callbacks and then refreshes
 * labels and the chest. Button and row clicks turn into ClientHelper requests or into calls on the
 * SocialWindowController, which must be set through SetController before any path that uses it
 * runs. Toggling delete mode rebuilds the list so rows pick up the new status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FriendListContent : MonoBehaviour
{
    /// <summary>
    /// Set only in RenewMyData; it stays 0 until that has run, so the friend count label shows 0
    /// until then.
    /// </summary>
    private int maxNumber;
    public GameObject goDesic;
    public UILabel txtReceived;
    public UILabel txtFriendPoint;
    public UILabel txtReward;

    public UISlider barFriedndPoint;
    public ButtonBase btnReward;
    public ButtonBase btnReceive;

    public UILabel MyCodeLabel;
    public UILabel MyFriendNumLabel;
    public UILabel MyFriendMaxNumLabel;

    public Destiny.Game.LoopGrid GridOuter;
    public UIScrollView mScroller;

    public ButtonBase DeleteBtn;
    public ButtonBase BackBtn;

    public UILabel txtGiftNum;
    public UILabel txtGiftMaxNum;
    public GameObject BtnAutoSendGift;
    public GameObject EmptyObj;

    private SocialWindowController _socialWindowController;

    /// <summary>
    /// Holds the friend list last rendered by RenewFriendList; RenewMyData reads its count.
    /// </summary>
    List<SocialGamer> friendList = new List<SocialGamer>();
    List<FriendItem> listFriendItem = new List<FriendItem>();

    #region UI

    private bool _isDeleteMode;

    /// <summary>
    /// The setter only swaps button visibility: Back shows only in delete mode, and Delete,
    /// auto-send and receive-all show only outside it. Callers must call RenewFriendList afterwards
    /// so rows get the matching status.
    /// </summary>
    private bool IsDeleteMode
    {
        get { return _isDeleteMode; }
        set
        {
            _isDeleteMode = value;

            NGUITools.SetActive(BackBtn.gameObject, _isDeleteMode);
            NGUITools.SetActive(DeleteBtn.gameObject, !_isDeleteMode);
            NGUITools.SetActive(BtnAutoSendGift.gameObject, !_isDeleteMode);
            NGUITools.SetActive(btnReceive.gameObject, !_isDeleteMode);
        }
    }

    #endregion

    void Start()
    {
        // Plain assignment replaces any onClick handler already on these objects instead of adding
        // to it.
        UIEventListener.Get(DeleteBtn.gameObject).onClick = OnDeleteClick;
        UIEventListener.Get(BackBtn.gameObject).onClick = OnBackClick;
        UIEventListener.Get(BtnAutoSendGift).onClick = OnAutoSendGift;

        UIEventListener.Get(btnReward.gameObject).onClick = OnFriendPointReward;
        UIEventListener.Get(btnReceive.gameObject).onClick = OnFriendPointReceive;
    }


    private void OnDestroy()
    {
    }

    /// <summary>
    /// Progress widgets are updated only while the chest has been claimed fewer times than allowed;
    /// past that limit only txtReceived shows and the bar keeps its last values.
    /// </summary>
    void SetFriendPointReward()
    {
        goDesic.SetActive(LocalCache.Gamer.SocialData.RewardFriendPointChestTimes < GlobalVar.SocialFriendPointChestRewardTimes);
        UnityHelper.SetGOActive(txtReceived, LocalCache.Gamer.SocialData.RewardFriendPointChestTimes >= GlobalVar.SocialFriendPointChestRewardTimes);
        if (LocalCache.Gamer.SocialData.RewardFriendPointChestTimes < GlobalVar.SocialFriendPointChestRewardTimes)
        {
            int point = LocalCache.Gamer.SocialData.RewardFriendPoint;

            txtFriendPoint.text = string.Format("{0}/{1}", point, GlobalVar.SocialFriendPointMax);

            // The 1f factor forces float division, e.g. 30 points of 100 gives 0.3; integer
            // division would give 0 until the bar is full.
            float barvalue = point * 1f / GlobalVar.SocialFriendPointMax;
            barFriedndPoint.value = barvalue;
            if (barvalue >= 1)
            {
                barFriedndPoint.foregroundWidget.color = new Color32(130, 200, 0, 255);
            }
            else
            {
                barFriedndPoint.foregroundWidget.color = new Color32(255, 155, 058, 255);
            }

            // At or above the max the chest takes its second sprite and plays the "ChestJump_In"
            // animation; below it, e.g. at 30/100, it stays on the idle sprite and state.
            btnReward.SetSprite(point >= GlobalVar.SocialFriendPointMax ? "icon_chest2" : "icon_chest");
            UnityHelper.SetGOActive(txtReward, point >= GlobalVar.SocialFriendPointMax);

            //ＵＩボタンアニメーション
            Animator chestAnimator = btnReward.GetComponent<Animator>();
            if (chestAnimator)
            {
                chestAnimator.Play(point < GlobalVar.SocialFriendPointMax ? "ChestJump_Idle" : "ChestJump_In");
            }
        }
    }

    /// <summary>
    /// Asks every row currently in the grid to refresh its next-fight time.
    /// </summary>
    private void renewNextFighting()
    {
        var listItem = GridOuter.GetItemList<FriendItem>();
        for (int i = 0, max = listItem.Count; i < max; i++)
        {
            var item = listItem.Get(i);
            item.RenewNextFightTime();
        }
    }

    #region Controller

    public void SetController(SocialWindowController controller)
    {
        this._socialWindowController = controller;
    }

    #endregion

    #region View

    /// <summary>
    /// Counts are capped for display: 52 friends with a maximum of 50 shows "50/50". The gift
    /// counter is the size of SendGiftList.
    /// </summary>
    public void RenewMyData()
    {
        maxNumber = GlobalVar.MaxFriendNumber;

        MyCodeLabel.text = LocalCache.Gamer.UniqueCode;
        MyFriendNumLabel.text = Math.Min(maxNumber, friendList.Count).ToString();
        MyFriendMaxNumLabel.text = "/" + maxNumber;

        txtGiftNum.text = LocalCache.Gamer.SocialData.SendGiftList.Count.ToString();
        txtGiftMaxNum.text = "/" + GlobalVar.MaxSocialGiftSendTimes;
    }

    public void RenewFriendList()
    {
        List<SocialGamer> list = LocalCache.Gamer.SocialData.FriendList;
        List<Guid> giftList = LocalCache.Gamer.SocialData.SendGiftList;

        // A null cache means the list has not been loaded yet, so it asks the controller to query
        // and stops without touching the grid or labels.
        if (list == null)
        {
            _socialWindowController.QueryFriend();
            return;
        }

        // The third argument is true only when the friend's GamerID is not yet in SendGiftList.
        List<SocialGamer_UI> listSocialGamer_UI = list.Select(d => new SocialGamer_UI(d, IsDeleteMode ? SocialGamerStatus.Delete : SocialGamerStatus.Friend, !giftList.Has(id => id == d.GamerID))).ToList();

        // Delete mode puts offline friends first and then those with the lowest LogoutTimes.
        // Normal mode puts online friends first and then the highest LogoutTimes. Level and
        // Fighting break ties, both descending, in either mode.
        if (IsDeleteMode)
        {
            listSocialGamer_UI = (from t in listSocialGamer_UI orderby t.Gamer.IsOnline, t.Gamer.LogoutTimes, t.Gamer.Level descending, t.Gamer.Fighting descending select t).ToList();
        }
        else
        {
            listSocialGamer_UI = (from t in listSocialGamer_UI orderby t.Gamer.IsOnline descending, t.Gamer.LogoutTimes descending, t.Gamer.Level descending, t.Gamer.Fighting descending select t).ToList();
        }

        GridOuter.UpdateListItem(listSocialGamer_UI);

        // Callbacks are reassigned to every grid row after each update so rows created or reused
        // by the grid all route clicks here.
        var listItem = GridOuter.GetItemList<FriendItem>();
        for (int i = 0, max = listItem.Count; i < max; i++)
        {
            var item = listItem.Get(i);
            item.OnSendGiftClick = OnItemSendGiftClick;
            item.OnDeleteClick = OnItemDeleteFriendClick;
            item.OnHeadClick = OnItemHeadClick;
            item.OnChallengeClick = OnChallengeClick;
            item.OnAcceptGiftHandler = OnAcceptGiftHandler;
        }
        mScroller.ResetPosition();
        // The raw cache list is stored, not the sorted rows.
        friendList = list;

        MyFriendNumLabel.text = Math.Min(maxNumber, friendList.Count).ToString();
        MyFriendMaxNumLabel.text = "/" + maxNumber;

        // Despite its name, isEmpty is true when rows exist, so EmptyObj is scaled to one only
        // when there are no friends and to zero otherwise.
        var isEmpty = listSocialGamer_UI.Count > 0;
        EmptyObj.transform.localScale = !isEmpty ?Vector3.one : Vector3.zero;

        SetFriendPointReward();
    }

    /// <summary>
    /// Refreshes only rows whose GamerID string matches, in place, without re-sorting. A row is
    /// skipped when the friend is no longer in the cached FriendList.
    /// </summary>
    public void RenewFriendList(string gamerID)
    {
        List<FriendItem> listItem = GridOuter.GetItemList<FriendItem>();
        var giftList = LocalCache.Gamer.SocialData.SendGiftList;

        for (int i = 0, max = listItem.Count; i < max; i++)
        {
            FriendItem item = listItem.Get(i);
            if (item.GamerID == gamerID)
            {
                var socialGamer = LocalCache.Gamer.SocialData.FriendList.Find(f => f.GamerID.ToString() == gamerID);
                if (socialGamer == null) continue;
                var socialGamer_UI = new SocialGamer_UI(socialGamer, IsDeleteMode ? SocialGamerStatus.Delete : SocialGamerStatus.Friend, !giftList.Has(id => id.ToString() == gamerID));

                item.SetData(socialGamer_UI);
            }
        }
    }

    /// <summary>
    /// Rebuilds and re-sorts from the cache the same way RenewFriendList does, but hands the rows
    /// to GridOuter.RenewData. Row callbacks are not rewired here.
    /// </summary>
    public void RemoveFriend(string gamerID)
    {
        List<SocialGamer> list = LocalCache.Gamer.SocialData.FriendList;
        List<Guid> giftList = LocalCache.Gamer.SocialData.SendGiftList;
        List<SocialGamer_UI> listSocialGamer_UI = list.Select(d => new SocialGamer_UI(d, IsDeleteMode ? SocialGamerStatus.Delete : SocialGamerStatus.Friend, !giftList.Has(id => id == d.GamerID))).ToList();

        if (IsDeleteMode)
        {
            listSocialGamer_UI = (from t in listSocialGamer_UI orderby t.Gamer.IsOnline, t.Gamer.LogoutTimes, t.Gamer.Level descending, t.Gamer.Fighting descending select t).ToList();
        }
        else
        {
            listSocialGamer_UI = (from t in listSocialGamer_UI orderby t.Gamer.IsOnline descending, t.Gamer.LogoutTimes descending, t.Gamer.Level descending, t.Gamer.Fighting descending select t).ToList();
        }

        GridOuter.RenewData(listSocialGamer_UI);

        // Scrolling is reset only when fewer than six rows remain.
        if (listSocialGamer_UI.Count < 6)
            mScroller.ResetPosition();
    }

    #region Tab

    /// <summary>
    /// Fetches or creates the row at index from the listFriendItem pool under GridOuter and
    /// attaches the same five handlers that RenewFriendList sets.
    /// </summary>
    FriendItem _getFirendItem(int index)
    {
        FriendItem ctx = UnityHelper.CreateComponent(listFriendItem, index, "UI/Components/Social/FriendItem", GridOuter.transform);
        ctx.OnSendGiftClick = OnItemSendGiftClick;
        ctx.OnDeleteClick = OnItemDeleteFriendClick;
        ctx.OnHeadClick = OnItemHeadClick;
        ctx.OnChallengeClick = OnChallengeClick;
        ctx.OnAcceptGiftHandler = OnAcceptGiftHandler;
        return ctx;
    }

    void OnAcceptGiftHandler(SocialGamer socialGamer)
    {
        ClientHelper.SendRequest(this, GameRequestType.AcceptFriendPoint, socialGamer.GamerID);
    }

    void OnFriendPointReceive(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.AcceptAllFriendPoint);

    }

    /// <summary>
    /// With enough points the chest-open request is sent. Otherwise the reward preview panel is
    /// shown, which is created on first access.
    /// </summary>
    void OnFriendPointReward(GameObject go)
    {
        int point = LocalCache.Gamer.SocialData.RewardFriendPoint;
        if (point >= GlobalVar.SocialFriendPointMax)
        {
            ClientHelper.SendRequest(this, GameRequestType.OpenFriendPointChest);
        }
        else
        {
            UnityHelper.SetGOActive(FriendPackageCtx, true);
        }
    }

    #endregion

    #endregion

    #region Event

    void OnDeleteClick(GameObject go)
    {
        IsDeleteMode = true;
        RenewFriendList();
    }

    void OnBackClick(GameObject go)
    {
        IsDeleteMode = false;
        RenewFriendList();
    }

    void OnAutoSendGift(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.SendAllFriendPoint);
    }

    void OnItemSendGiftClick(SocialGamer socialGamer)
    {
        ClientHelper.SendRequest(this, GameRequestType.SendFriendPoint, socialGamer.GamerID);
    }

    void OnItemDeleteFriendClick(SocialGamer socialGamer)
    {
        _socialWindowController.RemoveFriend(socialGamer.GamerID.ToString());
    }

    void OnItemHeadClick(SocialGamer socialGamer)
    {
        _socialWindowController.OpenFriendDetailContent(socialGamer);
    }

    void OnChallengeClick(SocialGamer socialGamer)
    {
        GameObject comp = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_Challenge");
        ConfirmContent_Challenge cpn = comp.GetComponent<ConfirmContent_Challenge>();
        cpn.SetData(socialGamer.GamerID.ToString(), socialGamer.GamerName);
        // On confirm, the text typed in MyWord is sent as the invite message, or its defaultText
        // when the field is empty.
        Confirm.Show(TranslationHelper.Translate("Msg_FriendChallenge"), cpn, () =>
            {
                string msg = !string.IsNullOrEmpty(cpn.MyWord.value) ? cpn.MyWord.value : cpn.MyWord.defaultText;
                _socialWindowController.PvPFriend(socialGamer.GamerID.ToString(), msg);
            }, null, TranslationHelper.Translate("Msg_SendInvite"), string.Empty);
    }

    #endregion

    #region Friend Point Reward Ctx

    FriendPackageContent _friendPackageContent;

    /// <summary>
    /// Lazily creates the reward preview panel under this transform on first access and returns the
    /// same instance afterwards.
    /// </summary>
    FriendPackageContent FriendPackageCtx
    {
        get
        {
            if (_friendPackageContent == null)
            {
                _friendPackageContent = UnityHelper.CreateContent<FriendPackageContent>(this, "UI/Components/Social/FriendPackageContent", transform);
            }
            return _friendPackageContent;
        }
    }
    #endregion
}
