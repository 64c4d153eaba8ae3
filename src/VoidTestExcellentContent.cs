/*
 * Result popup for clearing several void trial floors in one run. RenewData writes the floor texts
 * and fills the grid with a void coin icon followed by the item rewards. It then hides and queues
 * every cached icon. After opening, OnOpenFinished plays the first queued icon in, and each icon's
 * OnHanderAction calls BeginPlayItem again, so the icons appear one after another. Both the
 * confirm button and the background mask close the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VoidTestExcellentContent : EffectAnimator
{
    public UILabel txtDesc1 = null;   //您已攻克X层难关
    public UILabel txtDesc2 = null;   //这次一次性通过到X层，获得额外奖励
    public UILabel txtDesc3 = null;   //额外获得X层和X层首通奖励
    public UIGrid gridOuter = null;
    public ButtonBase btnConfirm = null;

    public UISprite spBlack = null;   //背景遮罩
    private List<ItemIcon> listCacheItems = new List<ItemIcon>();
    Queue<ItemIcon> _Queue = new Queue<ItemIcon>();

    void Start()
    {
        btnConfirm.Text = TranslationHelper.Translate("Msg_QD");

        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
        UIEventListener.Get(spBlack.gameObject).onClick = onConfirmClick;
    }

    public void RenewData(int coin, int floor, int jumpTimes, List<Destiny.Game.Item> itemList)
    {
        //您已攻克X层难关
        txtDesc1.text = string.Format(TranslationHelper.Translate("Msg_XKSLYYZJ1"), floor);

        //这次一次性通过到X层，获得额外奖励
        txtDesc2.text = string.Format(TranslationHelper.Translate("Msg_XKSLYYZJ2"), floor + jumpTimes + 1);

        // With more than one jump the next two floors are named (11 and 12 when floor is 10);
        // otherwise only floor 11 is named.
        if (jumpTimes > 1)
        {
            //额外获得X层和X层首通奖励
            txtDesc3.text = string.Format(TranslationHelper.Translate("Msg_XKSLYYZJ3"), floor + 1, floor + 2);
        } 
        else
        {
            //额外获得X层首通奖励
            txtDesc3.text = string.Format(TranslationHelper.Translate("Msg_XKSLYYZJ4"), floor + 1);
        }

        //虚空 GameValue
        GameValue gameValue = new GameValue(GameValueType.VoidTestCoin, coin);

        //第一个奖励为虚空币
        var icon = _getRewardItem(0);
        icon.SetGameValue(gameValue);
        icon.NeedNum = true;


        //奖励item
        int index = 1;
        int count = itemList.Count;
        for (int i = 0; i < count; i++)
        {
            // Item icons start at slot 1 because slot 0 holds the coin.
            icon = _getRewardItem(index);
            icon.SetData(itemList.Get(i));
            icon.NeedNum = true;
            icon.ShowTip = true;
            index++;
        }

        gridOuter.Reposition();

        count = listCacheItems.Count;
        // Goes over the whole cache list, hiding each icon so that PlayIn reveals it later.
        for (int i = 0; i < listCacheItems.Count; i++)
        {
            icon = listCacheItems.Get(i);
            _Queue.Enqueue(icon);
            UnityHelper.SetGOActive(icon, false);
        }

    }

    void onConfirmClick(GameObject go)
    {
        Close();
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        BeginPlayItem();
    }

    void BeginPlayItem()
    {
        // The chain ends once the queue is empty.
        if (_Queue.Count > 0)
        {
            var icon = _Queue.Dequeue();

            icon.PlayIn();
        }
    }

    ItemIcon _getRewardItem(int index)
    {
        var icon = UnityHelper.CreateComponent<ItemIcon>(listCacheItems, index, @"UI/Components/RewardItemIcon", gridOuter.transform);
        icon.OnHanderAction = BeginPlayItem;
        icon.ShowTip = true;
        return icon;
    }
}
