using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

/// <summary>
/// Hall reward content.
/// </summary>
public class HallRewardContent : EffectAnimator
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
    /// The reward grid.
    /// </summary>
    public Transform RewardGrid;
    /// <summary>
    /// The sender label.
    /// </summary>
    public UILabel SenderLabel;
    /// <summary>
    /// The button get reward.
    /// </summary>
    public GameObject BtnGetReward;
    /// <summary>
    /// The button delete.
    /// </summary>
    public GameObject BtnDelete;
    /// <summary>
    /// The txt getted.
    /// </summary>
    public GameObject TxtGetted;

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
    /// The list reward item.
    /// </summary>
    public List<HallRewardItem> listRewardItem = new List<HallRewardItem>();

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(BtnGetReward).onClick = OnGetRewardClick;
        UIEventListener.Get(BtnDelete).onClick = OnDeleteClick;
    }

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
    /// Renews the mail detail.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
    public void RenewMailDetail(string mailID)
    {
        // The early return leaves the reward list and buttons exactly as they were for the
        // previous mail.
        mail = MailHelper.GetMail(mailID);
        if (mail == null)
            return;

        var template = MailHelper.GetTemplate(mail.MailTemplateID, mail.SourceID, mail.Data);

        if (template == null)
        {
            MailID = mailID;
            TitleLabel.text = TranslationHelper.Translate("Msg_MAILDEFAULT1");
            DescLabel.text = TranslationHelper.Translate("Msg_MAILDEFAULT3");
            SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_YJLZ") + "：" + TranslationHelper.Translate("Msg_MAILDEFAULT2");
        }
        else
        {
            MailID = mailID;
            TitleLabel.text = template.Title;
            DescLabel.text = template.Body;
            SenderLabel.text = string.Empty + TranslationHelper.Translate("Msg_YJLZ") + "：" + template.SenderName;
        }

        // The reward list is rebuilt even after the attachment has been claimed, but the grid is
        // hidden below when HasReward is false.
        renewRewardList(mail.Reward);

        // With an attachment, only the get button is shown. Without one, delete and the claimed
        // text are shown instead.
        if (mail.HasReward)
        {
            NGUITools.SetActive(BtnGetReward, true);
            NGUITools.SetActive(BtnDelete, false);
            NGUITools.SetActive(TxtGetted, false);
            NGUITools.SetActive(RewardGrid.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(BtnGetReward, false);
            NGUITools.SetActive(BtnDelete, true);
            NGUITools.SetActive(TxtGetted, true);
            NGUITools.SetActive(RewardGrid.gameObject, false);
        }
    }

    /// <summary>
    /// Mails the reward.
    /// </summary>
    /// <param name="mailID">Mail I.</param>
    public void MailReward(string mailID)
    {
        // Reward events for other mails are ignored.
        if (MailID == mailID)
        {
            RenewMailDetail(mailID);
        }
    }

    /// <summary>
    /// Renewrewards the list.
    /// </summary>
    /// <param name="reward">Reward.</param>
    void renewRewardList(Destiny.Game.Reward reward)
    {
        var loop = listRewardItem.Count;
        for (var i = 0; i < loop; i++)
        {
            // All pooled icons are hidden first, so leftovers from a mail with more rewards do not
            // show.
            NGUITools.SetActive(listRewardItem.Get<HallRewardItem>(i).gameObject, false);
        }

        // A null reward is treated as empty, which leaves every icon hidden.
        var rewardItemList = reward != null ? reward.RewardItemList : new List<Destiny.Game.Item>();
        var rewardValueList = reward != null ? reward.RewardValueList : new List<Destiny.Game.GameValue>();

        int i2 = 0;
        int i3 = 0;

        int index = 0;
        {
            int loop2 = rewardItemList.Count;
            for (; i2 < loop2; ++i2)
            {
                var item = rewardItemList[i2];
                // Items without data are skipped without using a slot, so the icons stay
                // contiguous.
                if (item == null || item.Data == null)
                    continue;

                var itemObj = _getItemIcon(index);
                itemObj.SetItemData(item);

                // Items fill the first slots and values continue from the same index, so values
                // are always listed after items.
                index++;
            }
        }
        {
            int loop2 = rewardValueList.Count;
            for (; i3 < loop2; ++i3)
            {
                var value = rewardValueList[i3];

                var itemObj = _getItemIcon(index);
                itemObj.SetGameValue(value);

                index++;
            }
        }


        // The grid is repositioned and then toggled off and on so NGUI lays it out again with the
        // new active children.
        UnityHelper.RepositionUITable(RewardGrid.gameObject);
        RewardGrid.gameObject.SetActive(false);
        RewardGrid.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gets the item icon.
    /// </summary>
    /// <param name="index">Index.</param>
    HallRewardItem _getItemIcon(int index)
    {
        // The icon at this index is reused if it exists; otherwise one is created under the grid
        // with its transform reset.
        var itemObj = listRewardItem.GetOrCreateNewComponent<HallRewardItem>(index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hall/HallRewardItem", 0, 0, 0);
            go.transform.parent = RewardGrid;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            return go.GetComponent<HallRewardItem>();
        });

        // Activating the icon here undoes the hide done at the start of renewRewardList.
        NGUITools.SetActive(itemObj.gameObject, true);
        return itemObj;
    }

    /// <summary>
    /// Raises the get reward click event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnGetRewardClick(GameObject go)
    {
        if (_controller != null)
        {
            // The hall controller takes precedence over MailWindow; if neither is set, the click
            // does nothing.
            _controller.GetMailReward(MailID);
        }
        else if (_windowContrl != null)
        {
            _windowContrl.GetMailReward(MailID);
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
        // As in the message panel, a mail with an unclaimed attachment cannot be deleted.
        if (mail.HasReward)
        {
            UIManager.ShowTransMessage(this, "Msg_MailHasAttachment");
            return;
        }
        if (_controller != null)
        {
            _controller.DeleteMail(MailID);
        }
        else if (_windowContrl != null)
        {
            _windowContrl.DeleteMail(MailID);
        }
        Close();
    }
}
