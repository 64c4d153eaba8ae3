/*
 * Main window of the tower mode. On start it binds to ClientNotifier so its Observer methods get
 * game events, wires the buff, rank, shop, rules and sweep buttons, and hides the root background.
 * OnEnable and OnDisable swap the header currency between energy and the tower coin. Panels are
 * created lazily under the window. Events update the star count, the buff count and the sweep
 * button, which is disabled while the tower moves.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class VoidWindow : WindowBase {
    public Button_Buff BtnBuff;
    public ButtonBase BtnRank;
    public ButtonBase BtnShop;
    public GameObject BtnQuest;
    public GameObject BtnSweep;
    public UILabel txtStar;
    private BattleMessageControl battleMessageControl;
    private bool isTowerMove = false;

    void Start() {
        VoidTestCache.Instance.SetLastScene();
        this.battleMessageControl = BattleMessageControl.GetInstance();
        // Paired with the Unbind in OnDestroy; without it, the Observer methods below receive no
        // events.
        ClientNotifier.GetInstance().Bind<VoidWindow>(this);
        BtnBuff.NeedTip = false;
        UIEventListener.Get(BtnBuff.gameObject).onClick = OnBuffClick;
        UIEventListener.Get(BtnRank.gameObject).onClick = OnRankClick;
        UIEventListener.Get(BtnShop.gameObject).onClick = OnShopClick;
        UIEventListener.Get(BtnQuest).onClick = onQuestClick;
        UIEventListener.Get(BtnSweep).onClick = OnSweepClick;
        BtnRank.Text = TranslationHelper.Translate("Msg_PHB");
        BtnShop.Text = TranslationHelper.Translate("Msg_DH");
        OnReturn = OnReturnClick;
        if (WindowManager.WinRoot != null) {
            WindowManager.WinRoot.HideBG(true);
        }
        refreshCoin();
        checkSweep();
    }

    /// <summary>
    /// Sets the buff count and star total; a first argument of 1 also opens the shop panel.
    /// </summary>
    public override void Initialize(params object[] vars) {
        base.Initialize(vars);
        renewBuff();
        if (LocalCache.Gamer.VoidTestData != null) {
            txtStar.text = "x" + LocalCache.Gamer.VoidTestData.TotalStar;
        } else {
            txtStar.text = "x0";
        }

        // No arguments count as 0, so the shop stays closed.
        int showShop = vars.Length <= 0 ? 0 : (int) vars.Get(0);
        if (showShop == 1) {
            UnityHelper.SetGOActive(ShopContent, true);
            ShopContent.RenewShop();
        }

    }

    void OnEnable() {
        // Hides the root background only when re-enabled after the window was already opened,
        // since Start handles the first show.
        if (IsOpened && WindowManager.WinRoot != null) {
            WindowManager.WinRoot.HideBG(true);
        }

        if (WindowManager.GamerInfoContent != null) {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.VoidTestCoin, true);
        }
    }

    /// <summary>
    /// Restores the root background and the energy display when the window goes away.
    /// </summary>
    void OnDisable() {
        if (WindowManager.WinRoot != null) {
            WindowManager.WinRoot.HideBG(false);
        }

        if (WindowManager.GamerInfoContent != null) {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.VoidTestCoin, false);
        }
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind<VoidWindow>(this);
    }

    void checkSweep() {        
        var data = LocalCache.Gamer.VoidTestData;
        if (data != null && data.FreeJumpLevel >= data.Floor) {
            NGUITools.SetActive(BtnSweep, false);
        }
        else {
            NGUITools.SetActive(BtnSweep, false);
        }
    }

    void refreshCoin() {
    }

    void renewBuff() {
        if (LocalCache.Gamer.VoidTestData == null) {
            return;
        }
        
        // The buff button shows how many attribute entries are in the buff table.
        var d = LocalCache.Gamer.VoidTestData.Buff.AttributeTable;
        int c = d.Count;
        BtnBuff.SetNumber(c);
    }

    /// <summary>
    /// Builds one NGUI color-tagged line per buff attribute, showing its translated name and its
    /// value as given by _getAttributeValue, and shows a translated fallback message when the table
    /// is empty.
    /// </summary>
    void OnBuffClick(GameObject go) {
        if (LocalCache.Gamer.VoidTestData == null) {
            return;
        }

        var d = LocalCache.Gamer.VoidTestData.Buff.AttributeTable;
        string content = string.Empty;
        for (int i = 0, len = d.Count; i < len; i++) {
            var attValue = d.Get(i);
			content += string.Format("◆[5DFF00]{0}" + TranslationHelper.Translate("Msg_TG") +"[-] [F8F9C9]" + TranslationHelper.Translate("Msg_SYYXD") +"{1}" + TranslationHelper.Translate("Msg_TSn") +"{2}[-]\\n", TranslationHelper.Translate(UnityHelper.EnumToString(attValue.Type)), TranslationHelper.Translate(UnityHelper.EnumToString(attValue.Type)), _getAttributeValue(attValue));
        }
        if (string.IsNullOrEmpty(content)) {
			content += TranslationHelper.Translate("Msg_ZWZYXG");
        }
		Tip.ShowBuffTip(TranslationHelper.Translate("Msg_WDZYXG"), content, go);

    }

    void OnShopClick(GameObject go = null) {      
        UnityHelper.SetGOActive(ShopContent, true);
        ShopContent.RenewShop();
    }

    void OnRankClick(GameObject go) {        
        WindowManager.OpenWindow(WindowType.Rank, false, LadderType.VoidTest);
        WindowManager.HideButtonContent(true);
    }

    void onQuestClick(GameObject go) {        
        UnityHelper.SetGOActive(VoidRuleCtx, true);
        VoidRuleCtx.RenewData();
    }

    /// <summary>
    /// Returns to the recorded town and clears the record so it is used once; with no town, it
    /// loads the scene stored when the window started.
    /// </summary>
    void OnReturnClick(GameObject go) {
        if (BattleCache.GetInstance().LastTownID != 0) {
            BattleCache.GetInstance().ReturnTown = true;
            battleMessageControl.SendEnterTown(BattleCache.GetInstance().LastTownID);
            BattleCache.GetInstance().LastTownID = 0;
        } else {
            LoadManager.LoadSceneByName(VoidTestCache.Instance.lastSceneName,WindowType.None);
        }
    }

    void OnSweepClick(GameObject go) {
        
    }

    // ########## OBSERVERS ###################
    [Observer(GameLogType.VoidTestQuery)]
    public void OnVoidTestQuery(GameEvent evt) {
        checkSweep();
        txtStar.text = "x" + LocalCache.Gamer.VoidTestData.TotalStar;
    }

    [Observer(GameLogType.VoidTestCoinChange)]
    public void OnVoidTestCoinChange(GameEvent evt) {
        refreshCoin();
    }

    [Observer(GameLogType.VoidTestTowerMove)]
    public void OnVoidTowerMove(GameEvent evt) {
        // While the tower moves, the sweep button is disabled; it is re-enabled when the
        // move-ended event arrives.
        var b = evt.GetBool(0);
        isTowerMove = b;
        UIHelper.SetButtonEnable(BtnSweep, !b);
    }

    [Observer(GameLogType.VoidTestGoToNext)]
    public void OnVoidGoToNext(GameEvent evt) {
        checkSweep();
    }

    [Observer(GameLogType.VoidTestBuffBuy)]
    public void OnBuffBuy(GameEvent evt) {
        renewBuff();
    }

    // ############ Contents ###################

    private VoidRuleContent _voidRuleContent;
    private VoidShopContent _shopContent;
    private VoidTreasureContent _treasureContent;
    private VoidSkipPanel _skipPanel;

    public VoidRuleContent VoidRuleCtx {
        get {
            if (_voidRuleContent == null) {
                _voidRuleContent = UnityHelper.CreateContent<VoidRuleContent>(this, "UI/Components/Void/VoidRuleContent", transform);
            }
            return _voidRuleContent;
        }
    }

    public VoidShopContent ShopContent {
        get {
            if (_shopContent == null) {
                _shopContent = UnityHelper.CreateContent<VoidShopContent>(this, "UI/Components/Void/VoidShopContent", transform);
            }
            return _shopContent;
        }
    }

    public VoidTreasureContent TreasureContent {
        get {
            if (_treasureContent == null) {
                _treasureContent = UnityHelper.CreateContent<VoidTreasureContent>(this, "UI/Components/Void/VoidTreasureContent", transform);
            }
            return _treasureContent;
        }
    }

    public VoidSkipPanel SkipPanel {
        get {
            if (_skipPanel == null) {
                _skipPanel = UnityHelper.CreateContent<VoidSkipPanel>(this, "UI/Components/Void/VoidSkipPanel", transform);
            }
            return _skipPanel;
        }
    }

    /// <summary>
    /// Prefers the flat value, then the percentage with a % sign, else "0". Example: Value 0 and
    /// PercentageValue 5 give "5%".
    /// </summary>
    private string _getAttributeValue(AttributeValue attValue) {
        if (attValue.Value != 0) {
            return attValue.Value.ToString();
        } else if (attValue.PercentageValue != 0) {
            return attValue.PercentageValue + "%";
        } else {
            return "0";
        }
    }
}
