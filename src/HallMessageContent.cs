using Destiny.Game;
using UnityEngine;

/// <summary>
/// Hall message content.
/// </summary>
public class HallMessageContent : EffectAnimator
{

    /// <summary>
    /// The title label.
    /// </summary>
    public UILabel TitleLabel;
    /// <summary>
    /// The desc label.
    /// </summary>
    public UILabel DescLabel;
    /// <summary>
    /// The sender label.
    /// </summary>
    public UILabel SenderLabel;
    /// <summary>
    /// The button delete.
    /// </summary>
    public GameObject BtnDelete;
    /// <summary>
    /// The mail I.
    /// </summary>
    [HideInInspector]
    public string MailID;
    /// <summary>
    /// The mail.
    /// </summary>
    Destiny.Game.MailRecord mail;
    /// <summary>
    /// The _controller.
    /// </summary>
    HallBuildingController _controller;
    /// <summary>
    /// The _window contrl.
    /// </summary>
    MailWindow _windowContrl;

    /// <summary>
    /// Sets the controller.
    /// </summary>
    /// <param name="controller">Controller.</param>
    public void SetController(HallBuildingController controller)
    {
        _controller = controller;
    }

    /// <summary>
    /// Sets the window.
    /// </summary>
    /// <param name="window">Window.</param>
    public void SetWindow(MailWindow window)
    {
        _windowContrl = window;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(BtnDelete).onClick = OnDeleteClick;
    }

    /// <summary>
    /// Renews the mail detail.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
    public void RenewMailDetail(string mailID)
    {
        // If the mail is not in the cache, the panel keeps the previous mail's text and MailID.
        mail = MailHelper.GetMail(mailID);
        if (mail == null)
            return;

        var template = MailHelper.GetTemplate(mail.MailTemplateID, mail.SourceID, mail.Data);

        if (template == null)
        {
            // MailID is set on both branches so that the delete button always targets the mail
            // currently shown.
            MailID = mailID;
            TitleLabel.text = TranslationHelper.Translate("Msg_MAILDEFAULT1");
            SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_FJR") + ":" + TranslationHelper.Translate("Msg_MAILDEFAULT2");
            UIHelper.SetTransText(DescLabel, "Msg_MAILDEFAULT3");
        }
        else
        {
            MailID = mailID;
            TitleLabel.text = template.Title;
            DescLabel.text = template.Body;
            SenderLabel.text = TranslationHelper.Translate("Msg_MailComeFrom") + template.SenderName;
        }
    }

    /// <summary>
    /// Raises the delete click event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnDeleteClick(GameObject go)
    {
        if (mail == null)
            return;
        // A mail with an unclaimed attachment cannot be deleted from here; the player is shown a
        // message instead.
        if (mail.HasReward)
        {
            UIManager.ShowTransMessage(this, "Msg_MailHasAttachment");
            return;
        }
        // The panel is used both by the hall and by MailWindow, and the hall controller takes
        // precedence when both are set.
        if (_controller != null)
        {
            _controller.DeleteMail(MailID);
        }
        else if (_windowContrl != null)
        {
            _windowContrl.DeleteMail(MailID);
        }
        // The panel closes even if neither owner was set.
        Close();
    }

}
