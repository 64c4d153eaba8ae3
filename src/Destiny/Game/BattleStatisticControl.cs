/*
 * Gathers per-battle statistics for every gamer side: damage dealt and taken, healing given and
 * received, buff turns, break counts and dispel counts. Each side's figures are split between its
 * heroes, keyed by mob ID, and its DestinyData, where stone-sourced events go. Initailize builds
 * the model from BattleCache and passes it to the statistics UI. Battle code then feeds AddData,
 * StartBuffTime/EndBuffTime, AddBreakTimes, AddDispedTimes and Die, and CalGroupBuffTime totals
 * the buff turns. Recording calls return early once the battle has a result or the game is in
 * Story state. Clear drops the model, the captain map and the singleton, so the next Instance is
 * empty until Initailize runs again.
 */
using System.Collections.Generic;
using Destiny.Framework;

using System;

using UnityEngine;

namespace Destiny.Game {
    /// <summary>
    /// Lazily created singleton that owns the statistics model and the captain-ability lookup
    /// shared by all recording methods.
    /// </summary>
    public class BattleStatisticControl {
        /// <summary>
        /// Reset to null by Clear so the next Instance access creates a fresh controller.
        /// </summary>
        private static BattleStatisticControl _instance;
        /// <summary>
        /// Root of all recorded data: DictGamerToGroup maps a gamer ID to that side's
        /// BattleStatisticGroup.
        /// </summary>
        private BattleStatisticModel Model;
        /// <summary>
        /// The key is the gamer ID string with the mob ID's digits appended, e.g. gamer "G7" and
        /// mob 1002 give "G71002". The value is that mob's last ability ID, and it is filled only
        /// for a side's main unit.
        /// </summary>
        private Dictionary<string, int> dictGamerIDMobIDToCaptainAbilityID;

        /// <summary>
        /// Private so instances come only through Instance; starts with an empty model and an empty
        /// captain map.
        /// </summary>
        private BattleStatisticControl() {
            Model = new BattleStatisticModel();
            dictGamerIDMobIDToCaptainAbilityID = new Dictionary<string, int>();
        }

