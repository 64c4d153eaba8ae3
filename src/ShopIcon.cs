/*
 * Shop icon that shows a random dialog line in a bubble while it is pressed. Awake finds the child
 * widgets by path and hooks the icon's button, and each release hides the bubble and reshuffles so
 * the next press may show another line.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class ShopIcon : MonoBehaviour
{
    UISprite Icon;

    UISprite RarityFrame;

    GameObject DialogTip;

    UILabel DialogLabel;

    List<ShopDialog> _dialogList = new List<ShopDialog>();

    void Awake()
    {
        Icon = transform.Find("Icon").GetComponent<UISprite>();
        RarityFrame = transform.Find("Icon/RarityFrame").GetComponent<UISprite>();
        DialogTip = transform.Find("Dialog").gameObject;
        DialogLabel = transform.Find("Dialog/DialogLabel").GetComponent<UILabel>();

        ButtonBase button = Icon.GetComponent<ButtonBase>();
        button.PressFunc = OnPress;

        NGUITools.SetActive(DialogTip, false);
    }

    public void RenewData(string icon, List<ShopDialog> dialogList)
    {
        Icon.spriteName = icon;

        _dialogList = dialogList;
        ShuffleDialog();
    }

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            NGUITools.SetActive(DialogTip, true);
        }
        else
        {
            NGUITools.SetActive(DialogTip, false);
            ShuffleDialog();
        }
    }

    void ShuffleDialog()
    {
        _dialogList = _dialogList.Shuffle();
        // The list must be non-empty, because indexing an empty List throws.
        DialogLabel.text = _dialogList[0].Dialog;
    }
}
