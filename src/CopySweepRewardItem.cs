/*
 * One sweep result row. It reads money and experience from the drop's value list and hides each
 * label by zero scale when its value is not positive. It shows the battle number and lists up to
 * six items, ordered by descending rarity, through ItemIcons held in list_item.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
public class CopySweepRewardItem : MonoBehaviour, IDataFill
{
    public UILabel TimesLabel;
    public Transform ItemListOuter;
    public UILabel MoneyLabel;
    public UILabel ExpLabel;

    public List<ItemIcon> list_item = new List<ItemIcon>();

    public void SetData(object obj)
    {
        CopyAutoDrop data = (CopyAutoDrop)obj;

        int money = GameValueHelper.Get(data.ValueList,GameValueType.Money);
        int exp = GameValueHelper.Get(data.ValueList, GameValueType.Exp);

        TimesLabel.text = string.Format("第{0}战", data.Times);
        MoneyLabel.transform.localScale = (money <= 0 ) ? Vector3.zero : Vector3.one;
        MoneyLabel.text = string.Format("{0}", money);
        ExpLabel.transform.localScale =  (exp <= 0) ? Vector3.zero : Vector3.one ;
        ExpLabel.text = string.Format("{0}", exp);

        // Keeps the six rarest drops; e.g. eight drops show only the top six by Rarity.
        List<Item> list = data.ItemList.OrderByDescending(t=>t.Data.Rarity).Take(6).ToList();
        // _getCopyItemDropIcon supplies the icon for each index.
        UnityHelper.ReShow<ItemIcon, Item>(list_item, list, _getCopyItemDropIcon);
        UnityHelper.RepositionUITable( this.ItemListOuter.gameObject );
    }

    private ItemIcon _getCopyItemDropIcon( int index )
    {
        ItemIcon item = UnityHelper.CreateComponent<ItemIcon>(list_item, index, "UI/Components/ItemIcon", this.ItemListOuter);
        // Resets position and rotation and turns on count display and tips for each icon.
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.NeedNum = true;
        item.ShowTip = true;
        return item;
    }
}
