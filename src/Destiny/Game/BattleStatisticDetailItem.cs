/*
 * Fills one row of a battle statistics detail list and shows a tooltip while the row is held down.
 * The caller first calls SetData, which stores the tab, the owner, the maximum, and the stone and
 * mob IDs, then picks the red or blue half of the row. Then one of SetAbility, SetBeHurt, SetBuff
 * or SetControl stores a record and draws it into the half that was picked. Each head method turns
 * on one of four head areas and hides the other three: hero portrait, stone icon, monster icon or
 * skill icon. One static field holds the current tooltip for all rows, and it is removed when the
 * press ends.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny;
using Destiny.Framework;

namespace Destiny.Game
{
    public class BattleStatisticDetailItem : MonoBehaviour
    {
        /// <summary>
        /// 伤害、承受伤害、治疗量、获得治疗量的英雄头像。
        /// </summary>
        public HeroContentItem HeroContent;

        /// <summary>
        /// 神佑技能拥有者的容器
        /// </summary>
        public GameObject GodHead;

        /// <summary>
        /// 神佑技拥有者的资深背景图
        /// </summary>
        public UISprite SpriteDestinyBorder;

        /// <summary>
        /// 神佑技拥有者的头像
        /// </summary>
        public UISprite SpriteDestinyIcon;

        /// <summary>
        /// 神佑技拥有者的类型
        /// </summary>
        public UISprite SpriteDestinyType;

        /// <summary>
        /// 神佑技是否是特殊神佑技
        /// </summary>
        public GameObject GoDestinyIsSpecial;

        /// <summary>
        /// 承受伤害里怪物的头像。
        /// </summary>
        public GameObject MonsterHead;

        /// <summary>
        /// 承受伤害里怪物的头像
        /// </summary>
        public UISprite SpriteMonsterIcon;

        /// <summary>
        /// 怪物是否是BOSS
        /// </summary>
        public GameObject GoMonsterBoss;

        /// <summary>
        /// 伤害容器
        /// </summary>

        public GameObject SkillHead;

        /// <summary>
        /// 技能图标
        /// </summary>
        public UISprite SpriteSkillIcon;

        /// <summary>
        /// 伤害、治疗，buff、控制技能的等级
        /// </summary>
        public UILabel LabelLv;
        public GameObject GoLv;

        /// <summary>
        /// 伤害、治疗，buff、触发次数的技能背景图
        /// </summary>
        public UISprite SpriteBorder;

        /// <summary>
        /// 技能是否是队长技能
        /// </summary>
        public GameObject SkillIsCaptain;
        /// <summary>
        /// 英雄名称
        /// </summary>
        public UILabel LabelName;

        /// <summary>
        /// The red and blue sets have the same controls. ChangeColorUI turns on one set and points
        /// the private aliases below at it.
        /// </summary>
        public GameObject RedContainer;
        public ProgressBar ProgressRed;
        public UILabel LabelKillRed;
        public UILabel LabelNumRed1;
        public UILabel LabelNumRed2;
        public UILabel LabelNumRedValue;

        public GameObject BlueContainer;
        public ProgressBar ProgressBlue;
        public UILabel LabelNumBlue1;
        public UILabel LabelNumBlue2;
        public UILabel LabelKillBlue;
        public UILabel LabelNumBlueValue;

        /// <summary>
        /// These aliases stay null until SetData has run, so the Set* display methods must be
        /// called after SetData.
        /// </summary>
        private ProgressBar progress;
        private UILabel lblKill;
        private UILabel lblNum1;
        private UILabel lblNum2;
        private UILabel lblNumValue;

        /// <summary>
        /// 伤害、承受伤害、治疗量、获得治疗量、Buff触发次数
        /// </summary>
        private int tabType;

        /// <summary>
        /// Serves as the denominator for the progress bar and the percentages. A value of zero or
        /// less gives a ratio of 0.
        /// </summary>
        public int maxValue;

        /// <summary>
        /// Compared with the local gamer's ID to choose the colour of the row.
        /// </summary>
        private string gamerID;

        /// <summary>
        /// 英雄存活时间
        /// </summary>
        private int liveTime;

        /// <summary>
        /// 神佑技ID
        /// </summary>
        private int stoneID;

        /// <summary>
        /// 怪物ID
        /// </summary>
        private int mobID;

        private bool isBlue;

        /// <summary>
        /// Each Set* method fills one of these records and leaves the others unset. OnPress reads
        /// the record that belongs to the current tabType.
        /// </summary>
        private BattleStatisticAbility Ability;
        private BattleStatisticBeHurt BeHurt;
        private BattleStatisticBuffControl BuffOrControl;
        /// <summary>
        /// On tab 2 this makes the press show the heal tip instead of a stone tip or an ability
        /// tip.
        /// </summary>
        private bool isWhiteMagician;

        private ButtonBase button;

        private Transform parentTran;
        /// <summary>
        /// These fields are static, so they are shared by every row. Pressing any row first
        /// destroys the tip that another row may have opened. showTipName records which row opened
        /// the current tip, so that only that row's release removes it.
        /// </summary>
        private static GameObject goTip;
        private static string showTipName;

        /// <summary>
        /// ShowSkillHead sets this when the ability has an item icon. It switches the tips to the
        /// item tooltip variants.
        /// </summary>
        private bool isItem = false;

        private void Awake()
        {
            // Both kill labels get the same localized text, because the colour is not chosen until
            // SetData runs.
            LabelKillBlue.text = TextLocation.GetText("T0054");
            LabelKillRed.text = TextLocation.GetText("T0054");
            // Gives each row a unique name. OnPress compares showTipName with this name to decide
            // which row owns the open tip.
            name = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 设置通用TAB数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gamerid"></param>
        /// <param name="heroMaxValue"></param>
        public void SetData(int type, string gamerid, int heroMaxValue, int heroLiveTime, int stoneid, int mobid, Transform parent, bool whiteMagician = false)
        {
            parentTran = parent;
            mobID = mobid;
            gamerID = gamerid;
            tabType = type;
            maxValue = heroMaxValue;
            liveTime = heroLiveTime;
            stoneID = stoneid;
            isWhiteMagician = whiteMagician;
            ChangeColorUI();
        }

        /// <summary>
        /// OnPress reads this record on tabs 0 and 2.
        /// </summary>
        public void SetAbility(BattleStatisticAbility ability)
        {
            Ability = ability;
            ShowAbility();
        }

        public void SetBeHurt(BattleStatisticBeHurt behurt)
        {
            BeHurt = behurt;
            ShowBeHurt();
        }

        public void SetBuff(BattleStatisticBuffControl buff)
        {
            BuffOrControl = buff;
            ShowBuff();
        }
        /// <summary>
        /// isBreak only chooses which localized prefix goes in front of the count.
        /// </summary>
        public void SetControl(BattleStatisticBuffControl control, bool isBreak)
        {
            BuffOrControl = control;
            ShowControl(isBreak);
        }

        /// <summary>
        /// Rows of the local gamer are blue except on tab 1, where they are red, and rows of other
        /// gamers are the reverse. For example, the local gamer on tab 1 gets SetRed, and another
        /// gamer on tab 0 also gets SetRed.
        /// </summary>
        private void ChangeColorUI()
        {
            if (gamerID == LocalCache.Gamer.GamerID)
            {
                if (tabType == 1)
                {
                    SetRed();
                }
                else
                {
                    SetBlue();
                }
            }
            else
            {
                if (tabType == 1)
                {
                    SetBlue();
                }
                else
                {
                    SetRed();
                }
            }
        }

        private void SetBlue()
        {
            RedContainer.SetActive(false);
            BlueContainer.SetActive(true);
            isBlue = true;
            progress = ProgressBlue;
            lblKill = LabelKillBlue;
            lblNum1 = LabelNumBlue1;
            lblNum2 = LabelNumBlue2;
            lblNumValue = LabelNumBlueValue;
        }

        private void SetRed()
        {
            RedContainer.SetActive(true);
            BlueContainer.SetActive(false);
            isBlue = false;
            progress = ProgressRed;
            lblKill = LabelKillRed;
            lblNum1 = LabelNumRed1;
            lblNum2 = LabelNumRed2;
            lblNumValue = LabelNumRedValue;
        }

        /// <summary>
        /// Shows the ability icon, frame, level and name. Ability ID 0 is drawn as the normal
        /// attack with a default icon and no level. An ability that has an item icon is drawn from
        /// the equipment atlases with its level hidden, and isItem is set. Any other ability uses
        /// its own icon and a frame chosen by its rarity.
        /// </summary>
        private void ShowSkillHead()
        {
            HeroContent.gameObject.SetActive(false);
            GodHead.SetActive(false);
            MonsterHead.SetActive(false);
            SkillHead.SetActive(true);
            int abilityID = 0;
            int lv = 1;
            // Ability takes precedence over BuffOrControl, so BuffOrControl must be set whenever
            // Ability is null.
            if (Ability == null)
            {
                abilityID = BuffOrControl.AbilityID;
                lv = BuffOrControl.Lv;
            }
            else
            {
                abilityID = Ability.AbilityID;
                lv = Ability.Lv;
            }
            if (abilityID == 0)
            {
                AtlasHelper.SetAbilityIcon(SpriteSkillIcon, "normalattack", "skillNone");
                LabelLv.gameObject.SetActive(false);
                GoLv.SetActive(false);
                SkillIsCaptain.SetActive(false);
                LabelName.text = TextLocation.GetText("T0055");
            }
            else
            {
                AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityID);
                string icon = AbilityItemIconManager.GetAbilityIcon(abilityID);
                // An empty string from the item icon lookup means the ability has no item icon, so
                // its own source data is used.
                if (icon == string.Empty)
                {
                    icon = abilitySource.Icon;
                    AtlasHelper.SetAbilityIcon(SpriteSkillIcon, icon, "normalattack");
                    // The rarity is cast to its number to build the frame name, with skillFrame_1
                    // as the fallback sprite.
                    AtlasHelper.SetAbilityIcon(SpriteBorder, "skillFrame_" + (int)abilitySource.Rarity, "skillFrame_1");
                    LabelName.text = abilitySource.Name;
                }
                else
                {
                    UIAtlas atlas = (AssetBundleLoader.getInstance().GetLoadGameObject("Icons/EquipIcon", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
                    SpriteSkillIcon.atlas = atlas;
                    UIHelper.SetIcon(SpriteSkillIcon, icon);
                    SpriteSkillIcon.depth = 12;

                    UIAtlas atlasBorder = (AssetBundleLoader.getInstance().GetLoadGameObject("Icons/ItemIcon", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
                    SpriteBorder.atlas = atlasBorder;
                    int rarity = AbilityItemIconManager.GetAbilityRarity(abilityID);
                    // The rarity is appended after "ItemBottom_0", so rarity 3 becomes
                    // ItemBottom_03. ItemBottom_01 is the fallback.
                    UIHelper.SetIcon(SpriteBorder, "ItemBottom_0" + rarity, "ItemBottom_01");

                    // Setting lv to 0 makes the check below hide the level display for item
                    // abilities.
                    lv = 0;
                    isItem = true;
                    LabelName.text = TranslationHelper.Translate("EnchantEquip");
                }
                LabelLv.text = lv.ToString();
                if (lv == 0)
                {
                    LabelLv.gameObject.SetActive(false);
                    GoLv.SetActive(false);
                }
                SkillIsCaptain.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the stone's frame, icon, type sprite, special marker and name, then returns the
        /// stone's own ability ID so callers can compare it with the record's ability. If the stone
        /// source is missing, only the raw stone ID is shown and 0 is returned. For example, gear
        /// type 2 selects the frame skillFrame_2.
        /// </summary>
        private int ShowDestinyHead()
        {
            HeroContent.gameObject.SetActive(false);
            GodHead.SetActive(true);
            MonsterHead.SetActive(false);
            SkillHead.SetActive(false);
            StoneSource stoneSource = SourceCache<StoneSource>.GetSource(stoneID);
            if (stoneSource == null)
            {
                LabelName.text = stoneID.ToString();
                return 0;
            }

            UIHelper.SetIcon(SpriteDestinyBorder, "skillFrame_" + (int)(stoneSource.GearType), "skillFrame_1");
            SpriteDestinyIcon.spriteName = stoneSource.Icon;
            SpriteDestinyType.spriteName = UIHelper.GetDestinyTypeSpriteName(stoneSource.EffectType);
            if (stoneSource.Type == StoneType.Special)
            {
                GoDestinyIsSpecial.SetActive(true);
            }
            else
            {
                GoDestinyIsSpecial.SetActive(false);
            }
            LabelName.text = stoneSource.Name;
            return stoneSource.AbilityID;
        }

        private void ShowMonsterHead()
        {
            HeroContent.gameObject.SetActive(false);
            GodHead.SetActive(false);
            MonsterHead.SetActive(true);
            SkillHead.SetActive(false);

            // BeHurt.ID is used as the mob ID here. The boss marker is shown only when it equals
            // the boss mob ID of the current battle.
            MobSource mobSource = SourceCache<MobSource>.GetSource(BeHurt.ID);
            AtlasHelper.SetEnemyMobIcon(SpriteMonsterIcon, mobSource.Icon, "common");
            if (BeHurt.ID == BattleCache.GetInstance().BossMobID)
            {
                GoMonsterBoss.SetActive(true);
            }
            else
            {
                GoMonsterBoss.SetActive(false);
            }
            LabelName.text = mobSource.Name;
        }

        private void ShowHeroHead()
        {
            HeroContent.gameObject.SetActive(true);
            GodHead.SetActive(false);
            MonsterHead.SetActive(false);
            SkillHead.SetActive(false);
            // The battle hero is converted with a level argument of 0, and then its display name
            // is copied into the name label.
            Hero hero = HeroHelper.ChangeBattleHeroToHero(BeHurt.Hero, 0);
            Hero_UI hero_UI = new Hero_UI(hero, HeroUIType.Normal);
            HeroContent.SetData(hero_UI);
            LabelName.text = hero_UI.Data.Name;
        }

        /// <summary>
        /// Appends the names of the assisting abilities in parentheses, separated by commas. For
        /// example, two assists named A and B give "(A,B)". A null or empty list leaves the name
        /// unchanged. It reads Ability, so it needs that record to be set.
        /// </summary>
        private void ShowAssist()
        {
            if (Ability.AbilityIDAssist != null && Ability.AbilityIDAssist.Count > 0)
            {
                LabelName.text += "(";
                for (int i = 0, count = Ability.AbilityIDAssist.Count; i < count; i++)
                {
                    AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(Ability.AbilityIDAssist[i]);
                    LabelName.text += abilitySource.Name;
                    if (i < count - 1)
                    {
                        LabelName.text += ",";
                    }
                    else
                    {
                        LabelName.text += ")";
                    }
                }
            }
        }

        //技能
        private void ShowAbility()
        {
            // A row that comes from a stone shows the stone head, then the record's extra ability,
            // then the assists. Any other row shows the skill head and a suffix chosen by the tab.
            if (stoneID > 0)
            {
                int abilityID = ShowDestinyHead();
                ShowAdditionalAbility(abilityID, Ability.AbilityID);
                ShowAssist();
            }
            else
            {
                ShowSkillHead();
                AppendAbilityName();
            }
            progress.gameObject.SetActive(true);
            lblNum2.gameObject.SetActive(false);
            lblKill.gameObject.SetActive(false);

            // The raw value goes in the value label, and lblNum1 is cleared. The bar fills as the
            // value divided by maxValue.
            int value = Ability.Value;
            lblNum1.text = string.Empty;
            lblNumValue.text = MathHelper.ToDigital(value);

            progress.SetValue(value, maxValue);
        }

        /// <summary>
        /// On tab 0, only the normal attack (ability ID 0) gets a suffix. That suffix is a damage
        /// type name looked up by the number of the type enum. On the other tabs, a vampire ability
        /// gets its own suffix and any other ability lists its assists.
        /// </summary>
        private void AppendAbilityName()
        {
            if (tabType == 0)
            {
                if (Ability.AbilityID == 0)
                {
                    LabelName.text += "(" + TranslationHelper.Translate("Msg_DamageType_" + (int)Ability.Type) + ")";
                }
            }
            else
            {
                if (Ability.IsVampire)
                {
                    LabelName.text += "(" + TranslationHelper.Translate("Msg_Xx") + ")";
                }
                else
                {
                    ShowAssist();
                }
            }
        }

        //承受伤害
        private void ShowBeHurt()
        {
            // The head is chosen in this order: stone first, then a hero if one is set, and
            // otherwise a monster.
            if (BeHurt.IsDestiny)
            {
                ShowDestinyHead();
            }
            else if (BeHurt.Hero != null)
            {
                ShowHeroHead();
            }
            else
            {
                ShowMonsterHead();
            }

            progress.gameObject.SetActive(true);
            lblNum2.gameObject.SetActive(false);
            lblKill.gameObject.SetActive(false);

            // The hurt is shown with its share of maxValue to two decimals. For example, 250
            // against 1000 gives 25.00%. When maxValue is zero or less, the share stays at 0.00%.
            int value = BeHurt.Hurt;
            float ratio = 0;
            if (maxValue > 0)
            {
                ratio = value * 100f / maxValue;
            }

            lblNum1.text = string.Format("{0}({1}%)", MathHelper.ToDigital(BeHurt.Hurt), ratio.ToString("f2"));
            lblNumValue.text = string.Empty;

            progress.SetValue(value, maxValue);

            // The kill label is only switched on here; this method never switches it off.
            if (BeHurt.Kill)
            {
                lblKill.gameObject.SetActive(true);
            }
        }

        //BUFF
        private void ShowBuff()
        {
            if (stoneID > 0)
            {
                int abilityID = ShowDestinyHead();
                ShowAdditionalAbility(abilityID, BuffOrControl.AbilityID);
            }
            else
            {
                ShowSkillHead();
            }

            progress.gameObject.SetActive(true);
            lblNum2.gameObject.SetActive(false);
            lblKill.gameObject.SetActive(false);

            //如果是未结束的Buff则时间要加上当前时间。
            int value = 0;
            // The value counts turns. A buff that is still being recorded adds the turns that have
            // passed since it started. For example, Value 3, StartTurn 10 and SpendTurn 14 give 7
            // turns.
            if (BuffOrControl.StartRecord)
            {
                value += BuffOrControl.Value;
                value += (int)BattleCache.GetInstance().SpendTurn - BuffOrControl.StartTurn;
            }
            else
            {
                value += BuffOrControl.Value;
            }

            float ratio = 0;
            if (maxValue > 0)
            {
                ratio = value * 100f / maxValue;
            }

            // The turns are turned into time by multiplying by TIME_PERTURN and shown to two
            // decimals with a localized unit. The percentage of maxValue follows in parentheses.
            lblNum1.text = string.Format("{0}" + TextLocation.GetText("T0039") + "({1}%)", ((float)(value * TurnManager.TIME_PERTURN)).ToString("f2"), ratio.ToString("f2"));
            lblNumValue.text = string.Empty;

            progress.SetValue(value, maxValue);
        }

        //控制
        private void ShowControl(bool isBreak)
        {
            if (stoneID > 0)
            {
                int abilityID = ShowDestinyHead();
                ShowAdditionalAbility(abilityID, BuffOrControl.AbilityID);
            }
            else
            {
                ShowSkillHead();
            }

            // Control rows hide the bar and the other labels and show only the count in lblNum2.
            progress.gameObject.SetActive(false);
            lblNum2.gameObject.SetActive(true);
            lblKill.gameObject.SetActive(false);
            lblNum1.gameObject.SetActive(false);
            lblNumValue.gameObject.SetActive(false);

            if (isBreak)
            {
                lblNum2.text = TextLocation.GetText("T0047") + BuffOrControl.Value;
            }
            else
            {
                lblNum2.text = TextLocation.GetText("T0048") + BuffOrControl.Value;
            }
        }

        /// <summary>
        /// Adds the record's ability in parentheses after a localized prefix, but only when it is
        /// non-zero and differs from the stone's own ability.
        /// </summary>
        private void ShowAdditionalAbility(int stoneAbilityID, int abilityID)
        {
            if (stoneAbilityID != abilityID && abilityID != 0)
            {
                AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityID);
                LabelName.text += "(" + TextLocation.GetText("T0060") + abilitySource.Name + ")";//附加
            }
        }

        /// <summary>
        /// Every row polls this. Once mouse button 0 is no longer held, the shared tip is removed,
        /// whichever row opened it.
        /// </summary>
        private void Update()
        {
            if (goTip != null && !Input.GetMouseButton(0))
            {
                RemoveTip();
            }
        }

        /// <summary>
        /// NGUI press callback. On press, it destroys any open tip and builds a new one for the
        /// current tab. On release, it removes the tip only if this row opened it.
        /// </summary>
        private void OnPress(bool isDown)
        {
            if (isDown)
            {
                if (goTip != null)
                {
                    RemoveTip();
                }
                switch (tabType)
                {
                    case 0:
                        ShowDamageTip();
                        break;
                    case 1:
                        // The stone check here uses the row's stoneID, but on tab 2 below it uses
                        // the stone ID stored on the Ability record.
                        if (stoneID > 0)
                        {
                            ShowDestinyTip(BeHurt.DestinyLevel);
                        }
                        else
                        {
                            ShowBehurtTip();
                        }
                        break;
                    case 2:
                        if (isWhiteMagician)
                        {
                            ShowHealTip();
                        }
                        else
                        {
                            if (Ability.StoneID > 0)
                            {
                                ShowDestinyTip(Ability.Lv);
                            }
                            else
                            {
                                ShowAbilityDesc(Ability.AbilityID, Ability.Lv);
                            }
                        }
                        break;
                    case 3:
                        if (stoneID > 0)
                        {
                            ShowDestinyTip(BuffOrControl.Lv);
                        }
                        else
                        {
                            ShowAbilityDesc(BuffOrControl.AbilityID, BuffOrControl.Lv);
                        }
                        break;
                    case 4:
                        if (stoneID > 0)
                        {
                            ShowDestinyTip(BuffOrControl.Lv);
                        }
                        else
                        {
                            ShowAbilityDesc(BuffOrControl.AbilityID, BuffOrControl.Lv);
                        }
                        break;
                }
                // The row's name is recorded even when no tip was built, for example when the
                // ability ID is 0.
                showTipName = name;
            }
            else
            {
                if (showTipName == name)
                {
                    RemoveTip();
                }
            }
        }

        private void RemoveTip()
        {
            if (goTip != null)
            {
                // Destroy only takes effect at the end of the frame. Setting the field to null
                // right away makes every other row see that no tip is open.
                Destroy(goTip);
                goTip = null;
            }
        }

        /// <summary>
        /// 显示伤害Tip
        /// </summary>
        private void ShowDamageTip()
        {
            // Item rows use the item tooltip with damage data. Other rows use the damage and heal
            // tooltip, with true passed as the damage flag along with the stone and mob IDs.
            if (isItem)
            {
                Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_ItemAbility, Vector3.zero, string.Empty, 0, 0, null, parentTran);
                BattleTip_Item tipDestiny = tip.GetComponent<BattleTip_Item>();
                tipDestiny.SetDamageData(Ability);
                // The position is the sum of the row's local position and its grandparent's local
                // position, raised 110 units, inside parentTran.
                tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
                goTip = tip.gameObject;
            }
            else
            {
                Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_Damage, Vector3.zero, string.Empty, 0, 0, null, parentTran);
                BattleTip_DamageHeal tipDestiny = tip.GetComponent<BattleTip_DamageHeal>();
                tipDestiny.SetData(Ability, true, stoneID, mobID);
                tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
                goTip = tip.gameObject;
            }
        }

        /// <summary>
        /// 显示治疗 Tip
        /// </summary>
        private void ShowHealTip()
        {
            if (isItem)
            {
                Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_ItemAbility, Vector3.zero, string.Empty, 0, 0, null, parentTran);
                BattleTip_Item tipDestiny = tip.GetComponent<BattleTip_Item>();
                tipDestiny.SetHealData(Ability);
                tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
                goTip = tip.gameObject;
            }
            else
            {
                Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_Heal, Vector3.zero, string.Empty, 0, 0, null, parentTran);
                BattleTip_DamageHeal tipDestiny = tip.GetComponent<BattleTip_DamageHeal>();
                tipDestiny.SetData(Ability, false, stoneID, mobID);
                // The heal tip is raised 120 units, while the other tips are raised 110.
                tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 120, 0);
                goTip = tip.gameObject;
            }
        }

        /// <summary>
        /// 显示承受伤害 Tip
        /// </summary>
        private void ShowBehurtTip()
        {
            // The whole damage-taken record is passed to the tip, which decides for itself what to
            // show.
            Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_BeHurt, Vector3.zero, string.Empty, 0, 0, null, parentTran);
            BattleTip_BeHurt tipDestiny = tip.GetComponent<BattleTip_BeHurt>();
            tipDestiny.SetData(BeHurt);
            tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
            goTip = tip.gameObject;
        }

        /// <summary>
        /// 显示神佑技能 Tip
        /// </summary>
        /// <param name="level"></param>
        private void ShowDestinyTip(int level)
        {
            // The stone tip is built from the row's stoneID and the level chosen by the caller.
            Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_Destiny, Vector3.zero, string.Empty, 0, 0, null, parentTran);
            BattleTip_Destiny tipDestiny = tip.GetComponent<BattleTip_Destiny>();
            tipDestiny.SetData(stoneID, level);
            tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
            goTip = tip.gameObject;
        }

        /// <summary>
        /// 显示技能 Tip
        /// </summary>
        /// <param name="abilityid"></param>
        /// <param name="lv"></param>
        private void ShowAbilityDesc(int abilityid, int lv)
        {
            // An ability ID of 0 shows no tip at all.
            if (abilityid == 0)
            {
                return;
            }

            if (isItem)
            {
                Transform tip = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_ItemAbility, Vector3.zero, string.Empty, 0, 0, null, parentTran);
                BattleTip_Item tipDestiny = tip.GetComponent<BattleTip_Item>();
                // Item rows fill the tip with heal data on tab 2 and buff data on tab 3. On any
                // other tab the item tip is shown without data.
                if (tabType == 2)
                {
                    tipDestiny.SetHealData(Ability);
                }
                else if (tabType == 3)
                {
                    tipDestiny.SetBuffData(BuffOrControl);
                }
                tip.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 110, 0);
                goTip = tip.gameObject;
            }
            else
            {
                // Other rows build a temporary ability from the ID and level, then reuse the
                // shared common tip panel, which is moved under parentTran and switched to the UI
                // layer.
                Ability ability = new Ability();
                ability.AbilityID = abilityid;
                ability.Level = lv;

                Ability_UI ui = new Ability_UI(ability);
                TipPanel_Common tip = Tip.CommonTip;
                tip.SetAbilityData(ui);
                goTip = tip.gameObject;
                UIHelper.ChangeLayerWithChildren(goTip, Layer.UI, false);
                Transform description = tip.GoBottomContainer.transform;

                goTip.transform.parent = parentTran;
                goTip.transform.localScale = Vector3.one;
                // The height is 102 minus the local y of the bottom container and of its parent.
                // For example, -40 and -20 give an offset of 162.
                goTip.transform.localPosition = this.transform.localPosition + this.transform.parent.parent.localPosition + new Vector3(0, 102 - description.localPosition.y - description.parent.localPosition.y, 0);
            }
        }
    }
}
