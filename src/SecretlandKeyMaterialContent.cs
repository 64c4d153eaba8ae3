/*
 * Lists the treasure-key item sources as selectable tiles and opens the forge view for the one
 * chosen. RenewData filters the source list, rebuilds the tiles and disables the choose button.
 * Clicking a tile makes it the single selection and enables the button. The choose button shows
 * the forge view, which is created on first use as a child, and renews it with the selected key's
 * id. Currency events rebuild the list, which also clears the selection.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 秘境钥匙材料页面
/// </summary>
public class SecretlandKeyMaterialContent : EffectAnimator
{
    public List<SecretlandKeyMaterialItem> listMaterialItem;
    public UIGrid gridItemOuter;
    public UIScrollView mGridScroller;
    public ButtonBase btnChoose;

    SecretlandKeyMaterialItem _curChooseItem;
    SecretlandForgeKeyContent _forgeKeryContent;

    void Start()
    {
        UIEventListener.Get(btnChoose.gameObject).onClick = onChooseClick;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind<SecretlandKeyMaterialContent>(this);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        _curChooseItem = null;
        ClientNotifier.GetInstance().Unbind<SecretlandKeyMaterialContent>(this);
    }
    public void RenewData()
    {
        _curChooseItem = null;
        // A source is listed when its SourceVersion is not negative, its type is MiJingKey and
        // SecretLandUIHelper.IsTreausreKey accepts it.
        List<ItemSource> listMaterial = SourceCache<ItemSource>.GetSourceList()
            .Where(t => { return t.SourceVersion >= 0 && t.Type == ItemType.MiJingKey && SecretLandUIHelper.IsTreausreKey(t); }).ToList<ItemSource>();
        UnityHelper.ReShow<SecretlandKeyMaterialItem, ItemSource>(listMaterialItem, listMaterial, _getItem);
        gridItemOuter.Reposition();
        UnityHelper.SetGOActive(mGridScroller, false);
        UnityHelper.SetGOActive(mGridScroller, true);
        btnChoose.SetButtonEnable(false, false);
    }

    SecretlandKeyMaterialItem _getItem(int index)
    {
        var item = UnityHelper.CreateComponent<SecretlandKeyMaterialItem>(listMaterialItem, index, "UI/Components/SecretLand/SecretlandKeyMaterialItem", gridItemOuter.transform);
        // Each tile's click goes to onKeyMaterialItemClick, which makes that tile the current
        // selection.
        UIEventListener.Get(item.gameObject).onClick = onKeyMaterialItemClick;
        return item;
    }

    void onChooseClick(GameObject go)
    {
        // Without a selection the click does nothing, though the button is also kept disabled
        // until a tile is picked.
        if (_curChooseItem != null)
        {
            UnityHelper.SetGOActive(ForgeKeyContent, true);
            ForgeKeyContent.RenewData(_curChooseItem.mItemData.ItemID);
        }
    }

    void onKeyMaterialItemClick(GameObject go)
    {
        var item = go.GetComponent<SecretlandKeyMaterialItem>();
        // Clicks from objects with no tile component or no item data are ignored.
        if (item == null || item.mItemData == null)
        {
            return;
        }
        // Only one tile stays highlighted, because the previous selection is cleared before the
        // new one is marked.
        if (_curChooseItem != null)
        {
            _curChooseItem.IsSelected = false;
        }
        _curChooseItem = item;
        _curChooseItem.IsSelected = true;
        btnChoose.SetButtonEnable(true, false);
    }

    public SecretlandForgeKeyContent ForgeKeyContent
    {
        get
        {
            // The forge view is created under this object on first access, and later accesses
            // return the same instance.
            if (_forgeKeryContent == null)
            {
                _forgeKeryContent = UnityHelper.CreateContent<SecretlandForgeKeyContent>(this, "UI/Components/SecretLand/SecretlandForgeKeyContent", transform);
            }
            return _forgeKeryContent;
        }
    }
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositRenew(GameEvent evt)
    {
        // Rebuilding the list here also clears the current selection and disables the choose
        // button again.
        RenewData();
    }
}
