/*
 * A confirm dialog for a hero's mojing PVP setting, with two modes. RenewData shows the choice
 * view with the flag to send and clears any stored close callback. SetPVPCloseTip shows the PVP
 * close view, always sends true, and keeps a callback that runs once when the panel is disabled or
 * destroyed. Confirm sends SetMoJingConfigAffect with the hero ID and mSetEffect, then closes the
 * panel.
 */
using System;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

    public class MoJingSetChoosePanel:EffectAnimator
    {
        public GameObject setChooseTipsObj;
        public GameObject closePVPTipsObj;
        public UILabel txtTitle;
        public UILabel txtTips;
        public UIToggle toggleSet;
        public ButtonBase btnConfirm;
        public ButtonBase btnCancel;

        private Hero mHero;
        private bool mSetEffect;
        private Action closePVPSetAction;

        void Start()
        {
            UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
        }

        void OnDestroy()
        {
            // Whichever of destroy and disable comes first runs the close callback once, so the
            // caller is told however the dialog goes away.
            if (closePVPSetAction != null) { Action action = closePVPSetAction; closePVPSetAction = null; action(); }
        }

        void OnDisable()
        {
            // Clearing the field before the call means the action is not entered again if it
            // disables or destroys this panel itself.
            if (closePVPSetAction != null) { Action action = closePVPSetAction; closePVPSetAction = null; action(); }
        }

        public void RenewData(Hero hero, bool isEffect)
        {
            mHero = hero;
            mSetEffect = isEffect;
            // A dialog opened in this mode runs no callback on close, even after an earlier
            // SetPVPCloseTip call.
            closePVPSetAction = null;
            setChooseTipsObj.SetActive(true);
            closePVPTipsObj.SetActive(false);
            UIHelper.SetTransText(txtTitle, isEffect ? "Msg_KQPVPSZ" : "Msg_GBPVPSZ");
            UIHelper.SetTransText(txtTips, isEffect ? "Msg_KQMJPZTIPS" : "Msg_GBMJPZTIPS");
            btnConfirm.Text = TranslationHelper.Translate("Msg_QD");
            btnCancel.Text = TranslationHelper.Translate("Msg_QX");
        }

        public void SetPVPCloseTip(Hero hero, Action closeCallback)
        {
            mHero = hero;
            mSetEffect = true;
            closePVPSetAction = closeCallback;
            setChooseTipsObj.SetActive(false);
            closePVPTipsObj.SetActive(true);
            UIHelper.SetTransText(txtTitle, "Msg_SFQYPVPMJTZ");
            btnConfirm.Text = TranslationHelper.Translate("Msg_QY");
            btnCancel.Text = TranslationHelper.Translate("Msg_BQY");
        }

        public void OnIgnoreChecked(TabButtonBase tab)
        {
            // Only a checked toggle writes the confirm flag, and only to true; unchecking leaves
            // it set.
            if (!tab.Checked) return;
            if (!OperateConfirmHelper.GetConfirm(OperateConfirmType.SetMoJingAffect))
            {
                OperateConfirmHelper.SetConfirm(OperateConfirmType.SetMoJingAffect, true);
            }
        }

        private void onConfirmClick(GameObject go)
        {
            // Without a hero no request goes out, but the dialog still closes.
            if (mHero != null)
            {
                ClientHelper.SendRequest(this, GameRequestType.SetMoJingConfigAffect, mHero.HeroID, mSetEffect);
            }
            Close(null);
        }
    }
