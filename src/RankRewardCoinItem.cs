/*
 * Shows one reward entry: a currency icon with its amount, or a chest icon with an item count,
 * depending on which SetData overload is called.
 */
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class RankRewardCoinItem : MonoBehaviour
{
    public UISprite RewardCoin;    //金钱种类

    public UILabel RewardNum;      //奖励数显示

    public void SetData(GameValue value)
    {
        RewardCoin.spriteName = UIHelper.GetCostTypeSpriteName(value.Type);
        RewardNum.text = value.Value.ToString();
    }


    public void SetData(int itemCount)
    {
        RewardCoin.spriteName = "icon_chest";
        RewardNum.text = itemCount.ToString();
    }
}
