/*
 * Shows an enemy's name, its translated race and a boss marker.
 */
using Destiny.Game;
using UnityEngine;

public class EnemyTipPanel : MonoBehaviour {
    public UILabel txtName;
    public UISprite spBoss;   
    public UILabel txtMob;

    public void SetData(MobSource mob,bool isBoss)
    {
        txtName.text = mob.Name;
        // Setting alpha to 0 hides the marker but keeps its space in the layout.
        spBoss.alpha = isBoss?1:0;
        txtMob.text = _getRaceTxt(mob.RaceType);
    }

    string _getRaceTxt(Race type)
    {
        // The race enum's name is used as the translation key.
        return TranslationHelper.Translate(UnityHelper.EnumToString(type));
    }
}
