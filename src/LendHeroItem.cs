/*
 * Slot for lending a shadow hero in one basic role, with three looks. Locked shows the required
 * technology, filled shows the lent hero and its hire count, and open shows the role name. The add
 * button forwards the slot data through OnAddAction only while no hero is assigned.
 */
using UnityEngine;
using Destiny.Game;
using Destiny;
using System;
using Destiny.Core;

public class LendHeroItem : MonoBehaviour {

    public UISprite spActivited;
    public UISprite spRoleType;
    public UILabel txtNamePrefix;
    public UILabel txtName; 
    public UISprite spHeroPos;
    public UILabel txtTimesPrefix;
    public UILabel txtTimes;
    public ButtonBase btnAdd;
    public HeroContentItem ItemHero;


    public UISprite spLocked;
    public UILabel txtLockedPrefix;
    public UILabel txtLockedDesc;

    public Action<ShadowHero_UI> OnAddAction;

    private ShadowHero_UI mShadowHeroUI;

    void Start()
    {
        txtLockedPrefix.text = TranslationHelper.Translate("Msg_XYKJ");
        UIEventListener.Get(btnAdd.gameObject).onClick = onAddClick;
    }

    public void SetData(ShadowHero_UI uidata)
    {
        mShadowHeroUI = uidata;
        // The data is stored before this check, so the add button still uses it when nothing is
        // drawn.
        if (uidata == null || uidata.BasicRole == null) return;

        if(uidata.IsLocked)
        {
            UnityHelper.SetGOActive(spActivited, false);
            UnityHelper.SetGOActive(spLocked, true);
            TechnologySource tech = uidata.TechData;
            // Shows the technology name with " Lv.1" appended, or nothing when no technology data
            // is present.
            txtLockedDesc.text = tech != null ? (tech.Name + " Lv.1") : string.Empty;
        }
        else
        {
            UnityHelper.SetGOActive(spActivited, true);
            UnityHelper.SetGOActive(spLocked, false);


            if (spRoleType != null)
            {
                // Uses the role icon with a "_g" suffix, with "HT_1_g" as the fallback sprite
                // name.
                UIHelper.SetIcon(spRoleType, uidata.BasicRole.Icon + "_g", "HT_1_g");
            }

            // When no hero is assigned and CanSet is false, neither branch runs and the labels
            // keep what an earlier SetData wrote.
            if (uidata.ShadowHero != null)
            {
                txtNamePrefix.text = TranslationHelper.Translate("Msg_YCJ")+":";
                txtNamePrefix.color = UIHelper.CreateColor(this,162, 255, 0,255);
                txtName.text = uidata.ShadowHero.Hero.Data.Name;
                txtTimesPrefix.text = TranslationHelper.Translate("Msg_GYXBGYCS") + ":";
                // Shown as times hired over ShadowHeroMaxHireTimes, for example 3/10.
                txtTimes.text = uidata.ShadowHero.GetHireTimes + "/" +GlobalVar.ShadowHeroMaxHireTimes;

                UnityHelper.SetGOActive(ItemHero, true);
                ItemHero.SetData(uidata.ShadowHero.Hero.ToUIData() as Hero_UI);
            }
            else if (uidata.CanSet)
            {
                UnityHelper.SetGOActive(ItemHero, false);

                txtNamePrefix.text = TranslationHelper.Translate("Msg_KCJ") + ":";
                txtNamePrefix.color = Color.white;
                txtName.text = uidata.BasicRole.Name;
                txtTimes.text = string.Empty;
                txtTimesPrefix.text = TranslationHelper.Translate("Msg_SWCJYX");

                
            }
        }
    }

    void onAddClick(GameObject go)
    {
        // A filled slot ignores the add button.
        if(mShadowHeroUI.ShadowHero != null)
        {
            return;
        }

        if(OnAddAction != null)
        {
            OnAddAction(mShadowHeroUI);
        }
    }
}
