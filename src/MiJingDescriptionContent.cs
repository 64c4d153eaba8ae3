/*
 * Shows the rules panel for a mode. It hides all three tables, sets a translated title, shows and
 * repositions only the table for that mode, and then resets the scroll view.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class MiJingDescriptionContent : EffectAnimator
{
    public UILabel title;
    public UIScrollView scrollView;
    public UITable singleTable;
    public UITable multipleTable;
    public UITable guildTable;

    public void Init(MiJingMode type)
    {
        UnityHelper.SetGOActive(singleTable, false);
        UnityHelper.SetGOActive(multipleTable, false);
        UnityHelper.SetGOActive(guildTable, false);

        // Only GuildBoss gets its own title and table. Every mode other than Single and GuildBoss
        // falls through to the multiple table, with the same title as Single.
        if (type == MiJingMode.Single)
        {
            title.text = TranslationHelper.Translate("Msg_MJSHUOMING");
            // The table reference is checked before use, so a missing reference leaves only the
            // title set.
            if(singleTable)
            {
                UnityHelper.SetGOActive(singleTable, true);
                singleTable.Reposition();
            }
            
        }
        else if (type == MiJingMode.GuildBoss)
        {
            title.text = TranslationHelper.Translate("Msg_GHMJGZ");
            if(guildTable)
            {
                UnityHelper.SetGOActive(guildTable, true);
                guildTable.Reposition();
            }
            
        }
        else
        {
            title.text = TranslationHelper.Translate("Msg_MJSHUOMING");
            if(multipleTable)
            {
                UnityHelper.SetGOActive(multipleTable, true);
                multipleTable.Reposition();
            }
            
        }
        // The reset runs after the chosen table is arranged, so the scroll view starts from the
        // newly shown content.
        if(scrollView)
        {
            scrollView.ResetPosition();
        }
    }
}
