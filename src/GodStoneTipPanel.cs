/*
 * Fills a stone tip from its source data: icon, name, description, gear frame, pet marker,
 * effect-type sprite and cooldown.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GodStoneTipPanel : MonoBehaviour {
    public UILabel txtName;
    public UILabel txtDesc;

    public UISprite spIcon;
    public UISprite spGear;
    public UISprite spStonePet;
    public UISprite spType;

    public UILabel txtCooldown;

    public void SetStoneTip(StoneSource stoneSource,bool hasUnlock, int requirePetLevel,string extraText) {

        UIHelper.SetIcon(spIcon, stoneSource.Icon, "skill_48");
        txtName.text = stoneSource.Name;
        txtDesc.text = stoneSource.Description;
        // The frame sprite name comes from the gear type's numeric value; for example, value 3
        // gives "skillFrame_3", and "skillFrame_1" is the fallback.
        UIHelper.SetIcon(spGear,"skillFrame_"+(int)stoneSource.GearType, "skillFrame_1");
        if (stoneSource.PetData != null)
        {
            UIHelper.SetIcon(spStonePet, "specialSkill", "specialSkill");
            spStonePet.alpha = 1;
        }
        else
        {
            spStonePet.alpha = 0;
        }
        // spType may be left unassigned on some prefabs, so it is checked before use.
        if (spType!= null)
        {
            spType.spriteName = UIHelper.GetDestinyTypeSpriteName(stoneSource.EffectType);
        }

        // The cooldown is written with a '' suffix; for example, 12 shows as 12''.
        txtCooldown.text = string.Format("{0}''",stoneSource.Cooldown);
    }
}
