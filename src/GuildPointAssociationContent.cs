/*
 * Main panel for the guild's current guild point. It shows the point's name and star level, the
 * own guild's rank, dominance percent, prosperity and supply, and has buttons for the build panel
 * and the defense formation. Init reads LocalCache.Gamer.GuildPointData on every enable and after
 * each GuildPointQuery reply; a non-null reply is first written into that cache. Without point
 * data, the "none" layout and a translated placeholder name are shown and the buttons are hidden.
 * The build panel is created once on first use and then reused.
 */
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildPointAssociationContent : EffectAnimator
{
	#region 成员变量
	public UILabel txtGuildPointName;
	public UILabel txtGuildPointLevel;
    
	public GameObject goBelongInfo;
	public UILabel txtDominionRank;
	public UILabel txtDominionValue;
	public UILabel txtProsperityDegree;
	public UILabel txtSupplyValue;

	public GameObject goBelongNone;

	public GuildPointAssociationRuleView ruleView;
	public GuildPointAssociationAttackView attackView;
	public GuildPointAssociationMemberView memberView;
    
	public ButtonBase btnGreen;
	public ButtonBase btnYellow;

	//数据
	private GuildPointDisplay pointDisplay;
	private GuildPointSource pointSource;
	private GuildPointBuildContent _buildContent;
	#endregion
	#region 生命周期

	void Start()
	{
		ClientNotifier.GetInstance().Bind<GuildPointAssociationContent>(this);

		UIEventListener.Get(btnGreen.gameObject).onClick = OnBuildStronghold;
		UIEventListener.Get(btnYellow.gameObject).onClick = OnSetDefense;
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind<GuildPointAssociationContent>(this);
	}

	private void OnEnable()
	{
		Init();
	}
	#endregion
	#region 事件
	private void Init()
	{
		pointDisplay = LocalCache.Gamer.GuildPointData;
		goBelongInfo.SetActive(pointDisplay != null);
		goBelongNone.SetActive(pointDisplay == null);

		UnityHelper.SetGOActive(txtGuildPointLevel, pointDisplay != null);
		UnityHelper.SetGOActive(btnGreen, pointDisplay != null);
		UnityHelper.SetGOActive(btnYellow, pointDisplay != null);
		if (pointDisplay != null)
		{
			pointSource = SourceCache<GuildPointSource>.GetSource(pointDisplay.PointID);
			if (pointSource == null)
			{
				// If no config source exists for the point ID, the whole panel is hidden instead
				// of being shown half filled.
				gameObject.SetActive(false);
				return;
			}

			txtGuildPointName.text = pointSource.Name;
			txtGuildPointLevel.text = string.Format(TranslationHelper.Translate("Msg_XJCZ"), pointSource.GuildPointLevel);
			SetStrongholdInfo();
		}
		else
		{
			txtGuildPointName.text = TranslationHelper.Translate("Msg_GHZD");
		}
	}

	#endregion


	private void SetStrongholdInfo()
	{
		// Rank comes from sorting by reputation, highest first. Example: reputations 500, 800, 300
		// with own guild at 500 sort to 800, 500, 300; index 1 gives "No.2". OrderByDescending is
		// stable, so equal reputations keep their list order.
		var list = pointDisplay.GuildDisplayList.OrderByDescending(t => t.Reputation).ToList();

		var guild = list.Find(t => t.GuildID == LocalCache.Gamer.GuildData.GuildID);
		if (guild == null)
		{
			// If the own guild is not in the list, the four labels keep their previous text.
			return;
		}
		var rank = list.IndexOf(guild) + 1;
		// Dominance is measured against this point's InitDominance, not the global reputation
		// total. Example: 500 against InitDominance 2000 gives 25.00%.
		double dominion = (float)guild.Reputation * 100 / pointSource.InitDominance;
		var prosperity = pointDisplay.Prosperity;
		// Supply comes from prosperity.
		var supply = FormulaHelper.GetGuildPointSupplyValue(pointDisplay.Prosperity);
		txtDominionRank.text = "No." + rank;
		txtDominionValue.text = dominion.ToString("f2") + "%";
		txtProsperityDegree.text = prosperity.ToString();
		// Supply is shown with no decimals.
		txtSupplyValue.text = supply.ToString("f0");
	}

	private void OnBuildStronghold(GameObject go)
	{
		UnityHelper.SetGOActive(BuildContent, true);
	}
	private void OnSetDefense(GameObject go)
	{
		// Passes the current point's ID to the defender formation. The button is shown only when
		// pointDisplay is non-null.
		WindowManager.OpenWindow(WindowType.Formation, false, FormationType.GuildPointDefender, 0, pointDisplay.PointID);
	}

	[Observer(GameLogType.GuildPointQuery)]
	public void GuildPointQuery(GameEvent e)
	{
		// While the panel is inactive, the reply is ignored and the cache is not updated here. The
		// next OnEnable reads whatever the cache holds then.
		if (!isActiveAndEnabled)
		{
			return;
		}
		var display = e.getArgs()[0] as GuildPointDisplay;
		if (display != null)
		{
			LocalCache.Gamer.GuildPointData = display;
			Init();
		}
	}

	/// <summary>
	/// Created lazily under this panel's transform on the first build click; later clicks
	/// reactivate the same instance.
	/// </summary>
	private GuildPointBuildContent BuildContent
	{
		get
		{
			if (_buildContent == null)
			{
				_buildContent = UnityHelper.CreateContent<GuildPointBuildContent>(this, "UI/Components/GuildPoint/GuildPointBuildContent", transform);
			}
			return _buildContent;
		}
	}
}
