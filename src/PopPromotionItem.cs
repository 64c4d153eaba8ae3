/*
 * Holds references to a promotion row's title, item icons, go-to and reward buttons and claimed
 * marker; it has no behavior of its own.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class PopPromotionItem : MonoBehaviour
{
    public UILabel txtTitle;
    public List<ItemIcon> listItems;
    public ButtonBase btnGoTo;
    public ButtonBase btnReward;
    public Transform transGetted;

    void Start()
    {
    }
}
