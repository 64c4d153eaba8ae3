/*
 * Shows an item in battle: SetData creates an item icon under TransItem with zero local offset and
 * unit scale, fills it from the item and labels it with the item's name.
 */
using UnityEngine;
using Destiny.Game;

public class BattleItemShowUI : MonoBehaviour {
    public UILabel LblName;
    public Transform TransItem;

    float curTime;

    public void SetData(Destiny.Game.Item item)
    {
        Transform icon = BattleUIFactory.CreateBattleUI(BattleUIEnum.ItemIcon, Vector3.zero, parent: null);
        icon.parent = TransItem;
        icon.localPosition = Vector3.zero;
        icon.localScale = Vector3.one;
        ItemIcon it = icon.GetComponent<ItemIcon>();
        it.SetData(item);
        LblName.text = item.Data.Name;
    }

}
