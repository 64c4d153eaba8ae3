/*
 * Draws one entry in the battle dialogue list. SetData keeps the model and the owning panel and
 * chooses the icon sprite from the model's Type. For Explore entries it uses the ExploreType
 * parsed from the model's Value instead. It then shows the Content text and greys out and disables
 * the entry when CanClick is false. A click sends the model's Index back to the panel's ClickItem,
 * so SetData must run before the entry can be clicked, because model and panel stay null until
 * then.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 战斗对白条目
/// </summary>
public class BattleTalkItemUI : MonoBehaviour
{
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite SpriteIcon;
    /// <summary>
    /// 喷泡文本
    /// </summary>
    public UILabel LblDesc;
    /// <summary>
    /// 数据
    /// </summary>
    private BattleTalkModel model;
    /// <summary>
    /// 面板
    /// </summary>
    private BattleTalkPanelUI panel;
    /// <summary>
    /// 按钮
    /// </summary>
    private UIButton btn;
    /// <summary>
    /// 边框
    /// </summary>
    private UISprite sprite;

    /// <summary>
    /// SetData and OnClick use these components later, so the entry must carry both a UIButton and
    /// a UISprite on the same GameObject.
    /// </summary>
    private void Awake()
    {
        btn = GetComponent<UIButton>();
        sprite = GetComponent<UISprite>();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pModel"></param>
    /// <param name="pPanel"></param>
    public void SetData(BattleTalkModel pModel,BattleTalkPanelUI pPanel)
    {
        this.model = pModel;
        this.panel = pPanel;

        // A Type with no case below leaves the icon name empty.
        string spriteName = string.Empty;
        switch (pModel.Type)
        {
            case BattleTalkType.QuestCanGet: // 接任务
                spriteName = "exclamation_yellow";
                break;
            case BattleTalkType.QuestFinish: // 交任务(完成)
                spriteName = "question_yellow";
                break;
            case BattleTalkType.QuestNoFinish: // 交任务(未完成)
                spriteName = "question_gray";
                break;
            case BattleTalkType.Battle: // 战斗
                spriteName = "fight";
                break;
            case BattleTalkType.QuestDailyGet: // 接日常任务
                spriteName = "exclamation_blue";
                break;
            case BattleTalkType.QuestDailyFinish: // 交日常任务
                spriteName = "question_blue";
                break;
            case BattleTalkType.Explore: // 探索
                // For Explore entries, Value holds the integer form of an ExploreType. int.Parse
                // throws if Value is not an integer string.
                ExploreType type = (ExploreType)(int.Parse(pModel.Value));
                switch (type)
                {
                    case ExploreType.GetCopy:
                        spriteName = "Copy";
                        break;
                    case ExploreType.NPCShop:
                    case ExploreType.GoodsShop:
                        spriteName = "shop";
                        break;
                    case ExploreType.Teleporter:
                        spriteName = "transfer";
                        break;
                    // Any explore kind other than a copy, a shop or a teleporter gets the generic
                    // "window" icon.
                    default:
                        spriteName = "window";
                        break;
                }
                break;
            case BattleTalkType.Talk:
            case BattleTalkType.QuestTalk:
            case BattleTalkType.JustOnceTalk: // 对话
            case BattleTalkType.ChooseDialogue: // 对话
            case BattleTalkType.Chat: // 对话
                spriteName = "talk";
                break;
            case BattleTalkType.Gear: // 机关
                spriteName = "gear";
                break;
            case BattleTalkType.QuestRepeatFinish: // 交重复任务
                spriteName = "question_blue";
                break;
        }

        this.SpriteIcon.spriteName = spriteName;
        // 设置内容
        this.LblDesc.text = pModel.Content;

        // The disabled look is applied only here: button off, border and icon black, text grey.
        if (pModel.CanClick == false)
        {
            this.btn.enabled = false;
            this.sprite.color = Color.black;
            this.SpriteIcon.color = Color.black;
            this.LblDesc.color = Color.gray;
        }
    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnClick()
    {
        // This check still runs when the button is disabled, so a click that gets through never
        // reaches the panel for a non-clickable entry.
        if (model.CanClick == false)
            return;

        panel.ClickItem(model.Index);
    }
}
