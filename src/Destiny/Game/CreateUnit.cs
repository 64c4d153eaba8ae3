/*
 * Spawns a configured number of units of one mob type and binds each one to the casting unit as
 * its summon. For every unit it builds a BattleUnitData: the model, possibly swapped for the
 * caster's fashion; a position picked by the position type and clamped to the battle boundary; and
 * the side and AI taken from the caster. It then creates the unit through
 * BattleManager.CreateUnit, copies the owner data onto it, scales its max HP and sets its lifetime
 * in turns. Position type 3 raises a flag that is passed as veiled and hands each unit to the
 * sender's operation mob instead of starting its abilities at once. The targets list is emptied
 * and refilled with the created units, and the result is always an empty BattleEffectResult.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class CreateUnit
    {
        public CreateUnit()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            // Parameter layout by index: 0 mob id, 1 unit tag, 2 count (default 1), 3 position
            // type (default 0), 4 AI, 5 lifetime in seconds, 6 distance, 7 separate duration in
            // seconds for the duration fields, 8 named position key, 9 fashion appendix name.
            Int32 id = methodValues.GetInt(0);
            string tag = methodValues.GetString(1);
            int num = methodValues.GetInt(2, 1);
            int posType = methodValues.GetInt(3, 0);
            AIEnum aiEnum = methodValues.GetEnum<AIEnum>(4);
            float duration = methodValues.GetFloat(5, 0);
            float distance = methodValues.GetFloat(6, 0);
            float hpDuration = methodValues.GetFloat(7);
            string positionStr = methodValues.GetString(8);
            string appendix = methodValues.GetString(9);
            // Every path below reads the caster, so without one nothing is spawned.
            if (instance.CasterUnit == null)
            {
                return new BattleEffectResult();
            }

            // Summons are one level above the effect level; for example, GetLevel 2 gives units of
            // level 3. The same number goes into both level and AbilityLevel.
            int instanceAbilityLevel = EffectHelper.GetLevel(instance);
            instanceAbilityLevel++;

            Vector3 curPos = new Vector3();
            // The anchor is the first target when there is a non-null one, and otherwise the
            // caster. Its position is captured now because the targets list is cleared next and
            // reused as output.
            MobController tempTarget = targets != null && targets.Count > 0 && targets[0] != null ? targets[0] : instance.CasterUnit;
            Vector3 anchorPos = tempTarget.transform.position;
            // The caller's list ends up holding only the units created here. When it was null, a
            // local list is made instead, and the caller never sees it.
            if (targets != null)
                targets.Clear();
            else
                targets = new List<MobController>();
            bool destinyFlag = false;
            // Falls back to the local gamer when the instance carries no gamer id. This id is
            // stamped on every summon and keys the operation-mob lookups.
            string sendGamerID = instance.GamerID;

            if (string.IsNullOrEmpty(sendGamerID))
            {
                sendGamerID = LocalCache.Gamer.GamerID;
            }
            // One unit is made per pass. If any creation fails, the method returns at once and the
            // units made so far stay in place.
            for (int i = 0; i < num; i++)
            {
                BattleUnitData arg = new BattleUnitData();
                arg.id = Guid.NewGuid().ToString();
                arg.MobID = id;
                arg.unitTag = tag;
                // Position type 3 gives every unit its own suffix. Other types share the
                // battle-wide UnitTagSuffix, so all units with the same tag get the same
                // SystemUniqueTag.
                if (posType == 3)
                {
                    arg.SystemUniqueTag = tag + Utils.getGUID();
                }
                else
                {
                    arg.SystemUniqueTag = tag + BattleCache.GetInstance().UnitTagSuffix;
                }

                MobSource mobSource = SourceCache<MobSource>.GetSource(id);
                var mobModelSource = mobSource.GetModel();
                var fashionId = instance.CasterUnit.MobModel.FashionID;
                // With a caster fashion, summoning the caster's own mob id swaps in only the
                // fashion's model. A non-empty appendix instead looks up the matching appendix
                // entry and replaces the mob id itself, so the source, model, spawn lookup and
                // later id checks all follow the new id. The reassigned id also carries into later
                // passes.
                if (fashionId > 0)
                {
                    if (id == instance.CasterUnit.MobModel.mobID)
                    {
                        var fashionSource = SourceCache<FashionSource>.GetSource(fashionId);
                        mobModelSource = SourceCache<MobModelSource>.GetSource(fashionSource.MobModelID);
                    }
                    else if (appendix != string.Empty)
                    {
                        var fashionSource = SourceCache<FashionSource>.GetSource(fashionId);
                        for (int o = 0, oMax = fashionSource.FashionAppendixList.Count; o < oMax; o++)
                        {
                            if (fashionSource.FashionAppendixList[o].AppendixName == appendix)
                            {
                                id = fashionSource.FashionAppendixList[o].MobID;
                                arg.MobID = id;
                                mobSource = SourceCache<MobSource>.GetSource(id);
                                mobModelSource = mobSource.GetModel();
                                break;
                            }
                        }
                    }
                }
                arg.loadPath = mobModelSource.Model;
                arg.ColliderModify = mobModelSource.ColliderModify;
                // Default placement: the caster's local position moved distance along z toward the
                // other side. Enemies go to -z and turn 180 degrees; everyone else goes to +z.
                // This stays in effect for position types without a case, or when a case finds no
                // anchor.
                arg.position = instance.CasterUnit.transform.localPosition;
                if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                    arg.position.z -= distance;
                    arg.rotation = new Vector3(0, 180, 0);
                }
                else
                {
                    arg.position.z += distance;
                    arg.rotation = new Vector3(0, 0, 0);
                }
                arg.level = instanceAbilityLevel;
                arg.rank = instance.CasterUnit.MobModel.rank;
                // When the current battle has a spawn entry for this mob id, it supplies the
                // attribute id.
                MonsterSpawn ms = BattleCache.GetInstance().CurrentBattleSource.GetMonsterSpawn(arg.MobID.ToString());
                if (ms != null)
                {
                    arg.AttributeID = ms.MobAttributeID;
                }
                // Every case writes only arg.position; the boundary clamp and y flattening after
                // the switch apply to all of them.
                switch (posType)
                {
                    case 0:
                        {
                            // An empty key leaves the default placement.
                            if (positionStr != string.Empty)
                            {
                                TransformData td = UnitContainer.Instance.GetPosition(positionStr);
                                arg.position = td.Position;
                            }
                            break;
                        }
                    case 1:
                        {
                            // With a key, four named slots are cycled as the key plus 0 to 3 using
                            // (ActionTriggerTimes - 1) % 4, so the first trigger uses slot 0 and
                            // the fifth wraps back to it.
                            if (positionStr != string.Empty)
                            {
                                int radioStep = (instance.ActionTriggerTimes - 1) % 4;
                                TransformData td = UnitContainer.Instance.GetPosition(positionStr + radioStep.ToString());
                                arg.position = td.Position;
                            }
                            else
                            {
                                // Without a key, the step is ActionTriggerTimes % 4, one ahead of
                                // the keyed branch. It picks a direction around the caster's world
                                // position: 0 is +z, 1 is +x, 2 is -z and 3 is -x. For example,
                                // the second trigger gives step 2 and moves the unit distance
                                // along -z.
                                int radioStep = instance.ActionTriggerTimes % 4;
                                arg.position = instance.CasterUnit.transform.position;
                                switch (radioStep)
                                {
                                    case 0:
                                        {
                                            arg.position.z += distance;
                                            break;
                                        }
                                    case 1:
                                        {
                                            arg.position.x += distance;
                                            break;
                                        }
                                    case 2:
                                        {
                                            arg.position.z -= distance;
                                            break;
                                        }
                                    case 3:
                                        {
                                            arg.position.x -= distance;
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            // Uses the anchor captured before targets was cleared. The z direction
                            // follows the anchor's own side, not the caster's.
                            arg.position = anchorPos;
                            if (tempTarget.Category == FacadeCategoryEnum.Enemy)
                            {
                                arg.position.z -= distance;
                            }
                            else
                            {
                                arg.position.z += distance;
                            }
                            break;
                        }
                    case 3:
                        {
                            //光幕技能
                            if (instance.CastAbility.Data.SummonType == SummonEnum.Shield)
                            {
                                if (BattleCache.GetInstance().IsAuto || Destiny2Manager.TouchCanCast)
                                {
                                    Vector3 pos = BattleAbilityHelper.GetLowPartPos(instance.CasterUnit.listTargetCategory);

                                    arg.position = pos;
                                    // The point is pushed 3 units on z away from the caster's own
                                    // side before the x nudge and the clamp.
                                    if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                                    {
                                        arg.position.z -= 3;
                                    }
                                    else
                                        arg.position.z += 3;
                                    if (arg.position.x >= BattleCache.GetInstance().curMapIndex * 0f)
                                    {
                                        arg.position.x -= 3;
                                    }
                                    else
                                        arg.position.x += 3;
                                    arg.position = UnitContainer.Instance.GetInBoundary(arg.position);
                                    Destiny2Manager.AbilityDestPos = arg.position;
                                    destinyFlag = true;
                                    break;
                                }
                            }
                            // Otherwise the centre is the caster's destiny unit moved 10 on z
                            // toward the other side. With no destiny unit registered for the
                            // caster's gamer id, it stays at the default placement.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.z -= 10;
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.z += 10;
                            }
                            // AbilityDestPos takes the centre before the units are spread on x.
                            Destiny2Manager.AbilityDestPos = arg.position;
                            // Units are lined up 3 apart, centred on that point; num / 2 is
                            // integer division. Odd num 3 gives offsets 3, 0 and -3. Even num 4
                            // uses 2 as the half count and gives offsets 4.5, 1.5, -1.5 and -4.5.
                            if (num % 2 != 0)
                            {
                                arg.position.x += 3 * (Mathf.FloorToInt(num / 2) - i);
                            }
                            else
                            {
                                arg.position.x += 3 * (Mathf.FloorToInt(num / 2) - i) - 1.5f;
                            }

                            // This flag stays set for the rest of the call. It controls veiling,
                            // the duration override, the operation-mob handover and the drag calls
                            // after the loop.
                            destinyFlag = true;
                            break;
                        }
                    case 4:
                        {
                            // The unit goes half the wall row spacing beyond the destiny unit,
                            // plus 5 for enemies (on -z) and plus 3 for others (on +z).
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.z -= (MapFactory.WallRowSpace * 0.5f + 5);
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.z += (MapFactory.WallRowSpace * 0.5f + 3);
                            }
                            break;
                        }
                    case 5://随机出现在星位线后一点区域
                        {
                            // The z direction follows whichever dictionary matched: the enemy one
                            // always moves to -z and the own one to +z. An enemy caster tries the
                            // enemy dictionary first, and other casters try their own first.
                            // Either way, x is jittered within half of FormationLeftStart.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.x += MathHelper.GetRandom(BattleCache.GetInstance().FormationLeftStart * 0.5f, -BattleCache.GetInstance().FormationLeftStart * 0.5f);
                                    arg.position.z -= MathHelper.GetRandom(5, (MapFactory.WallRowSpace - 5) * 0.8f);
                                }
                                else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.x += MathHelper.GetRandom(BattleCache.GetInstance().FormationLeftStart * 0.5f, -BattleCache.GetInstance().FormationLeftStart * 0.5f);
                                    arg.position.z += MathHelper.GetRandom(5, (MapFactory.WallRowSpace - 5) * 0.8f);
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.x += MathHelper.GetRandom(BattleCache.GetInstance().FormationLeftStart * 0.5f, -BattleCache.GetInstance().FormationLeftStart * 0.5f);
                                arg.position.z += MathHelper.GetRandom(5, (MapFactory.WallRowSpace - 5) * 0.8f);
                            }
                            else if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.x += MathHelper.GetRandom(BattleCache.GetInstance().FormationLeftStart * 0.5f, -BattleCache.GetInstance().FormationLeftStart * 0.5f);
                                arg.position.z -= MathHelper.GetRandom(5, (MapFactory.WallRowSpace - 5) * 0.8f);
                            }
                            break;
                        }
                    case 6://前后两侧区域
                        {
                            // Even-indexed units go to +x and odd ones to -x by a random amount
                            // between 3 and distance, so four units split two per side. z moves
                            // forward by up to twice distance.
                            arg.position = instance.CasterUnit.transform.localPosition;
                            int gap = -1;
                            if (i % 2 == 0)
                            {
                                gap = 1;
                            }
                            arg.position.x += gap * MathHelper.GetRandom(3, distance);
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                arg.position.z -= MathHelper.GetRandom(0, 2 * distance);
                            }
                            else
                            {
                                arg.position.z += MathHelper.GetRandom(0, 2 * distance);
                            }
                            break;
                        }
                    case 7:
                        {
                            // x is replaced outright by a random value between the boundary's x
                            // and z components, while z moves forward from the caster by 5 to
                            // distance.
                            arg.position = instance.CasterUnit.transform.localPosition;
                            arg.position.x = MathHelper.GetRandom(BattleConfig.BattleBoundary.x, BattleConfig.BattleBoundary.z);
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                arg.position.z -= MathHelper.GetRandom(5, distance);
                            }
                            else
                            {
                                arg.position.z += MathHelper.GetRandom(5, distance);
                            }
                            break;
                        }
                    case 8:
                        {
                            arg.position = instance.CasterUnit.transform.localPosition;
                            float angle;
                            // Units sit evenly on a circle of radius distance around the caster,
                            // starting 90 degrees to one side. For num 4 on the non-enemy side,
                            // the angles are 90, 180, 270 and 360 degrees, giving x and z offsets
                            // of (+d, 0), (0, -d), (-d, 0) and (0, +d). An enemy caster starts at
                            // -90, so its first unit goes to -x.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                angle = (360f * i / num - 90) * Mathf.Deg2Rad;
                            }
                            else
                            {
                                angle = (360f * i / num + 90) * Mathf.Deg2Rad;
                            }
                            arg.position.x += distance * Mathf.Sin(angle);
                            arg.position.z += distance * Mathf.Cos(angle);
                            break;
                        }
                    case 9://施法者位置
                        {
                            // Uses the world position of the caster's child named S. This is the
                            // only type whose height survives the y reset below.
                            Transform panel=instance.CasterUnit.transform.FindChindTransformByName("S");
                            arg.position = panel.position;
                            break;
                        }
                    case 10:
                        {
                            // Follows the same pattern as type 4 but closer: half the wall row
                            // spacing minus 6.8 for enemies and minus 8.2 for others.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.z -= ((MapFactory.WallRowSpace * 0.5f) - 6.8f);
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.z += ((MapFactory.WallRowSpace * 0.5f) - 8.2f);
                            }
                            break;
                        }
                    case 11:
                        {
                            // Starts half the wall row spacing beyond the destiny unit, then
                            // jitters both x and z by up to distance either way. The jitter also
                            // applies to the default placement when no destiny unit is found.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.z -= (MapFactory.WallRowSpace * 0.5f);
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.z += (MapFactory.WallRowSpace * 0.5f);
                            }
                            arg.position.x += MathHelper.GetRandom(-distance, distance);
                            arg.position.z += MathHelper.GetRandom(-distance, distance);
                            break;
                        }
                    case 12:
                        {
                            // Both sides shift the destiny unit's position by +x distance, with no
                            // side-dependent sign.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    arg.position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    arg.position.x += distance;
                                }
                            }
                            else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                            {
                                arg.position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                arg.position.x += distance;
                            }
                            break;
                        }
                }
                // The position is clamped to the battle area, then flattened onto y 0 except for
                // type 9.
                arg.position = UnitContainer.Instance.GetInBoundary(arg.position);
                if (posType != 9)
                {
                    arg.position.y = 0;
                }
                arg.ai = aiEnum;
                // Side is binary here: an enemy caster yields Enemy and any other caster yields
                // Neutral3. Original and current category are checked separately.
                if (instance.CasterUnit.OriginalCategory == FacadeCategoryEnum.Enemy)
                {
                    arg.originalCategory = FacadeCategoryEnum.Enemy;
                }
                else
                {
                    arg.originalCategory = FacadeCategoryEnum.Neutral3;
                }
                if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                    arg.category = FacadeCategoryEnum.Enemy;
                    // In battles with more than one group, a controllable enemy summon is switched
                    // to the EnemyHero AI.
                    if (BattleCache.GetInstance().BattleInfo.GroupList.Count > 1 && arg.ai == AIEnum.Controllable)
                    {
                        arg.ai = AIEnum.EnemyHero;
                    }
                }
                else
                {
                    arg.category = FacadeCategoryEnum.Neutral3;
                }
                arg.AbilityLevel = instanceAbilityLevel;
                arg.Height = mobModelSource.ModelHeight;
                arg.scale = Vector3.one * mobSource.ModelScale;
                // veiled follows the destiny flag. A null result ends the whole call, so later
                // units are not created.
                BaseController unit = BattleManager.CreateUnit(arg, 0, AnimateType.Idle, veiled: destinyFlag);
                if (unit == null)
                {
                    return new BattleEffectResult();
                }

                curPos.x += (1 * (num - 4 * (num / 4)));
                // A follow unit is tied to the caster as its owner.
                if (unit is FollowController)
                {
                    (unit as FollowController).OwnerMob = instance.CasterUnit;
                }
                if (unit is BaseController)
                {
                    MobController m = (MobController)unit;
                    //召唤物（机甲战车等）继承玩家锁定状态，例如:场景中有多个玩家，而召唤物默认自动索敌，需要继承属于哪个玩家
                    m.GamerID = sendGamerID;
                    //赋值  重生用
                    m.MobModel.GamerID = sendGamerID;
                    m.OriginalGamerID = sendGamerID;
                    targets.Add(m);
                    // Owner fields come from the caster. The ability id and level come from the
                    // status first, else from the cast ability, else they stay as the unit had
                    // them.
                    m.OwnerMobKey = instance.CasterUnit.MobModel.MobKey;
                    m.OwnerGamerID = instance.CasterUnit.GamerID;
                    m.OwnerMobID = instance.CasterUnit.MobModel.mobID;
                    m.OwnerCategory = instance.CasterUnit.Category;
                    m.OwnerName = instance.CasterUnit.name;
                    if (instance.Status != null)
                    {
                        m.OwnerAbilityID = instance.Status.AbilityID;
                        m.OwnerAbilityLv = instance.Status.Level;
                    }
                    else if (instance.CastAbility != null)
                    {
                        m.OwnerAbilityID = instance.CastAbility.AbilityID;
                        m.OwnerAbilityLv = instance.CastAbility.Level;
                    }
                    // The Original fields snapshot the owner values as assigned here. The category
                    // snapshot takes the caster's OriginalCategory, not its current Category.
                    m.OwnerAbilityIDOriginal = m.OwnerAbilityID;
                    m.OwnerAbilityLvOriginal = m.OwnerAbilityLv;
                    m.OwnerGamerIDOriginal = m.OwnerGamerID;
                    m.OwnerMobKeyOriginal = m.OwnerMobKey;
                    m.OwnerMobIDOriginal = m.OwnerMobID;
                    m.OwnerNameOriginal = m.OwnerName;
                    m.OwnerCategoryOriginal = instance.CasterUnit.OriginalCategory;
                    //兼容时停道具
                    float timeF = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.SummonMobDuration, instance);
                    // The bonus is added to a per-unit copy, so every summon gets it once.
                    float unitDuration = duration + timeF;
                    //叠兵时间充能//
                    float dValue = AbilityEnhanceManager.GetValueByType(m.MobModel.GamerID, EnhanceType.SummonHpUp);
                    // Max HP grows by dValue percent and is rounded; for example, 1000 with dValue
                    // 20 becomes 1200, and a negative value lowers it.
                    int preHp = m.MobModel.GetAttribute(AttributeType.MaxHitPoint);
                    preHp = Mathf.RoundToInt(preHp * (1 + dValue * 0.01f));
                    MobAttributeHelper.SetAttributeValue(m.MobModel, AttributeType.MaxHitPoint, preHp);

                    // Duration fields are skipped only in single-group battles, for enemy summons
                    // from a normal or absent cast ability, with mob id 260 exempted. Skipped
                    // units keep whatever durations they were created with.
                    bool hpBarHide = false;
                    if (BattleCache.GetInstance().BattleInfo.GroupList.Count == 1)
                    {
                        if (instance.CastAbility == null || instance.CastAbility.Data.Type == AbilityType.Normal)
                        {
                            //非挑战非跳转问题,敌方召唤物去掉血条
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy && id != 260)
                            {
                                hpBarHide = true;
                            }
                        }
                    }
                    if (!hpBarHide)
                    {
                        // Seconds become whole turns, rounded up; for example, 2.25 seconds at 10
                        // turns per second gives 23.
                        m.DeadDuration = Mathf.CeilToInt(unitDuration * TurnManager.TurnPerSeconds);
                        // For destiny summons in multiplayer, the local sender appends each unit's
                        // tag plus $ to the pending battle record. The separate duration is forced
                        // to 99999 seconds, which also holds for the remaining passes.
                        if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                        {
                            if (destinyFlag)
                            {
                                if (sendGamerID == LocalCache.Gamer.GamerID)
                                {
                                    var dr = Destiny2Manager.BattleRecordTemp.ArrPara;
                                    dr.SystemUniqueTag += m.MobModel.SystemUniqueTag + "$";
                                }
                                hpDuration = 99999f;
                            }
                        }
                        // With a separate duration, CurDuration starts at 0 and DestDuration is
                        // that duration in turns, truncated. Without one, both equal DeadDuration.
                        if (hpDuration > 0)
                        {
                            m.CurDuration = 0;
                            m.DestDuration = (int)(hpDuration * TurnManager.TurnPerSeconds);
                        }
                        else
                        {
                            m.DestDuration = m.DeadDuration;
                            m.CurDuration = m.DestDuration;
                        }
                    }
                    if (destinyFlag)
                    {
                        // Stone id and index come from DestinyInfo, or 0 when it is absent.
                        m.OwnerStoneID = instance.DestinyInfo != null ? instance.DestinyInfo.StoneID : 0;
                        m.OwnerStoneIndex = instance.DestinyInfo != null ? instance.DestinyInfo.Index : 0;
                        BattleSyncManager.LogD("summon duration from start ", m.CurDuration, "/", m.DestDuration, " ai:", arg.ai);
                        // A sender id of "0" is remapped to the local gamer, and the remapped
                        // value is also used for the lookups after the loop.
                        if (sendGamerID == "0")
                        {
                            sendGamerID = LocalCache.Gamer.GamerID;
                        }
                        // The sender's operation mob takes each unit. Only the last unit of the
                        // batch gets the ability name label, placed at twice its head height.
                        if (GameControl.Instance.DictOperationMob.ContainsKey(sendGamerID))
                        {
                            GameControl.Instance.DictOperationMob[sendGamerID].SetMob(m);
                            if (i == num - 1)
                            {
                                GameControl.Instance.DictOperationMob[sendGamerID].CreateAbilityName(m, m.roleHpFloatUp.head.localPosition.y * 2);
                            }
                        }
                        else
                        {
                            BattleSyncManager.LogD("CreateUnitSummon No GamerID ", sendGamerID);
                        }
                    }
                    else
                    {
                        // Non-destiny summons start at once: every ability gets TriggerStart, and
                        // then the VictimBeSummond trigger fires.
                        for (int u = 0; u < m.AbilityList.Count; u++)
                        {
                            m.AbilityList[u].TriggerStart(m);
                        }
                        BattleAbilityHelper.TriggerAbility(m, BattleTriggerType.VictimBeSummond);
                    }
                    // Every created unit joins the caster's summon list, whether veiled or not.
                    instance.CasterUnit.ListSummon.Add(m);
                    if (id == 260)
                    {
                        m.bNull = true;
                    }
                }

            }
            // Runs once after all units exist, for any position type, when the sender has an
            // operation mob.
            if (GameControl.Instance.DictOperationMob.ContainsKey(sendGamerID))
            {
                GameControl.Instance.DictOperationMob[sendGamerID].DragSetPos();
            }
            if (destinyFlag)
            {
                // Destiny summons call AllUnitDragEnd right away in record playback, in automatic
                // battles, or when another gamer sent them. Only a local manual cast skips it.
                if (LocalCache.BattleMode == BattleModeEnum.Record || (BattleCache.GetInstance().IsAuto) || sendGamerID != LocalCache.Gamer.GamerID)
                {
                    if (GameControl.Instance.DictOperationMob.ContainsKey(sendGamerID))
                    {
                        GameControl.Instance.DictOperationMob[sendGamerID].AllUnitDragEnd();
                    }
                }
            }
            return new BattleEffectResult();

        }

    }
}