        /// <summary>
        /// Creates the controller on first access and again after each Clear, because Clear nulls
        /// the field.
        /// </summary>
        public static BattleStatisticControl Instance {
            get {
                if (_instance == null) {
                    _instance = new BattleStatisticControl();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Nulls Model before the instance field, so any code still holding the old controller sees
        /// a null model while Instance returns a new one.
        /// </summary>
        public void Clear() {
            Model = null;
            if (dictGamerIDMobIDToCaptainAbilityID != null) {
                dictGamerIDMobIDToCaptainAbilityID.Clear();
                dictGamerIDMobIDToCaptainAbilityID = null;
            }
            _instance = null;
        }

        /// <summary>
        /// Must run once per battle before recording. Each group's gamer ID is added with
        /// Dictionary.Add, so a second call without Clear, or a gamer ID repeated in the list,
        /// throws.
        /// </summary>
        public void Initailize() {
            List<BattleGroupInfo> list = BattleCache.GetInstance().BattleInfo.GroupList;
            int i = 0;
            int m = list.Count;
            for (; i < m; ++i) {
                BattleStatisticGroup group = new BattleStatisticGroup();
                group.GamerID = list[i].GamerID;
                int j = 0;
                int len = list[i].HeroInfoList.Count;
                for (; j < len; ++j) {
                    BattleHeroDataModel hero = new BattleHeroDataModel();
                    hero.HeroInfo = list[i].HeroInfoList[j];
                    // Heroes are keyed by the MobID from their hero source because damage and buff
                    // events identify units by mob ID. Two heroes in one group that map to the
                    // same mob make the Add below throw.
                    HeroSource hs = SourceCache<HeroSource>.GetSource(hero.HeroInfo.HeroID);
                    hero.MobID = hs.MobID;
                    MobSource m_source = SourceCache<MobSource>.GetSource(hero.MobID);
                    // Fills the captain map before any event is recorded, because the level
                    // adjustments in AddAbilityData, AddDataToBuff and AddDataToControl read it
                    // through GetCaptainAbilityID.
                    SetCaptainData(list[i], hero, m_source);
                    group.DictMobIDToHero.Add(hero.MobID, hero);
                }
                // The group is stored by reference, so setting DestinyData's god ID and level
                // after the Add still updates the stored entry.
                Model.DictGamerToGroup.Add(list[i].GamerID, group);
                group.DestinyData.GodID = list[i].Pet.PetID;
                group.DestinyData.GodLevel = list[i].Pet.PetLevel;
            }

            UIContainer.Instance.StatisticMain.Initailize(Model);
        }

        /// <summary>
        /// Stores a captain entry only when all of these hold: the main-unit table exists, it has
        /// this gamer, its main unit's mob ID equals this hero's mob, and the mob has at least one
        /// ability and HasSkill. The stored ID is the last one in AbilityList.
        /// </summary>
        private void SetCaptainData(BattleGroupInfo group, BattleHeroDataModel heroModel, MobSource source) {
            if (Destiny2Manager.MainUnits != null
                    && Destiny2Manager.MainUnits.ContainsKey(group.GamerID)
                    && Destiny2Manager.MainUnits[group.GamerID].MobModel.mobID == source.MobID
                    && source.AbilityList != null
                    && source.HasSkill
                    && source.AbilityList.Count > 0) {
                CollectionHelper.Add(dictGamerIDMobIDToCaptainAbilityID
                    , group.GamerID + source.MobID
                    , source.AbilityList[source.AbilityList.Count - 1].AbilityID
                );
            }
        }

        /// <summary>
        /// Routes one damage or heal event. A negative Damage is treated as harm and zero or
        /// positive as healing. For example, Damage -120 from side A to side B adds 120 to A's hurt
        /// and 120 to B's be-hurt, while Damage 0 takes the heal path.
        /// </summary>
        public void AddData(BattleDamage battleDamage) {
            if (BattleRuleManager.Instance.isWin != BattleCheckWin.NOT_END
                    || GameControl.Instance.state == GameState.Story) {
                return;
            }
            // Events that are not flagged as a statistic normal attack and carry no ability (ID
            // -1) are ignored entirely.
            if (!battleDamage.IsNormalAttack_Statistic
                    && battleDamage.AbilityID == -1) {
                return;
            }

            // A miss is recorded only on the attacker's hurt entry, where AddAbilityData tallies
            // it as a dodge. The target side gets nothing.
            if (!battleDamage.IsHit) {
                if (Model.DictGamerToGroup.ContainsKey(battleDamage.GamerIDFrom)) {
                    BattleStatisticGroup group = Model.DictGamerToGroup[battleDamage.GamerIDFrom];
                    AddDataToHurt(group, battleDamage);
                }
            } else {
                // A hit needs both gamer IDs. Otherwise it is handed to PrintDebug with code 0 and
                // not recorded.
                if (string.IsNullOrEmpty(battleDamage.GamerIDFrom)
                        || string.IsNullOrEmpty(battleDamage.GamerIDTo)) {
                    PrintDebug(battleDamage, 0);
                    return;
                }
                // The source side and the target side are looked up independently, so damage from
                // a side missing from the model still counts for a known target.
                if (Model.DictGamerToGroup.ContainsKey(battleDamage.GamerIDFrom)) {
                    BattleStatisticGroup group = Model.DictGamerToGroup[battleDamage.GamerIDFrom];
                    // AddDataToHurt runs before AddDataToBeHurt on purpose of order here: for a
                    // normal attack it sets battleDamage.AbilityID to 0, so the target's entry is
                    // also filed under ability 0.
                    if (battleDamage.Damage < 0) {
                        AddDataToHurt(group, battleDamage);
                    } else {
                        AddDataToHeal(group, battleDamage);
                    }
                    if (Model.DictGamerToGroup.ContainsKey(battleDamage.GamerIDTo)) {
                        BattleStatisticGroup toGroup = Model.DictGamerToGroup[battleDamage.GamerIDTo];
                        if (battleDamage.Damage < 0) {
                            AddDataToBeHurt(toGroup, battleDamage);
                        } else {
                            AddDataToBeHeal(toGroup, battleDamage);
                        }
                    }
                } else {
                    // The source side is unknown here, so only the receiving side's totals change.
                    if (Model.DictGamerToGroup.ContainsKey(battleDamage.GamerIDTo)) {
                        BattleStatisticGroup toGroup = Model.DictGamerToGroup[battleDamage.GamerIDTo];
                        if (battleDamage.Damage < 0) {
                            AddDataToBeHurt(toGroup, battleDamage);
                        } else {
                            AddDataToBeHeal(toGroup, battleDamage);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Opening and closing a buff interval share one routine. Starting is EndBuffTime with time
        /// 0 and startRecord true.
        /// </summary>
        public void StartBuffTime(string gamerID, int mobID, BattleStatus status, int level, int stoneID = 0) {
            EndBuffTime(gamerID, mobID, status, level, 0, stoneID, true);
        }

        /// <summary>
        /// gamerID and mobID identify the unit carrying the status; status.GamerID and
        /// status.CastMobID identify its caster. With startRecord false this closes the interval
        /// that an earlier start opened.
        /// </summary>
        public void EndBuffTime(string gamerID, int mobID, BattleStatus status, int level, int time, int stoneID = 0, bool startRecord = false) {
            if (BattleRuleManager.Instance.isWin != BattleCheckWin.NOT_END
                    || GameControl.Instance.state == GameState.Story) {
                return;
            }
            // Because && binds tighter than ||, the method returns when status is null, or when
            // the status has non-positive Duration or is not a Buff/BuffCantDispel type and
            // BuffInStatistic is false. A status flagged BuffInStatistic is therefore tracked even
            // with zero duration or another type.
            if (status == null
                || (status.Duration <= 0
                    || (status.Data.Type != BattleStatusType.Buff
                        && status.Data.Type != BattleStatusType.BuffCantDispel))
                     && !status.Data.BuffInStatistic) {
                return;
            }
            // The carrier's copy is keyed by ability ID plus "false" and the caster's copy by
            // ability ID plus "true". For ability 3051 the keys are "3051false" and "3051true", so
            // one hero can hold both copies of the same ability.
            if (Model.DictGamerToGroup.ContainsKey(gamerID)) {
                BattleStatisticGroup group = Model.DictGamerToGroup[gamerID];
                int abilityID = status.AbilityID;
                // 英雄的Buff
                if (group.DictMobIDToHero.ContainsKey(mobID)) {
                    BattleStatisticBuffControl buff = null;
                    BattleHeroDataModel hero = group.DictMobIDToHero[mobID];
                    // A dead carrier records nothing further, and this return also skips the stone
                    // and caster branches below. Die has already closed that hero's open carrier
                    // intervals.
                    if (hero.IsDead) {
                        return;
                    }
                    if (hero.DictAiblityID_IsCasterToBuff.ContainsKey(abilityID + "false")) {
                        buff = hero.DictAiblityID_IsCasterToBuff[abilityID + "false"];
                    }
                    bool addNew = false;
                    // BuffCount grows once per distinct ability on the carrier, not once per
                    // application; TriggerTimes on the entry counts each start. Caster-side
                    // entries never change BuffCount.
                    if (buff == null) {
                        hero.BuffCount++;
                        group.BuffCount++;
                        buff = new BattleStatisticBuffControl();
                        hero.DictAiblityID_IsCasterToBuff.Add(abilityID + "false", buff);
                        addNew = true;
                    }
                    
                    AddDataToBuff(buff, abilityID, level, time, startRecord, addNew, false, stoneID
                        , GetCaptainAbilityID(status.GamerID, status.CastMobID));
                }
                // A stone-sourced status is credited to the carrying group's DestinyData, keyed by
                // ability ID alone. It gets no caster-hero entry.
                if (stoneID > 0) {
                    BattleStatisticBuffControl buff = null;
                    bool addNew = false;
                    BattleGodDataModel god = group.DestinyData;
                    if (god.DictAiblityIDToBuff.ContainsKey(abilityID)) {
                        buff = god.DictAiblityIDToBuff[abilityID];
                    } else {
                        buff = new BattleStatisticBuffControl();
                        addNew = true;
                        god.DictAiblityIDToBuff.Add(abilityID, buff);
                    }
                    AddDataToBuff(buff, abilityID, level, time, startRecord, addNew, true, stoneID
                        , 0);
                } else if (Model.DictGamerToGroup.ContainsKey(status.GamerID)) {
                    BattleStatisticGroup casterGroup = Model.DictGamerToGroup[status.GamerID];
                    if (casterGroup.DictMobIDToHero.ContainsKey(status.CastMobID)) {
                        BattleHeroDataModel hero = casterGroup.DictMobIDToHero[status.CastMobID];
                        // A dead caster stops receiving further interval updates, so a caster-side
                        // interval left open when the caster died stays open.
                        if (hero.IsDead) {
                            return;
                        }
                        BattleStatisticBuffControl buff = null;
                        if (hero.DictAiblityID_IsCasterToBuff.ContainsKey(abilityID + "true")) {
                            buff = hero.DictAiblityID_IsCasterToBuff[abilityID + "true"];
                        }
                        bool addNew = false;
                        if (buff == null) {
                            buff = new BattleStatisticBuffControl();
                            hero.DictAiblityID_IsCasterToBuff.Add(abilityID + "true", buff);
                            addNew = true;
                        }
                        AddDataToBuff(buff, abilityID, level, time, startRecord, addNew, true, stoneID
                            , GetCaptainAbilityID(status.GamerID, status.CastMobID));
                    }
                }
            }
        }

        /// <summary>
        /// Adds break counts for a hero and, with a stone ID, for the side's DestinyData. Both
        /// branches can run in one call, and each adds times to group.BreakCount. A dead hero
        /// returns before the stone branch.
        /// </summary>
        public void AddBreakTimes(string gamerID, int mobID, int abilityID, int level, int times, int stoneID = 0) {
            if (BattleRuleManager.Instance.isWin != BattleCheckWin.NOT_END
                    || GameControl.Instance.state == GameState.Story) {
                return;
            }
            if (Model.DictGamerToGroup.ContainsKey(gamerID)) {
                BattleStatisticGroup group = Model.DictGamerToGroup[gamerID];
                BattleStatisticBuffControl control = null;
                if (group.DictMobIDToHero.ContainsKey(mobID)) {
                    BattleHeroDataModel hero = group.DictMobIDToHero[mobID];
                    if (hero.IsDead) {
                        return;
                    }
                    if (hero.DictAiblityIDToBreak.ContainsKey(abilityID)) {
                        control = hero.DictAiblityIDToBreak[abilityID];
                    }
                    bool addNew = false;
                    if (control == null) {
                        control = new BattleStatisticBuffControl();
                        hero.DictAiblityIDToBreak.Add(abilityID, control);
                        addNew = true;
                    }
                    // For a captain ability, AddDataToControl lowers the stored level by 5 on
                    // creation. The time argument here is the count, and it accumulates into the
                    // entry's Value.
                    AddDataToControl(control, abilityID, level, times, addNew, stoneID
                        , GetCaptainAbilityID(gamerID, mobID));
                    hero.BreakCount += times;
                    group.BreakCount += times;
                }
                if (stoneID > 0) {
                    bool addNew = false;
                    BattleGodDataModel god = group.DestinyData;
                    if (god.DictAiblityIDToBreak.ContainsKey(abilityID)) {
                        control = god.DictAiblityIDToBreak[abilityID];
                    } else {
                        control = new BattleStatisticBuffControl();
                        addNew = true;
                        god.DictAiblityIDToBreak.Add(abilityID, control);
                    }
                    AddDataToControl(control, abilityID, level, times, addNew, stoneID
                        , 0);
                    god.BreakCount += times;
                    group.BreakCount += times;
                }
            }
        }

        /// <summary>
        /// Mirrors AddBreakTimes for dispels, with the same two branches. Each branch adds to
        /// group.DispelCount, and a dead hero also stops the stone branch.
        /// </summary>
        public void AddDispedTimes(string gamerID, int mobID, int abilityID, int level, int times, int stoneID = 0) {
            if (BattleRuleManager.Instance.isWin != BattleCheckWin.NOT_END
                    || GameControl.Instance.state == GameState.Story) {
                return;
            }
            if (Model.DictGamerToGroup.ContainsKey(gamerID)) {
                BattleStatisticGroup group = Model.DictGamerToGroup[gamerID];
                BattleStatisticBuffControl control = null;
                if (group.DictMobIDToHero.ContainsKey(mobID)) {
                    BattleHeroDataModel hero = group.DictMobIDToHero[mobID];
                    if (hero.IsDead) {
                        return;
                    }
                    if (hero.DictAiblityIDToDispel.ContainsKey(abilityID)) {
                        control = hero.DictAiblityIDToDispel[abilityID];
                    }
                    bool addNew = false;
                    if (control == null) {
                        control = new BattleStatisticBuffControl();
                        hero.DictAiblityIDToDispel.Add(abilityID, control);
                        addNew = true;
                    }
                    AddDataToControl(control, abilityID, level, times, addNew, stoneID
                        , GetCaptainAbilityID(gamerID, mobID));
                    hero.DispelCount += times;
                    group.DispelCount += times;
                }
                if (stoneID > 0) {
                    bool addNew = false;
                    BattleGodDataModel god = group.DestinyData;
                    if (god.DictAiblityIDToDispel.ContainsKey(abilityID)) {
                        control = god.DictAiblityIDToDispel[abilityID];
                    } else {
                        control = new BattleStatisticBuffControl();
                        addNew = true;
                        god.DictAiblityIDToDispel.Add(abilityID, control);
                    }
                    AddDataToControl(control, abilityID, level, times, addNew, stoneID
                        , 0);
                    god.DispelCount += times;
                    group.DispelCount += times;
                }
            }
        }

        /// <summary>
        /// Marks the hero dead and stores the elapsed turn count, truncated to int, as its live
        /// time. A death for an unknown side or mob is ignored.
        /// </summary>
        public void Die(string gamerID, int mobID) {
            if (Model.DictGamerToGroup.ContainsKey(gamerID)) {
                BattleStatisticGroup group = Model.DictGamerToGroup[gamerID];
                if (group.DictMobIDToHero.ContainsKey(mobID)) {
                    BattleHeroDataModel hero = group.DictMobIDToHero[mobID];
                    hero.IsDead = true;
                    hero.LiveTime = (int)BattleCache.GetInstance().SpendTurn;
                    // Closes only carrier-side intervals that are still open, adding the turns
                    // since their start. For example, StartTurn 4 at SpendTurn 9 adds 5.
                    // Caster-side entries are left as they are.
                    foreach (KeyValuePair<string, BattleStatisticBuffControl> pair in hero.DictAiblityID_IsCasterToBuff) {
                        if (!pair.Value.IsCast && pair.Value.StartRecord) {
                            pair.Value.StartRecord = false;
                            pair.Value.Value += (int)BattleCache.GetInstance().SpendTurn - pair.Value.StartTurn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entries are keyed by ability, stone and damage type, e.g. "3051_0_2". Stone damage is
        /// re-keyed to the stone ID alone, so every ability of one stone merges into a single entry
        /// on DestinyData.
        /// </summary>
        private void AddDataToHurt(BattleStatisticGroup group, BattleDamage battleDamage) {
            string index = battleDamage.AbilityID
                        + "_" + battleDamage.StoneID + "_" + battleDamage.Type;
            if (battleDamage.StoneID > 0) {
                index = battleDamage.StoneID.ToString();
                BattleStatisticAbility ability = null;
                if (group.DestinyData.DictAbilityIDToHurt.ContainsKey(index)) {
                    ability = group.DestinyData.DictAbilityIDToHurt[index];
                }
                ability = AddAbilityData(battleDamage, ability, 0);
                ability.StoneID = battleDamage.StoneID;
                CollectionHelper.Add(group.DestinyData.DictAbilityIDToHurt, index, ability);
                int hurt = Mathf.Abs(battleDamage.Damage);
                group.DestinyData.Damage += hurt;
                group.Damage += hurt;
            } else if (group.DictMobIDToHero.ContainsKey(battleDamage.MobIDFrom)) {
                BattleHeroDataModel heroModel = group.DictMobIDToHero[battleDamage.MobIDFrom];
                BattleStatisticAbility ability = null;
                if (heroModel.DictAbilityIDToHurt.ContainsKey(index)) {
                    ability = heroModel.DictAbilityIDToHurt[index];
                }
                // This change is made after the key is built, so the key keeps the real ability ID
                // while a newly created entry stores 0. It also changes the caller's event object
                // for every later step.
                if (battleDamage.IsNormalAttack_Statistic) {
                    battleDamage.AbilityID = 0;
                }
                // Hero entries pass the captain ability for the level adjustment. Stone entries
                // pass 0, which disables that adjustment.
                ability = AddAbilityData(battleDamage, ability, GetCaptainAbilityID(group.GamerID, battleDamage.MobIDFrom));
                CollectionHelper.Add(heroModel.DictAbilityIDToHurt, index, ability);
                // Damage is negative for harm, so totals add its absolute value.
                int hurt = Mathf.Abs(battleDamage.Damage);
                heroModel.Damage += hurt;
                group.Damage += hurt;
            } else {
                PrintDebug(battleDamage, 1);
            }
        }

        /// <summary>
        /// Groups damage taken by attacker. The key is the attacker's NameFrom, or
        /// "stoneID|gamerIDFrom" when the name contains "Destiny" or the event has a stone, e.g.
        /// "12|G7". NameFrom must be non-null, since IndexOf is called on it.
        /// </summary>
        private void AddDataToBeHurt(BattleStatisticGroup group, BattleDamage battleDamage) {
            BattleStatisticBeHurt beHurt = null;
            bool isDestiny = false;
            BattleHeroDataModel fromHero = null;
            string index = battleDamage.NameFrom;
            if (index.IndexOf("Destiny") >= 0 || battleDamage.StoneID > 0) {
                index = battleDamage.StoneID + "|" + battleDamage.GamerIDFrom;
                isDestiny = true;
            } else if (Model.DictGamerToGroup.ContainsKey(battleDamage.GamerIDFrom)) {
                BattleStatisticGroup fromGroup = Model.DictGamerToGroup[battleDamage.GamerIDFrom];
                if (fromGroup.DictMobIDToHero.ContainsKey(battleDamage.MobIDFrom)) {
                    fromHero = fromGroup.DictMobIDToHero[battleDamage.MobIDFrom];
                }
            }
            // When the damaged unit is a stone (StoneIDTo above 0), the damage goes to the
            // receiving side's DestinyData. Otherwise it goes to the target hero found by MobIDTo.
            if (battleDamage.StoneIDTo > 0) {
                if (group.DestinyData.DictKeyToBeHurt.ContainsKey(index)) {
                    beHurt = group.DestinyData.DictKeyToBeHurt[index];
                }
                beHurt = AddBeHurtData(battleDamage, beHurt, isDestiny, fromHero);
                CollectionHelper.Add(group.DestinyData.DictKeyToBeHurt, index, beHurt);
                group.DestinyData.Hurt += Mathf.Abs(battleDamage.Damage);
                group.Hurt += Mathf.Abs(battleDamage.Damage);
            } else if (group.DictMobIDToHero.ContainsKey(battleDamage.MobIDTo)) {
                BattleHeroDataModel heroModel = group.DictMobIDToHero[battleDamage.MobIDTo];
                if (heroModel.DictKeyToBeHurt.ContainsKey(index)) {
                    beHurt = heroModel.DictKeyToBeHurt[index];
                }
                beHurt = AddBeHurtData(battleDamage, beHurt, isDestiny, fromHero);
                CollectionHelper.Add(heroModel.DictKeyToBeHurt, index, beHurt);
                heroModel.Hurt += Mathf.Abs(battleDamage.Damage);
                group.Hurt += Mathf.Abs(battleDamage.Damage);
            } else {
                PrintDebug(battleDamage, 2);
            }
        }

        /// <summary>
        /// Keys heal entries by ability and stone, e.g. "3051_0". Stone heals are re-keyed to the
        /// stone ID, matching AddDataToHurt.
        /// </summary>
        private void AddDataToHeal(BattleStatisticGroup group, BattleDamage battleDamage) {
            string index = battleDamage.AbilityID
                        + "_" + battleDamage.StoneID;
            if (battleDamage.StoneID > 0) {
                index = battleDamage.StoneID.ToString();
                BattleStatisticAbility ability = null;
                if (group.DestinyData.DictAbilityIDToHeal.ContainsKey(index)) {
                    ability = group.DestinyData.DictAbilityIDToHeal[index];
                }
                ability = AddAbilityData(battleDamage, ability, 0);
                ability.StoneID = battleDamage.StoneID;
                CollectionHelper.Add(group.DestinyData.DictAbilityIDToHeal, index, ability);
                group.DestinyData.Heal += Mathf.Abs(battleDamage.Damage);
                group.Heal += Mathf.Abs(battleDamage.Damage);
            } else if (group.DictMobIDToHero.ContainsKey(battleDamage.MobIDFrom)) {
                BattleHeroDataModel heroModel = group.DictMobIDToHero[battleDamage.MobIDFrom];
                // Outgoing hero heals are recorded only for White Magician heroes. Heals cast by
                // any other role change neither the hero's nor the group's Heal.
                if (CheckIsWhiteMagician(heroModel)) {
                    BattleStatisticAbility ability = null;
                    if (heroModel.DictAbilityIDToHeal.ContainsKey(index)) {
                        ability = heroModel.DictAbilityIDToHeal[index];
                    }
                    ability = AddAbilityData(battleDamage, ability, GetCaptainAbilityID(group.GamerID, battleDamage.MobIDFrom));
                    CollectionHelper.Add(heroModel.DictAbilityIDToHeal, index, ability);
                    heroModel.Heal += Mathf.Abs(battleDamage.Damage);
                    group.Heal += Mathf.Abs(battleDamage.Damage);
                }
            } else {
                PrintDebug(battleDamage, 3);
            }
        }

        /// <summary>
        /// Received heals on a stone only raise the GetHeal totals, without any per-ability entry.
        /// </summary>
        private void AddDataToBeHeal(BattleStatisticGroup group, BattleDamage battleDamage) {
            string index = battleDamage.AbilityID
                        + "_" + battleDamage.StoneID;
            if (battleDamage.StoneIDTo > 0) {
                index = battleDamage.StoneID.ToString();
                group.DestinyData.GetHeal += Mathf.Abs(battleDamage.Damage);
                group.GetHeal += Mathf.Abs(battleDamage.Damage);
            } else if (group.DictMobIDToHero.ContainsKey(battleDamage.MobIDTo)) {
                BattleHeroDataModel heroModel = group.DictMobIDToHero[battleDamage.MobIDTo];
                // For non-White-Magician targets, received heals are itemised into the target's
                // DictAbilityIDToHeal. That is the same dictionary that holds outgoing heals for
                // White Magicians, so its meaning depends on the hero's role. The captain lookup
                // uses the healer's IDs, not the target's.
                if (!CheckIsWhiteMagician(heroModel)) {
                    BattleStatisticAbility ability = null;
                    if (heroModel.DictAbilityIDToHeal.ContainsKey(index)) {
                        ability = heroModel.DictAbilityIDToHeal[index];
                    }
                    ability = AddAbilityData(battleDamage, ability, GetCaptainAbilityID(battleDamage.GamerIDFrom, battleDamage.MobIDFrom));
                    ability.StoneID = battleDamage.StoneID;
                    CollectionHelper.Add(heroModel.DictAbilityIDToHeal, index, ability);
                    heroModel.GetHeal += Mathf.Abs(battleDamage.Damage);
                    group.GetHeal += Mathf.Abs(battleDamage.Damage);
                } else {
                    heroModel.GetHeal += Mathf.Abs(battleDamage.Damage);
                    group.GetHeal += Mathf.Abs(battleDamage.Damage);
                }
            } else {
                PrintDebug(battleDamage, 4);
            }
        }

        /// <summary>
        /// Recomputes totals from scratch, so it can be called repeatedly. A group's BuffTime is
        /// the caster-side time of its heroes plus all of its DestinyData buff time. Each hero's
        /// own BuffTime is set to its carrier-side time as a side effect.
        /// </summary>
        public void CalGroupBuffTime() {
            foreach (KeyValuePair<string, BattleStatisticGroup> groupPair in Model.DictGamerToGroup) {
                groupPair.Value.BuffTime = 0;
                foreach (KeyValuePair<int, BattleHeroDataModel> heroPair in groupPair.Value.DictMobIDToHero) {
                    int buffTime = CalHeroBuffTime(heroPair.Value);
                    groupPair.Value.BuffTime += buffTime;
                }
                groupPair.Value.BuffTime += CalGodBuffTime(groupPair.Value.DestinyData);
            }
        }

        /// <summary>
        /// Open intervals are measured up to the current turn without being closed. For example,
        /// Value 3, StartTurn 10 and SpendTurn 14 give 7. Carrier entries go into hero.BuffTime,
        /// and the returned value is the caster-side sum.
        /// </summary>
        private int CalHeroBuffTime(BattleHeroDataModel hero) {
            int castTime = 0;
            hero.BuffTime = 0;
            foreach (KeyValuePair<string, BattleStatisticBuffControl> pair in hero.DictAiblityID_IsCasterToBuff) {
                int buffTime = 0;
                if (pair.Value.StartRecord) {
                    buffTime += pair.Value.Value;
                    buffTime += (int)BattleCache.GetInstance().SpendTurn - pair.Value.StartTurn;
                } else {
                    buffTime += pair.Value.Value;
                }
                if (pair.Value.IsCast) {
                    castTime += buffTime;
                } else {
                    hero.BuffTime += buffTime;
                }
            }
            return castTime;
        }

        /// <summary>
        /// Counts every DestinyData buff entry regardless of its cast flag, stores the sum on the
        /// god model and returns it for the group total.
        /// </summary>
        private int CalGodBuffTime(BattleGodDataModel god) {
            int castTime = 0;
            foreach (KeyValuePair<int, BattleStatisticBuffControl> pair in god.DictAiblityIDToBuff) {
                if (pair.Value.StartRecord) {
                    castTime += pair.Value.Value;
                    castTime += (int)BattleCache.GetInstance().SpendTurn - pair.Value.StartTurn;
                } else {
                    castTime += pair.Value.Value;
                }
            }
            god.BuffTime = castTime;
            return castTime;
        }

        /// <summary>
        /// Returns 0 for any unit that is not a main unit. Callers apply the level reduction only
        /// when this is above 0 and equals the recorded ability.
        /// </summary>
        private int GetCaptainAbilityID(string gamerid, int mobid) {
            if (dictGamerIDMobIDToCaptainAbilityID.ContainsKey(gamerid + mobid)) {
                return dictGamerIDMobIDToCaptainAbilityID[gamerid + mobid];
            }
            return 0;
        }

        /// <summary>
        /// Reads the hero's role from the hero source table each time it is called.
        /// </summary>
        public bool CheckIsWhiteMagician(BattleHeroDataModel hero) {
            HeroSource hs = SourceCache<HeroSource>.GetSource(hero.HeroInfo.HeroID);
            if (hs.BasicRoleID == (int)BasicRoleID.WhiteMagician) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates an entry on first use, then folds one event into it. Identity fields (ability,
        /// type, level, vampire flag, assist list) are set only at creation, so a later event's
        /// assist ability is not added.
        /// </summary>
        private BattleStatisticAbility AddAbilityData(BattleDamage battleDamage, BattleStatisticAbility ability, int captainAbilityID) {
            if (ability == null) {
                ability = new BattleStatisticAbility();
                // Starting Min at int.MaxValue lets the first damage become the minimum. Max
                // starts at its default.
                ability.Min = int.MaxValue;
                ability.AbilityID = battleDamage.AbilityID;
                ability.Type = battleDamage.Type;
                if (captainAbilityID > 0 && captainAbilityID == ability.AbilityID) {
                    // A captain ability's recorded level is 5 lower than the event's level, e.g.
                    // level 12 is stored as 7.
                    ability.Lv = battleDamage.Level - 5;
                } else {
                    ability.Lv = battleDamage.Level;
                }
                ability.IsVampire = battleDamage.IsVampire;
                if (battleDamage.AbilityIDAssist > 0) {
                    if (ability.AbilityIDAssist == null) {
                        ability.AbilityIDAssist = new List<int>();
                    }
                    ability.AbilityIDAssist.Add(battleDamage.AbilityIDAssist);
                }
            }
            int damage = Mathf.Abs(battleDamage.Damage);
            if (damage < ability.Min) {
                ability.Min = damage;
            }
            if (damage > ability.Max) {
                ability.Max = damage;
            }
            ability.Value += damage;
            ++ability.CastTimes;
            // Misses count toward CastTimes as well as DodgeTimes, and their damage is added to
            // Value, Min and Max like any other event.
            if (!battleDamage.IsHit) {
                ability.DodgeTimes += 1;
            }
            if (battleDamage.IsCritical) {
                ability.CriticalTimes += 1;
            }
            // Integer division: Value 250 over 3 casts gives Avg 83.
            ability.Avg = ability.Value / ability.CastTimes;
            return ability;
        }

        /// <summary>
        /// One record per attacker key, itemised by ability and type. ID is the stone ID for
        /// destiny attackers and the attacking mob ID otherwise.
        /// </summary>
        private BattleStatisticBeHurt AddBeHurtData(BattleDamage battleDamage, BattleStatisticBeHurt beHurt
         , bool isDestiny, BattleHeroDataModel hurtHero) {
            if (beHurt == null) {
                beHurt = new BattleStatisticBeHurt();
                if (isDestiny) {
                    beHurt.ID = battleDamage.StoneID;
                    beHurt.DestinyLevel = battleDamage.Level;
                } else {
                    beHurt.ID = battleDamage.MobIDFrom;
                }
                beHurt.IsDestiny = isDestiny;
                if (hurtHero != null) {
                    beHurt.Hero = hurtHero.HeroInfo;
                }
            }
            // Overwritten on every event, so Kill reflects the latest hit from this attacker.
            beHurt.Kill = battleDamage.Kill;
            BattleStatisticBeHurtItem item = null;
            string index = battleDamage.AbilityID + "_" + battleDamage.Type;
            if (beHurt.DictAbilityIDToItem.ContainsKey(index)) {
                item = beHurt.DictAbilityIDToItem[index];
            } else {
                item = new BattleStatisticBeHurtItem();
                item.AbilityID = battleDamage.AbilityID;
                item.Type = battleDamage.Type;
                beHurt.DictAbilityIDToItem.Add(index, item);
            }
            int damage = Mathf.Abs(battleDamage.Damage);
            item.Hurt += damage;
            beHurt.Hurt += damage;
            return beHurt;
        }

        /// <summary>
        /// The record keeps accumulated turns in Value and, while open, the turn the interval began
        /// in StartTurn. A new entry always opens at the current turn, even when created by a
        /// closing call. The time argument is not read here.
        /// </summary>
        private void AddDataToBuff(BattleStatisticBuffControl buff, int abilityID, int level, int time, bool startRecord
            , bool addNew, bool isCast, int stoneid, int captainAbilityID) {
            if (addNew) {
                buff.AbilityID = abilityID;
                if (captainAbilityID > 0 && captainAbilityID == abilityID) {
                    buff.Lv = level - 5;
                } else {
                    buff.Lv = level;
                }
                buff.Value = 0;
                buff.StartTurn = (int)BattleCache.GetInstance().SpendTurn;
                buff.StartRecord = true;
                buff.IsCast = isCast;
                buff.StoneID = stoneid;
            } else {
                // A start on a closed entry reopens it, and an end on an open entry adds the
                // elapsed turns. For example, a start at turn 2 and an end at turn 6 add 4. A
                // second start while open keeps the original StartTurn.
                if (!buff.StartRecord && startRecord == true) {
                    buff.StartRecord = true;
                    buff.StartTurn = (int)BattleCache.GetInstance().SpendTurn;
                } else
                if (buff.StartRecord && startRecord == false) {
                    buff.StartRecord = false;
                    buff.Value += (int)BattleCache.GetInstance().SpendTurn - buff.StartTurn;
                }
            }
            // Every start call counts as a trigger, including one that finds the entry already
            // open.
            if (startRecord) {
                ++buff.TriggerTimes;
            }
        }

        /// <summary>
        /// Accumulates counts rather than time: Value starts at the first call's count and each
        /// later call adds its count. Level and stone are taken from the first call only.
        /// </summary>
        private void AddDataToControl(BattleStatisticBuffControl buff, int abilityID, int level, int time, bool addNew, int stoneid, int captainAbilityID) {
            if (addNew) {
                buff.AbilityID = abilityID;
                if (captainAbilityID > 0 && captainAbilityID == abilityID) {
                    buff.Lv = level - 5;
                } else {
                    buff.Lv = level;
                }
                buff.Value = time;
                buff.StoneID = stoneid;
            } else {
                buff.Value += time;
            }
        }

        /// <summary>
        /// The type code marks where an event was dropped: 0 for missing gamer IDs, 1 for an
        /// unknown hurt source, 2 for an unknown be-hurt target, 3 for an unknown heal source and 4
        /// for an unknown heal target.
        /// </summary>
        private void PrintDebug(BattleDamage battleDamage, int type) {

        }
    }
}
