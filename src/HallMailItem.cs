using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// MailItem
/// </summary>
public class HallMailItem : LoopItem {

    /// <summary>
    /// The title label.
    /// </summary>
	public UILabel TitleLabel;
    /// <summary>
    /// The sender label.
    /// </summary>
    public UILabel SenderLabel;
    /// <summary>
    /// The expire label.
    /// </summary>
	public UILabel ExpireLabel;
    /// <summary>
    /// The tips label.
    /// </summary>
    public UILabel TipsLabel;
    /// <summary>
    /// The mail icon.
    /// </summary>
	public UISprite MailIcon;
	/// <summary>
	/// spItemBG
	/// </summary>
	public UISprite spItemBG;
	/// <summary>
	/// spLabelBG
	/// </summary>
	public UISprite spLabelBG;
	/// <summary>
	/// mail record
	/// </summary>
	public MailRecord record;
    /// <summary>
    /// The item click action.
    /// </summary>
	public Action<MailRecord> ItemClickAction;

	//不能让unity编辑器来赋值，因为会有坑:一直是灰色的
	/// <summary>
	/// The white color.
	/// </summary>
	private Color whiteColor;
	/// <summary>
	/// The gray color.
	/// </summary>
	private Color grayColor;
	/// <summary>
	/// The gray sender color.
	/// </summary>
	private Color graySenderColor;
	/// <summary>
	/// The title color.
	/// </summary>
	private Color titleColor;
	/// <summary>
	/// The gray title color.
	/// </summary>
	private Color grayTitleColor;
	/// <summary>
	/// The time color.
	/// </summary>
	private Color timeColor;
	/// <summary>
	/// The gray time color.
	/// </summary>
	private Color grayTimeColor;
	/// <summary>
	/// The tips color.
	/// </summary>
	private Color tipsColor;
	/// <summary>
	/// The Graytips color.
	/// </summary>
	private Color GraytipsColor;
	/// <summary>
	/// The has set color.
	/// </summary>
	private bool hasSetColor = false;//给颜色赋值的标志位，防止每次来都赋值

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
	{
		// Colours are captured from the labels once. Awake and SetData both guard on the flag
		// because SetData can run before Start.
		if (hasSetColor == false)
		{
			this.initColor();
		}
	}

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
	public override void SetDelete()
	{
		// Deleting only hides the item, so the loop list can reuse it.
		base.gameObject.SetActive(false);
	}

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start()
	{
	}

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="obj">Object.</param>
    public override void SetData(object obj)
    {
        // Labels are cleared first so that a reused item never shows text from the mail it
        // displayed before.
        clear();

		record = (MailRecord)obj;

		//解决mail record有时为空，导致的报错
        if (record == null)
        {
            // A null record hides the item instead of throwing, and the item stays hidden until
            // SetData or the owner reactivates it.
            NGUITools.SetActive(gameObject, false);
            return;
        }


        //LoopItem存在SetData和Start执行顺序问题，暂时用此方法避免
        if (hasSetColor == false)
		{
			this.initColor();
		}

	    var template = MailHelper.GetTemplate(record.MailTemplateID, record.SourceID, record.Data);

	    if (template != null)
	    {
	        TitleLabel.text = template.Title;
	        SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_FJR") + ":" + template.SenderName;
	    }
	    else
	    {
	        TitleLabel.text = TranslationHelper.Translate("Msg_MAILDEFAULT1");
	        SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_FJR") + ":" + TranslationHelper.Translate("Msg_MAILDEFAULT2");
	    }
        var expireTime = record.LastUpdateTime.AddDays(7);//读取后1周后信件将会消失
        double time = TimeHelper.GetRemainTime(expireTime);
        // Once the seven-day window has passed, the expired text is shown instead of a time.
        ExpireLabel.text = time > 0 ? TimeHelper.GetRemainTimeStr((int)time) : TranslationHelper.Translate("Msg_YGQ");
        



        //已读的信件仅显示失效时间
        UnityHelper.SetGOActive(ExpireLabel, record.HasRead);

        //write mailIcon
        bool hasReward = false;
        // A reward object counts as an attachment only when it actually holds at least one value
        // or item.
        if (record.Reward != null && (record.Reward.RewardValueList.Count > 0 || record.Reward.RewardItemList.Count > 0))
            hasReward = true;

        MailIcon.spriteName = hasReward ? "icon_mail_3" : "icon_mail_1";
        if (record.HasRead == true)
        {
            // A read mail always shows the opened icon, even if it still has an attachment.
            MailIcon.spriteName = "icon_mail_2";
        }

		//刷新颜色
		this.spItemBG.color = record.HasRead ? this.grayColor : this.whiteColor;
		this.spLabelBG.color = record.HasRead ? this.grayColor : this.whiteColor;
		this.TitleLabel.color = record.HasRead ? this.grayTitleColor : this.titleColor;
		this.SenderLabel.color = record.HasRead ? this.graySenderColor : this.whiteColor;
		this.ExpireLabel.color = record.HasRead ? this.grayTimeColor : this.timeColor;
		this.TipsLabel.color = record.HasRead ? this.GraytipsColor : this.tipsColor;
	}

    /// <summary>
    /// Ons the item click.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnItemClick(GameObject go)
    {
        if (ItemClickAction != null)
        {
            ItemClickAction(record);
        }
    }

    /// <summary>
    /// Initialize颜色.
    /// </summary>
	void initColor()
	{
		this.hasSetColor = true;
		this.whiteColor = Color.white;
		this.grayColor = UIHelper.CreateColor(this, 113, 113, 113, 255);
		this.graySenderColor = UIHelper.CreateColor(this, 161, 161, 161, 255);

        this.grayTitleColor = UIHelper.CreateColor(this, 161, 161, 161, 255);
        // Title, time and tips colours are read from the labels as they are set up in the prefab,
        // so this must run before SetData changes any label colour.
        this.titleColor = TitleLabel.color;
      
        this.grayTitleColor = UIHelper.CreateColor(this, 45, 32, 22, 255);
        this.timeColor = ExpireLabel.color;
        this.grayTimeColor = UIHelper.CreateColor(this, 161, 161, 161, 255);
        this.tipsColor = TipsLabel.color;
        this.grayTitleColor = UIHelper.CreateColor(this, 45, 32, 22, 255);
    }

    /// <summary>
    /// 置空.
    /// </summary>
	void clear()
	{
		this.TipsLabel.text = string.Empty;
		this.SenderLabel.text = string.Empty;
		this.ExpireLabel.text = string.Empty;
        this.TitleLabel.text = string.Empty;
	}
}
