/*
 * Shows a quest notice that plays an entry animation, names the quest and shows its brief or
 * completion text, then plays its exit animation after three seconds and destroys itself. SetData
 * starts it and fills the text through Information. DisplayInformation swaps in new quest data and
 * plays a text animation, and the text is redrawn when Refresh runs, which TaskTipsDescribe
 * forwards. Update counts the shown time, PlayOut notifies OutAction, and OnTweenEnd stops the
 * countdown.
 */
using System;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class TaskTips : MonoBehaviour
{
    private const float showTime = 3;
    private GameLogType _Type;
    private bool _Branch = false;
    bool bAgain = false;
    private QuestProgress progress;
    private Animator animator;
    private float curTime = 0;
    bool Die = false;
    private int maxNumber = 0;
    private int curNum = 0;
    private QuestSource curQuestSource;

    public UISprite Sprite_Sigh;
    public UILabel Name;
    public UILabel Describe;
    public Action<TaskTips> OutAction;

    public void SetData(object obj, GameLogType _type, bool Branch = true)
    {
        this.progress = (QuestProgress)obj;
        // A null progress leaves the tip without animation or text.
        if (progress == null) return;
        GetComponent<Animator>().Play("TaskTips_In");
        _Branch = Branch;
        _Type = _type;
        Information();
    }

    void Information()
    {
        Name.text = progress.Data.Name;
        Sprite_Sigh.spriteName = _Branch == false ? "exclamation_yellow" : "question_yellow";
        // Collects the chain of the current quest: sources with a non-negative SourceVersion and
        // the same RootQuestID, sorted by QuestChainOrder.
        var qslist = 
            SourceCache<QuestSource>.GetSourceList().Where(t => t.SourceVersion >= 0)
            .Where(t => t.RootQuestID == progress.Data.RootQuestID).OrderBy(t => t.QuestChainOrder).ToList();

        maxNumber = qslist.Count;
        curNum = progress.Data.QuestChainOrder + 1;

        // The sorted list is indexed by the quest's own chain order, so orders must run 0, 1, 2
        // without gaps. With orders 0 to 2 and a quest at order 1, this picks the second entry and
        // curNum becomes 2 of 3.
        curQuestSource = qslist[progress.Data.QuestChainOrder];

        // Branch drama quests take their texts from the chain source and drama quests from the
        // progress data; other quest types leave Describe as it was.
        if (progress.Data.Type == QuestType.DramaBranch)
        {
            if (_Type == GameLogType.QuestAccept)
            {
                Describe.text = curQuestSource.Brief;
            }
            else if (_Type == GameLogType.QuestComplete)
            {
                Describe.text = string.Format("[FFFFFF]{0}[-]", curQuestSource.CompleteText);
            }
            else
            {
                Describe.text = string.Format("[FFFFFF]{0}[-]", curQuestSource.CompleteText);
            }
        }
        else if (progress.Data.Type == QuestType.Drama)
        {
            if (_Type == GameLogType.QuestAccept)
            {
                Describe.text = progress.Data.Brief;
            }
            else if (_Type == GameLogType.QuestComplete)
            {
                Describe.text = string.Format("[FFFFFF]{0}[-]", progress.Data.CompleteText);
            }
            else
            {
                Describe.text = string.Format("[FFFFFF]{0}[-]", progress.Data.CompleteText);
            }
        }
    }

    /// <summary>
    /// 持续后边添加内容时使用；例如;主线任务A1接受->主线任务A1完成->主线任务A2接受;调用DisplayInformation;
    /// 同时不显示强制退出;OutAction
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="_type"></param>
    /// <param name="Branch"></param>
    public void DisplayInformation(object obj, GameLogType _type, bool Branch = true)
    {
        this.progress = (QuestProgress)obj;
        if (progress == null) return;
        //调播放在进来的动画
        this.Describe.GetComponent<Animator>().Play("Describe");
        _Branch = Branch;
        // curTime is not reset here, so the tip still leaves three seconds after SetData.
        _Type = _type;
    }

    /// <summary>
    /// 目前刷新动画上的刷新;
    /// </summary>
    public void Refresh()
    {
        Information();
    }

    void Update()
    {
        if (Die) return;
        curTime += Time.deltaTime;
        if (curTime >= showTime)
        {
            PlayOut();
        }
    }
    //播放出去的动画
    public void PlayOut()
    {
        // Because curTime is reset, Update calls PlayOut again every three seconds until
        // OnTweenEnd sets Die.
        curTime = 0;
        if (OutAction != null)
        {
            OutAction(this);
        }
        GetComponent<Animator>().Play("TaskTips_Out");
        bAgain = false;
    }

    void OnTweenEnd()
    {
        Die = true;
        Destroy(gameObject);
    }
}

public class TaskTipsDescribe : MonoBehaviour
{
    //TaskTips组件
    public TaskTips _Task;
    void Refresh()
    {
        //刷新
        _Task.Refresh();
    }
}
