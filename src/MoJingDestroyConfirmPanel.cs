/*
 * Shows a confirmation panel for one piece, with its rank, icon and current-against-maximum
 * attribute labels. Callers set OnConfirmAction and then call RenewData; the title, description
 * and button text can be relabelled per use. Clicking confirm closes the panel and passes the
 * stored piece to OnConfirmAction.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class MoJingDestroyConfirmPanel : EffectAnimator
{
    public MojingItem moJingItem;
    public UILabel txtOrder;

    public List<MoJingAttLabel> listAttLabel;
    public UIGrid gridAttOuter;

    public UILabel txtTitle;
    public UILabel txtDesc;
    public ButtonBase btnConfirm;

    /// <summary>
    /// Receives the piece given to the last RenewData call when confirm is clicked. If it is null,
    /// confirming only closes the panel.
    /// </summary>
    public System.Action<MoJing> OnConfirmAction;

    MoJing myMoJing;


    void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = new UIEventListener.VoidDelegate(onConfirmClick);
    }

    /// <summary>
    /// Empty keys leave the title, description or button text as they were, so text from an earlier
    /// call stays unless it is replaced.
    /// </summary>
    public void RenewData(MoJing mojing, string title = "", string tips = "", string btnTxt = "")
    {
        myMoJing = mojing;

        if (!string.IsNullOrEmpty(title))
        {
            txtTitle.SetTransText(title);
        }
        if (!string.IsNullOrEmpty(tips))
        {
            txtDesc.SetTransText(tips);
        }
        if (!string.IsNullOrEmpty(btnTxt))
        {
            btnConfirm.Text = TranslationHelper.Translate(btnTxt);
        }

        int rank = mojing.Data.Rank;

        txtOrder.text = rank + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("MoJing");

        moJingItem.SetData(mojing);
        moJingItem.SetBorder(mojing.Data.Type);

        List<MoJing> mojingList = new List<MoJing>() { mojing };
        List<AttributeValue> curValueList = HeroUIHelper.GetMoJingAttList(mojingList, false);
        List<AttributeValue> maxValueList = HeroUIHelper.GetMaxMoJingAttList(mojing);
        // null is passed between the current and maximum lists, so labels are built only from this
        // piece's own values.
        var labelList = AttributeHelper.GetAttributeLabelListByIndex(curValueList, null, maxValueList);

        // Every label is activated. Labels with no matching entry get null, so with 4 labels and 2
        // entries, labels 2 and 3 are cleared.
        for (int i = 0, max = listAttLabel.Count; i < max; i++)
        {
            MoJingAttLabel label = listAttLabel.Get(i);
            UnityHelper.SetGOActive(label, true);
            if (labelList.Count > i)
            {
                label.SetData(labelList.Get(i));
            }
            else
            {
                label.SetData(null);
            }
        }

        gridAttOuter.Reposition();
    }

    void onConfirmClick(GameObject go)
    {
        // Close runs before the callback, so a callback that reopens or reuses this panel acts on
        // a closed panel.
        Close();
        if (OnConfirmAction != null)
        {
            // The callback gets the piece stored by the last RenewData.
            OnConfirmAction(myMoJing);
        }
    }

}
