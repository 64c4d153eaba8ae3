/*
 * Shows the player's lend slots and the count of hire rewards. OnEnable binds this instance to
 * ClientNotifier and sends QueryMyShadowHero. The observers OnShadowHeroQuery and OnShadowHeroSet
 * then call RenewData, which rebuilds the slots and the times label from
 * LocalCache.Gamer.ShadowHeroTable. A slot's add action opens a LendHeroChooseContent that is
 * created once and kept. OnDisable unbinds the instance.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;

public class LendHeroContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtRewardTimes;
    public UILabel txtRewardTimesPrefix;

    public UITable tableOuter;
    public UIScrollView mScroller;

    public List<LendHeroItem> listLendItem;

    public ButtonBase btnQuest;

    private LendHeroChooseContent _lendChooseCtx;

    private void Start()
    {
        UIEventListener.Get( btnQuest.gameObject ).onClick = onQuestClick;
        txtTitle.text = TranslationHelper.Translate( "Msg_CJYX" );
        txtRewardTimesPrefix.text = TranslationHelper.Translate( "Msg_JRCJJL" ) + ":";
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Binding happens before the query is sent, so the observer methods can receive the reply.
        ClientNotifier.GetInstance().Bind<LendHeroContent>( this );

        ClientHelper.SendRequest( this, GameRequestType.QueryMyShadowHero );
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ClientNotifier.GetInstance().Unbind<LendHeroContent>( this );
    }

    public void RenewData()
    {
        renewShadowList();
        renewRewardTimes();
    }

    private void renewShadowList()
    {
        var list = ShadowHeroHelper.GetMyShadowHeroUIList( LocalCache.Gamer.ShadowHeroTable );
        // Slots are filled in order. Any slot past the list's length is hidden; for example, with
        // 3 slots and 2 entries, the third slot is hidden.
        for ( int i = 0, max = listLendItem.Count; i < max; i++ )
        {
            var lendItem = listLendItem.Get( i );
            if ( list.Count > i )
            {
                lendItem.SetGOActive( true );
                lendItem.SetData( list.Get( i ) );
                lendItem.OnAddAction = onHeroAddHandler;
            }
            else
                lendItem.SetGOActive( false );
        }
    }

    private void renewRewardTimes()
    {
        var list = LocalCache.Gamer.ShadowHeroTable;
        var total = list.Sum( t => t.HireTimes );
        // Example: two entries with HireTimes 1 and 3, and a ShadowHeroMaxHireTimes of 5, give
        // total 4 and max 10, so the label shows "4/10".
        var max = list.Count * GlobalVar.ShadowHeroMaxHireTimes;

        txtRewardTimes.text = total.ToString() + '/' + max.ToString();
    }

    private void onQuestClick( GameObject go )
    {
        string info = TranslationHelper.Translate( "Msg_LENDRULES" );
        Tip.ShowNormalTip( "" + TranslationHelper.Translate( "Msg_JLSM" ) + "", info, go, TipPosition.LeftAbreast );
    }

    private void onHeroAddHandler( ShadowHero_UI data )
    {
        LendChooseCtx.SetGOActive( true );
        LendChooseCtx.RenewData( data.Type, data.ShadowHero );
    }

    [Observer( GameLogType.ShadowHeroSet )]
    public void OnShadowHeroSet( GameEvent evt )
    {
        var shadowHero = evt.GetObj<ShadowHero>( 0 );
        // A set event without a ShadowHero leaves the display unchanged.
        if ( shadowHero != null )
            RenewData();
    }

    [Observer( GameLogType.ShadowHeroQuery )]
    public void OnShadowHeroQuery( GameEvent evt )
    {
        RenewData();
    }

    private LendHeroChooseContent LendChooseCtx
    {
        get
        {
            // The choose panel is created on first use as a child of this transform and reused
            // after that.
            if ( _lendChooseCtx == null )
                _lendChooseCtx = UnityHelper.CreateContent<LendHeroChooseContent>( this, "UI/Components/Association/LendHeroChooseContent", transform );
            return _lendChooseCtx;
        }
    }
}
