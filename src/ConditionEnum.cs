using Destiny.Game;

/// <summary>
/// Order sets the underlying values, so add new entries only at the end.
/// </summary>
public enum ConditionEnum
{
    None,                             //不需要
    CampaignCompleted,                //完成关卡
    OwnQuestCanFinish,                //拥有任务可完成
    QuestCompleted,                   //完成任务
    AfterTimeEveryDay,                //每天的某时间之后
    CanGetQuest,                      //可以接取任务
    TriggerQuestStep,                 //触发任务步骤
    AfterCampaign,                    //完成关卡后
    FirstEnter,                       //第一次进入
    CreateTeamBefore,                 //创建team前
    CreateTeamAfter,                  //创建team后
    ChooseDialogueAfter,              //选择对话后 
    KeyValue,                         //逻辑匹配
    BeforeBattle                      //进入战斗前
}
