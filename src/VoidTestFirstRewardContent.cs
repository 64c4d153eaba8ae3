/*
 * Reward popup. SetData fills icons with the positive game values, except HeroExp, and then with
 * the items, and lays out the grid. At the High effect level all icons are hidden and queued, then
 * played in one at a time through OnHanderAction once opening finishes. At other levels they are
 * shown at once. The popup reports itself to WindowManager as a PopupContent window when enabled
 * and when destroyed, and destroying it also sends GainRewardContentClose.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VoidTestFirstRewardContent : EffectAnimator
{
    public UIGrid GridOuter;
    public ButtonBase Determine;

    private List<ItemIcon> list_cache_item = new List<ItemIcon>();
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
    }
    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }
        // Tells listeners that the reward popup is gone.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GainRewardContentClose, null);
    }
    public override void Open()
    {
        base.Open();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.QuestComplete);
    }

    public void SetData(List<GameValue> valueList, List<Item> itemList)
    {
        int index = 0;
        int count = valueList.Count;
        for (int i = 0; i < count; i++)
        {
            // Zero or negative values get no icon. For example, values 100, 0 and -5 give one
            // icon.
            if (valueList.Get(i).Value <= 0) { continue; }

            GameValue gameValue = valueList.Get(i);
            if (gameValue.Type == GameValueType.HeroExp) { continue; } //bug5628
            var icon = _getRewardItem(index);
            icon.SetGameValue(gameValue);
            icon.NeedNum = true;
            
            index++;
        }

        count = itemList.Count;
        for (int i = 0; i < count; i++)
        {
            var icon = _getRewardItem(index);
            icon.SetData(itemList.Get(i));
            icon.NeedNum = true;
            
            index++;
        }

        // Index now equals the number of icons filled.
        renewGridPivot(index);

        GridOuter.Reposition();

        var effectLevel = EffectManager.GetEffectLevel();

        // Goes over every cached icon, not only those filled by this call.
        for (int i = 0; i < list_cache_item.Count; i++)
        {
            var icon = list_cache_item.Get(i);
            if (effectLevel==EffectLevelType.High)
            {
                _Queue.Enqueue(icon);
                UnityHelper.SetGOActive(icon, false);
            }
            else
            {
                UnityHelper.SetGOActive(icon, true);
            }
            
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        BeginPlayItem();
    }

    void BeginPlayItem()
    {
        if (_Queue.Count > 0)
        {
            var icon = _Queue.Dequeue();

            icon.PlayIn();
        }
    }

    void TheEnd(GameObject go)
    {
        Close();
    }

    protected override void OnEffectToEndNotifyAction()
    {
        base.OnEffectToEndNotifyAction();

        // When the effect is skipped to its end, the icons still queued jump to their end state
        // instead of playing in.
        while (_Queue.Count > 0)
        {
            ItemIcon icon = _Queue.Dequeue();
            icon.PlayToEnd();
        }
    }

    void renewGridPivot(int count)
    {
        // With 15 or more icons the grid is anchored at the top and moved up 180; with fewer it is
        // centred.
        if (count >= 15)
        {
            GridOuter.pivot = UIWidget.Pivot.Top;
            GridOuter.transform.localPosition = new Vector3(0f, 180f, 0f);
        }
        //没有超出一层
        else
        {
            GridOuter.pivot = UIWidget.Pivot.Center;
            GridOuter.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void RenewData(List<Item> listItem)
    {
        // Fills the icons from items only; unlike SetData, it does not queue icons and does not
        // set the pivot.
        UnityHelper.ReShow(list_cache_item, listItem, _getRewardItem);

        // Asks the grid to lay itself out again rather than calling Reposition directly.
        GridOuter.repositionNow = true;
    }

    ItemIcon _getRewardItem(int index)
    {
        var icon = UnityHelper.CreateComponent<ItemIcon>(list_cache_item, index, @"UI/Components/RewardItemIcon", GridOuter.transform);
        icon.OnHanderAction = BeginPlayItem;
        icon.ShowTip = true;
        return icon;
    }
}
