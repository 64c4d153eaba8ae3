/*
 * Spawns a visual effect at a position tied to the caster or to each target, then sets the
 * effect's lifetime and ownership. Parameters give the effect path, a position type with two
 * string arguments, a duration, an operation type and an attachment mode. Target-based position
 * types spawn one effect per target, and caster-based types spawn one effect. Each effect is
 * created by EffectFactory, rotated, given a lifetime in turns through whichever lifetime
 * component it has, and recorded in ListEffect lists and the casting ability's EffectList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 播放目标特效
    /// </summary>
    public class PlayEffectAtTargets
    {
        public PlayEffectAtTargets()
        {
        }

        /// <summary> 
        /// 目 标特效  
        /// </summary> 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // 特效路经
            string path = LinqHelper.GetString(methodValues, 0, string.Empty);
            // 位置类型        
            int positionType = LinqHelper.GetInt(methodValues, 1, 0);
            // arg1 and arg2 stay strings and are parsed only by the position types that use them,
            // as a radius, scale, offset or height; a value that does not parse throws.
            string arg1 = LinqHelper.GetString(methodValues, 2, string.Empty);
            string arg2 = LinqHelper.GetString(methodValues, 3, string.Empty);
            float lastTime = LinqHelper.GetFloat(methodValues, 4, 0);//特效持续时间
            int alwaysState = LinqHelper.GetInt(methodValues, 7, 0);//1:在施放者身上一直有特效效果  2：施放到技能目标身上，一直保持特效效果            
            float effectScale = LinqHelper.GetFloat(methodValues, 6, 1f);
            int opType = LinqHelper.GetInt(methodValues, 5, 0);   //根据的层次决定轮询特效时是否能同时存在
            bool isEffectLv = LinqHelper.GetBool(methodValues, 8, false);
            // Returns without spawning when the path contains "C_S" or is empty, when
            // Effect.CheckEffectLevel returns true for it, or when there is no caster.
            if (path.IndexOf("C_S") >= 0)
            {
                //屏蔽角色模型缩放特效
                return new BattleEffectResult();
            }
            if (path == string.Empty)    // 空特效
            {
                return new BattleEffectResult();
            }
            if (Effect.CheckEffectLevel(path))
            {
                return new BattleEffectResult();
            }
            if (null == instance.CasterUnit)
            {
                return new BattleEffectResult();
            }

            int curLen = 1;
            // Position types 0, 1, 2, 5 and 11 are placed at targets, so they need at least one
            // target and spawn one effect per target. Every other type uses the caster and runs
            // once.
            if (0 == positionType || 1 == positionType || 2 == positionType || 5 == positionType || 11 == positionType)
            {
                if (null == targets || 0 == targets.Count)
                {
                    return new BattleEffectResult();
                }
                curLen = targets.Count;
            }

            // Duration in seconds becomes turns with truncation: 1.5 seconds at a TurnPerSeconds
            // of 10 gives 15. A duration of zero or less becomes -1.
            int time = -1;
            if (lastTime > 0)
            {
                time = (int)(lastTime * TurnManager.TurnPerSeconds);
            }
            else
            {
                time = -1;
            }

            for (int i = 0; i < curLen; i++)
            {
                Vector3 tv, cv;
                tv = new Vector3();
                cv = new Vector3();
                float scale = 1f;  //缩放的比例
                float modelRadius;
                int ignoreLayer;
                
                if (0 == positionType || 1 == positionType || 2 == positionType || 5 == positionType || 11 == positionType)
                {
                    // A null target slot is skipped, and the remaining targets still get their
                    // effects.
                    if (null == targets[i])
                    {
                        continue;
                    }
                    if (targets[i] is MobController)
                    {
                        scale = targets[i].initChildScale * targets[i].transform.localScale.x;
                    }
                    else
                    {
                        //StaticObject
                        scale = targets[i].transform.localScale.x;
                    }
                }
                else
                {
                    scale = instance.CasterUnit.initChildScale * instance.CasterUnit.transform.localScale.x;
                }

                modelRadius = 0;
                ignoreLayer = 0;
                // Each case sets the spawn point tv, and some also set the rotation cv and
                // modelRadius. modelRadius feeds the level-based path lookup when isEffectLv is
                // set.
                switch (positionType)
                {
                    // Uses the target's TransformTakeAttack point when it has one, otherwise its
                    // root position.
                    case 0:  // 目标身上  
                        tv = targets[i].transform.position;
                        if (targets[i] is MobController)
                        {
                            MobController target = targets[i];
                            if (null != target.TransformTakeAttack)
                            {
                                tv = targets[i].TransformTakeAttack.position;
                            }
                            scale = targets[i].initChildScale * targets[i].transform.localScale.x;
                            modelRadius = target.MobModel.ModelSize;
                        }
                        break;
                    case 1:  // 目标脚底  
                        tv = targets[i].transform.position;
                        if (targets[i] is MobController)
                        {
                            scale = targets[i].initChildScale * targets[i].transform.localScale.x;
                            modelRadius = targets[i].MobModel.ModelSize;
                        }
                        else
                        {
                            //StaticObject
                            scale = targets[i].transform.localScale.x;
                        }
                        break;
                    case 2:  // 目标周围 
                        // Scatters the effect around the target by adding GetRandom(0, 2r - 1) - r
                        // on x and z, for example GetRandom(0, 5) - 3 when arg1 is 3. arg1 must
                        // parse as an integer.
                        int randomRadius = Convert.ToInt32(arg1);
                        tv = targets[i].transform.position + new Vector3(Destiny.Framework.MathHelper.GetRandom(0, 2 * randomRadius - 1) - randomRadius, 0, Destiny.Framework.MathHelper.GetRandom(0, 2 * randomRadius - 1) - randomRadius);
                        modelRadius = targets[i].MobModel.ModelSize;
                        break;
                    case 3:  // 施法者身
                        tv = instance.CasterUnit.transform.position;
                        cv = instance.CasterUnit.transform.localEulerAngles;
                        modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        if (!string.IsNullOrEmpty(arg1))
                        {
                            scale = Convert.ToSingle(arg1);
                        }
                        break;
                    case 4:  // 某点 
                        // Offsets from the caster's position by arg1 on x and arg2 on z, both
                        // parsed as floats, in world axes regardless of the caster's rotation.
                        tv = instance.CasterUnit.transform.position + new Vector3(Convert.ToSingle(arg1), 0, Convert.ToSingle(arg2));
                        modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        break;
                    case 5:  // 目标头顶飘字位置
                        tv = targets[i].transform.position;
                        if (targets[i] is MobController)
                        {
                            // Only the height comes from the head point of roleHpFloatUp; x and z
                            // stay at the target's position.
                            Vector3 v3 = targets[i].roleHpFloatUp.head.position;
                            tv.y = v3.y;
                            scale = targets[i].initChildScale * targets[i].transform.localScale.x;
                        }
                        modelRadius = targets[i].MobModel.ModelSize;
                        break;
                    case 6:  // 施法者受击点
                        tv = instance.CasterUnit.transform.position;
                        if (null != instance.CasterUnit.TransformTakeAttack)
                        {
                            tv = instance.CasterUnit.TransformTakeAttack.position;
                        }
                        scale = instance.CasterUnit.initChildScale * instance.CasterUnit.transform.localScale.x;
                        modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        break;
                    case 7:  // 施法者头顶
                        tv = instance.CasterUnit.roleHpFloatUp.head.position;
                        scale = instance.CasterUnit.initChildScale * instance.CasterUnit.transform.localScale.x;
                        modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        break;
                    case 8:
                        {
                            // Uses the caster's child transform named "S" when found. Otherwise tv
                            // is still the zero vector, so the effect spawns at the world origin.
                            Transform transTmp = ModelHelper.FindChindTransformByName(instance.CasterUnit.transform, "S");
                            if (null != transTmp)
                            {
                                tv = transTmp.position;
                            }
                            modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        }
                        break;
                    case 9:
                        {
                            if (null != instance.CasterUnit.fire)   //加，因为标记的位置有可能没有找到
                            {
                                tv = instance.CasterUnit.fire.position;
                            }
                            cv = instance.CasterUnit.transform.localEulerAngles;
                            scale = instance.CasterUnit.initChildScale * instance.CasterUnit.transform.localScale.x;
                            modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        }
                        break;
                    case 10:
                        {
                            // Looks up the caster's GamerID in the enemy or own unit dictionary
                            // according to its category, shifts that unit's position along z by
                            // arg1, and copies its rotation. The caster's layer is passed to
                            // CreateEffect as ignoreLayer. If the ID is absent, the effect spawns
                            // at the origin.
                            if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                            {
                                if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    tv = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    tv.z = tv.z + float.Parse(arg1);
                                    cv = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.localEulerAngles;
                                }
                            }
                            else
                            {
                                if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
                                {
                                    tv = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                                    tv.z = tv.z + float.Parse(arg1);
                                    cv = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.localEulerAngles;
                                }
                            }
                            ignoreLayer = instance.CasterUnit.gameObject.layer;
                            modelRadius = instance.CasterUnit.MobModel.ModelSize;
                        }
                        break;
                    case 11:  // 目标指定高度
                        {
                            tv = targets[i].transform.position;
                            // arg1 is an absolute world height, not an offset.
                            tv.y = float.Parse(arg1);
                            modelRadius = targets[i].MobModel.ModelSize;
                        }
                        break;
                }

                string effectPath = path;
                if (isEffectLv)
                {
                    // Each target converts its own copy, starting from the original path.
                    effectPath = EffectFactory.GetEffectPath(path,modelRadius);
                }
                
                // A failed creation returns from the whole method, so later targets get no effect.
                Transform trans = EffectFactory.CreateEffect(BattleEffectShowType.AbilityEffect, tv, effectPath, ignoreLayer);
                if (null == trans)
                {
                    return new BattleEffectResult();
                }
                // Rotation stays zero for position types that never set cv.
                trans.localEulerAngles = cv;
                switch (opType)
                {
                    case 0:
                        {
                            CFX_AutoDestructShuriken au = trans.GetComponent<CFX_AutoDestructShuriken>();
                            if (null != au)
                            {
                                // For opType 0, the auto-destruct lifetime is reset when it has
                                // none yet, when a positive duration was given, or when lastTime
                                // is exactly -1. opType 1 instead sets the loop length of a
                                // begin-loop-end effect, and other values leave the effect's own
                                // timing.
                                if (au.LastTurn <= 0 || time > 0 || lastTime == -1)
                                {
                                    au.ResetTurn(time);
                                }                                
                            }
                        }
                        break;
                    case 1:
                        {
                            EffectBeginLoopEndControl ef = trans.GetComponent<EffectBeginLoopEndControl>();
                            if (null != ef)
                            {
                                ef.LoopTurn = time;
                            }
                        }
                        break;
                }
                // 始终保持在对象身上  
                if (1 == alwaysState)//1:在施放者身上一直有特效效果   
                {
                    if (null != instance.CasterUnit)
                    {
                        instance.CasterUnit.ListEffect.Add(trans.gameObject);
                    }
                }
                else if (2 == alwaysState)//2：施放到技能目标身上，一直保持特效效果  
                {
                    // With alwaysState 2, each spawned effect is added to every non-null target's
                    // list, so with three targets each list receives all three effects.
                    if (null != targets)
                    {
                        for (int k = 0; k < targets.Count; k++)
                        {
                            if (null != targets[k])
                            {
                                targets[k].ListEffect.Add(trans.gameObject);
                            }
                        }
                    }
                }
                // The effect is also recorded on the casting ability. Any bullet controller inside
                // it receives the caster's target categories, the instance and the effect's x
                // scale.
                if (null != instance.CastAbility)
                {
                    instance.CastAbility.EffectList.Add(trans.gameObject);
                    EffectBulletController ebullet = trans.GetComponentInChildren<EffectBulletController>();
                    if (null != ebullet)
                    {
                        ebullet.SetData(instance.CasterUnit.listTargetCategory, instance, trans.localScale.x);
                    }
                }
            }
            return new BattleEffectResult();
        }
    }
}
