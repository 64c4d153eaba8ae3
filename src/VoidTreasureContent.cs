/*
 * Chest panel for the current tower floor. RenewData shows the remaining opens and sets the
 * buttons: a free first open, then paid re-opens priced by the open count and floor. The open
 * button plays the box animation, and its OpenedAction callback sends the open-chest request.
 * Giving up requests the next floor and closes the panel.
 */
using Destiny.Game;
using UnityEngine;

public class VoidTreasureContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtTimes;
    public UILabel txtOpenAll;
    public CostValueButton btnOpen;
    public ButtonBase btnGiveup;
    public VoidBoxAnim boxAnim;

    private Destiny.Game.GamerVoidTestData _voidData;

    void Start() {
        UIEventListener.Get(btnOpen.gameObject).onClick = onBtnOpenClick;
        UIEventListener.Get(btnGiveup.gameObject).onClick = onBtnGiveUpClick;
        boxAnim.OpenedAction = OnBoxOpened;
    }

    /// <summary>
    /// Stores the data even when the floor has no chest; in that case, labels and buttons are left
    /// as they were.
    /// </summary>
    public void RenewData(GamerVoidTestData voidData) {
        _voidData = voidData;
        if (voidData.CurrentTest.Chest == null) {
            return;
        }
        
        UIHelper.SetTransFormat(txtTitle, "Msg_GMJCBX", voidData.Floor);
        // The free reward counts as one open. Example: a configured limit of 3 gives 4 in all;
        // with 2 paid opens plus the reward, 3 are used and 1 remains.
        int maxTimes = GlobalVar.VoidTestChestOpenMaxTimes + 1;
        int openTimes = voidData.CurrentTest.Chest.OpenedTimes;
        if (voidData.CurrentTest.Chest.HasRewarded) {
            openTimes += 1;
        }
        int restTimes = Mathf.Max(0, maxTimes - openTimes);
        UnityHelper.SetGOActive(txtOpenAll, restTimes <= 0);
        UIHelper.SetTransFormat(txtTimes, "Msg_KKQCS", restTimes, maxTimes);

        // Before the free reward is taken, the open button costs nothing and giving up is hidden.
        if (!voidData.CurrentTest.Chest.HasRewarded) {
            btnOpen.RenewBtn(GameValueType.RMB, 0, 0);
            btnOpen.Text = TranslationHelper.Translate("Msg_KQ");
            UIHelper.SetTransText(btnOpen.txtCost, "Msg_MF");
            UnityHelper.SetGOActive(btnGiveup, false);
        }
        else {
            UnityHelper.SetGOActive(btnOpen, restTimes > 0);
            UnityHelper.SetGOActive(btnGiveup, true);
            btnOpen.Text = TranslationHelper.Translate("Msg_ZKYC");
            btnGiveup.Text = TranslationHelper.Translate(restTimes <= 0 ? "Msg_JX" : "Msg_FQGM");
            // The cost is looked up by the number of opens minus one, for a single open on this
            // floor.
            int cost = FormulaHelper.GetOpenChestCost(openTimes - 1, 1, voidData.Floor);
            btnOpen.RenewBtn(GameValueType.RMB, cost, 0);
        }
    }

    /// <summary>
    /// The animation argument is 0 before the free reward and 1 afterwards.
    /// </summary>
    void onBtnOpenClick(GameObject go) {
        if (_voidData == null) {
            return;
        }

        if (!_voidData.CurrentTest.Chest.HasRewarded) {
            boxAnim.OpenBox(0);
        }
        else {
            boxAnim.OpenBox(1);
        }
    }

    void onBtnGiveUpClick(GameObject go) {
        ClientHelper.SendRequest(this, GameRequestType.VoidTestGoToNextFloor);
        Close();
    }

    /// <summary>
    /// A positive count from the animation is sent along with the request; otherwise only the
    /// reward flag is sent.
    /// </summary>
    void OnBoxOpened(int times) {
        if (_voidData == null) {
            return;
        }
        
        if (times > 0) {
            ClientHelper.SendRequest(this, GameRequestType.VoidTestOpenChest, _voidData.CurrentTest.Chest.HasRewarded, times);
        }
        else {
            ClientHelper.SendRequest(this, GameRequestType.VoidTestOpenChest, _voidData.CurrentTest.Chest.HasRewarded);
        }
    }
}
