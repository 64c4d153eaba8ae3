using System;
using UnityEngine;
using Destiny.Game;

/// <summary>
/// Hall mail gray item.
/// </summary>
public class HallMailGrayItem : MonoBehaviour,IDataFill {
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
    /// The record.
    /// </summary>
    MailRecord record;
    /// <summary>
    /// The item click action.
    /// </summary>
    public Action<MailRecord> ItemClickAction;
    
    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start()
	{
	    // The click is wired in Start, so a click before Start runs has no handler.
	    UIEventListener.Get(gameObject).onClick = OnItemClick;
	}

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void SetData(object obj)
	{
        record = (MailRecord)obj;
	    // When no template is found, the title and sender keep whatever text they had before.
	    var template = MailHelper.GetTemplate(record.MailTemplateID, record.SourceID, record.Data);
	    if (template != null)
	    {
	        TitleLabel.text = template.Title;
	        SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_FJR") + ":" + template.SenderName;
	    }
	    // Expiry is fixed at seven days after LastUpdateTime. The remaining time is not clamped,
	    // so a past expiry passes a non-positive value to the formatter.
	    var expireTime = record.LastUpdateTime.AddDays(7);
	    double time = TimeHelper.GetRemainTime(expireTime);

	    ExpireLabel.text = TimeHelper.GetRemainTimeStr((int)time);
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
}
