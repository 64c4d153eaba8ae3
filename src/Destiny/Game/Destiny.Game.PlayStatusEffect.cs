/*
 * Attaches a visual effect prefab to a unit for a number of turns, or permanently.
 * ApplyBattleEffect reads the parameters and turns seconds into turns. It then picks which unit
 * anchors the effect: the caster, the owner of the status, or each target. Do resolves the anchor
 * transform from the position type, creates the effect and registers it with the status and the
 * cast ability. It also hands the effect its turn count. Effects that are both permanent and not
 * tied to a status are kept per unit under their path, so later calls with the same path do not
 * add the effect again.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object=UnityEngine.Object;
namespace Destiny.Game
{
    internal class PlayStatusEffect
    {
        public PlayStatusEffect()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // The parameters are read by position: path, position type, seconds, mode, duration,
            // and then four flags. These are addToStatus (default true), needScale,
            // isControlEffect (default true) and needRandomRotation.
            string strModelPath = LinqHelper.GetString(methodValues, 0, string.Empty);
            int positionType = LinqHelper.GetInt(methodValues, 1, 0);
            float seconds = LinqHelper.GetFloat(methodValues, 2, 0f);
            int mode = LinqHelper.GetInt(methodValues, 3, 0);
            float duration = LinqHelper.GetFloat(methodValues, 4, 1f);
            bool addToStatus = LinqHelper.GetBool(methodValues, 5, true);
            bool needScale = LinqHelper.GetBool(methodValues, 6, false);
            bool isControlEffect = LinqHelper.GetBool(methodValues, 7, true);
            bool needRandomRotation = LinqHelper.GetBool(methodValues, 8, false);
            // Paths containing "C_S" are ignored, as are empty paths.
            if (strModelPath.IndexOf("C_S") >= 0)
            {
                return new BattleEffectResult();
            }
            if (strModelPath == string.Empty)
            {
                return new BattleEffectResult();
            }
            if (targets == null || targets.Count == 0)
            {
                return new BattleEffectResult();
            }
            // When CheckEffectLevel returns true for the path, nothing is played.
            if (Effect.CheckEffectLevel(strModelPath))
            {
                return new BattleEffectResult();
            }
            int turn = -1;
            // Seconds become whole turns, truncated. With a TurnPerSeconds of 10, 1.55 s gives 15
            // turns. Zero or negative seconds mean -1, an unlimited duration.
            if (seconds > 0f)
            {
                turn = (int)(seconds * TurnManager.TurnPerSeconds);
            }
            else
            {
                turn = -1;
            }
            // This flag is true only for an effect that is unlimited and not owned by a status.
            // Such effects go to the unit's always-effect set at the end of Do, and an existing
            // entry with the same path suppresses a new one.
            bool mustBeAtFirstAndAlways = false;
            if (turn == -1 && !addToStatus)
            {
                mustBeAtFirstAndAlways = true;
            }
            // These position types anchor on the caster, so the effect is played once on the
            // caster no matter how many targets there are.
            if ((positionType == 5 || positionType == 6 || positionType == 7 || positionType == 8
                || (positionType <= 16 && positionType >= 11)))
            {
                bool check = true;
                if (mustBeAtFirstAndAlways && instance.CasterUnit.CheckAlwaysEffect(strModelPath))
                {
                    check = false;
                }
                if (check)
                {
                    Do(instance.CasterUnit, positionType, instance, strModelPath, turn, targets
                        , mode, seconds, duration, addToStatus, needScale, isControlEffect, needRandomRotation);
                }
            }
            else if (positionType == 10)
            {
                bool check = true;
                if (mustBeAtFirstAndAlways && instance.Status.Owner.CheckAlwaysEffect(strModelPath))
                {
                    check = false;
                }
                if (check)
                {
                    Do(instance.Status.Owner, positionType, instance, strModelPath, turn, targets, mode, seconds
                        , duration, addToStatus, needScale, isControlEffect, needRandomRotation);
                }
            }
            else
            {
                // All other position types play once per target. The loop stops at the first
                // target for which the effect could not be created, since Do returns false only in
                // that case.
                int count = targets.Count;
                for (int i = 0; i < count; i++)
                {
                    bool check = true;
                    if (mustBeAtFirstAndAlways && targets[i].CheckAlwaysEffect(strModelPath))
                    {
                        check = false;
                    }
                    if (check)
                    {
                        bool isSuc = Do(targets[i], positionType, instance, strModelPath, turn, targets, mode, seconds
                                        , duration, addToStatus, needScale, isControlEffect, needRandomRotation);
                        if (!isSuc)
                        {
                            break;
                        }
                    }
                }
            }
            return new BattleEffectResult();
        }

        /// <summary>
        /// Do's duration parameter receives the seconds value and its scaleBasic parameter receives
        /// the value read as duration. It returns false only when effect creation yields null.
        /// Every skip case returns true so the caller's per-target loop continues.
        /// </summary>
        private static bool Do(MobController mob, int positionType, BattleActionInstance instance
                    , string strModelPath, int turn, List<MobController> listTargets, int mode, float duration
                    , float scaleBasic, bool addToStatus, bool needScale, bool isControlEffect, bool needRandomRotation)
        {
            if (mob == null)
            {
                return true;
            }
            Transform transform = null;
            int layer = 0;
            float modelSize = 0f;
            Vector3 localPosOffset = Vector3.zero;
            // The position type chooses the anchor transform, the model size for scaled paths, a
            // local offset and a layer. Types that leave the transform null (1, 3 and any unlisted
            // value) fall back to mob.transform below.
            switch (positionType)
            {
                case 0:
                    transform = mob.TransformTakeAttack;
                    modelSize = mob.MobModel.ModelSize;
                    break;
                case 1:
                    modelSize = mob.MobModel.ModelSize;
                    break;
                case 2:
                    transform = mob.TransformTakeAttack;
                    modelSize = mob.MobModel.ModelSize;
                    break;
                case 3:
                    // Types 3 and 7 lift the effect to the height of the unit's HP bar head. If
                    // the unit has no HP bar, nothing is shown.
                    if (mob.roleHpFloatUp == null)
                    {
                        return true;
                    }
                    localPosOffset.y = mob.roleHpFloatUp.head.localPosition.y * 1f;
                    modelSize = mob.MobModel.ModelSize;
                    break;
                case 4:
                    Transform s = ModelHelper.FindChindTransformByName(mob.transform, "S");
                    transform = s;
                    modelSize = mob.MobModel.ModelSize;
                    break;
                case 5:
                    transform = instance.CasterUnit.transform;
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 6:
                    transform = instance.CasterUnit.TransformTakeAttack;
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 7:
                    if (instance.CasterUnit.roleHpFloatUp == null)
                    {
                        return true;
                    }
                    localPosOffset.y = instance.CasterUnit.roleHpFloatUp.head.localPosition.y;
                    transform = instance.CasterUnit.transform;
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 8:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 9:
                    // Type 9 anchors on the destiny unit of the caster's side and takes that
                    // object's layer. The model size stays 0.
                    if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                    {
                        transform = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform;
                    }
                    else
                    {
                        transform = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform;
                    }
                    layer = transform.gameObject.layer;
                    break;
                case 10:
                    transform = instance.Status.Owner.transform;
                    modelSize = instance.Status.Owner.MobModel.ModelSize;
                    break;
                case 11:
                    transform = instance.CasterUnit.fire;
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 12:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S1");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 13:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S2");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 14:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S3");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 15:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S4");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
                case 16:
                    transform = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S5");
                    modelSize = instance.CasterUnit.MobModel.ModelSize;
                    break;
            }
            if (instance.Status != null)
            {
                // Control visuals are suppressed on bosses and on units that cannot be controlled.
                // This applies only when the effect sits on the mob itself (types 0–4 and 10) and
                // the status is one of the control conditions below. It returns true so that other
                // targets still get the effect.
                if (isControlEffect)
                {
                    if (mob.MobModel.EliteType == EliteType.Boss || mob.CannotControl)
                    {
                        List<int> _tmpArry = new List<int>();
                        _tmpArry.Add(0);
                        _tmpArry.Add(1);
                        _tmpArry.Add(2);
                        _tmpArry.Add(3);
                        _tmpArry.Add(4);
                        _tmpArry.Add(10);

                        List<int> newlist = _tmpArry;
                        if (newlist.Contains(positionType))
                        {
                            switch (instance.Status.Data.Condition)
                            {
                                case BattleConditionType.Stun:
                                case BattleConditionType.Seal:
                                case BattleConditionType.Change:
                                case BattleConditionType.UnableToUseAbility:
                                case BattleConditionType.CannotAttack:
                                case BattleConditionType.CounterSpell:
                                case BattleConditionType.Frozen:
                                case BattleConditionType.FrozenNoLock:
                                    return true;
                            }
                        }
                    }
                }
            }
            if (transform == null)
            {
                transform = mob.transform;
            }
            // The unscaled path is kept because the caller checks always-effects by the unscaled
            // path. The registration at the end must use the same key.
            string alwaysEffectPath = strModelPath;
            if (needScale)
            {
                strModelPath = EffectFactory.GetEffectPath(strModelPath, modelSize);
            }
            Transform go = EffectFactory.CreateEffect(BattleEffectShowType.Effect, localPosOffset, strModelPath, layer
                                           , -1, 1f, transform, true);
            if (go == null)
            {
                return false;
            }
            // The offset is reapplied and the rotation is reset after creation, so the effect sits
            // exactly at the anchor.
            go.localPosition = localPosOffset;
            go.localRotation = Quaternion.identity;
            if (needRandomRotation)
            {
                // UnityEngine.Random.Range with ints excludes the maximum, so the tilt on x and z
                // falls in -10..9 degrees.
                Vector3 angle = new Vector3(UnityEngine.Random.Range(-10, 10), 0, UnityEngine.Random.Range(-10, 10));
                go.localEulerAngles = angle;
            }
            if (instance.Status != null)
            {
                if (addToStatus)
                {
                    // The effect object is recorded in the status's ListEffect only when
                    // addToStatus is set.
                    instance.Status.ListEffect.Add(go.gameObject);
                }
            }
            switch (mode)
            {
                // In mode 0 the auto-destruct component gets the new turn count when it has none
                // yet, when a finite turn count is given, or when the seconds value equals -1.
                // Otherwise its current count is kept.
                case 0:
                    CFX_AutoDestructShuriken autoDestructShuriken = go.GetComponent<CFX_AutoDestructShuriken>();
                    if (autoDestructShuriken != null)
                    {
                        if (autoDestructShuriken.LastTurn <= 0 || turn > 0 || duration == -1f)
                        {
                            autoDestructShuriken.ResetTurn(turn);
                        }
                    }
                    break;
                case 1:
                    // In mode 1 the loop length of a begin/loop/end effect is set to the turn
                    // count, where -1 means unlimited. Other modes leave the effect's own timing.
                    EffectBeginLoopEndControl effect = go.GetComponent<EffectBeginLoopEndControl>();
                    if (effect != null)
                    {
                        effect.LoopTurn = turn;
                    }
                    break;
            }
            if (instance.CastAbility != null)
            {
                // The effect is added to the cast ability's EffectList. A bullet component inside
                // it receives the caster's target categories, the instance and the effect's x
                // scale.
                instance.CastAbility.EffectList.Add(go.gameObject);
                EffectBulletController mb = go.GetComponentInChildren<EffectBulletController>();
                if (mb != null)
                {
                    mb.SetData(instance.CasterUnit.listTargetCategory, instance, go.localScale.x);
                }
            }
            // This is the registration half of mustBeAtFirstAndAlways. A later call with the same
            // path will then find the effect through CheckAlwaysEffect and skip it.
            if (turn == -1 && !addToStatus)
            {
                mob.AddAlwaysEffect(alwaysEffectPath, go.gameObject);
            }
            return true;
        }
    }
}
