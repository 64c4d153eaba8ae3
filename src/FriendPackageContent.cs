/*
 * Fills the friend-point chest preview panel when it starts. It formats a translated description
 * from the GlobalVar friend-point settings, then lists every drop in the chest's drop group as
 * item icons inside a UITable. Icons come from the rewardList pool through _getItemIcon, and the
 * table is repositioned after they are shown.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FriendPackageContent : MonoBehaviour
{
    public UILabel txtDesic;
    public UITable rewardItemOther;
    public List<ItemIcon> rewardList;

    void Start()
    {
        SetReward();
    }

    void SetReward()
    {
        // The five format arguments fill the placeholders of the "Msg_YQDGZTS" translation in
        // order, and the second one is the literal 1.
        txtDesic.text = string.Format(TranslationHelper.Translate("Msg_YQDGZTS"), GlobalVar.SocialFriendPointMax, 1, GlobalVar.SocialFriendPointSingle, GlobalVar.SocialFriendPointForMJ, GlobalVar.SocialFriendPointMax);

        ItemDropGroupSource source = SourceCache<ItemDropGroupSource>.GetSource(GlobalVar.SocialFriendPointChestDropGroupID);
        List<ItemDrop_UI> list = ItemDropHelper.GetAllDropUIItemList(source);
        UnityHelper.ReShow<ItemIcon, ItemDrop_UI>(rewardList, list, _getItemIcon, null);
        // Reposition runs after ReShow so the table lays out the icons that are now active.
        rewardItemOther.Reposition();
    }

    ItemIcon _getItemIcon(int index)
    {
        ItemIcon icon = UnityHelper.GetOrCreateNewComponent(rewardList, index, () =>
        {
            GameObject iconObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
            iconObject.transform.parent = rewardItemOther.transform;
            iconObject.transform.localScale = Vector3.one;
            iconObject.transform.localPosition = Vector3.zero;
            ItemIcon ui = iconObject.GetComponent<ItemIcon>();
            ui.NeedNum = true;
            ui.ShowTip = true;
            return ui;
        });
        // NeedNum and ShowTip are set again here because the creation lambda runs only for new
        // icons, and reused pooled icons need the same settings.
        icon.NeedNum = true;
        icon.ShowTip = true;
        NGUITools.SetActive(icon.gameObject, true);
        return icon;
    }
}
