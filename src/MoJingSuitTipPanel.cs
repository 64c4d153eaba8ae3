/*
 * Shows a magic crystal suit's name and fills each preset attribute row from a list of suit UI
 * entries, then reflows the table.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

//魔晶套装tips
public class MoJingSuitTipPanel : MonoBehaviour
{
    //套装名称
    public UILabel txtSuitName;
    //四个属性列表
    public List<MoJingSuitAttItem> listSuitAtt;
    //表格
    public UITable tableSuit;

    public void RenewData(List<MoJingSuit_UI> suituiList)
    {
        // The row count comes from the preset list. Each row gets the entry at its own index, and
        // non-null entries are flagged active first.
        int attCount = listSuitAtt.Count;
        // Only the first entry supplies the name. An empty list shows the translated fallback
        // text.
        txtSuitName.text = (suituiList.Count != 0) ?
            CollectionHelper.Get(suituiList, 0).Data.Name : string.Empty + TranslationHelper.Translate("Msg_WTZ") + string.Empty;

        for (int i = 0; i < attCount; i++)
        {
            MoJingSuitAttItem attItem = CollectionHelper.Get(listSuitAtt, i);
            MoJingSuit_UI suitUI = CollectionHelper.Get(suituiList, i);
            if (suitUI != null)
            {
                suitUI.IsActive = true;
            }
            attItem.SetData(suitUI);
        }
        // The table is repositioned after all rows are set, so it measures their new content.
        tableSuit.Reposition();
    }
}
