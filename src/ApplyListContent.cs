/*
 * Lists incoming friend applications from the gamer's social data in a LoopGrid, with Agree All
 * and Clear All buttons and a placeholder for an empty list. RenewApplyList turns every
 * FriendApplyList entry into an Apply-status view model and lets the LoopGrid build or reuse rows
 * through _createItemFunc. It then resets the scroll position and toggles the placeholder and the
 * Agree All button. Row accept, refuse and head clicks go to the SocialWindowController given to
 * SetController. The two bulk buttons send their requests directly through ClientHelper.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;
using UnityEngine;

public class ApplyListContent : MonoBehaviour
{
    public UIScrollView myScroller;
    public LoopGrid LoopGrid;
    public GameObject EmptyObj;
    public ButtonBase btnAgreeAll;
    public ButtonBase btnClearAll;

    /// <summary>
    /// 控制器
    /// </summary>
    private SocialWindowController _socialWindowController;

    private void Start()
    {
        UIEventListener.Get(btnAgreeAll.gameObject).onClick = OnAgreeAllClick;
        UIEventListener.Get(btnClearAll.gameObject).onClick = onClearAllClick;
    }

    /// <summary>
    /// 控制器处理
    /// </summary>
    public void SetController(SocialWindowController controller)
    {
        _socialWindowController = controller;
    }

    public void RenewApplyList()
    {
        List<SocialGamer> listApply = LocalCache.Gamer.SocialData.FriendApplyList;
        // Apply rows always pass EnableApply as true; FriendItem checks that flag only for Search
        // rows.
        List<SocialGamer_UI> list_ui = listApply.Select(g => new SocialGamer_UI(g, SocialGamerStatus.Apply, true)).ToList();
        LoopGrid.UpdateListItem(list_ui, _createItemFunc);
        myScroller.ResetPosition();
        var enable = list_ui.Count > 0;
        // The placeholder is hidden by scaling it to zero rather than deactivating it. With 0
        // applications it shows at full scale.
        EmptyObj.transform.localScale = enable ? Vector3.zero : Vector3.one;
        // Agree All is disabled when there is nothing to accept; Clear All is left unchanged.
        btnAgreeAll.SetButtonEnable(enable, true, false);
    }

    /// <summary>
    /// Row factory for LoopGrid. When itemList has nothing at index, it creates a FriendItem under
    /// root, wires the accept, refuse and head callbacks, and returns the row's UIWidget.
    /// </summary>
    private UIWidget _createItemFunc(int index, List<UIWidget> itemList, Transform root)
    {
        var item = UnityHelper.GetOrCreateNewComponent(itemList, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/FriendItem");
            go.transform.parent = root;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // The new row's LoopItem index is itemList.Count at creation time, so with 3 rows
            // already pooled the new one gets 3.
            go.GetComponent<Destiny.Game.LoopItem>().Index = itemList.Count;

            FriendItem RetsultComponent = go.GetComponent<FriendItem>();
            RetsultComponent.OnAcceptClick = OnItemAcceptClick;
            RetsultComponent.OnRefuseClick = OnItemRefuseClick;
            RetsultComponent.OnHeadClick = OnItemHeadClick;
            return go.GetComponent<UIWidget>();
        });

        return item;
    }

    /// <summary>
    /// Scans the LoopGrid's FriendItem rows one by one, comparing GamerID strings. It returns false
    /// when there are no rows.
    /// </summary>
    public bool HasApply(string targetID)
    {
        List<FriendItem> item_list = LoopGrid.GetItemList<FriendItem>();
        for (int i = 0, max = item_list.Count; i < max; i++)
        {
            FriendItem item = item_list[i];
            if (item.GamerID == targetID)
            {
                return true;
            }
        }
        return false;
    }

    void OnItemRefuseClick(SocialGamer socialGamer)
    {
        _socialWindowController.DeclineFriend(socialGamer.GamerID.ToString());
    }

    void OnItemAcceptClick(SocialGamer socialGamer)
    {
        _socialWindowController.AcceptFriend(socialGamer.GamerID.ToString());
    }

    void OnItemHeadClick(SocialGamer socialGamer)
    {
        _socialWindowController.OpenFriendDetailContent(socialGamer);
    }

    void OnAgreeAllClick(GameObject go)
    {
        // Bulk accept goes straight to a server request with this content as sender, without
        // passing through the controller.
        ClientHelper.SendRequest(this, GameRequestType.SocialAcceptAllFriend);
    }

    void onClearAllClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.SocialRemoveAllApply);
    }
}
