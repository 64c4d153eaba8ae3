namespace Destiny.Game
{
    /// <summary>
    /// None is 0. The actions that follow are numbered 1 to 11 by their order in the list.
    /// </summary>
    public enum AreaDramaType
    {
        None,
        ShowBubble,             //显示气泡
        ShowMultipleBubble,     //显示多个气泡
        NPCMoveToTown,          //NPC移动至指定城镇位置
        CameraMoveTo,           //镜头移动到指定地点
        ProgressBar,            //显示进度条
        PlayEffect,             //播放一个预制效果
        CreateNPC,              //创建一个NPC
        PlayNPCAction,          //播放NPC一次动画
        EnterCampaign,          //进入一个战役
        Shake,                 //屏幕震动
        KillUnit                //KillUnit
    }
}
