/*
 * Fires ability bullets through BulletFactory. It parses the string parameters with defaults and
 * scales lifetime, summon cap and damage by ability level and by status stack count. It then picks
 * an origin transform and a list of destination transforms according to the source type. One
 * BattleDamage is built from the caster's attack, adjusted by the ability ratio, percentage, fixed
 * bonus and enhancement values, and passed to every bullet created in this call. Bullets go out
 * one per destination, or as a fan around the origin when a spread angle and a bullet count above
 * one are given.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    internal class CreateBullet
    {
        public CreateBullet()
        {
        }


        /// <summary>
        /// 创建子弹
        ///  { 0, "int|子弹类型|"}
        ///  { 1, "bool|是否循环|"}
        ///  { 2, "int|存活次数|"}
        ///  { 3, "string|子弹特效|"}
        ///  { 4, "int|召唤数量上限|"}
        ///  { 5, "int|移动速度|"}
        ///  { 6, "int|伤害类型|"}
        ///  { 7, "int|固定加伤|"}
        ///  { 8, "int|伤害百分比|"}
        ///  { 9, "int|每级增加存活次数|"}
        ///  { 10, "int|每级增加召唤数量上限|"}
        ///  { 11, "int|每级增加固定加伤|"}
        ///  { 12, "int|每级增加伤害百分比|"}
        ///  { 13, "float|爆炸半径|"}
        ///  { 14, "float|时效|单位秒"}
        ///  { 15, "int|起源类型|"}
        ///  { 16, "int|每层叠加伤害百分比|"}
        ///  { 17, "int|子弹数量|"}
        ///  { 18, "float|扇形角度|"}
        ///  { 19, "string|描述|"}
        ///  { 20, "float|偏移角度|"}
        ///  { 21, "int|音效|"}
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="targets"></param>
        /// <param name="methodValues"></param>
        /// <returns></returns>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            //步骤一、解析参数

            int m_BulletType = LinqHelper.GetInt(methodValues, 0, 1);
            
            
            bool m_Cycle = LinqHelper.GetBool(methodValues, 1, false);
            int m_CallBulletLastDieTime = LinqHelper.GetInt(methodValues, 2, 0);
            string m_SpriteEffect = LinqHelper.GetString(methodValues, 3, "C_14");
            int m_CallBulletSummonNumber = LinqHelper.GetInt(methodValues, 4, -1);
            int m_Speed = LinqHelper.GetInt(methodValues, 5, 20);
            DamageType m_DamageType = LinqHelper.GetEnum<DamageType>(methodValues, 6);
            int m_CallBulletFixed = LinqHelper.GetInt(methodValues, 7, 0);
            int m_CallBulletPercentage = LinqHelper.GetInt(methodValues, 8, 100);
            int m_CallBulletAbilityLevel1 = LinqHelper.GetInt(methodValues, 9, 0);
            int m_CallBulletAbilityLevel2 = LinqHelper.GetInt(methodValues, 10, 0);
            int m_CallBulletAbilityLevel3 = LinqHelper.GetInt(methodValues, 11, 0);
            int m_CallBulletAbilityLevel4 = LinqHelper.GetInt(methodValues, 12, 0);
            float m_TureAttackBlastRadius = LinqHelper.GetFloat(methodValues, 13, 0f);
            float m_TureAttackSummonDuration = LinqHelper.GetFloat(methodValues, 14, 0f);
            int m_TimerSourceType = LinqHelper.GetInt(methodValues, 15, 0);
            int m_AbilityAttenuation = LinqHelper.GetInt(methodValues, 16, 0);
            int _TimerSummonNumber = LinqHelper.GetInt(methodValues, 17, 1);
            float _angleSprite = LinqHelper.GetFloat(methodValues, 18, 0f);
            string _abilityDescription = LinqHelper.GetString(methodValues, 19,string.Empty);
            //分配角度
            float _offsetAngle = LinqHelper.GetFloat(methodValues, 20, 0f);
            int m_SoundId = LinqHelper.GetInt(methodValues, 21, 0);

			// The per-level bonuses are linear. At level 3, with a base survival count of 2 and 1
			// per level, the bullet survives 2 + 3*1 = 5 times. The summon cap, fixed damage and
			// percentage follow the same rule.
			int level = EffectHelper.GetLevel(instance);
			m_CallBulletLastDieTime += level*m_CallBulletAbilityLevel1;
			m_CallBulletSummonNumber += level*m_CallBulletAbilityLevel2;
			m_CallBulletFixed += level*m_CallBulletAbilityLevel3;
			m_CallBulletPercentage += level*m_CallBulletAbilityLevel4;

            // The attenuation multiplier starts at 1 and grows by the given percent for each stack
            // beyond the first. With 3 stacks and a value of 10, it is 1 + 2*10*0.01 = 1.2. It
            // stays 1 when the value is not positive or there is no status.
            float myAttenuation = 1f;
            if (m_AbilityAttenuation > 0)
            {
                if (instance.Status != null)
                    myAttenuation = myAttenuation + (instance.Status.StackNumber - 1) * m_AbilityAttenuation * 0.01f;
            }

			// The configured blast radius is halved before it is passed to the factory.
			m_TureAttackBlastRadius *= 0.5f;

            // time is passed to the factory as a mode value. It stays 1 for direct casts from
            // source types 0 and 2, and the branches below change it otherwise.
            int time = 1;
            Transform m_Destination = null;
            List<Transform> lstDestTransform = new List<Transform>();
            // Source types 0 and 2 fire from the caster, or from the status owner, toward each
            // target. Types 1 and 3 fire from the first valid target, or from the action
            // destination, toward the caster.
            switch (m_TimerSourceType)
            {
                case 0:
                case 2:
                    //步骤一、选择子弹起源父类 以及目标
                    m_Destination = instance.CasterUnit.gameObject.transform;
					// With no cast ability but a status, the origin moves to the status owner.
					// time becomes 0 unless the bullet type is 7 or 8. Source type 2 then sets
					// time to 2 whatever the bullet type.
					if(instance.CastAbility == null && instance.Status!=null)
					{
						m_Destination = instance.Status.Owner.transform;
                        if (m_BulletType != 7 && m_BulletType != 8) time = 0;
						if(m_TimerSourceType==2) time = 2;
					}
					
                    
                    if (targets == null)
                        targets = new List<MobController>();
                    // With an empty target list, the action's destination point becomes the only
                    // destination. Null entries in the target list are skipped.
                    if (targets.Count == 0 && instance.Destination != null)
                    {
                        lstDestTransform.Add(instance.Destination);
                    }
                    else
                    {
                        for (int i = 0; i < targets.Count; i++)
                        {
                            if (targets[i] == null) continue;
                            lstDestTransform.Add(targets[i].transform);
                        }
                    }
                    break;
                case 1:
                case 3:
                    time = 0;
                    //步骤一、选择子弹起源父类 以及目标
                    if (targets == null)
                        targets = new List<MobController>();
                    if (targets.Count == 0 && instance.Destination != null)
                    {
                        m_Destination = instance.Destination;
                    }
                    else
                    {
                        // Only the first non-null target becomes the origin, and its
                        // TransformTakeAttack is preferred when set. If every entry is null,
                        // m_Destination stays null.
                        for (int i = 0; i < targets.Count; i++)
                        {
                            if (targets[i] == null) continue;
                            if (targets[i].TransformTakeAttack != null)
                                m_Destination = targets[i].TransformTakeAttack;
                            else
                                m_Destination = targets[i].transform;
                            break;
                        }
                    }
					if (m_TimerSourceType == 3)
					{
						// Type 3 uses the caster's child transform named S instead of the caster
						// root.
						lstDestTransform.Add(ModelHelper.FindChindTransformByName(instance.CasterUnit.gameObject.transform, "S"));
					}
					else
					{
                    	lstDestTransform.Add(instance.CasterUnit.gameObject.transform);
					}
                    
                    break;
            }

            // An effect name of "0" means no sprite effect.
            if (m_SpriteEffect == "0")
                m_SpriteEffect = string.Empty;

            // The call returns an empty result without firing only when there are no targets and
            // no destination point.
            if (targets == null || targets.Count == 0)
            {
                if (instance.Destination == null)
                    return new BattleEffectResult();
            }


        
            // A speed of 0 falls back to 20, the same value as the parse default.
            if (m_Speed == 0)
                m_Speed = 20;

            // The lifetime in seconds becomes turns by truncation. Zero or negative seconds leave
            // 0.
            int turnDuration = 0;
            if (m_TureAttackSummonDuration > 0)
            {
                //步骤二、将参数换成回合数对于子弹发射频率
                turnDuration =(int) (m_TureAttackSummonDuration * TurnManager.TurnPerSeconds);             
            }

            //步骤一、创建子弹物理数据实例
            BattleDamage _instanceDamage = instance.CasterUnit.MobModel.CastAttack(m_DamageType);
            // The damage type is written back onto the returned damage. With a cast ability, the
            // base damage is first scaled by DamageRadio and rounded by Convert.ToInt32.
            _instanceDamage.Type = m_DamageType;
            if (instance.CastAbility != null)
            {
                _instanceDamage.Damage = System.Convert.ToInt32(_instanceDamage.Damage * instance.CastAbility.Data.DamageRadio);
            }

            // The ability type comes from the cast ability first, then from the status, and
            // otherwise stays Normal. A Destiny type from either source sets CriticalChance to
            // 10000.
            AbilityType _type = AbilityType.Normal;
            if (instance.CastAbility != null)
            {
                _type = instance.CastAbility.Data.Type;
                if (instance.CastAbility.Data.Type == AbilityType.Destiny)
                {
                    _instanceDamage.CriticalChance = 10000;
                }
            }
            else if (instance.Status != null)
            {
                _type = instance.Status.Data.AbilityType;
                if (instance.Status.Data.AbilityType == AbilityType.Destiny)
                {
                    _instanceDamage.CriticalChance = 10000;
                }
            }

            _instanceDamage.HurtAbilityType = _type;

            // The base damage is (damage * percent/100 + fixed) * attenuation, rounded. For
            // example, 200 damage with 150 percent, 10 fixed and attenuation 1.2 gives (300 + 10)
            // * 1.2 = 372.
            _instanceDamage.Damage = (int)System.Math.Round(((_instanceDamage.Damage * m_CallBulletPercentage * 0.01f) + m_CallBulletFixed)*myAttenuation);
            _instanceDamage.DirectHurt = true;
            _instanceDamage.SetAbilityIDorStatusID(instance);
            float _destDamage =  DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercent,instance,null);
            // The general enhancement and the by-damage-type enhancement are summed.
            _destDamage += DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercentByDamageType, instance,_instanceDamage);
            // The summed enhancement percent is applied once and then truncated, so 372 with 25
            // percent becomes (int)(372 * 1.25) = 465.
            _instanceDamage.Damage = (int)(_instanceDamage.Damage*(1 + _destDamage*0.01f));

            //步骤三、发射子弹
            string _setSound = SoundManager.Instance.PlaySoundReturnUniqueByID(m_SoundId,false);
            // One sound is started for the whole call, and its unique handle is stored on every
            // bullet.
            int m_TotalCount = lstDestTransform.Count;
            for (int i = 0; i < m_TotalCount; i++)
            {
                Transform _destTransform = lstDestTransform[i];
                // Fan mode needs a spread angle above 0 and more than one bullet. It uses only the
                // first destination, because the loop breaks after the fan.
                if (_angleSprite>0 && _TimerSummonNumber>1)
                {
                    Vector3 _outPos = new Vector3();
                    // The starting rotation is half the spread angle, converted from degrees to
                    // radians, plus any offset stored on the status. The status offset then grows
                    // by parameter 20, so the next firing starts at a shifted angle.
                    float m_ArcAngle = _angleSprite*0.017453292F*0.5f;
                    if (instance.Status != null)
                    {
                        m_ArcAngle += instance.Status.offsetPara;
                        instance.Status.offsetPara += _offsetAngle;
                    }
                    float _cosvalue = Mathf.Cos(m_ArcAngle);
                    float _sinvalue = Mathf.Sin(m_ArcAngle);
                    float _offsetx, _offsety;
                    // The destination is rotated about the origin in the horizontal XZ plane by
                    // that angle, and its height is kept.
                    _offsetx = _destTransform.position.x - m_Destination.position.x;
                    _offsety = _destTransform.position.z - m_Destination.position.z;
                    _outPos.x = _cosvalue*_offsetx - _sinvalue*_offsety;
                    _outPos.z = _sinvalue*_offsetx + _cosvalue*_offsety;

                    _outPos.y = _destTransform.position.y;

                    _outPos.x += m_Destination.position.x;
                    _outPos.z += m_Destination.position.z;

                    // Each following bullet is rotated back by angle/(count-1). With 60 degrees, 3
                    // bullets and no status offset, the bullets sit at +30, 0 and -30 degrees from
                    // the destination direction.
                    float _value = _angleSprite/(_TimerSummonNumber - 1);
                    _value = _value*0.017453292F;

                    _cosvalue = Mathf.Cos(-_value);
                    _sinvalue = Mathf.Sin(-_value);
                    for (int j = 0; j < _TimerSummonNumber; j++)
                    {
                        Vector3 _rotatePos = _outPos;
                        // The first bullet uses the starting position. Later bullets rotate the
                        // previous position, so the steps add up.
                        if (j > 0)
                        {
                            _offsetx = _outPos.x - m_Destination.position.x;
                            _offsety = _outPos.z - m_Destination.position.z;
                            _rotatePos.x = _cosvalue*_offsetx - _sinvalue*_offsety;
                            _rotatePos.z = _sinvalue*_offsetx + _cosvalue*_offsety;

                            _rotatePos.x += m_Destination.position.x;
                            _rotatePos.z += m_Destination.position.z;
                            _outPos = _rotatePos;
                        }

                        // Fan bullets are created with bullet type 8 and no target transform, and
                        // the computed position is passed instead.
                        BulletBaseController _instanceBullet = BulletFactory.CreateBullet(m_Destination, null,
                                                                                          8,
                                                                                          instance.CasterUnit.Category,
                                                                                          _instanceDamage,
                                                                                          m_SpriteEffect,
                                                                                          m_CallBulletLastDieTime,
                                                                                          m_CallBulletSummonNumber,
                                                                                          m_Speed,
                                                                                          instance.CasterUnit, time,
                                                                                          m_Cycle, m_TureAttackBlastRadius,
                                                                                          turnDuration, _rotatePos,_abilityDescription);

                        _instanceBullet.IsCastingAbility = true;
                        _instanceBullet.TakenAttackName = instance.CasterUnit.takeAttackName;
                        _instanceBullet.ActionInstance = instance;
                        
						// Bullets from source type 0 are created inactive.
						if(m_TimerSourceType==0)
							_instanceBullet.gameObject.SetActive(false);
                        _instanceBullet.SoundUnique = _setSound;
                    }

                    break;
                }
                else
                {
                    // This path creates one bullet per destination with the configured bullet type
                    // and a zero position.
                    BulletBaseController _instanceBullet = BulletFactory.CreateBullet(m_Destination, _destTransform,m_BulletType, instance.CasterUnit.Category,
                        _instanceDamage,
                         m_SpriteEffect, m_CallBulletLastDieTime, m_CallBulletSummonNumber,
                         m_Speed, instance.CasterUnit, time, m_Cycle, m_TureAttackBlastRadius, turnDuration, Vector3.zero,_abilityDescription);

                    _instanceBullet.IsCastingAbility = true;
                    _instanceBullet.TakenAttackName = instance.CasterUnit.takeAttackName;
                    _instanceBullet.ActionInstance = instance;

                    // As in the fan branch, bullets from source type 0 start inactive.
                    if (m_TimerSourceType == 0)
                        _instanceBullet.gameObject.SetActive(false);
                    _instanceBullet.SoundUnique = _setSound;
                }

            }

            return new BattleEffectResult();
        }
    }
}
