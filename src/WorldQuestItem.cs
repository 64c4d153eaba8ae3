/*
 * Displays one world quest entry and handles its actions. SetData stores the quest; for
 * challenge-copy quests it also fills the type, title and description labels from the copy data.
 * The change button is shown only while the player's daily world quest change count is zero.
 * Clicking the entry passes the stored quest to OnQuestClickAction, the change button sends a
 * ChangeWorldQuest request with the quest ID, and switching the toggle on opens the copy window at
 * the chapter of the quest's copy.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Core;
using System.Linq;
using System.Text;

public class WorldQuestItem : MonoBehaviour 
{

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel txtTitle;

    /// <summary>
    /// 任务图标
    /// </summary>
    public UISprite spQuest;

    /// <summary>
    /// 类型
    /// </summary>
    public UILabel txtType;

    /// <summary>
    /// 开启时间
    /// </summary>
    public UILabel txtTime;

    /// <summary>
    /// 任务描述
    /// </summary>
    public UILabel txtDesc;

    /// <summary>
    /// Toggle
    /// </summary>
    public UIToggle mToggle;

    /// <summary>
    /// 转换
    /// </summary>
    public ButtonBase btnChange;

    /// <summary>
    /// Set by SetData even when null, so the click and toggle handlers ignore input until a quest
    /// is assigned.
    /// </summary>
    private WorldQuest mQuest;

    /// <summary>
    /// Receives the stored quest when the entry itself is clicked.
    /// </summary>
    public System.Action<WorldQuest> OnQuestClickAction;

    void Start()
    {
        // Both the change button and the whole entry get click handlers here, so these work only
        // after Start has run.
        UIEventListener.Get(this.btnChange.gameObject).onClick = onChangeClick;
        UIEventListener.Get(this.gameObject).onClick = onItemClick;

    }

    public void SetData(WorldQuest wQuest)
    {
        this.mQuest = wQuest;
        // A missing quest or missing quest data leaves every label and the change button as they
        // were.
        if (wQuest == null || wQuest.Data == null) return;
        if (this.mQuest.QuestMode == WorldQuestBaseMode.ChallengeCopy)
        {
            this.txtType.text = string.Empty + TranslationHelper.Translate("Msg_JXTZ") + string.Empty;
            // Challenge-copy quests hide the open-time label.
            this.txtTime.SetGOActive(false);
            var copyData = this.mQuest.CopyData;
            // Without copy data, the title, the description and the change button are not updated.
            if (copyData == null) return;
            //标题
            this.txtTitle.text = wQuest.Data.Name;
            this.txtDesc.text = string.Format(TranslationHelper.Translate("Msg_ZXZTJXWC"), copyData.Name);

        }

        // Visible only when DailyChangedTimes is 0, so the button disappears once a change has
        // been counted for the day.
        this.btnChange.SetGOActive(LocalCache.Gamer.WorldQuestData.DailyChangedTimes == 0);
    }

    

    void onItemClick(GameObject go)
    {
        if (this.mQuest != null)
        {
            this.OnQuestClickAction(this.mQuest);
        }
    }

    void onChangeClick(GameObject go)
    {
        if (this.mQuest != null)
        {
            // Sends only the quest ID as the request argument.
            ClientHelper.SendRequest(this, GameRequestType.ChangeWorldQuest, new object[] { this.mQuest.QuestID });
        }
    }

    public void OnToggleChange(UIToggle toggle)
    {
        if (toggle.value && mQuest != null)
        {
            // Chapter ID 0 is passed when no chapter is found for the quest's copy.
            ChapterSource chapter = CopyUIHelper.GetChapteByCopy(mQuest.CopyID);
            var chapterID = chapter == null ? 0 : chapter.ChapterID;
            WindowManager.OpenWindow(WindowType.Copy, false,new object[] { chapterID });
        }
    }


    private string getTargetDesc(string copyName)
    { 
        string msg=string.Empty; 
        switch (this.mQuest.ChallengeMode)
        { 
            case WorldQuestChallengeMode.NumberLimit: 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_YBDY") + "{0}" + TranslationHelper.Translate("Msg_RDZRJB") + "{1}。", this.mQuest.NumberLimit, copyName); 
                break; 
            case WorldQuestChallengeMode.BasicRoleForbidden: 
                var forbidden = this.mQuest.BasicRoleRequirement; 
                var forbiddenBuilder = new StringBuilder(); 
                var forbiddenIndex = 0; 
                foreach(var f in forbidden) 
                { 
                    var basicSource = SourceCache<BasicRoleSource>.GetSource(f.BasicRoleID); 
                    forbiddenBuilder.Append(basicSource != null ? basicSource.Name : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty); 
                    if (forbiddenIndex < forbidden.Count - 1) 
                    { 
                        forbiddenBuilder.Append(";"); 
                    } 
                    forbiddenIndex++; 
                } 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_YMY") + "{0}" + TranslationHelper.Translate("Msg_DZRJB") + "{1}。", forbiddenBuilder.ToString(), copyName); 
                break; 
            case WorldQuestChallengeMode.BasicRoleRequire: 
                var basicRoleReq = this.mQuest.BasicRoleRequirement; 
                var basicReqBuilder = new StringBuilder(); 
                var basicReqIndex = 0; 
                foreach(var basicReq in basicRoleReq) 
                { 
                    var basicSource = SourceCache<BasicRoleSource>.GetSource(basicReq.BasicRoleID); 
                    basicReqBuilder.Append(basicSource != null ? basicSource.Name : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty).Append("x").Append(basicReq.Number); 
                    if (basicReqIndex < basicRoleReq.Count - 1) 
                    { 
                        basicReqBuilder.Append(";"); 
                    } 
                    basicReqIndex++; 
                } 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_Ynn") + "{0}" + TranslationHelper.Translate("Msg_DZRJB") + "{1}。", basicReqBuilder.ToString(), copyName); 
                break; 
            case WorldQuestChallengeMode.HeroRequire: 
                var heroReq = this.mQuest.HeroRequirement; 
                var reqBuilder = new StringBuilder(); 
                var reqIndex = 0; 
                foreach(var req in heroReq) 
                { 
                    var heroSource = SourceCache<HeroSource>.GetSource(req); 
                    reqBuilder.Append(heroSource != null ? heroSource.Name : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty); 
                    if (reqIndex < heroReq.Count - 1) 
                    { 
                        reqBuilder.Append(";"); 
                    } 
                    reqIndex++; 
                } 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_YBH") + "{0}" + TranslationHelper.Translate("Msg_DZRJB") + "{1}。", reqBuilder.ToString(), copyName); 
                break; 
            case WorldQuestChallengeMode.FemaleRequire: 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_YQNXDZRJB") + "{0}。", copyName); 
                break; 
            case WorldQuestChallengeMode.MaleRequire: 
                msg = string.Format(string.Empty + TranslationHelper.Translate("Msg_YQNXDZRJBn") + "{0}。", copyName); 
                break; 
        } 
        return msg; 
    }


}
