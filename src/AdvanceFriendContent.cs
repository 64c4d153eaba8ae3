/*
 * Shows recommended players from LocalCache.AdvanceFriendList as FriendItem rows under
 * FriendListRoot and passes row clicks on to the social window controller. RenewList takes entries
 * out of the cache and wraps each one as a Search-status view model. It then hands them to
 * list_friend.ReShow, which builds the rows through _getFriendItem. SetController must be called
 * before any row is clicked, because both click handlers call into the stored controller.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Linq;

public class AdvanceFriendContent : MonoBehaviour
{
    public Transform FriendListRoot;

    private SocialWindowController _socialWindowController;
    /// <summary>
    /// Rows are reused by index between refreshes, through UnityHelper.GetOrCreateNewComponent in
    /// _getFriendItem.
    /// </summary>
    private List<FriendItem> list_friend = new List<FriendItem>();

    private void Awake()
    {

    }

    /// <summary>
    /// 控制器处理
    /// </summary>
    public void SetController(SocialWindowController controller)
    {
        _socialWindowController = controller;
    }

    public void RenewList()
    {
        List<SocialGamer> search_list = LocalCache.AdvanceFriendList;
        // At most one entry is shown per refresh. With 3 cached players, Take(1) yields the first
        // one; with 0, the empty list itself passes through and nothing is shown.
        int take = 1;
        var take_search_list = search_list.Count < take ? search_list : search_list.Take(take);

        var list_ui = new List<SocialGamer_UI>();
        foreach (var v in take_search_list)
        {
            // Each shown player is removed from the cache, so the next RenewList shows the
            // following entry instead.
            LocalCache.AdvanceFriendList.Remove(v);
            // The apply button is enabled only for players who have not yet been sent an
            // application.
            list_ui.Add(new SocialGamer_UI(v, SocialGamerStatus.Search, !v.HasSendApply));
        }
        list_friend.ReShow(list_ui, _getFriendItem);
    }

    /// <summary>
    /// Row factory for ReShow. When there is no row at index, it loads the FriendItem prefab,
    /// parents it under FriendListRoot with unit scale and zero offset, and wires the apply and
    /// head callbacks to this content.
    /// </summary>
    private FriendItem _getFriendItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_friend, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/FriendItem");
            go.transform.parent = FriendListRoot;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            FriendItem RetsultComponent = go.GetComponent<FriendItem>();
            RetsultComponent.OnApplyClick = OnItemApplyClick;
            RetsultComponent.OnHeadClick = OnItemHeadClick;
            return RetsultComponent;
        });

        return item;
    }

    void OnItemApplyClick(SocialGamer socialGamer)
    {
        _socialWindowController.AddFriend(socialGamer.GamerID.ToString());
    }

    void OnItemHeadClick(SocialGamer socialGamer)
    {
        _socialWindowController.OpenFriendDetailContent(socialGamer);
    }

}
