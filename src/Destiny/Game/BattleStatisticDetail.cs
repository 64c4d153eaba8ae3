/*
 * Shows a detail panel of one unit's battle statistics, for either a hero or a god, with five
 * tabs: damage dealt, damage taken, healing, buffs and control. SetHeroData or SetGodData stores
 * the unit's data, group totals, gamer ID and time base, fills the header, and picks a blue or red
 * progress bar through ChangeColor. It then checks the requested tab and calls ShowDataInUI, which
 * picks one Show method by tabType and isGod. Each Show method writes the summary labels, sets the
 * bar against the group total and adds one row per dictionary entry through CreateItem. listItems
 * tracks those rows so DisposeItem can destroy them when the tab changes or the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using System;

namespace Destiny.Game
{
    /// <summary>
    /// 战斗统计详情
    /// </summary>
    public class BattleStatisticDetail : MonoBehaviour
    {
        /// <summary>
        /// 标题
        /// </summary>
        public UILabel LabelTitle;
        /// <summary>
        /// 人物节点
        /// </summary>
        public HeroContentItem HeroContent;
        /// <summary>
        /// 神节点
        /// </summary>
        public GameObject GodContent;
        /// <summary>
        /// 神图片
        /// </summary>
        public UISprite SpriteGodIcon;
        /// <summary>
        /// 神等级
        /// </summary>
        public UILabel LabelGodLevel;
        /// <summary>
        /// 名字
        /// </summary>
        public UILabel LabelName;
        /// <summary>
        /// 数据显示
        /// </summary>
        public UILabel LabelNum;
        /// <summary>
        /// 数据显示2
        /// </summary>
        public UILabel LabelNum2;
        /// <summary>
        /// 数值
        /// </summary>
        public UILabel LabelNumValue;
        /// <summary>
        /// 进度条
        /// </summary>
        public ProgressBar ProgressBlue;
        /// <summary>
        /// Red bar, shown when the unit does not belong to the local player.
        /// </summary>
        public ProgressBar ProgressRed;
        /// <summary>
        /// Points at whichever bar ChangeColor activated; it stays null until a Set method has run
        /// ChangeColor, and every Show method depends on it.
        /// </summary>
        private ProgressBar Progress;
        /// <summary>
        /// item在其下创建
        /// </summary>
        public UIGrid GridContainer;
        /// <summary>
        /// 滚动条
        /// </summary>
        public UIPanel PanelScroll;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public GameObject CloseBG;
        /// <summary>
        /// 分页按钮
        /// </summary>
        public TabButtonBase[] Tabs;
        /// <summary>
        /// 当前分页
        /// </summary>
        private int tabType;
        /// <summary>
        /// 当前队伍
        /// </summary>
        private BattleStatisticGroup group;
        /// <summary>
        /// 当前数据
        /// </summary>
        private BattleHeroDataModel heroData;
        /// <summary>
        /// Filled only by SetGodData and read only while isGod is true.
        /// </summary>
        private BattleGodDataModel godData;
        /// <summary>
        /// 总时间
        /// </summary>
        private int liveTime;
        /// <summary>
        /// 标记
        /// </summary>
        private string gamerID;
        /// <summary>
        /// Every row GameObject made by CreateItem, kept so DisposeItem can destroy them all.
        /// </summary>
        private List<GameObject> listItems;

        /// <summary>
        /// Set by the two Set methods; ShowDataInUI uses it to choose the god or hero version of
        /// each tab.
        /// </summary>
        private bool isGod;

        void Awake()
        {
            // -1 means no tab is shown yet, so OnClickTab counts any real tab value as a change.
            tabType = -1;

            LabelTitle.text = TextLocation.GetText("T0049");

            // The close background hides the panel and destroys the current rows.
            UIEventListener.Get(CloseBG).onClick = OnClickClose;

            // The list is created here so it exists before any Set call or tab click adds rows to
            // it.
            listItems = new List<GameObject>();
        }


        //填入人物数据
        public void SetHeroData(BattleHeroDataModel data,string gamerid,int heroLiveTime, BattleStatisticGroup inGroup,int type)
        {
            // The panel activates itself, so callers only need to call this method to open it.
            gameObject.SetActive(true);

            heroData = data;
            gamerID = gamerid;
            liveTime = heroLiveTime;
            group = inGroup;

            HeroContent.gameObject.SetActive(true);
            GodContent.SetActive(false);

            // Converts the battle hero into a Hero at GlobalVar.MaxGamerLevel so HeroContent can
            // show it as a normal hero card.
            Hero hero = HeroHelper.ChangeBattleHeroToHero(heroData.HeroInfo, GlobalVar.MaxGamerLevel);
            Hero_UI uiData = new Hero_UI(hero, HeroUIType.Normal);
            HeroContent.SetData(uiData);

            LabelName.text = uiData.Data.Name;

            isGod = false;

            // Must run before ShowDataInUI, because the Show methods write to Progress.
            ChangeColor();

            // type is both an index into Tabs and the case number in ShowDataInUI, so it must be a
            // valid Tabs index.
            tabType = type;
            Tabs[tabType].Checked = true;
            ShowDataInUI();

            // The third tab's label depends on the hero: white magicians get T0053 and others
            // T0052, while gods always get T0053.
            if (BattleStatisticControl.Instance.CheckIsWhiteMagician(heroData))
            {
                Tabs[2].SetText(TextLocation.GetText("T0053"));
            }
            else
            {
                Tabs[2].SetText(TextLocation.GetText("T0052"));
            }
        }

        //神统计数据
        public void SetGodData(BattleGodDataModel data, string gamerid, int heroLiveTime, BattleStatisticGroup inGroup, int type)
        {
            gameObject.SetActive(true);

            godData = data;
            gamerID = gamerid;
            liveTime = heroLiveTime;
            group = inGroup;

            HeroContent.gameObject.SetActive(false);
            GodContent.SetActive(true);

            // The god's icon sprite name is "ts_icon_" followed by the Icon field of its PetSource
            // entry, looked up by GodID.
            PetSource petSource = SourceCache<PetSource>.GetSource(godData.GodID);
            SpriteGodIcon.spriteName = "ts_icon_" + petSource.Icon;
            LabelGodLevel.text = godData.GodLevel.ToString();

            LabelName.text = petSource.Name;

            isGod = true;

            ChangeColor();

            tabType = type;
            Tabs[tabType].Checked = true;
            ShowDataInUI();

            Tabs[2].SetText(TextLocation.GetText("T0053"));
        }

        //根据己方还是敌方 切换进度条颜色
        private void ChangeColor()
        {
            // A match with the local gamer's ID means the unit is on the player's side and gets
            // the blue bar; any other ID gets red.
            if (LocalCache.Gamer.GamerID == gamerID)
            {
                ProgressBlue.gameObject.SetActive(true);
                ProgressRed.gameObject.SetActive(false);

                Progress = ProgressBlue;
            }
            else
            {
                ProgressBlue.gameObject.SetActive(false);
                ProgressRed.gameObject.SetActive(true);

                Progress = ProgressRed;
            }
        }

        /// <summary>
        /// 根据分页之后在界面显示数据
        /// </summary>
        private void ShowDataInUI()
        {

            // Cases 0 to 4 match the tab values; any other value adds no rows, but the scroll
            // reset below still runs.
            switch (tabType)
            {
                case 0://伤害
                    if (isGod) 
                        ShowDamageGod();
                    else
                        ShowDamageHero();
                    break;
                case 1://承受伤害
                    if (isGod)
                        ShowHurtGod();
                    else
                        ShowHurtHero();
                    break;
                case 2://治疗
                    if (isGod) 
                        ShowHealGod();
                    else 
                        ShowHealHero();
                    break;
                case 3://增益
                    if (isGod)
                        ShowBuffGod();
                    else 
                        ShowBuffHero();
                    break;
                case 4://控制
                    if (isGod) 
                        ShowControlGod();
                    else
                        ShowControlHero();
                    break;
            }

            // Puts the panel, grid and clip offset back at the origin so the new list starts
            // scrolled to the top.
            PanelScroll.transform.localPosition = Vector3.zero;
            GridContainer.transform.localPosition = Vector3.zero;
            PanelScroll.clipOffset = Vector2.zero;
        }

        //伤害
        private void ShowDamageHero()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);


            #region 人物伤害
            //数据显示
            int data = heroData.Damage;
            
            // A dead hero's DPS is measured over its own LiveTime, and a living one's over the
            // whole battle's SpendTurn.
            int spendTurn = 0;
            if (heroData.IsDead == true)
            {
                spendTurn=heroData.LiveTime;
            }
            else
            {
                spendTurn = (int)BattleCache.GetInstance().SpendTurn;
            }
            // Clamps zero turns to one so the DPS division below never divides by zero.
            if (spendTurn == 0)
            {
                spendTurn = 1;
            }
            // The 1f factor forces float division before flooring, e.g. 1000 damage over 4 turns
            // with a per-turn time of 2.5 gives floor(1000 / 10) = 100.
            int dps = Mathf.FloorToInt(data * 1f / (spendTurn * TurnManager.TIME_PERTURN));
            LabelNum.text = MathHelper.ToDigital(dps) + "/" + TextLocation.GetText("T0039");
            //数值显示
            LabelNumValue.text = MathHelper.ToDigital(data);
            // The bar shows this unit's damage as a share of the whole group's damage.
            Progress.SetValue(data, group.Damage);

            foreach (var keyCritial in heroData.DictAbilityIDToHurt)
            {
                BattleStatisticDetailItem item = CreateItem();
                // Each row gets the hero's total damage and spendTurn as its time base, stone ID 0
                // and the hero's MobID.
                item.SetData(tabType, gamerID, heroData.Damage, spendTurn, 0, heroData.MobID, transform,false);
                item.SetAbility(keyCritial.Value);
            }

            #endregion

            GridContainer.Reposition();

        }

        //伤害
        private void ShowDamageGod()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);


            #region 人物伤害
            //数据显示
            int data = godData.Damage;
            // A god's DPS always uses the battle's SpendTurn; it has no dead case like the hero
            // version.
            int spendTurn = (int)BattleCache.GetInstance().SpendTurn;
            if (spendTurn == 0)
            {
                spendTurn = 1;
            }
            int dps = Mathf.FloorToInt(data * 1f / (spendTurn * TurnManager.TIME_PERTURN));
            LabelNum.text = MathHelper.ToDigital(dps) + "/" + TextLocation.GetText("T0039");
            //数值显示
            LabelNumValue.text = MathHelper.ToDigital(data);
            Progress.SetValue(data, group.Damage);

            foreach (var keyCritial in godData.DictAbilityIDToHurt)
            {
                BattleStatisticAbility ability = keyCritial.Value;
                BattleStatisticDetailItem item = CreateItem();
                // God rows pass the ability's StoneID and 0 in the slot where hero rows pass
                // MobID.
                item.SetData(tabType, gamerID, godData.Damage, spendTurn, ability.StoneID, 0, transform, false);
                item.SetAbility(ability);
            }

            #endregion

            GridContainer.Reposition();
        }

        //承受伤害
        private void ShowHurtHero()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            //数据显示
            int hurt = heroData.Hurt;
            // The share stays 0 when the group took no damage, which avoids dividing by zero; e.g.
            // 250 of 1000 becomes 25.00 after "f2" formatting.
            float hurtPer = 0.00f;
            if (group.Hurt > 0)
            {
                hurtPer = hurt * 100.0f / group.Hurt;
            }
            LabelNum.text = string.Format(TextLocation.GetText("T0051") + "：{0}({1}%)", MathHelper.ToDigital(hurt), hurtPer.ToString("f2"));
            //数值显示
            LabelNumValue.text = "";
            Progress.SetValue(hurt, group.Hurt);

            foreach (var key in heroData.DictKeyToBeHurt)
            {

                // Drops entries that are marked IsDestiny but carry ID 0, so they never get a row.
                if (key.Value.IsDestiny == true && key.Value.ID == 0)
                {
                    continue;
                }

                BattleStatisticDetailItem item = CreateItem();
                // Destiny entries pass their own ID in the slot that other tabs fill with a
                // StoneID; all other entries pass 0.
                if (key.Value.IsDestiny == true)
                {
                    item.SetData(tabType, gamerID, heroData.Hurt, liveTime,
                           key.Value.ID, heroData.MobID, transform,false);
                }
                else
                {
                    item.SetData(tabType, gamerID, heroData.Hurt, liveTime,
                          0, heroData.MobID, transform, false);
                }
                item.SetBeHurt(key.Value);
            }

            GridContainer.Reposition();
        }

        //承受伤害
        private void ShowHurtGod()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            //数据显示
            int hurt = godData.Hurt;
            float hurtPer = 0.00f;
            if (group.Hurt > 0)
            {
                hurtPer = hurt * 100.0f / group.Hurt;
            }
            LabelNum.text = string.Format(TextLocation.GetText("T0051") + "：{0}({1}%)", MathHelper.ToDigital(hurt), hurtPer.ToString("f2"));
            //数值显示
            LabelNumValue.text = "";
            Progress.SetValue(hurt, group.Hurt);

            // Unlike the hero version, no entry is skipped here, and non-destiny rows pass 0 for
            // both the stone and unit IDs.
            foreach (var key in godData.DictKeyToBeHurt)
            {                

                BattleStatisticDetailItem item = CreateItem();
                if (key.Value.IsDestiny == true)
                {
                    item.SetData(tabType, gamerID, godData.Hurt, liveTime,
                            key.Value.ID, godData.GodID, transform,false);
                }
                else
                {
                    item.SetData(tabType, gamerID, godData.Hurt, liveTime,
                            0, 0, transform, false);
                }
                item.SetBeHurt(key.Value);
            }

            GridContainer.Reposition();
        }

        //治疗
        private void ShowHealHero()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            // Only a white magician shows its own healing in the value label, and its rows use
            // that total.
            bool isMagic = false;
            int heal = heroData.Heal;
            if (BattleStatisticControl.Instance.CheckIsWhiteMagician(heroData) )
            {
                isMagic = true;
                LabelNumValue.text = MathHelper.ToDigital(heal);
            }
            else
            {
                LabelNumValue.text = "";
            }

            //数据显示
            int getHeal = heroData.GetHeal;

            // LabelNum shows healing received (GetHeal), but the bar below compares healing done
            // (Heal) with the group's healing.
            LabelNum.text = TextLocation.GetText("T0052") + "：" + MathHelper.ToDigital(getHeal);
            Progress.SetValue(heal, group.Heal);

            foreach (var key in heroData.DictAbilityIDToHeal)
            {
                BattleStatisticDetailItem item = CreateItem();
                // Magician rows use the Heal total, stone 0 and a final flag of true; other
                // heroes' rows use the GetHeal total, the ability's StoneID and false.
                if (isMagic)
                {
                    item.SetData(tabType, gamerID, heroData.Heal, liveTime,
                            0, heroData.MobID, transform,true);
                }
                else
                {
                    item.SetData(tabType, gamerID, heroData.GetHeal, liveTime,
                             key.Value.StoneID, heroData.MobID, transform, false);
                }
                item.SetAbility(key.Value);
            }

            GridContainer.Reposition();
        }

        //治疗 神
        private void ShowHealGod()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            //数据显示
            int heal = godData.Heal;
            
            // A god shows only the healing it did and clears LabelNum, because no received-healing
            // figure is read for gods.
            LabelNumValue.text = MathHelper.ToDigital(heal);
            LabelNum.text = "";

            Progress.SetValue(heal, group.Heal);

            foreach (var key in godData.DictAbilityIDToHeal)
            {
                BattleStatisticAbility ability = key.Value;
                BattleStatisticDetailItem item = CreateItem();

                // God heal rows always pass true as the final flag, like white-magician rows.
                item.SetData(tabType, gamerID, godData.Heal, liveTime,
                        ability.StoneID, 0, transform, true);
                item.SetAbility(ability);
            }

            GridContainer.Reposition();
        }

        //增益 
        private void ShowBuffHero()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            // The summary text and bar use BuffCount, while the rows below get BuffTime as their
            // total.
            int buffTime = heroData.BuffCount;
            LabelNum.text = string.Format(TextLocation.GetText("T0045"), buffTime);
            LabelNumValue.text = "";

            Progress.SetValue(buffTime, group.BuffCount);

            foreach (var key in heroData.DictAiblityID_IsCasterToBuff)
            {
                if (key.Value.IsCast)
                {
                    //被驱散不显示 自身单位
                    continue;
                }

                // Entries whose Value is 0 and whose recording never started are skipped.
                if (key.Value.Value == 0 && key.Value.StartRecord == false)
                {
                    continue;
                }

                BattleStatisticDetailItem item = CreateItem();

                item.SetData(tabType, gamerID, heroData.BuffTime, liveTime,
                        key.Value.StoneID, heroData.MobID, transform, false);
                item.SetBuff(key.Value);
            }

            GridContainer.Reposition();
        }

        //增益 神
        private void ShowBuffGod()
        {
            Progress.gameObject.SetActive(true);
            LabelNum2.gameObject.SetActive(false);

            // A god's buff summary uses BuffTime turns times TIME_PERTURN, with two decimals, and
            // its bar compares BuffTime with the group's BuffTime.
            int buffTime = godData.BuffTime;
            LabelNum.text = string.Format(TextLocation.GetText("T0046"), (buffTime * TurnManager.TIME_PERTURN).ToString("f2"));
            LabelNumValue.text = "";

            Progress.SetValue(buffTime, group.BuffTime);

            foreach (var key in godData.DictAiblityIDToBuff)
            {
                // As with heroes, entries with Value 0 that never started recording are skipped;
                // the hero's IsCast filter is not applied here.
                if (key.Value.Value == 0 && key.Value.StartRecord == false)
                {
                    continue;
                }

                BattleStatisticDetailItem item = CreateItem();

                item.SetData(tabType, gamerID, godData.BuffTime, liveTime,
                        key.Value.StoneID, 0, transform, false);
                item.SetBuff(key.Value);
            }

            GridContainer.Reposition();
        }

        //控制
        private void ShowControlHero()
        {
            // The control tab hides the bar and shows the second label, so break and dispel counts
            // can appear side by side.
            Progress.gameObject.SetActive(false);
            LabelNum2.gameObject.SetActive(true);

            // A count of zero shows as "-" instead of 0.
            string breakStr = "-";
            if (heroData.BreakCount > 0)
            {
                breakStr = heroData.BreakCount.ToString();
            }
            LabelNum.text = TextLocation.GetText("T0047") + breakStr;

            string dispelStr = "-";
            if (heroData.DispelCount > 0)
            {
                dispelStr = heroData.DispelCount.ToString();
            }
            LabelNum2.text = TextLocation.GetText("T0048") + dispelStr;
            LabelNumValue.text = "";

            // Break rows are created first and dispel rows after them; SetControl gets true for
            // break entries.
            foreach (var keyBreak in heroData.DictAiblityIDToBreak)
            {
                BattleStatisticDetailItem item = CreateItem();
                item.SetData(tabType, gamerID, heroData.BreakCount, liveTime,
                        keyBreak.Value.StoneID, heroData.MobID, transform,false);
                item.SetControl(keyBreak.Value, true);
            }

            foreach (var keyDispel in heroData.DictAiblityIDToDispel)
            {
                BattleStatisticDetailItem item = CreateItem();
                item.SetData(tabType, gamerID, heroData.DispelCount, liveTime,
                       keyDispel.Value.StoneID, heroData.MobID, transform, false);
                item.SetControl(keyDispel.Value, false);
            }

            GridContainer.Reposition();
        }

        //控制
        private void ShowControlGod()
        {
            // Same layout as the hero control tab, using the god's counts and passing 0 in the
            // unit ID slot.
            Progress.gameObject.SetActive(false);
            LabelNum2.gameObject.SetActive(true);

            string breakStr = "-";
            if (godData.BreakCount > 0)
            {
                breakStr = godData.BreakCount.ToString();
            }
            LabelNum.text = TextLocation.GetText("T0047") + breakStr;

            string dispelStr = "-";
            if (godData.DispelCount > 0)
            {
                dispelStr = godData.DispelCount.ToString();
            }
            LabelNum2.text = TextLocation.GetText("T0048") + dispelStr;
            LabelNumValue.text = "";

            foreach (var keyBreak in godData.DictAiblityIDToBreak)
            {
                BattleStatisticDetailItem item = CreateItem();
                // Break rows for gods pass true to SetControl, as in the hero version.
                item.SetData(tabType, gamerID, godData.BreakCount, liveTime,
                        keyBreak.Value.StoneID, 0, transform, false);
                item.SetControl(keyBreak.Value, true);
            }

            foreach (var keyDispel in godData.DictAiblityIDToDispel)
            {
                BattleStatisticDetailItem item = CreateItem();
                item.SetData(tabType, gamerID, godData.DispelCount, liveTime,
                       keyDispel.Value.StoneID, 0, transform, false);
                // Dispel rows pass false, as in the hero version.
                item.SetControl(keyDispel.Value, false);
            }

            GridContainer.Reposition();
        }

        /// <summary>
        /// Each row is made by BattleUIFactory as a child of the grid and recorded in listItems;
        /// rows are not laid out until the calling Show method runs GridContainer.Reposition.
        /// </summary>
        private BattleStatisticDetailItem CreateItem()
        {
            Transform emitEffect;

            Transform container = GridContainer.transform;

            emitEffect = BattleUIFactory.CreateBattleUI(BattleUIEnum.StatisticDetailItem,
						Vector3.zero, string.Empty,0, 0,null, container);

            listItems.Add(emitEffect.gameObject);

            // Returns the row's BattleStatisticDetailItem component, which the caller fills with
            // SetData and then one of the Set methods for that tab.
            return emitEffect.GetComponent<BattleStatisticDetailItem>();
        }

        //清理生成的对象
        private void DisposeItem()
        {
            // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
            for (int i = listItems.Count - 1; i >= 0; i--)
            {
                // DestroyImmediate removes the rows at once, so they are gone before the next
                // Reposition lays out the grid.
                GameObject.DestroyImmediate(listItems[i]);

                listItems.RemoveAt(i);
            }
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="tab"></param>
        public void OnClickTab(TabButtonBase tab)
        {
            // Reacts only when a tab becomes checked and differs from the current one, so uncheck
            // events and repeat clicks do not rebuild the list.
            if (tab.Checked && tabType != tab.Value)
            {
                tabType = tab.Value;

                // Old rows are destroyed before the new tab's rows are made, so the two lists
                // never mix.
                DisposeItem();
                ShowDataInUI();
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClose(GameObject go)
        {
            // Hides the panel and destroys its rows, so the next Set call starts with an empty
            // grid.
            gameObject.SetActive(false);
            DisposeItem();

            // Unchecks the tab that was open, so the next Set call can check its own tab.
            Tabs[tabType].Checked = false;
        }
    }
}
