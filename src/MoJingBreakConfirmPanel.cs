/*
 * Shows a confirmation panel for relearning a piece's prefixes by using another piece. RenewData
 * stores the piece being changed, the hero and the piece being used, then shows the used piece's
 * rank, icon and current-against-maximum attribute labels. The confirm button sends
 * ReLearnMoJingPrifix with these stored values and closes the panel, so RenewData must run before
 * a click can send anything.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class MoJingBreakConfirmPanel : EffectAnimator
{
    public MojingItem moJingItem;
    public UILabel txtOrder;

    public List<MoJingAttLabel> listAttLabel;
    public UIGrid gridAttOuter;

    public ButtonBase btnConfirm;

    MoJing mChangeMoJing;
    Hero mHero;
    MoJing mUseMojing;


    void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = new UIEventListener.VoidDelegate(onConfirmClick);
    }

    public void RenewData(MoJing changeMojing, Hero hero, MoJing useMojing)
    {
        mChangeMoJing = changeMojing;
        mHero = hero;
        mUseMojing = useMojing;
        int rank = useMojing.Data.Rank;
        // The rank number is followed by two translated words, so rank 3 gives "3" plus both
        // translations.
        txtOrder.text = rank + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("MoJing");
        moJingItem.SetData(useMojing); moJingItem.SetBorder(useMojing.Data.Type);

        List<MoJing> mojingList = new List<MoJing>() { useMojing };
        List<AttributeValue> curValueList = HeroUIHelper.GetMoJingAttList(mojingList, false);
        List<AttributeValue> maxValueList = HeroUIHelper.GetMaxMoJingAttList(useMojing);
        // The list holds only the used piece, so the labels describe that piece alone and not the
        // one being changed.
        var labelList = AttributeHelper.GetAttributeLabelListByIndex(curValueList, null, maxValueList);

        // Every label is activated. Labels past the end of labelList get null data, so with 5
        // labels and 3 entries, labels 3 and 4 are cleared.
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
        if (mChangeMoJing != null && mUseMojing != null)
        {
            // The hero ID is sent only when the changed piece counts as equipped on a non-null
            // hero. Otherwise 0 is sent.
            int heroID = HeroHelper.IsMoJingEquip(mChangeMoJing, mHero) ? (mHero != null ? mHero.HeroID : 0) : 0;
            ClientHelper.SendRequest(this, GameRequestType.ReLearnMoJingPrifix, heroID,
            mChangeMoJing.UniqueID.ToString(), HeroHelper.GetConfigType(mChangeMoJing, mHero).ToInt(),
            mUseMojing.UniqueID.ToString());
        }
        
        // The panel closes even when no request was sent because a stored piece was null.
        Close();
    }

}
