/*
 * Fills a tip with two parts: special bonus text from the caller, and a food buff list built from
 * the player's cached canteen buffs. Each buff becomes one "◆" line, and the table is then laid
 * out again so the parts stack.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public class BuffTipPanel : MonoBehaviour {

    public UITable tableTips;            //BUFF 信息列表

    public GameObject specialObj;		//特殊增益效果Obj

    public UILabel txtSpecTitle;        //特殊增益标题
    public UILabel txtSpecDesc;        //特殊增益效果提示

    public GameObject canteenObj;		//美食buffObj
    public UILabel txtCantTitle;        //美食buff标题
    public UILabel txtCantDesc;        //美食buff效果提示

    public void SetData(string spTitle,string spTips, bool isShowCanteenBuff) {
        //设置特殊增益效果
        specialObj.SetActive(!string.IsNullOrEmpty(spTips));
        txtSpecTitle.text = spTitle;
		// Removes only the last "\n", wherever it sits, so a trailing break does not leave an
		// empty line under the text.
		if (spTips.LastIndexOf("\n") != -1) { spTips = spTips.Remove(spTips.LastIndexOf("\n"), 1); }
        txtSpecDesc.text = spTips;
        //设置美食buff增益
        List<MealBuff> mealbuflist = LocalCache.Gamer.CanteenData.BuffList;
        txtCantTitle.text = TranslationHelper.Translate("Msg_FOODBUFF");
        int count = mealbuflist.Count;
        string text = string.Empty;
        for (int i = 0; i < count; i++) {
            text += "◆" + mealbuflist.Get(i).Data.Description + "\n";
        }
        // Example: buffs A and B build "◆A\n◆B\n", and the next line trims it to "◆A\n◆B". With no
        // buffs, one placeholder line is shown instead.
        if (string.IsNullOrEmpty(text)) { text = "◆" + TranslationHelper.Translate("Msg_ZWZYXG") + string.Empty; }
		if (text.LastIndexOf("\n") != -1) { text = text.Remove(text.LastIndexOf("\n"), 1); }
        txtCantDesc.text = text;
        // The food text is filled in even when this section is hidden.
        UnityHelper.SetGOActive(canteenObj, isShowCanteenBuff);
        tableTips.Reposition();
    }
}
