/*
 * Fills one row of the battle statistics screen for either a hero or a god. InitHero or InitGod
 * must run first: each sets isGod and the data model that the row reads, plus the gamer ID and
 * group. ShowData then chooses a display by tab (0 damage, 1 damage taken, 2 healing, 3 buffs, 4
 * control) and fills the labels and, for tabs 0 to 3, the progress bar measured against the value
 * it receives. A click passes the row's data, gamer ID, live time, group and current tab to the
 * detail panel.
 */
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 战斗数据(主界面条目)
    /// </summary>
    public class BattleStatisticMainItemUI : MonoBehaviour
    {
        /// <summary>
        /// 进度条
        /// </summary>
        public ProgressBar       Progress;
        public HeroContentItem HeroContent;

        public UILabel LabelName;

        public UILabel LabelNum;

        public UILabel LabelNum2;

        public UILabel LabelNumValue;

        public UISprite SpriteGodIcon;

        public UILabel LabelGodLevel;

        /// <summary>
        /// Decides whether the Show methods read godData or heroData. Only the model given to the
        /// matching Init call is set.
        /// </summary>
        private bool isGod;

        private BattleStatisticGroup group;

        private BattleHeroDataModel heroData;
        private BattleGodDataModel godData;

        /// <summary>
        /// Holds the last tab passed to ShowData, which OnClick hands to the detail panel.
        /// </summary>
        private int tabType;

        /// <summary>
        /// numValue is set only by the damage, damage-taken and buff displays. maxValue is the
        /// bar's maximum and the base for the damage-taken percentage.
        /// </summary>
        private int numValue;
        private int maxValue;

		// 英雄存活时间，用于统计DPS
		private int heroLiveTime;

		/// <summary>
		/// The gamer ID given at Init, passed on to the detail panel on click.
		/// </summary>
		private string gamerID;

        private void Awake()
        {
            // Clears the number labels so they stay blank until ShowData fills them.
            LabelNum.text = string.Empty;
            LabelNum2.text = string.Empty;
            LabelNumValue.text = string.Empty;
        }

        /// <summary>
        /// 初始化英雄
        /// </summary>
        public void InitHero(BattleHeroInfo heroInfo, BattleHeroDataModel data,string gamerid, BattleStatisticGroup inGroup)
        {
            group = inGroup;
            this.heroData = data;
            this.gamerID = gamerid;

            // The hero is rebuilt at the maximum gamer level only to produce the display model for
            // the hero content widget.
            var herolevel = GlobalVar.MaxGamerLevel;
            var hero = HeroHelper.ChangeBattleHeroToHero(heroInfo, herolevel);
            var tempHeroUI = new Hero_UI(hero, HeroUIType.Normal);
            HeroContent.SetData(tempHeroUI);

            LabelName.text = tempHeroUI.Data.Name;
            this.isGod = false;
        }

        /// <summary>
        /// 初始化神灵
        /// </summary>
        public void InitGod(BattlePetInfo godInfo, BattleGodDataModel data, string gamerid,BattleStatisticGroup inGroup)
        {
            group = inGroup;
            this.godData = data;
            this.gamerID = gamerid;

            // The god's icon sprite is "ts_icon_" followed by the icon field of the pet source
            // looked up by PetID.
            PetSource source = Destiny.Framework.SourceCache<PetSource>.GetSource(godInfo.PetID);

            SpriteGodIcon.spriteName = "ts_icon_"+source.Icon;
            LabelGodLevel.text = godInfo.PetLevel.ToString();
            LabelName.text = source.Name;

            this.isGod = true;
        }

        /// <summary>
        /// 显示具体数据
        /// </summary>
        public void ShowData(int type,int value)
        {
            this.maxValue = value;
            this.tabType = type;

            // A type outside 0 to 4 only records maxValue and tabType and leaves the labels as
            // they were.
            switch (type)
            {
                case 0: // 伤害
                    {
                        if (isGod)
                        {
                            this.ShowDamageGod();
                        }
                        else
                        {
                            this.ShowDamageHero();
                        }
                    }break;
                case 1: // 受击
                    {
                        if (isGod)
                        {
                            this.ShowHurtGod();
                        }
                        else
                        {
                            this.ShowHurtHero();
                        }
                    }break;
                case 2: // 治疗
                    {
                        if (isGod)
                        {
                            this.ShowHealGod();
                        }
                        else
                        {
                            this.ShowHealHero();
                        }
                    }break ;

                case 3: // Buff
                    {
                        if (isGod)
                        {
                            this.ShowBuffGod();
                        }
                        else
                        {
                            this.ShowBuffHero();
                        }
                    }break;
                case 4: // 控制
                    {
                        if (isGod)
                        {
                            this.ShowControlGod();
                        }
                        else
                        {
                            this.ShowControlHero();
                        }
                    }break;

            }                        
        }

        /// <summary>
        /// 显示英雄伤害
        /// </summary>
        private void ShowDamageHero()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int damage = heroData.Damage;
            int liveTime = 0;
            // A dead hero uses its recorded LiveTime; a living one uses the turns spent in the
            // whole battle so far, cut to an integer.
            if (heroData.IsDead)
            {
                liveTime = heroData.LiveTime;
            }
            else
            {
                liveTime = (int)BattleCache.GetInstance().SpendTurn;
            }
            // Forcing at least 1 turn avoids dividing by zero in the per-second figure below.
            if (liveTime == 0)
                liveTime = 1;

			// heroLiveTime is set only by the damage tabs, so it stays at its last value (0 if
			// never set) when the row is clicked on another tab.
			heroLiveTime = liveTime;

            // Example: damage 3000 over 10 turns with TIME_PERTURN at 0.5 gives 3000 / 5 = 600,
            // floored, shown as "600/" plus the localized unit text.
            int dps = Mathf.FloorToInt(damage * 1f / (liveTime * TurnManager.TIME_PERTURN));
			LabelNum.text = MathHelper.ToDigital(dps) + "/" + TextLocation.GetText("T0039");
            LabelNumValue.text = MathHelper.ToDigital(damage);
            this.numValue = damage;

			Progress.SetValue(damage, maxValue);
        }
        /// <summary>
        /// 显示神灵伤害
        /// </summary>
        private void ShowDamageGod()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int damage = godData.Damage;          
            // A god has no death time of its own here, so it always uses the turns spent in the
            // whole battle.
            int liveTime = (int)BattleCache.GetInstance().SpendTurn;

            if (liveTime == 0)
                liveTime = 1;

			heroLiveTime = liveTime;

            int dps = Mathf.FloorToInt(damage * 1f / (liveTime * TurnManager.TIME_PERTURN));
            LabelNum.text = MathHelper.ToDigital(dps) + "/" + TextLocation.GetText("T0039");
            LabelNumValue.text = MathHelper.ToDigital(damage);
            this.numValue = damage;
			Progress.SetValue(damage, maxValue);
        }

        /// <summary>
        /// 显示英雄受击
        /// </summary>
        private void ShowHurtHero()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int hurt = heroData.Hurt;
            float percent = 0f;
            // The percentage is left at 0 when maxValue is 0 or less. Example: 250 taken against a
            // maximum of 1000 shows "(25.00%)".
            if (maxValue > 0)
                percent = hurt * 100f / maxValue;
            LabelNum.text = string.Format("{0}({1}%)", MathHelper.ToDigital(hurt), percent.ToString("f2"));
            LabelNumValue.text = string.Empty;
            this.numValue = hurt;
			Progress.SetValue(hurt, maxValue);
        }
        /// <summary>
        /// 显示神灵受击
        /// </summary>
        private void ShowHurtGod()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int hurt = godData.Hurt;
            float percent = 0f;
            if (maxValue > 0)
                percent = hurt * 100f / maxValue;
            LabelNum.text = string.Format("{0}({1}%)", MathHelper.ToDigital(hurt), percent.ToString("f2"));
            LabelNumValue.text = string.Empty;
            this.numValue = hurt;
			Progress.SetValue(hurt, maxValue);
        }

        /// <summary>
        /// 显示英雄治疗
        /// </summary>
        private void ShowHealHero()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            int Heal = heroData.Heal;

            LabelNumValue.text = MathHelper.ToDigital(Heal);

            // With more than one battle group the received-healing line is left blank. Otherwise
            // it shows the hero's GetHeal after the localized label and a full-width colon.
            if (BattleCache.GetInstance().BattleInfo.GroupList.Count > 1)
            {
                LabelNum.text = string.Empty;
            }
            else
            {
                int getHeal = heroData.GetHeal;

                LabelNum.text = TextLocation.GetText("T0052") + "："
                    + MathHelper.ToDigital(getHeal);

            }
            Progress.SetValue( Heal, maxValue);
        }
        /// <summary>
        /// 显示神灵治疗
        /// </summary>
        private void ShowHealGod()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            int Heal = godData.Heal;

            LabelNumValue.text = MathHelper.ToDigital(Heal);

            LabelNum.text = string.Empty;

			Progress.SetValue(Heal, maxValue);
        }

        /// <summary>
        /// 显示英雄Buff
        /// </summary>
        private void ShowBuffHero()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int realBuffCount = 0;
            // Counts entries that were not cast by this hero and whose Value is 0 with StartRecord
            // false. These count as buffs that had no effect.
            foreach (var kvp in this.heroData.DictAiblityID_IsCasterToBuff)
            {
                if (kvp.Value.IsCast)
                {
                    // 不统计“施法者”
                    continue;
                }

                if (kvp.Value.Value == 0 
                    && kvp.Value.StartRecord == false )
                {
                    // 不统计未产生效果的
                    realBuffCount++;
                }
            }

            // Example: BuffCount 5 with 2 such entries shows 3; the result never drops below 0.
            int buffCount = this.heroData.BuffCount;
            buffCount -= realBuffCount;
            if (buffCount < 0)
                buffCount = 0;

            LabelNum.text = string.Format(TextLocation.GetText("T0045"), buffCount);
            LabelNumValue.text = string.Empty;

            this.numValue = buffCount;
			Progress.SetValue(buffCount, maxValue);
        }
        /// <summary>
        /// 显示神灵Buff
        /// </summary>
        private void ShowBuffGod()
        {
			Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);
            int buffTime = godData.BuffTime;
            // The buff time in turns is turned into seconds with TIME_PERTURN and formatted to two
            // decimals in the localized text.
            LabelNum.text = string.Format(TextLocation.GetText("T0046"), (buffTime * TurnManager.TIME_PERTURN).ToString("f2"));
            this.numValue = buffTime;
            LabelNumValue.text = string.Empty;
			Progress.SetValue(buffTime, maxValue);
        }

        /// <summary>
        /// 显示英雄控制
        /// </summary>
        private void ShowControlHero()
        {
			// The control tab hides the bar and uses the second label, so break and dispel counts
			// show side by side.
			Progress.gameObject.SetActive(false);
            LabelNum2.gameObject.SetActive(true);

            // A count of 0 or less is shown as "-" rather than a number.
            string showBreakNum = "-";
            if (heroData.BreakCount > 0)
            {
                showBreakNum = heroData.BreakCount.ToString();
            }
            LabelNum.text = TextLocation.GetText("T0047") + showBreakNum;

            string showDispelNum = "-";
            if (heroData.DispelCount > 0)
            {
                showDispelNum = heroData.DispelCount.ToString();
            }
            LabelNum2.text = TextLocation.GetText("T0048") + showDispelNum;

            LabelNumValue.text = string.Empty;
        }
        /// <summary>
        /// 显示神灵控制
        /// </summary>
        private void ShowControlGod()
        {
			Progress.gameObject.SetActive(false);
            LabelNum2.gameObject.SetActive(true);

            string showBreakNum = "-";
            if (godData.BreakCount > 0)
            {
                showBreakNum = godData.BreakCount.ToString();
            }
            LabelNum.text = TextLocation.GetText("T0047") + showBreakNum;

            string showDispelNum = "-";
            if (godData.DispelCount > 0)
            {
                showDispelNum = godData.DispelCount.ToString();
            }
            LabelNum2.text = TextLocation.GetText("T0048") + showDispelNum;

            LabelNumValue.text = string.Empty;
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        private void OnClick()
        {
            // OnClick reaches the statistics detail panel through the UIContainer singleton and
            // calls the setter that matches the row kind.
            if (isGod)
            {
                UIContainer.Instance.StatisticMain.Detail.SetGodData(godData,this.gamerID,this.heroLiveTime,this.group,this.tabType);
            }
            else
            {
                UIContainer.Instance.StatisticMain.Detail.SetHeroData(heroData, this.gamerID,this.heroLiveTime, this.group, this.tabType);
            }
        }
    }
}
