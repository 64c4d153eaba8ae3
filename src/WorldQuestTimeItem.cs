/*
 * Shows a world quest slot in a schedule: either a filled WorldQuestItem child or, when no quest
 * is assigned, the time left until one opens. SetData and SetIndex are the two alternatives, and
 * each one undoes the other's state.
 */
using UnityEngine;
using Destiny.Game;

public class WorldQuestTimeItem : MonoBehaviour 
{
    /// <summary>
    /// 开启时间
    /// </summary>
    public UILabel txtOpenTime;

    /// <summary>
    /// 当前任务
    /// </summary>
    public WorldQuest mQuest;

    /// <summary>
    /// Created on the first access of QuestItem.
    /// </summary>
    private WorldQuestItem _item;

    public void SetData(WorldQuest wQuest)
    {
        this.mQuest = wQuest;
        this.QuestItem.SetGOActive(true);
        this.QuestItem.SetData(wQuest);
        
    }

    /// <summary>
    /// Index 0 measures the time to one day from now, index 1 to two days, and so on. A remaining
    /// value of at most 86400 is shown as 1 with the translated unit; anything larger is formatted
    /// by GetRemainTimeStr7.
    /// </summary>
    public void SetIndex(int index)
    {
        this.mQuest = null;
        if (_item != null)
        {
            _item.SetGOActive( false);
        }
        
        var dayTime1 = TimeHelper.Now;
        var dayTime2 = dayTime1.AddDays(index + 1);
        var between = (int)TimeHelper.GetRemainTime(dayTime2);
        if (between <= 86400)
        {
            this.txtOpenTime.text = string.Format("{0}" + TranslationHelper.Translate("Msg_HHDXDSJRW") + string.Empty, 1 + TranslationHelper.Translate("Msg_T"));
        }
        else
        {
            this.txtOpenTime.text = string.Format("{0}" + TranslationHelper.Translate("Msg_HHDXDSJRW") + string.Empty, TimeHelper.GetRemainTimeStr7(between));
        }
        
    }

    /// <summary>
    /// Creates the child under this transform on first use, and resets its rotation and scale on
    /// every access.
    /// </summary>
    public WorldQuestItem QuestItem
    {
        get
        {
            if (_item == null)
            {
                _item = UnityHelper.CreateContent<WorldQuestItem>(this, "UI/Components/Quest/WorldQuestItem", this.transform);
            }
            _item.transform.localRotation = Quaternion.Euler(Vector3.zero);
            _item.transform.localScale = Vector3.one;
            return _item;
        }
    }
        
}
