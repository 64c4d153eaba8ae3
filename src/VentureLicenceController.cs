/*
 * Runs the licence window: an overview panel plus data, prestige and coin tabs, a prestige detail
 * panel, an avatar chooser and a hero chooser, each instantiated from its prefab path the first
 * time its property is read. Prepare hides the root background, requests reputation data when none
 * is cached, refreshes the overview, queries the licence and sets the prestige red point. Requests
 * go out through ClientHelper.SendRequest, and the Observer-tagged methods react to game events
 * once Start has bound the controller to ClientNotifier. Handlers test the private backing fields
 * before touching optional panels, so an event never forces a panel to be created.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VentureLicenceController : WindowBase {
	public VentureLicenceTabOverviewContent VentureLicenceTabOverviewContent;
    /// <summary>
    /// Created hidden with rotation reset, then registered as the object that tab button 1
    /// activates, so the tab controls its visibility from then on.
    /// </summary>
    public VentureLicenceTabDataContent VentureLicenceTabDataContent {
        get {
            if (_dataTabContent == null) {
                _dataTabContent = UnityHelper.CreateContent<VentureLicenceTabDataContent>(this, "UI/Components/VentureLicence/VentureLicenceDataTab", transContent); 
                UnityHelper.SetGOActive(_dataTabContent, false);
                _dataTabContent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                CollectionHelper.Get(listTab, 1).SetActivateObject(_dataTabContent.gameObject);
            }
            return _dataTabContent;
        }
    }
    /// <summary>
    /// Built like the data tab but bound to tab button 3, and not hidden on creation.
    /// </summary>
    public VentureLicenceTabCoinContent VentureLicenceTabCoinContent {
        get {
            if (_coinTabContent == null) {
                _coinTabContent = UnityHelper.CreateContent<VentureLicenceTabCoinContent>(this, "UI/Components/VentureLicence/VentureLicenceCoinTab", transContent);
                _coinTabContent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                CollectionHelper.Get(listTab, 3).SetActivateObject(_coinTabContent.gameObject);
            }
            return _coinTabContent;
        }
    }
    
    /// <summary>
    /// Bound to tab button 2 and given this controller, which the tab uses to open prestige
    /// details.
    /// </summary>
    public PrestigeTabContent PrestigeTabContent {
        get {
            if (_prestigeTabContent == null) {
                _prestigeTabContent = UnityHelper.CreateContent<PrestigeTabContent>(this, "UI/Components/VentureLicence/PrestigeTab", transContent);
                _prestigeTabContent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                _prestigeTabContent.SetController(this);
                CollectionHelper.Get(listTab, 2).SetActivateObject(_prestigeTabContent.gameObject);
            }
            return _prestigeTabContent;
        }
    }
    
    /// <summary>
    /// Belongs to no tab button; OpenPrestigeDetail and RenewReputation show and refresh it.
    /// </summary>
    public PrestigeDetailContent PrestigeDetailContent {
        get {
            if (_PrestigeDetailContent == null) {
                _PrestigeDetailContent = UnityHelper.CreateContent<PrestigeDetailContent>(this, "UI/Components/Prestige/PrestigeDetailContent", transContent);
                _PrestigeDetailContent.SetController(this);
            }
            return _PrestigeDetailContent;
        }
    }
    /// <summary>
    /// Loaded through AssetBundleLoader and parented to the window itself rather than transContent.
    /// Local position and scale are reset so the prefab sits at the window origin at unit size.
    /// </summary>
    public VentureChooseHead VentrueChooseHead {
        get {
            if (_VentrueChooseHead == null) {
                GameObject _VentrueChooseHeadGO = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/VentureChooseHead", 0f, 0f, 0f);
                _VentrueChooseHeadGO.transform.parent = this.transform;
                _VentrueChooseHeadGO.transform.localPosition = Vector3.zero;
                _VentrueChooseHeadGO.transform.localScale = Vector3.one;
                _VentrueChooseHead = _VentrueChooseHeadGO.GetComponent<VentureChooseHead>();
                _VentrueChooseHead.SetController(this);
            }
            return _VentrueChooseHead;
        }
    }
   
    public LicenceHeroListContent LicenceHeroListContent {
        get {
            if (_LicenceHeroListContent == null ) {
                GameObject _LicenceHeroListGO = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicenceHeroListContent", 0f, 0f, 0f);
                _LicenceHeroListGO.transform.parent = this.transform;
                _LicenceHeroListGO.transform.localPosition = Vector3.zero;
                _LicenceHeroListGO.transform.localScale = Vector3.one;
                _LicenceHeroListContent = _LicenceHeroListGO.GetComponent<LicenceHeroListContent>();
                _LicenceHeroListContent.SetController(this);
            }
            return _LicenceHeroListContent;
        }
    }
   
	public List<TabButtonBase> listTab;
	public Transform transContent;
	private VentureLicenceTabDataContent _dataTabContent;
	private VentureLicenceTabCoinContent _coinTabContent;
    private PrestigeTabContent _prestigeTabContent;
    private PrestigeDetailContent _PrestigeDetailContent;
    private VentureChooseHead _VentrueChooseHead;
    private LicenceHeroListContent _LicenceHeroListContent;

    private HeroChooseContent _heroChoose;
    /// <summary>
    /// Parented to the window transform; OpenLicenceHeroListChangeContetn shows and fills it.
    /// </summary>
    public HeroChooseContent HeroChooseCtx {
        get {
            if (_heroChoose == null) {
                _heroChoose = UnityHelper.CreateContent<HeroChooseContent>(this, "UI/Components/Common/HeroChooseContent", this.transform);
            }
            return _heroChoose;
        }
    }

	/// <summary>
	/// The binding makes the Observer methods below receive events; OnDestroy removes it.
	/// </summary>
	private void Start () {
		ClientNotifier.GetInstance().Bind<VentureLicenceController>(this);
	}

	private void closeWindow(GameObject obj){
		WindowManager.CloseWindow(WindowType.VentureLicence, true, true, true);
	}

	private void OnDestroy() {
		ClientNotifier.GetInstance().Unbind<VentureLicenceController>(this);
	}

	/// <summary>
	/// Null entries are removed first so the ForEach that unchecks every tab never meets a
	/// destroyed button. The root background hidden in Prepare is then shown again.
	/// </summary>
	private void OnDisable(){
		listTab.RemoveAll (t=>t==null);
		listTab.ForEach (t=>t.Checked=false);

		if (WindowManager.WinRoot != null) {
			WindowManager.WinRoot.HideBG (false);
		}
	}
    /// <summary>
    /// Re-enabling an already opened window checks tab 0, the overview.
    /// </summary>
    private void OnEnable() {
        if(IsOpened){
			CollectionHelper.Get(listTab, 0).Checked = true;
		}
    }

    public override IEnumerator Prepare(params object[] vars) {
		if (WindowManager.WinRoot != null) {
			WindowManager.WinRoot.HideBG (true);
		}
		if (!LocalCache.Gamer.ReputationData.HasData) {
			ClientHelper.SendRequest(this, GameRequestType.ReputationQuery);
		}
		VentureLicenceTabOverviewContent.RefreshDisplay ();
		QueryVentureLicence ();
        refreshRedpoint();
        return base.Prepare(vars);
    }

	/// <summary>
	/// Uncheck events are ignored. Tab 0 needs no work. Reading the other tab properties also
	/// creates their content the first time, so SetData always has a target.
	/// </summary>
	public void OnTabChange(TabButtonBase tab)
	{
		if (!tab.Checked) {return;}
		switch (tab.Value) {
		case 0:
			break;
		case 1:
			VentureLicenceTabDataContent.SetData ();
			break;
        case 2:
            PrestigeTabContent.SetData();
            break;
		case 3:
			VentureLicenceTabCoinContent.SetData ();
			break;
		}
	}
    public override void Initialize(params object[] vars) {
        base.Initialize(vars);
        // vars[0] selects the opening mode and vars[1] a prestige ID, both defaulting to 0. For
        // example, Initialize(1, 7) checks tab 2 and opens the detail for prestige 7, while
        // Initialize() leaves the tabs unchanged.
        int type = vars.Length > 0 ? (int)vars[0] : 0;
        if (type != 0) {
            int prestigeID = vars.Length > 1 ? (int)vars[1] : 0;
            CollectionHelper.Get(listTab, 2).Checked = true;
            PrestigeTabContent.openDetail(prestigeID);
        }
    }

    /// <summary>
    /// Sources are sorted by Order. The red point on tab 2 is lit when any source has a reputation
    /// reward waiting.
    /// </summary>
    private void refreshRedpoint() {
        List<ReputationSource> sourceList = SourceCache<ReputationSource>.GetSourceList().OrderBy(r => r.Order).ToList();
        List<PrestigeData_UI> list = ReputationUIHelper.GetPrestigeUIDataList(sourceList);
        bool point = CollectionHelper.Has(sourceList, t => ReputationUIHelper.HasReputationReward(t.ReputationID));
        CollectionHelper.Get(listTab, 2).RefreshPoint(point);
    }

    public void ReputationGainReward(int reputationID,int level){
		ClientHelper.SendRequest(this, GameRequestType.ReputationGainReward, reputationID, level);
	}

	public void SetReputationCrown(int reputationID){
		if (reputationID == LocalCache.Gamer.ReputationData.CrownReputationID)
			return;
	}
	
	public void QueryVentureLicence(){
		ClientHelper.SendRequest (this, GameRequestType.VentureQuery);
	}

	public void ChangeAvtar(int avtar){
		ClientHelper.SendRequest(this, GameRequestType.ChangeAvtar, avtar);
	}

    public void ChangeAura(int avtar){
        ClientHelper.SendRequest(this, GameRequestType.ChangeAvtarAura, avtar);
    }

	public void ChangeSlogan(string slogan){
		ClientHelper.SendRequest (this, GameRequestType.GamerChangeSlogan, slogan);
	}

	/// <summary>
	/// Hero IDs are joined with commas, so heroes 12 and 30 are sent as "12,30" followed by the
	/// fixed arguments.
	/// </summary>
	public void RenewFormation(List<Hero> heroList)
	{
        string[] heroIDs = heroList.Select(h => h.HeroID.ToString()).ToArray();
        string str = string.Join(",", heroIDs);
        ClientHelper.SendRequest(this, GameRequestType.RenewFormation, str, 0, 0, 1, 9);
    }

    #region Observers
    [Observer(GameLogType.VentureLicenceQuery)]
	public void OnQuery(GameEvent evt)
	{
		VentureLicenceTabOverviewContent.RenewInfo ();
		VentureLicenceTabDataContent.RenewInfo ();
		// The backing field is tested instead of the property so that a query result never creates
		// the avatar chooser.
		if (_VentrueChooseHead != null && _VentrueChooseHead.isActiveAndEnabled) {
			_VentrueChooseHead.RenewAvatar();
		}
	}

	[Observer(GameLogType.GamerChangeAvtar)]
	public void OnHeadChanged(GameEvent evt)
	{
        if (_VentrueChooseHead != null && _VentrueChooseHead.isActiveAndEnabled) {
            _VentrueChooseHead.RefreshSelect();
        }
        VentureLicenceTabOverviewContent.RefreshDisplay ();
	}

    [Observer(GameLogType.GamerChangeAvtarAura)]
    public void OnHeadFrameChanged(GameEvent evt) {
        if (_VentrueChooseHead != null && _VentrueChooseHead.isActiveAndEnabled) {
            _VentrueChooseHead.RefreshFrameSelect();
        }
        VentureLicenceTabOverviewContent.RefreshDisplay();
    }

	[Observer(GameLogType.GamerSloganChange)]
	public void OnSloganChange(GameEvent evt)
	{
        UIManager.ShowTransMessage(this, "Msg_LicenceEditSuccess", false);
        VentureLicenceTabOverviewContent.RenewInfo();
	}

	[Observer(GameLogType.GamerFormationRenew)]
	public void OnFormationRenew(GameEvent evt)
	{
        VentureLicenceTabOverviewContent.RenewFormation ();
	}

	[Observer(GameLogType.GamerGainVIPExp)]
	public void OnGainVipExp(GameEvent evt)
	{
		VentureLicenceTabOverviewContent.RenewVip ();
	}

    /// <summary>
    /// Shared by five reputation events. Each panel is refreshed only if it already exists and is
    /// active, and the tab red point is always recomputed.
    /// </summary>
    [Observer(GameLogType.ReputationGainReward)]
    [Observer(GameLogType.ReputationCrownChange)]
    [Observer(GameLogType.ReputationQuery)]
    [Observer(GameLogType.ReputationCrownUnlock)]
    [Observer(GameLogType.ReputationGainExp)]
    public void RenewReputation(GameEvent evt) {
        if (_PrestigeDetailContent != null && NGUITools.GetActive(_PrestigeDetailContent)) {
            PrestigeDetailContent.RefreshDisplay(null);
        }
        if (_prestigeTabContent != null && NGUITools.GetActive(_prestigeTabContent)) {
            PrestigeTabContent.SetData();
        }
        refreshRedpoint();
    }

    [Observer(GameLogType.GuildQuery)]
    [Observer(GameLogType.GuildCreate)]
	public void OnGuildChange(GameEvent evt) {
        VentureLicenceTabOverviewContent.RenewGuild();
	}

	[Observer(GameLogType.GamerChangeName)]
	public void OnNameChangeReturn(GameEvent evt){
		VentureLicenceTabOverviewContent.RenewGamerName ();
	}
	#endregion
    /// <summary>
    /// Closing a chooser that was never created does nothing. When opening, reading the property
    /// creates it, so _VentrueChooseHead is set before the Open1 coroutine starts.
    /// </summary>
    public void OpenHeadChange(bool isOpen) {
        if (isOpen || _VentrueChooseHead != null) {
            NGUITools.SetActive(VentrueChooseHead.gameObject, isOpen);
        }

        if (isOpen) {
            StartCoroutine(_VentrueChooseHead.Open1());
        }

    }
    /// <summary>
    /// Shows the hero chooser with every hero the gamer owns. Heroes from the Show formation, or
    /// else the Normal one, are passed as the current selection, or an empty list if neither
    /// exists. The chosen list is sent back through OnHeroListSelect to RenewFormation.
    /// </summary>
    public void OpenLicenceHeroListChangeContetn(bool isOpen) {
        NGUITools.SetActive(HeroChooseCtx.gameObject, true);
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show);
        if (formation==null) {//没有设置过展示阵型，使用正常阵型
            formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Normal);
        }
        List<Hero> heroList = formation != null ? HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, false, false) : new List<Hero>();
        List<Hero> examinHeros = LocalCache.Gamer.HeroList;
        HeroChooseCtx.RenewData(examinHeros, heroList, OnHeroListSelect, 5);
    }

    private void OnHeroListSelect(List<Hero> heroList) {
        RenewFormation(heroList);
    }

    /// <summary>
    /// Follows the same rule as OpenHeadChange: the panel is created only when opening, and its
    /// display is refreshed with the given source only on open.
    /// </summary>
    public void OpenPrestigeDetail(bool isOpen,ReputationSource source){
		if (isOpen || _PrestigeDetailContent !=null){
			NGUITools.SetActive(PrestigeDetailContent.gameObject, isOpen);
		}

        if (isOpen){
            PrestigeDetailContent.RefreshDisplay(source);
		}
	}
}
