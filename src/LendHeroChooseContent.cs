/*
 * Lets the player pick which hero to lend for one BasicRoleType. RenewData stores the role type
 * and the currently lent ShadowHero and clears any earlier pick. It then calls setLended when a
 * hero is already lent, or setNoLend when none is. Both paths refill the candidate rows from
 * ShadowHeroHelper.GetAllowLendHeroList through ReShow and _getHeroItem. _getHeroItem wires each
 * row to onItemClickHandler, which keeps the pick in curItem. Confirming sends SetMyShadowHero
 * with the role type and the picked hero ID, then closes.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

public class LendHeroChooseContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtLendName;
    public UISprite spIcon;

    public HeroContentItem ItemHero;
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public UILabel txtNoneTips;
    public ButtonBase btnLend;

    public List<HireHeroContentItem> listHeroItems = new List<HireHeroContentItem>(  );

    private ShadowHero myShadowHero;
    /// <summary>
    /// The currently picked row, or null when nothing is picked. The click handler, RenewData and
    /// the confirm handler all read or reset it.
    /// </summary>
    private HireHeroContentItem curItem;
    private BasicRoleType mRoleType;

    private void Start()
    {
        txtTitle.text = TranslationHelper.Translate( "Msg_CJYX" );
        btnLend.Text = TranslationHelper.Translate( "Msg_QRCJ" );
        UIEventListener.Get( btnLend.gameObject ).onClick = onConfirmClick;
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        // Deactivating and then reactivating the scroll view's GameObject makes Unity run its
        // OnDisable and OnEnable again after the open animation.
        mScroller.gameObject.SetActive( false );
        mScroller.gameObject.SetActive( true );
    }

    public void RenewData( BasicRoleType Type, ShadowHero shadowHero )
    {
        mRoleType = Type;
        myShadowHero = shadowHero;
        // Drops the old highlight and pick, so a confirm after reopening cannot send a hero that
        // was chosen under an earlier role type.
        if ( curItem != null )
        {
            curItem.heroItem.IsSelected = false;
            curItem = null;
        }

        if ( shadowHero == null )
            setNoLend();
        else
            setLended();
    }

    private void setLended()
    {
        ItemHero.SetGOActive( true );
        ItemHero.SetData( myShadowHero.Hero.ToUIData() as Hero_UI );
        // The lend button stays disabled until a row is clicked; onItemClickHandler enables it.
        btnLend.SetButtonEnable( false, true );

        var roleData = ShadowHeroHelper.GetAllowBasicRoleData( mRoleType );
        if ( roleData != null )
        {
            // The translated text is followed by the role's name, for example "<text>Attack" when
            // roleData.Name is "Attack".
            txtNoneTips.text = string.Format( "" + TranslationHelper.Translate( "Msg_SWYYRHYG" ) + "{0}", roleData.Name );
            txtLendName.text = TranslationHelper.Translate( "Msg_YXZ" ) + ":" + myShadowHero.Hero.Data.Name;
            spIcon.spriteName = roleData.Icon + "_g";
        }

        var list = ShadowHeroHelper.GetAllowLendHeroList( mRoleType );
        // The empty-list tip is shown or hidden through its alpha only, so the label keeps its
        // place in the layout.
        txtNoneTips.alpha = list.Count == 0 ? 1 : 0;
        listHeroItems.ReShow( list, _getHeroItem );

        gridOuter.Reposition();

        mScroller.gameObject.SetActive( false );
        mScroller.gameObject.SetActive( true );
    }

    private void setNoLend()
    {
        btnLend.SetButtonEnable( false, false );
        ItemHero.SetGOActive( false );

        var roleData = ShadowHeroHelper.GetAllowBasicRoleData( mRoleType );
        if ( roleData != null )
        {
            txtNoneTips.text = string.Format( "" + TranslationHelper.Translate( "Msg_SWYYRHYG" ) + "{0}", roleData.Name );
            txtLendName.text = TranslationHelper.Translate( "Msg_KCJ" ) + ":" + roleData.Name;
            spIcon.spriteName = roleData.Icon + "_g";
        }

        var list = ShadowHeroHelper.GetAllowLendHeroList( mRoleType );
        // Both branches fill the rows and disable the button. Only the non-empty branch also
        // re-toggles the scroll view.
        if ( list.Count == 0 )
        {
            txtNoneTips.alpha = 1;
            btnLend.SetButtonEnable( false, false );
            listHeroItems.ReShow( list, _getHeroItem );
            gridOuter.Reposition();
        }
        else
        {
            txtNoneTips.alpha = 0;
            btnLend.SetButtonEnable( false, false );
            listHeroItems.ReShow( list, _getHeroItem );
            gridOuter.Reposition();

            mScroller.gameObject.SetActive( false );
            mScroller.gameObject.SetActive( true );
        }
    }

    private void onConfirmClick( GameObject go )
    {
        // With nothing picked, the panel closes without sending any request.
        if ( curItem != null )
            ClientHelper.SendRequest( this, GameRequestType.SetMyShadowHero, mRoleType.ToInt(), curItem.HeroID );

        Close();
    }

    private void onItemClickHandler( HireHeroContentItem item )
    {
        if ( curItem != null )
        {
            curItem.heroItem.IsSelected = false;

            // Clicking the row that is already picked clears the pick. It disables the button,
            // hides the preview and resets the label text by role: Attack uses Msg_JGW and every
            // other type uses Msg_FSW.
            if ( curItem.HeroID == item.HeroID )
            {
                curItem = null;
                btnLend.SetButtonEnable( false, false );
                ItemHero.SetGOActive( false );

                txtLendName.text = TranslationHelper.Translate( "Msg_KCJ" ) + ":" + ( mRoleType != BasicRoleType.Attack ? TranslationHelper.Translate( "Msg_FSW" ) : TranslationHelper.Translate( "Msg_JGW" ) );

                return;
            }
        }

        // A new pick replaces the old one, whose highlight was already cleared above. Its hero is
        // then previewed and the button is enabled.
        curItem = item;
        curItem.heroItem.IsSelected = true;
        ItemHero.SetGOActive( true );
        ItemHero.SetData( curItem.HeroUIData );

        txtLendName.text = TranslationHelper.Translate( "Msg_YXZ" ) + ":" + curItem.HeroUIData.Data.Name;

        btnLend.SetButtonEnable( true, false );
    }

    private HireHeroContentItem _getHeroItem( int index )
    {
        // Gets or creates the row for this index from the prefab path under the grid. Position and
        // rotation are zeroed so that gridOuter.Reposition alone decides the layout.
        var item = listHeroItems.CreateComponent<HireHeroContentItem>( index, "UI/Components/Association/HireHeroContentItem", gridOuter.transform );
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler( Vector3.zero );

        item.OnClickAction = onItemClickHandler;

        return item;
    }
}
