/*
 * Shows a title and description. The title's base colour depends on whether the title text
 * contains the NGUI colour-end tag.
 */
using System;
using UnityEngine;
using Destiny.Game;

/// <summary>
/// 用于显示莫札特活动tips
/// </summary>
public class Tip4 : MonoBehaviour
{
    //标题
    public UILabel TitleLabel;
    //描述
    public UILabel DescriptionLabel;

    //没设置title颜色之前图片的颜色
    private Color defaultColor;

    void Awake()
    {
        // Saves the prefab's title colour so it can be restored after a white title.
        defaultColor = TitleLabel.color;
    }

    public void SetTip(string title,string content)
    {
        // A title containing [-] gets a white base colour, and any other title gets the saved
        // colour. The title must not be null.
        if (title.IndexOf("[-]") != -1)
        {
            TitleLabel.color = Color.white;
        }
        else
        {
            TitleLabel.color = defaultColor;
        }
        TitleLabel.text = title;
        DescriptionLabel.text = content;
    }

    public void RenewTips(string content)
    {
        DescriptionLabel.text = content;
    }
}
