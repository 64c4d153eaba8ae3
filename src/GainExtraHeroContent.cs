/*
 * Shows the fragment items gained in a panel. RenewData adds each incoming item to a private list
 * and broadcasts a LotteryNotifyFragPanelReturn event. OnOpenStart lays the collected items onto
 * the fixed set of icons in order. OnCloseFinished empties the list so that items never carry over
 * into the next opening.
 */
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

public class GainExtraHeroContent : EffectAnimator
{
    public List<ItemIcon> listItemIcon;
    public UILabel txtTips;
    public UIGrid gridOuter;

    public ButtonBase btnConfirm;

    private List<Item> listFragItems = new List<Item>();

    private void Start()
    {
        btnConfirm.Label.text = TranslationHelper.Translate( "Msg_QD" );
        txtTips.text = TranslationHelper.Translate( "Msg_YYYGYXZDFJ" );
    }

    public override void OnOpenStart()
    {
        base.OnOpenStart();

        for ( int i = 0, max = listItemIcon.Count; i < max; i++ )
        {
            var itemicon = listItemIcon.Get( i );
            var item = listFragItems.Get( i );

            // When there is no item at index i, the icon is hidden. The grid then shows only the
            // filled slots once Reposition runs.
            if ( item == null )
            {
                itemicon.SetGOActive( false );
            }
            else
            {
                itemicon.SetGOActive( true );
                itemicon.SetData( item );
                itemicon.NeedNum = true;
                itemicon.ShowTip = true;
            }
        }

        gridOuter.Reposition();
    }

    public void RenewData( Item item )
    {
        ItemHelper.AddItem( listFragItems, item );

        var evt = new GameEvent();
        ClientNotifier.GetInstance().NotifyAll( GameLogType.LotteryNotifyFragPanelReturn, evt );
    }

    public override void OnCloseFinished()
    {
        base.OnCloseFinished();
        // The list is cleared only after the close animation finishes, so the items stay visible
        // while the panel closes.
        listFragItems.Clear();
    }
}
