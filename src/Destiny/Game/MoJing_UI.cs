/*
 * Extends MoJing with display state: whether it is equipped, its suit, the owning hero and the
 * configuration type it is shown for. The constructors copy the base fields from an existing
 * MoJing. They also look up suitID in LocalCache.HeroMoJingSuitTable using the root ID of its
 * definition. CanWear then checks the copied data against the hero and the configuration.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class MoJing_UI:MoJing
	{
		public bool HasEquip;

		public int suitID;

		public int HeroID;

		public MoJingConfigType ConfigType;

		public Hero Hero { get { return HeroHelper.GetHero(LocalCache.Gamer,this.HeroID,false); } }
		
		public bool CanWear
		{
			get{
				// Level is checked only when the hero exists. Hero level 30 against RequireLevel
				// 40 returns false, while an unowned hero skips this check.
				if(Hero != null && Hero.Level < this.Data.RequireLevel)
					return false;
				// PvP pieces are refused outside the PvP configuration.
				if(this.ConfigType != MoJingConfigType.PvP && this.Data.IsPvP)
					return false;
				if(this.IsMaterial)
					return false;
				return true;
			}
		}

		public MoJing_UI(MoJing mojing,bool isEquip,int heroId,MoJingConfigType _configType)
		{
			this.UniqueID = mojing.UniqueID;
            this.MoJingID = mojing.MoJingID;
            this.Fighting = mojing.Fighting;
            this.Level = mojing.Level;
            this.Exp = mojing.Exp;
            this.UpgradeRatio = mojing.UpgradeRatio;
            this.UpgradeTimes = mojing.UpgradeTimes;
            this.MaterialTimes = mojing.MaterialTimes;
            this.TempPrefixList = mojing.TempPrefixList;
            this.RefreshPrefixTimes = mojing.RefreshPrefixTimes;
            this.ShowEffect = mojing.ShowEffect;
            this.PrefixIDList = mojing.PrefixIDList;
            this.BuyMaterialTimes = mojing.BuyMaterialTimes;
            this.ExpiredTime = mojing.ExpiredTime;
			this.HasEquip = isEquip;
			this.suitID = LocalCache.HeroMoJingSuitTable.Get(mojing.Data.RootID);
			this.IsNew = mojing.IsNew;
			this.HeroID = heroId;
			this.ConfigType = _configType;
		}
		/// <summary>
		/// Leaves HeroID at 0 and ConfigType at its default, so CanWear judges the PvP rule against
		/// that default.
		/// </summary>
		public MoJing_UI(MoJing mojing,bool isEquip)
		{
			this.UniqueID = mojing.UniqueID;
            this.MoJingID = mojing.MoJingID;
            this.Fighting = mojing.Fighting;
            this.Level = mojing.Level;
            this.Exp = mojing.Exp;
            this.UpgradeRatio = mojing.UpgradeRatio;
            this.UpgradeTimes = mojing.UpgradeTimes;
            this.MaterialTimes = mojing.MaterialTimes;
            this.TempPrefixList = mojing.TempPrefixList;
            this.RefreshPrefixTimes = mojing.RefreshPrefixTimes;
            this.ShowEffect = mojing.ShowEffect;
            this.PrefixIDList = mojing.PrefixIDList;
            this.BuyMaterialTimes = mojing.BuyMaterialTimes;
            this.ExpiredTime = mojing.ExpiredTime;
			this.HasEquip = isEquip;
			this.suitID = LocalCache.HeroMoJingSuitTable.Get(mojing.Data.RootID);
			this.IsNew = mojing.IsNew;
		}

		/// <summary>
		/// Treats the piece as not equipped.
		/// </summary>
		public MoJing_UI(MoJing mojing) : this(mojing, false)
		{
		}
	}
}
