/*
 * Shows a preview of the item whose ItemID is set on the component. SetData hides the object if no
 * ItemSource exists; otherwise it fills the icon with a quantity of 1, and shows the name coloured
 * by rarity, the translated type and the description.
 */
using Destiny.Framework;
using Destiny.Game;

public class ActivityShowRewardItem : UnityEngine.MonoBehaviour
{
    public int ItemID;
    public ItemIcon itemIcon;
    public UILabel txtName;
    public UILabel txtType;
    public UILabel txtDesc;

    public void SetData()
    {
        ItemSource source = SourceCache<ItemSource>.GetSource(ItemID);
        if (source == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        itemIcon.SetData(new Item(source.ItemID, 1));
        itemIcon.NeedNum = true;
        itemIcon.ShowTip = true;

        txtName.text = source.Name;
        txtName.color = UIHelper.GetColorByRarity(source.Rarity);
        txtType.text = TranslationHelper.Translate(source.Type.EnumToString());
        txtDesc.text = source.Description;
    }
}
