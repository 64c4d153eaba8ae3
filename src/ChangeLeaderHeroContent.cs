/*
 * Confirmation popup for changing the leader hero: SetData shows a hero and keeps its HeroID, OK
 * passes that ID to the controller and closes, and Cancel only closes.
 */
using Destiny.Game;
using UnityEngine;

public class ChangeLeaderHeroContent : EffectAnimator
{
    public FormationHeroItem HeroIcon;
    public GameObject BtnCancel;
    public GameObject BtnOK;
    public int HeroID;
    Destiny.Mijing.MijingController _controller;
    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(BtnCancel).onClick = OnCancelClick;
        UIEventListener.Get(BtnOK).onClick = OnOKClick;
    }

    public void SetController(Destiny.Mijing.MijingController controller)
    {
        _controller = controller;
    }

    public void SetData(HPHero hero, HeroDisplay heroDisplay)
    {
        HeroID = hero.HeroID;
        var formationHero = new FormationHero_UI(hero, heroDisplay);
        HeroIcon.SetData(formationHero);
    }
    void OnOKClick(GameObject go)
    {
        // _controller is set only through SetController, so SetController must be called before
        // the popup can be confirmed.
        _controller.ChangeLeaderHero(HeroID);
        Close(null);
    }

    void OnCancelClick(GameObject go)
    {
        Close(null);
    }
}
