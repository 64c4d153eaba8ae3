/*
 * Sets the translated tip text and confirm-button label of this EffectAnimator panel when it
 * starts.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;
public class LevelInvestmentOKContent : EffectAnimator
{

    public UILabel txtTips;
    public ButtonBase btnConfirm;

    void Start()
    {
        txtTips.text = TranslationHelper.Translate("Msg_CZTZ");
        btnConfirm.Label.text = TranslationHelper.Translate("Msg_QD");
    }   

}
