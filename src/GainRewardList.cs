using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GainRewardList : EffectAnimator
{

    public UISprite spTitle;
    public UIGrid GridOuter;
    public ButtonBase Determine;
    private Coroutine delayCoroutine;
    bool hasBeginPlay;
    List<ItemIcon> list_cache_item = new List<ItemIcon>();
    Queue<ItemIcon> _Queue = new Queue<ItemIcon>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
        UIEventListener.Get(Determine.gameObject).onClick = TheEnd;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
        }
        delayCoroutine= StartCoroutine(yieldToPlay());
    }

    private void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.GainRewardContentClose, null);
        if (delayCoroutine != null)
        {
            StopCoroutine(delayCoroutine);
        }
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete, false, string.Empty, 1f, -1f, string.Empty);
    }

    public void SetData(List<GameValue> valueList, List<Item> itemList,DepositType type= DepositType.Unknown)
    {
        int count = 0;

        for (int i = 0; i < valueList.Count; i++)
        {
            if (valueList.Get(i).Value <= 0)
            {
                continue;
            }
            GameValue value = valueList.Get(i);
            if (value.Type == GameValueType.HeroExp)
            {
                continue;
            }

            ItemIcon item = _getRewardItem(count);
            item.SetGameValue(value);
            item.NeedNum = true;
            ++count;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            Item gItem = itemList.Get(i);

            if(gItem == null|| gItem.Data == null)
            {
                continue;
            }
            ItemIcon itemicon = _getRewardItem(count);
            itemicon.SetData(gItem);
            itemicon.NeedNum = true;
            ++count;
        }

        renewGridPivot(count);

        GridOuter.Reposition();

        EffectLevelType level = EffectManager.GetEffectLevel();

        for (int i = 0; i < list_cache_item.Count; i++)
        {
            ItemIcon item = list_cache_item.Get(i);
            if (level == EffectLevelType.Close)
            {
                _Queue.Enqueue(item);
                UnityHelper.SetGOActive(item,false);
            }
            else
            {
                UnityHelper.SetGOActive(item, true);
            }
        }

        if(type== DepositType.LotteryDraw)
        {
            spTitle.spriteName = "labelImage_22";
            spTitle.MakePixelPerfect();
        }

    }

    private IEnumerator yieldToPlay()
    {
        yield return new WaitForSeconds(0.5f);
        if (!hasBeginPlay)
        {
            BeginPlayItem();
        }
        hasBeginPlay = true;
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        if (!hasBeginPlay)
        {
            BeginPlayItem();
        }
        hasBeginPlay = true;
    }

    void BeginPlayItem()
    {
        if (_Queue.Count > 0)
        {
            ItemIcon item = _Queue.Dequeue();
            item.PlayIn();
        }
    }

    /// <summary>
    /// 获得物品结束
    /// </summary>
    void TheEnd(GameObject go)
    {
        Close(null);
    }

    protected override void OnEffectToEndNotifyAction()
    {
        base.OnEffectToEndNotifyAction();

        while (_Queue.Count > 0)
        {
            ItemIcon item = _Queue.Dequeue();
            item.PlayToEnd();
        }
    }

    /// <summary>
    /// 调整Grid的位置
    /// </summary>
    void renewGridPivot(int count)
    {
        if (count >= 15)
        {
            GridOuter.pivot = UIWidget.Pivot.Top;
            GridOuter.transform.localPosition = new Vector3(0, 180, 0);
        }
        else
        {
            GridOuter.pivot = UIWidget.Pivot.Center;
            GridOuter.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// 再来一次 重置奖励物品
    /// </summary>
    public void RenewData(List<Item> listItem)
    {
        UnityHelper.ReShow(list_cache_item, listItem, _getRewardItem);
        GridOuter.repositionNow = true;
    }

    /// <summary>
    /// 设置奖励的墨晶
    /// </summary>
    public void SetMoJing(MoJing mojing)
    {
        ItemIcon item_go = _getRewardItem(0);
        item_go.SetMoJing(mojing);
        GridOuter.Reposition();
    }

    /// <summary>
    /// 获取物品
    /// </summary>
    ItemIcon _getRewardItem(int index)
    {
        ItemIcon item_go = UnityHelper.CreateComponent(list_cache_item, index, "UI/Components/RewardItemIcon", GridOuter.transform);
        item_go.OnHanderAction = BeginPlayItem;
        item_go.ShowTip = true;
        return item_go;

    }
}
