/*
 * Avatar and avatar-frame picker. Open1 caches all Avatar and Aura item sources the first time it
 * runs, opens the panel, and on later frames seeds the current avatar and aura. RenewAvatar and
 * RenewFrame split each catalogue into owned items in one grid and locked items in another.
 * Clicking an owned item changes only the local selection and the preview icon. Clicking a locked
 * one shows the FromContent panel for it. Confirm sends the avatar change, then after 0.2 seconds
 * sends the aura change and closes. The notifier binding lasts from OnEnable to OnOpenFinished, so
 * GamerAddAvatar events redraw the avatar grids during that span.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VentureChooseHead : EffectAnimator
{
    public UIGrid HeadListGrid;
    public UIGrid UngetListGrid;
    public UIGrid HeadFrameListGrid;
    public UIGrid UngetFrameListGrid;
    public ButtonBase btnConfirm;
    public GamerAvatarIcon iconPreview;

    /// <summary>
    /// Working selection; nothing is applied until confirm.
    /// </summary>
    public int CurrentHeadID;
    public int CurrentHeadFrame;

    private VentureLicenceController _controller;

    /// <summary>
    /// Avatar ids of the cached avatar item sources. They are loaded once in Open1, which must run
    /// before RenewAvatar or RenewFrame reads these lists.
    /// </summary>
    private List<int> allHeadList;
    private List<int> allFrameList;

    private List<ItemSource> allAvatarItemList;
    private List<ItemSource> allFrameItemList;

    private List<LicenceHeadItem> list_headItem = new List<LicenceHeadItem>();
    private List<LicenceHeadItem> list_ungetHeadItem = new List<LicenceHeadItem>();

    private List<LicenceHeadFrameItem> list_headFrameItem = new List<LicenceHeadFrameItem>();
    private List<LicenceHeadFrameItem> list_ungetHeadFrameItem = new List<LicenceHeadFrameItem>();

    private LicenceAvtarFromContent _fromContent;

    private bool bClickConfirm = true;

    public void SetController(VentureLicenceController controller)
    {
        _controller = controller;
    }

    void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
    }

    /// <summary>
    /// Unity coroutine: caches the catalogues, opens, waits a frame, seeds the selection, then
    /// waits one more frame.
    /// </summary>
    public System.Collections.IEnumerator Open1()
    {
        if (allHeadList == null)
        {
            allAvatarItemList = SourceCache<ItemSource>.GetSourceList().Where(i => i.Type == ItemType.Avatar).ToList();
            allHeadList = allAvatarItemList.Select(i => i.AvatarID).ToList();
        }

        if (allFrameList == null)
        {
            allFrameItemList = SourceCache<ItemSource>.GetSourceList().Where(i => i.Type == ItemType.Aura).ToList();
            allFrameList = allFrameItemList.Select(i => i.AvatarID).ToList();
        }

        Open();
        yield return 1;
        SetData(LocalCache.Gamer.Avatar);
        yield return 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_fromContent != null)
        {
            // Hides a locked-item panel left open from an earlier session each time the picker is
            // enabled again.
            UnityHelper.SetGOActive(_fromContent, false);
        }

        ClientNotifier.GetInstance().Bind(this); // [+]

    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        // Rebuilds both grid pairs after the open animation.
        RenewAvatar();
        RenewFrame();

        ClientNotifier.GetInstance().Unbind(this); // [-]
    }

    public void SetData(int avatar)
    {
        CurrentHeadID = avatar;
        // The frame always starts from the gamer's current aura; only the avatar comes from the
        // argument.
        CurrentHeadFrame = LocalCache.Gamer.AvatarAura;
        RefreshSelect();
        RenewAvatar();
        RenewFrame();
        // Preview uses the working avatar, 0 and the working frame.
        iconPreview.SetNormal(CurrentHeadID, 0, CurrentHeadFrame);

    }

    public void RenewAvatar()
    {
        //遍历自己有的头像
        List<Licence_UI> list = LocalCache.Gamer.AvatarList.Select(i =>
        {
            // Looks up each owned avatar id in the catalogue; ids with no source yield an entry
            // whose Item is null.
            return allAvatarItemList.Find(t => t.AvatarID == i);
        }).Select(t =>
        {
            Licence_UI avatarSort = new Licence_UI();
            avatarSort.Item = t;
            avatarSort.Locked = false;
            return avatarSort;
        }).ToList();

        // Drops owned ids with no catalogue entry, e.g. an owned id 42 that no Avatar item source
        // lists.
        list.RemoveAll(t => t == null || t.Item == null);

        UnityHelper.ReShow(list_headItem, list, _getHeadItem);

        // Lays the grid out again after items were added or hidden.
        HeadListGrid.Reposition();

        //遍历全部头像，去除自己有的，剩下的就是未解锁的
        List<Licence_UI> unlockList = allHeadList.Where(hid => !LocalCache.Gamer.AvatarList.Has(h => h == hid))
                                .Select(i =>
                                {
                                    return allAvatarItemList.Find(t => t.AvatarID == i);
                                }).Select(t =>
                                {
                                    Licence_UI avatarSort = new Licence_UI();
                                    avatarSort.Item = t;
                                    avatarSort.Locked = true;
                                    return avatarSort;
                                }).ToList();

        // Catalogue avatars the gamer does not own fill the second grid, marked Locked, with their
        // own click handler.
        UnityHelper.ReShow(list_ungetHeadItem, unlockList, _getUnGetHeadItem);

        UngetListGrid.Reposition();

    }

    public void RenewFrame()
    {
        // Same split as RenewAvatar, keyed by AvatarAuraList and the Aura item sources.
        List<Licence_UI> list = LocalCache.Gamer.AvatarAuraList.Select(i =>
        {
            return allFrameItemList.Find(t => t.AvatarID == i);
        }).Select(t =>
        {
            Licence_UI avatarSort = new Licence_UI();
            avatarSort.Item = t;
            avatarSort.Locked = false;
            return avatarSort;
        }).ToList();

        list.RemoveAll(t => t == null);

        UnityHelper.ReShow(list_headFrameItem, list, _getHeadFrameItem);

        HeadFrameListGrid.Reposition();

        List<Licence_UI> unlockList = allFrameList.Where(hid => !LocalCache.Gamer.AvatarAuraList.Has(h => h == hid))
                                .Select(i =>
                                {
                                    return allFrameItemList.Find(t => t.AvatarID == i);
                                }).Select(t =>
                                {
                                    Licence_UI avatarSort = new Licence_UI();
                                    avatarSort.Item = t;
                                    avatarSort.Locked = true;
                                    return avatarSort;
                                }).ToList();

        UnityHelper.ReShow(list_ungetHeadFrameItem, unlockList, _getUnGetHeadFrameItem);

        UngetFrameListGrid.Reposition();

    }

    /// <summary>
    /// Only owned avatar items are marked; locked items are never selected.
    /// </summary>
    public void RefreshSelect()
    {
        for (int i = 0; i < list_headItem.Count; i++)
        {
            LicenceHeadItem cpn = list_headItem[i];
            cpn.SetSelect(cpn.HeadID == CurrentHeadID);
        }
    }

    /// <summary>
    /// The matching frame item is flagged both selected and used; all others are cleared.
    /// </summary>
    public void RefreshFrameSelect()
    {
        for (int i = 0; i < list_headFrameItem.Count; i++)
        {
            LicenceHeadFrameItem cpn = list_headFrameItem[i];
            cpn.IsSelected = cpn.Frame == CurrentHeadFrame;
            cpn.IsUsed = cpn.Frame == CurrentHeadFrame;
        }
    }

    /// <summary>
    /// Runs only while the notifier binding from OnEnable is active.
    /// </summary>
    [Observer(GameLogType.GamerAddAvatar)]
    public void OnAvtarAdd(GameEvent evt)
    {
        RenewAvatar();
    }

    /// <summary>
    /// Updates only the local selection and preview; nothing is sent until confirm.
    /// </summary>
    private void OnHeadItemClick(LicenceHeadItem headItem)
    {
        CurrentHeadID = headItem.HeadID;
        RefreshSelect();
        iconPreview.SetNormal(CurrentHeadID, 0, CurrentHeadFrame);
    }

    private void OnHeadFrameItemClick(GameObject go)
    {
        LicenceHeadFrameItem item = go.GetComponent<LicenceHeadFrameItem>();
        CurrentHeadFrame = item.Frame;
        RefreshFrameSelect();
        iconPreview.SetNormal(CurrentHeadID, 0, CurrentHeadFrame);
    }

    /// <summary>
    /// Avatar change goes out at once; ConfirmInvoke is found by its name string, so renaming that
    /// method stops the aura change and the close.
    /// </summary>
    private void onConfirmClick(GameObject go)
    {
        bClickConfirm = false;
        _controller.ChangeAvtar(CurrentHeadID);
        Invoke("ConfirmInvoke", 0.2f);
    }

    private void ConfirmInvoke()
    {
        // A frame of 0 skips the aura request.
        if (CurrentHeadFrame != 0)
        {
            _controller.ChangeAura(CurrentHeadFrame);
        }
        // Closes only after both requests have been issued.
        this.Close(null);
        bClickConfirm = true;
    }

    private void OnUnGetHeadFrameItemClick(GameObject go)
    {
        LicenceHeadFrameItem item = go.GetComponent<LicenceHeadFrameItem>();
        // Locked frame items with no DataItem do nothing on click.
        if (item.DataItem != null)
        {
            UnityHelper.SetGOActive(FromContent, true);
            FromContent.RenewAuraData(item.Frame);
        }
    }

    /// <summary>
    /// Shows the locked-item panel for the clicked avatar id.
    /// </summary>
    private void OnUnGetHeadItemClick(LicenceHeadItem headItem)
    {
        UnityHelper.SetGOActive(FromContent, true);
        FromContent.RenewAvtarData(headItem.HeadID);
    }

    /// <summary>
    /// Moves the new item to index childCount − 2, e.g. 6 children give index 4; Math.Max keeps it
    /// at 0 when the grid has only one child.
    /// </summary>
    private LicenceHeadItem _getHeadItem(int index)
    {
        LicenceHeadItem item = UnityHelper.CreateComponent(list_headItem, index, "UI/Components/VentureLicence/LicenceHeadItem", HeadListGrid.transform);
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.SetSiblingIndex(Math.Max(0, HeadListGrid.transform.childCount - 2));
        item.OnClickAction = OnHeadItemClick;
        return item;
    }

    private LicenceHeadItem _getUnGetHeadItem(int index)
    {
        LicenceHeadItem item = UnityHelper.CreateComponent(list_ungetHeadItem, index, "UI/Components/VentureLicence/LicenceHeadItem", UngetListGrid.transform);
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.SetSiblingIndex(Math.Max(0, UngetListGrid.transform.childCount - 2));
        item.OnClickAction = OnUnGetHeadItemClick;
        return item;
    }

    /// <summary>
    /// Frame items are pooled by index; their clicks go through UIEventListener on the GameObject,
    /// and the handler reads the frame back from the component.
    /// </summary>
    private LicenceHeadFrameItem _getHeadFrameItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_headFrameItem, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicenceHeadFrameItem");
            go.transform.parent = HeadFrameListGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            LicenceHeadFrameItem cpn = go.GetComponent<LicenceHeadFrameItem>();
            cpn.transform.SetSiblingIndex(Math.Max(0, HeadFrameListGrid.transform.childCount - 2));

            UIEventListener.Get(go).onClick = OnHeadFrameItemClick;
            return cpn;
        });
        return item;
    }

    private LicenceHeadFrameItem _getUnGetHeadFrameItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_ungetHeadFrameItem, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicenceHeadFrameItem");
            go.transform.parent = UngetFrameListGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            LicenceHeadFrameItem cpn = go.GetComponent<LicenceHeadFrameItem>();
            cpn.transform.SetSiblingIndex(Math.Max(0, UngetFrameListGrid.transform.childCount - 2));

            UIEventListener.Get(go).onClick = OnUnGetHeadFrameItemClick;
            return cpn;
        });
        return item;
    }

    /// <summary>
    /// Built once on first use under this transform; OnEnable hides it only if it already exists.
    /// </summary>
    private LicenceAvtarFromContent FromContent
    {
        get
        {
            if (_fromContent == null)
            {
                _fromContent = UnityHelper.CreateContent<LicenceAvtarFromContent>(this, "UI/Components/VentureLicence/LicenceAvtarFromContent", transform);
            }
            return _fromContent;
        }
    }
}
