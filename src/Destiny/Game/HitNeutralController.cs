/*
 * Picks this mob's attack target from the candidates in targetController and writes the choice
 * into the inherited destTarget and targetRadius fields. While taunted, the only unit it will pick
 * is the taunt caster. Otherwise it considers only Neutral mobs: it takes the one with the
 * smallest edge-to-edge gap inside attack range, or, while no target is held, the nearest one
 * inside a warn distance that depends on the game state. Dead, unattackable and non-Neutral
 * entries are set to null in the shared list, so later calls skip them as well.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 攻击中立控制器
    /// </summary> 
    public class HitNeutralController : CastAbilityByCDController
    {
        MobController targetMobCon;
        Transform tmpV;
        /// <summary>
        /// The smallest edge gap picked so far in the current pass, compared against each new
        /// candidate.
        /// </summary>
        float minDistanceFromTarget = 0;

        /// <summary>
        /// 选择离自己距离最近的目标或者自己的攻击目标
        /// </summary>
        protected override void ChooseTargetByDistance(int type = 0)
        {
            len = targetController.Count;
            // Resetting to float.MaxValue means the first qualifying candidate always wins the
            // comparison.
            minDistanceFromTarget = float.MaxValue;
            for (i = 0; i < len; i++)
            {
                if (targetController[i] == null)
                {
                    continue;
                }

                targetMobCon = targetController[i];
                if (targetMobCon != null)
                {
                    // 目标死亡跳过
                    if (!targetMobCon.CanBeAttacked ||
                        targetMobCon.State == MobActionState.Die ||
                        targetMobCon.State == MobActionState.Destroy)
                    {
                        // Nulling the slot drops this unit from every later pass too, because each
                        // pass skips null entries.
                        targetController[i] = null;
                        continue;
                    }
                }

                // A taunted mob matches the taunt caster by GameObject name and stops at the first
                // match. The category and distance checks do not apply here, and if nothing
                // matches, destTarget keeps its previous value.
                if (BeTaunted)
                {
                    if (targetController[i].name == tauntStatus.CasterUnitID)
                    {
                        destTarget = targetController[i].transform;
                        break;
                    }
                }
                else
                {
                    if (targetMobCon == null)
                    {
                        continue;
                    }

                    // 不是中立怪直接跳过
                    if (targetMobCon.Category != FacadeCategoryEnum.Neutral)
                    {
                        targetController[i] = null;
                        continue;
                    }

                    tmpV = targetController[i].transform;
                    // Subtracting both radii from this centre distance gives the gap between the
                    // two units' edges, which every comparison below uses.
                    distance = TargetHelper.GetDistanceInBoundaryY(tmpV.position, myTransform.position);
                    // 是否在攻击距离
                    if (distance - targetMobCon.MobModel.radius - this.MobModel.radius <
                        this.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f)
                    {
                        // AttackRange is scaled by 0.01, so a value of 300 means 3 units. Because
                        // of the +2 margin, a new target replaces the current pick only if its gap
                        // is more than 2 smaller. For example, with a best gap of 1.5, a gap of 0
                        // keeps the old pick, while a gap of -1 replaces it.
                        if (minDistanceFromTarget > distance - targetMobCon.MobModel.radius - this.MobModel.radius + 2f)
                        {
                            destTarget = targetMobCon.transform;
                            targetRadius = targetMobCon.MobModel.radius;
                            minDistanceFromTarget = distance - targetMobCon.MobModel.radius - this.MobModel.radius;
                        }
                    }
                    else
                    {
                        // The warn-distance fallback runs only while no target is held, including
                        // one carried over from an earlier call. Once it picks a target, later
                        // out-of-range candidates in the same pass are ignored.
                        if (destTarget == null)
                        {
                            if (GameControl.Instance.state == GameState.Normal ||
                                GameControl.Instance.state == GameState.Story)
                            {
                                // In Normal and Story states the limit is MinWarnDistance scaled
                                // by 0.0001, so 20000 means 2 units.
                                if (distance - targetMobCon.MobModel.radius - this.MobModel.radius <
                                    this.MobModel.GetAttribute(AttributeType.MinWarnDistance) * 0.0001f &&
                                    minDistanceFromTarget > distance - targetMobCon.MobModel.radius - this.MobModel.radius)
                                {
                                    minDistanceFromTarget = distance - targetMobCon.MobModel.radius - this.MobModel.radius;
                                    destTarget = targetMobCon.transform;
                                    targetRadius = targetMobCon.MobModel.radius;
                                }
                            }
                            else if (GameControl.Instance.state == GameState.BattleMove ||
                                     GameControl.Instance.state == GameState.BattleFly)
                            {
                                // Battle states use MaxWarnDistance at the same scale. Any other
                                // game state makes no fallback pick.
                                if (distance - targetMobCon.MobModel.radius - this.MobModel.radius <
                                    this.MobModel.GetAttribute(AttributeType.MaxWarnDistance) * 0.0001f &&
                                    minDistanceFromTarget > distance - targetMobCon.MobModel.radius - this.MobModel.radius)
                                {
                                    minDistanceFromTarget = distance - targetMobCon.MobModel.radius - this.MobModel.radius;
                                    destTarget = targetMobCon.transform;
                                    targetRadius = targetMobCon.MobModel.radius;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
