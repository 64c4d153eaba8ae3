/*
 * Spawns line effects between two anchor transforms for a battle action, with optional end effects
 * at both anchors. ApplyBattleEffect filters the call and picks one of two builders. One builder
 * resolves the anchors from a numeric position index; the other resolves them from point letters
 * or child names. Both call PlayEffect once per line, which spawns the objects, wires them into a
 * LineEffect, applies the turn count and registers the line with the owning ability or status.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using UnityEngine;

    internal class LeadEffect
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var endEffectPath = LinqHelper.GetString(methodValues, 0, string.Empty);
            var lineEffectPath = LinqHelper.GetString(methodValues, 1, string.Empty);

            var ableCatg = LinqHelper.GetString(methodValues, 8, string.Empty);

            // When Effect.CheckEffectLevel returns true for either effect path, nothing is spawned
            // and a default result is returned.
            if (Effect.CheckEffectLevel(endEffectPath))
            {
                return new BattleEffectResult();
            }

            if (Effect.CheckEffectLevel(lineEffectPath))
            {
                return new BattleEffectResult();
            }

            if (targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            // Method value 8 selects the builder. An empty value uses the position-index layout;
            // any other value uses the point-name layout, which also reads values 9 and 10.
            if (string.IsNullOrEmpty(ableCatg))
            {
                CreateLeadEffectByPosType(instance, targets, methodValues);
            }
            else
            {
                CreateLeadEffectByTargetType(instance, targets, methodValues);
            }

            return new BattleEffectResult();
        }

        /// <summary>
        /// Builds lines from named points, with posType choosing the source unit: 0 is the caster
        /// and 1 is the status owner. With ableCatg "0", one line runs from the source's fromPoint
        /// to the toPoint of each non-null target. With any other value, a single line joins two
        /// points on the source unit itself and the targets are ignored.
        /// </summary>
        private static void CreateLeadEffectByTargetType(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var endEffectPath = LinqHelper.GetString(methodValues, 0, string.Empty);
            var lineEffectPath = LinqHelper.GetString(methodValues, 1, string.Empty);
            var turn = LinqHelper.GetInt(methodValues, 2);
            var posType = LinqHelper.GetInt(methodValues, 3);
            var ableCatg = LinqHelper.GetString(methodValues, 8, string.Empty);
            var fromPoint = LinqHelper.GetString(methodValues, 9, string.Empty);
            var toPoint = LinqHelper.GetString(methodValues, 10, string.Empty);

            MobController from = null;
            MobController to = null;

            switch (posType)
            {
                case 0:
                    from = instance.CasterUnit;
                    break;

                case 1:
                    from = instance.Status.Owner;
                    break;
            }

            if (ableCatg == "0")
            {
                var targetNum = targets.Count;
                for (var i = 0; i < targetNum; i++)
                {
                    if (targets[i] == null)
                    {
                        continue;
                    }

                    to = targets[i];
                    var fromTrans = GetTransformPosByPoint(from, fromPoint);
                    var toTrans = GetTransformPosByPoint(to, toPoint);
                    PlayEffect(instance, endEffectPath, lineEffectPath, fromTrans, toTrans, turn, Vector3.zero);
                }
            }
            else
            {
                // Both ends are on the source unit, so fromPoint and toPoint must resolve to
                // different transforms; PlayEffect skips a line whose ends are equal.
                to = from;
                var fromTrans = GetTransformPosByPoint(from, fromPoint);
                var toTrans = GetTransformPosByPoint(to, toPoint);
                PlayEffect(instance, endEffectPath, lineEffectPath, fromTrans, toTrans, turn, Vector3.zero);
            }
        }

        /// <summary>
        /// Upper-cases the point code before matching it. C gives TransformTakeAttack, F gives fire
        /// and O gives the root transform. Any other text is looked up as a child by its
        /// upper-cased name, so "s2" finds a child named "S2".
        /// </summary>
        private static Transform GetTransformPosByPoint(MobController mob, string point)
        {
            Transform trans = null;

            point = point.ToUpper();

            switch (point)
            {
                case "C":
                    trans = mob.TransformTakeAttack;
                    break;

                case "F":
                    trans = mob.fire;
                    break;

                case "O":
                    trans = mob.transform;
                    break;

                default:
                    trans = ModelHelper.FindChindTransformByName(mob.transform, point);
                    break;
            }

            return trans;
        }

        /// <summary>
        /// Builds lines from a numeric layout. Values 0 to 3 are the effect paths, the turn count
        /// and the source unit type. Values 4 to 6 are an offset used at the start end, and value 7
        /// is the position index that chooses both anchors.
        /// </summary>
        private static void CreateLeadEffectByPosType(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var endEffectPath = LinqHelper.GetString(methodValues, 0, string.Empty);
            var lineEffectPath = LinqHelper.GetString(methodValues, 1, string.Empty);
            var turn = LinqHelper.GetInt(methodValues, 2);
            var posType = LinqHelper.GetInt(methodValues, 3);
            var x = LinqHelper.GetFloat(methodValues, 4, 0);
            var y = LinqHelper.GetFloat(methodValues, 5, 0);
            var z = LinqHelper.GetFloat(methodValues, 6, 0);
            var posIndex = LinqHelper.GetInt(methodValues, 7);

            var targetCount = targets.Count;

            Transform selftSelfSpecialPosT = null;
            Transform toSelfSpecialPosT = null;

            // Indexes 5 and above fetch named child points of the caster in advance. Where both
            // ends are caster points (6, 7, 8 and 11 to 15), targetCount drops to 1, so one line
            // is drawn on the caster rather than one per target. For example, index 6 runs from S2
            // to S5.
            switch (posIndex)
            {
                case 5:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    break;

                case 6:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S2");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S5");
                    targetCount = 1;
                    break;

                case 7:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S3");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S5");
                    targetCount = 1;
                    break;

                case 8:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S4");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S5");
                    targetCount = 1;
                    break;

                case 9:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S1");
                    break;

                case 10:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S2");
                    break;

                case 11:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S1");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    targetCount = 1;
                    break;

                case 12:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S2");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    targetCount = 1;
                    break;

                case 13:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S3");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    targetCount = 1;
                    break;

                case 14:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S4");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    targetCount = 1;
                    break;

                case 15:
                    selftSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                    toSelfSpecialPosT = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S5");
                    targetCount = 1;
                    break;
            }

            // The loop still reads targets[i], so in the single-line layouts the line is skipped
            // when targets[0] is null, even though neither end is on a target.
            for (var i = 0; i < targetCount; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }

                var objCaster = instance.CasterUnit;
                var objTaker = targets[i];
                var fromTrans = instance.CasterUnit.transform;
                var toTrans = targets[i].transform;
                switch (posType)
                {
                    case 0:
                        objCaster = instance.CasterUnit;
                        break;

                    case 1:
                        objCaster = instance.Status.Owner;
                        break;
                }

                fromTrans = objCaster.transform;
                toTrans = objTaker.transform;

                var offset = Vector3.zero;

                // Anchors by index: 0 is root to root. 1 is fire to fire, with each end falling
                // back to its root when fire is null. 2 is caster fire to target root, 3 is caster
                // fire to target TransformTakeAttack, and 4 is TransformTakeAttack on both.
                // Indexes 5, 9 and 10 run from a caster point to the target's TransformTakeAttack;
                // the rest use two caster points, which ignore posType. Indexes not listed keep
                // root to root.
                switch (posIndex)
                {
                    case 0:
                        break;

                    case 1:
                        if (objCaster.fire != null)
                        {
                            fromTrans = objCaster.fire;
                        }

                        if (objTaker.fire != null)
                        {
                            toTrans = objTaker.fire;
                        }

                        break;

                    case 2:
                        if (objCaster.fire != null)
                        {
                            fromTrans = objCaster.fire;
                        }

                        break;

                    case 3:
                        if (objCaster.fire != null)
                        {
                            fromTrans = objCaster.fire;
                        }

                        toTrans = objTaker.TransformTakeAttack;
                        break;

                    case 4:
                        fromTrans = objCaster.TransformTakeAttack;
                        toTrans = objTaker.TransformTakeAttack;
                        break;

                    case 5:
                    case 9:
                    case 10:
                        fromTrans = selftSelfSpecialPosT;
                        toTrans = objTaker.TransformTakeAttack;

                        break;

                    case 6:
                    case 7:
                    case 8:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        fromTrans = selftSelfSpecialPosT;
                        toTrans = toSelfSpecialPosT;
                        break;
                }

                // The same offset is passed for every target, and PlayEffect applies it only at
                // the start anchor.
                offset = new Vector3(x, y, z);
                PlayEffect(instance, endEffectPath, lineEffectPath, fromTrans, toTrans, turn, offset);
            }
        }

        /// <summary>
        /// Spawns one line effect between from and to, plus an end effect at each anchor when
        /// endEffectPath is set. The line object gets a LineEffect if it has none, is bound to the
        /// anchors and end effects, and is resized. Every spawned object then gets ResetTurn(turn)
        /// on its CFX_AutoDestructShuriken.
        /// </summary>
        private static void PlayEffect(BattleActionInstance instance, string endEffectPath, string lineEffectPath, Transform from, Transform to, int turn, Vector3 offset)
        {
            // Equal anchors, including two null ones, leave no line to draw, so nothing is
            // spawned.
            if (from == to)
            {
                return;
            }

            GameObject fromEffect = null;
            GameObject toEffect = null;
            // The end effects are spawned only when endEffectPath is non-empty, so Point1 and Point2 stay
            // unset otherwise.
            if (endEffectPath != string.Empty)
            {
                fromEffect = AssetFactory.CreateEffectFromSpawn(endEffectPath, from, offset.x, offset.y, offset.z);
                toEffect = AssetFactory.CreateEffectFromSpawn(endEffectPath, to, 0, 0, 0);
            }

            // The line effect is spawned with a null parent; the anchors reach it only through the
            // LineEffect fields set below.
            var effect = AssetFactory.CreateEffectFromSpawn(lineEffectPath, null, 0, 0, 0);

            // The Unity object check skips the wiring when no line effect was created, but the end
            // effects still get their turn reset.
            if (effect)
            {
                var lineEffect = effect.GetComponent<LineEffect>();
                if (lineEffect == null)
                {
                    lineEffect = effect.gameObject.AddComponent<LineEffect>();
                }

                if (null != fromEffect)
                {
                    lineEffect.Point1 = fromEffect.transform;
                }

                if (null != toEffect)
                {
                    lineEffect.Point2 = toEffect.transform;
                }

                lineEffect.Postion1 = from;
                lineEffect.Postion2 = to;
                lineEffect.Offset1 = offset;

                lineEffect.Resize();

                effect.GetComponent<CFX_AutoDestructShuriken>().ResetTurn(turn);
            }

            if (fromEffect != null)
            {
                fromEffect.GetComponent<CFX_AutoDestructShuriken>().ResetTurn(turn);
            }

            if (toEffect != null)
            {
                toEffect.GetComponent<CFX_AutoDestructShuriken>().ResetTurn(turn);
            }

            // Only the line effect is recorded: on the cast ability when there is one, otherwise
            // on the status. The end effects are added to neither list.
            if (effect && instance.CastAbility != null)
            {
                instance.CastAbility.EffectList.Add(effect.gameObject);
            }
            else if (effect && instance.Status != null)
            {
                instance.Status.ListEffect.Add(effect.gameObject);
            }
        }
    }
}
