/*
 * Shows details for a material piece and offers two actions: pay to add energy, or sell (destroy)
 * the piece. RenewData fills the view and starts a one-second countdown to the piece's expiry.
 * When the countdown passes zero, the piece is reported as expired and the panel closes. Selling
 * goes through a confirmation panel that is created lazily and calls back into onDestroyConfirm.
 * The notifier binding and the timer are released in OnDisable.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class MoJingChargeEnergyContent : EffectAnimator
{
    public UILabel txtTile;
    public MojingItem moJingItem;
    public UILabel txtSuitName;
    public UILabel txtSellGain;
    public List<UILabel> listDescLabel;

    public ButtonBase btnDestroy;
    public CostValueButton btnEnergy;
    public UILabel txtDestroyTime;
    public ButtonBase btnDetail;

    MoJing_UI mMoJing;
    int mSec;

    /// <summary>
    /// Created on first use by the DestroyConfirmPanel property; read that property rather than
    /// this field.
    /// </summary>
    MoJingDestroyConfirmPanel _destroyConfirmPanel;

    void Start()
    {
        UIEventListener.Get(btnDestroy.gameObject).onClick = new UIEventListener.VoidDelegate(onDestroyClick);
        UIEventListener.Get(btnEnergy.gameObject).onClick = new UIEventListener.VoidDelegate(onChargeEnergyClick);

        UIEventListener.Get(btnDetail.gameObject).onClick = (gameObject) =>
        {
            Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MJSXBGSM"), TranslationHelper.Translate("Msg_MJSXBGSMTIPS"), gameObject, TipPosition.Crosswise);
        };
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Binding is paired with the Unbind in OnDisable, so the panel is registered only while it
        // is enabled.
        ClientNotifier.GetInstance().Bind<MoJingChargeEnergyContent>(this);
    }


    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<MoJingChargeEnergyContent>(this);
        // Removing the task here stops the countdown when the panel is hidden before the piece
        // expires.
        TimerManager.RemoveTask(renewExpreTime);
    }

    public void RenewData(MoJing_UI mojing)
    {
        mMoJing = mojing;

        // mMoJing is stored before this check, so the buttons still act on a piece that was not
        // displayed.
        if (mojing == null || !mojing.IsMaterial)
        {
            return;
        }

        moJingItem.SetData(mojing);
        moJingItem.SetBorder(mojing.Data.Type);

        // Pieces needing energy show the paid energy button and move the destroy button left to x
        // 42. Otherwise the energy button is hidden and destroy sits at x 226. Only the title and
        // the third description differ between the two layouts.
        if (mojing.NeedEnergy)
        {
            txtTile.SetTransText("Msg_ADDMJSP");
            listDescLabel.Get(0).SetTransText("Msg_PSMJSM0");
            listDescLabel.Get(1).SetTransText("Msg_PSMJSM1");
            listDescLabel.Get(2).SetTransText("Msg_PSMJSM3");
            UnityHelper.SetGOActive(btnEnergy, true);
            btnEnergy.RenewBtn(GameValueType.RMB, FormulaHelper.GetMoJingBuyMaterialTimesCost(mojing), 0);
            btnDestroy.transform.localPosition = new Vector3(42, -231f, 0);
        }
        else
        {
            txtTile.SetTransText("Msg_MJSP");
            listDescLabel.Get(0).SetTransText("Msg_PSMJSM0");
            listDescLabel.Get(1).SetTransText("Msg_PSMJSM1");
            listDescLabel.Get(2).SetTransText("Msg_PSMJSM2");

            UnityHelper.SetGOActive(btnEnergy, false);
            btnDestroy.transform.localPosition = new Vector3(226f, -231f, 0);

        }

        txtSellGain.text = MathHelper.ToDigital(mojing.GetMoJingSellPrice());

        // Seconds left until expiry, truncated to an int. It is decremented by renewExpreTime.
        mSec = (int)mojing.ExpiredTime.GetRemainTime();
        renewExpreTime();
        // The task is added only when time remains. With mSec 0, the immediate call above already
        // drops it to -1 and closes the panel.
        if (mSec > 0)
        {
            TimerManager.AddTask(1, renewExpreTime);
        }
    }

    /// <summary>
    /// Shows mSec, then decrements it. Starting from 2, the calls show 2, 1 and 0, and the third
    /// call leaves -1, sends RemoveExpiredMoJing, closes the panel and removes itself from the
    /// timer.
    /// </summary>
    void renewExpreTime()
    {
        txtDestroyTime.SetTransFormat("Msg_JLCHSY", mSec.GetRemainTimeStr3());
        mSec--;
        if (mSec < 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.RemoveExpiredMoJing);
            Close();
            TimerManager.RemoveTask(renewExpreTime);
        }
    }

    void onDestroyClick(GameObject go)
    {
        UnityHelper.SetGOActive(DestroyConfirmPanel, true);
        // Passes the sell title, tips and button keys, so the shared confirm panel is relabelled
        // for selling.
        DestroyConfirmPanel.RenewData(mMoJing, "Msg_CSMJ", "Msg_CSMJTIPS", "Msg_CSnn");
    }

    void onChargeEnergyClick(GameObject go)
    {
        if (mMoJing != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.BuyMoJingMaterialTimes, mMoJing.UniqueID.ToString());
        }
        Close();
    }

    void onDestroyConfirm(MoJing mojing)
    {
        if (mojing != null)
        {
            // The sell request takes an array of IDs, here holding just this one piece.
            ClientHelper.SendRequest(this, GameRequestType.HeroSellMoJing, new string[] { mojing.UniqueID.ToString() });
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SellOrEquipMoJing);
        }
        Close();
    }

    public MoJingDestroyConfirmPanel DestroyConfirmPanel
    {
        get
        {
            if (_destroyConfirmPanel == null)
            {
                _destroyConfirmPanel = UnityHelper.CreateContent<MoJingDestroyConfirmPanel>(this, "UI/Components/Hero/MoJing/MoJingDestroyConfirmPanel", transform);
            }
            // The callback is reassigned on every access, so it always points at this panel's
            // handler.
            _destroyConfirmPanel.OnConfirmAction = onDestroyConfirm;
            return _destroyConfirmPanel;
        }
    }
}
