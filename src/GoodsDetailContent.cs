using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The detail of a good before it is bought: what it is and its price; the button hands the
/// sale's index to the buyer and closes the detail.
/// </summary>
public class GoodsDetailContent : MonoBehaviour
{
    public UILabel TxtTitle;
    public UILabel TxtName;
    public UILabel TxtDesc;
    public UILabel TxtPrice;
    public UISprite SpCost;
    public UILabel TxtButton;
    public GameObject BtnConfirm;
    public GameObject BtnClose;

    private Action<int> _onConfirm;
    private int _index;

    void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(BtnClose).onClick = go => NGUITools.SetActive(gameObject, false);
    }

    public void RenewItem(string title, ItemSource data, GameValueType costType, int costValue, Action<int> onConfirm, int index, string buttonText)
    {
        _onConfirm = onConfirm;
        _index = index;
        TxtTitle.text = title;
        TxtName.text = data == null ? string.Empty : data.Name;
        TxtDesc.text = data == null ? string.Empty : data.Description;
        TxtPrice.text = costValue.ToString();
        SpCost.spriteName = UIHelper.GetCostTypeSpriteName(costType);
        TxtButton.text = buttonText;
    }

    void OnConfirmClick(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
        if (_onConfirm != null) _onConfirm(_index);
    }
}
