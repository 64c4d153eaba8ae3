/*
 * Shows a reputation comparison between the player's own guild and an opposing guild at a guild
 * point. Each side gets a badge, a name with level, a percentage of GlobalVar.GuildPointReputation
 * and a slider. The change amount rep is shown as a gain for self and as an equal loss for the
 * opponent. RefureshView stores its three arguments and then redraws. OnEnable redraws from the
 * stored values, so a re-enabled panel shows its last data, and nothing is drawn until both
 * displays are set.
 */
using Destiny.Game;
using UnityEngine;

public class GuildPointAccountContent : EffectAnimator
{
	#region 成员变量
	public UISprite oppGuildIcon;
	public UILabel txtOppGuildName;
	public UILabel txtOppDominance;
	public UILabel txtOppUpdate;
	public UISlider barOpp;

	public UISprite selfGuildIcon;
	public UILabel txtSelfGuildName;
	public UILabel txtSelfDominance;
	public UILabel txtSelfUpdate;
	public UISlider barSelf;


	private GuildPointGuildDisplay self;
	private GuildPointGuildDisplay target;
	private double rep;
	#endregion
	#region 生命周期

	private void OnEnable()
	{
		SetView();
	}
	#endregion
	#region 公开方法

	public void RefureshView(GuildPointGuildDisplay self, GuildPointGuildDisplay target, double rep)
	{
		this.self = self;
		this.target = target;
		this.rep = rep;
		SetView();
	}

	private void SetView()
	{
		if (self == null || target == null)
		{
			return;
		}
		selfGuildIcon.SetIcon("GuildBadge_" + self.Icon, "GuildBadge_0");
		txtSelfGuildName.text = self.GuildName + " Lv." + self.GuildLevel;
		// Casting to float keeps the division from truncating to whole numbers. Example:
		// Reputation 250 with GuildPointReputation 1000 gives 250*100/1000 = 25.00%.
		txtSelfDominance.text = ((float)self.Reputation * 100 / GlobalVar.GuildPointReputation).ToString("f2") + "%";
		txtSelfUpdate.text = "+" + ((float)rep * 100 / GlobalVar.GuildPointReputation).ToString("f2") + "%";
		// The slider takes a 0–1 fraction, so this is the same ratio without the ×100; 250/1000
		// gives 0.25.
		barSelf.value =(float) self.Reputation / GlobalVar.GuildPointReputation;

		oppGuildIcon.SetIcon("GuildBadge_" + target.Icon, "GuildBadge_0");
		txtOppGuildName.text = target.GuildName + " Lv." + target.GuildLevel;
		txtOppDominance.text= ((float)target.Reputation * 100 / GlobalVar.GuildPointReputation).ToString("f2") + "%";
		txtOppUpdate.text = "-" + ((float)rep * 100 / GlobalVar.GuildPointReputation).ToString("f2") + "%";
		barOpp.value =(float) target.Reputation / GlobalVar.GuildPointReputation;
	}

	#endregion
}
