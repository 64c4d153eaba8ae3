/*
 * Confirmation dialog for hiring a shadow hero. RenewData stores the hire entry and type and fills
 * the labels; the confirm click sends a HireShadowHero request with the type, the owner's gamer ID
 * as text and the hero ID, then closes.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;

public class HireConfirmPanel : EffectAnimator {

    public UILabel txtName;
    public HireHeroContentItem hireHeroItem;
    public CostValueButton btnConfirm;

    private ShadowHeroHire myHireHero;
    private ShadowHireType myType;

    void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
    }

    public void RenewData(ShadowHeroHire hireHero,ShadowHireType type)
    {
        myHireHero = hireHero;
        myType = type;
        hireHeroItem.SetData(hireHero);
        txtName.text = hireHero.GamerName;
        btnConfirm.SetButtonEnable(true, false);
    }

    void onConfirmClick(GameObject go)
    {
        // Without a prior RenewData the click does nothing.
        if(myHireHero != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.HireShadowHero,
                myType.ToInt(), myHireHero.GamerID.ToString(), myHireHero.Hero.HeroID);
            Close(null);
        }
    }
}
