/*
 * Grid cell for one item in the decompose list. It shows the item icon, the chosen decompose count
 * against the owned count, and an icon for the main forge value the item yields. Clicks are passed
 * to ItemClickEvent so an outside owner sets the count, and holding the cell shows a tooltip.
 */
using UnityEngine;
using System.Linq;
using Destiny.Game;
using System;
using Destiny.Framework;

public class SmithyDecomposeItem : MonoBehaviour,IDataFill
{
    public ItemIcon itemIcon;
    public GameObject SelectCurrent;
    public GameObject SelectedObj;
    public UILabel TxtSelectNum;
    public UISprite spGain;
    public Action<SmithyDecomposeItem> ItemClickEvent;

    //装备对象
    public Item itemData;
    private bool _isClicked;
    public int decomposeNum;
    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        UIEventListener.Get(gameObject).onTooltip = onItemToolTip;
    }

    public void SetData(object obj)
    {
        itemData = (Item)obj;
        // Resetting to zero after itemData is set clears the selection and redraws the count
        // label, which reads itemData.Number.
        DecomposeNum = 0;
        itemIcon.SetData(itemData);
        if(spGain != null)
        {
            // Values are ordered by Type descending, so the sprite shows the highest Type among
            // them; with none the sprite is hidden.
            var valueList = SmithyUIHelper.GetDecomposeForgeValue(itemData.Data,itemData.Number).OrderByDescending((t)=>{return t.Type;}).ToList();
            UnityHelper.SetGOActive(spGain,valueList.Count >0);
            if(valueList.Count >0)
            {
                spGain.spriteName = UIHelper.GetCostTypeSpriteName( valueList.Get(0).Type);
            }
        }
    }
    //选择
    private void OnItemClick(GameObject go)
    {
        if (ItemClickEvent != null)
        {
            ItemClickEvent.Invoke(this);
        }
    }

    //显示物品Tips
    private void onItemToolTip(GameObject go, bool isToolTip)
    {
        if (isToolTip)
        {
            if (itemData != null)
            {
                Tip.ShowItemTip(itemData, go, TipPosition.Crosswise, true);
            }
        }
        else
        {
            Tip.Hide();
        }

    }

    public bool IsSelected
    {
        get
        {
            return decomposeNum >0;
        }
    }

    /// <summary>
    /// IsClicked only toggles the SelectCurrent highlight; selection itself depends on
    /// DecomposeNum.
    /// </summary>
    public bool IsClicked
    {
        get
        {
            return _isClicked;
        }
        set
        {
            _isClicked = value;
            NGUITools.SetActive(SelectCurrent, value);
        }
    }

    public int DecomposeNum
    {
        get
        {
            return decomposeNum;
        }
        set
        {
            decomposeNum = value;
            NGUITools.SetActive(SelectedObj, IsSelected); 
            // Unselected shows the owned count, e.g. 5, in white; selected shows chosen over
            // owned, e.g. 2/5, in a custom color.
            TxtSelectNum.text = !IsSelected ? string.Format("{0}",itemData.Number) : string.Format("{0}/{1}",decomposeNum,itemData.Number);
            TxtSelectNum.color = !IsSelected ? Color.white :UIHelper.CreateColor(this,0xa2,0xff,0x00);
        }
    }
}
