/*
 * Spawns battle items such as living bombs, artillery or falling stones for a caster. It builds
 * one BattleDamage from the caster's attack, using a level-adjusted percent and fixed bonus, and
 * stores it on the action instance. Each item is created through ItemFactory at the caster's
 * destiny unit, may be spread across the formation width, and is set up according to its type.
 * Each item also gets lifetimes in turns. Replaceable items are then handed to the operation mob
 * for the gamer and destiny index.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    internal class CreateItem
    {
        public CreateItem()
        {
        }

		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			//步骤一、解析参数
            BattleItemType _itemType = LinqHelper.GetEnum<BattleItemType>(methodValues, 0);
            int _showType = LinqHelper.GetInt(methodValues, 1, 0);
            int _count = LinqHelper.GetInt(methodValues, 2, 1);
            float _itemScale = LinqHelper.GetFloat(methodValues, 3, 1);
            DamageType _damageType = LinqHelper.GetEnum<DamageType>(methodValues, 4);
            int _damageFixed = LinqHelper.GetInt(methodValues, 5, 0);
            int _damagePercentage = LinqHelper.GetInt(methodValues, 6, 0);
            int _abilityLevel1 = LinqHelper.GetInt(methodValues, 7, 0);
            int _abilityLevel2 = LinqHelper.GetInt(methodValues, 8, 0);
            float _radius = LinqHelper.GetFloat(methodValues, 9, 0);
            float _levelDeadDuration = LinqHelper.GetFloat(methodValues, 10, 0);
            float _timeDeadDuration = LinqHelper.GetFloat(methodValues, 11, 0);
            int _makeDamageDestination = LinqHelper.GetInt(methodValues, 12, 0);
            int _countLimit = LinqHelper.GetInt(methodValues, 13, 0);
            bool _canReplace = LinqHelper.GetBool(methodValues, 14, false);
            float _destDuration = LinqHelper.GetFloat(methodValues, 15, 0);
            string vfx = LinqHelper.GetString(methodValues, 16,string.Empty);
            // Parameter 7 adds level * value to the fixed damage and parameter 8 adds level *
            // value to the percent. At level 2 with 5 per level, the fixed damage rises by 10.
            int _level = EffectHelper.GetLevel(instance);
			_damageFixed += _level * _abilityLevel1;
			_damagePercentage += _level * _abilityLevel2;

            // This stays 0 unless parameter 11 is positive.
            int _deadDuration = 0;

			BattleDamage _instanceDamage = instance.CasterUnit.MobModel.CastAttack(_damageType);
			_instanceDamage.Type = _damageType;
            // With a cast ability, the base damage is first scaled by its DamageRadio. The ability
            // type comes from the ability, then from the status, and otherwise stays Normal.
            if (instance.CastAbility != null)
			{
                _instanceDamage.Damage = System.Convert.ToInt32(_instanceDamage.Damage * instance.CastAbility.Data.DamageRadio);
             }

            AbilityType _type = AbilityType.Normal;
            if(instance.CastAbility != null)
            {
                _type = instance.CastAbility.Data.Type;
            }
            else if(instance.Status != null)
            {
                _type = instance.Status.Data.AbilityType;
            }

            _instanceDamage.HurtAbilityType = _type;
            // The percent defaults to 0, so without parameter 6 or a per-level percent only the
            // fixed bonus remains. 300 damage at 50 percent plus 20 fixed gives 170.
            _instanceDamage.Damage = (int)Mathf.Round((_instanceDamage.Damage*_damagePercentage*0.01f)+_damageFixed);

			// The damage is also stored on the action instance, which StoneFallController.Init
			// below receives.
			instance.damage = _instanceDamage;

            //步骤二、根据type类型设置坐标点
            float startX = BattleCache.GetInstance().FormationLeftStart + BattleCache.GetInstance().curMapIndex * 0;

            //整体的X范围 == max - min
            float rangeWidths = -BattleCache.GetInstance().FormationLeftStart * 2;
            //一个物件平均占多少范围
            float widthItem = rangeWidths / (_count + 1);

            // An empty GamerID on the instance falls back to the local gamer. It is used only for
            // the replace lookup.
            string gamerid = instance.GamerID;
            if (string.IsNullOrEmpty(gamerid))
            {
                gamerid = LocalCache.Gamer.GamerID;
            }

            Vector3 m_Position = Vector3.zero;

            //步骤三、创建物品
            for (int i = 0; i < _count; i++)
            {
                BaseController _instanceObject = ItemFactory.CreateItem(_itemType,string.Empty,vfx);
                // Each item starts at the caster's destiny unit position, looked up by the
                // caster's GamerID in the enemy or ally dictionary.
                if(instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                   m_Position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                }
                else
                {
                    m_Position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                }

                // Show type 0 moves the item 5 units along z (negative for enemy casters) and
                // spreads it on x. Show type 1 keeps the unit position and moves the item onto the
                // EffectOverUI layer.
                switch (_showType)
                {
                    case 0:
                        //按单侧位置
                        if(instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                        {
                             m_Position.z -= 5; 
                        }
                        else
                        {
                            m_Position.z += 5;
                        }
                        // Items are spaced evenly into count+1 gaps across twice the negated left
                        // start. With a left start of -20 and 3 items, the gap is 10 and x is -10,
                        // 0 and 10.
                        m_Position.x = startX + (i +1) * widthItem;
                        break;
                    case 1:
                        MobControllerHelper.ChangeLayer(Layer.EffectOverUI, _instanceObject.transform);
                        break;
                }


                // The object is deactivated while its position, rotation and uniform scale are
                // reset, then activated again.
                _instanceObject.gameObject.SetActive(false);
                _instanceObject.transform.position = m_Position;
				_instanceObject.transform.eulerAngles = Quaternion.identity.eulerAngles;
				_instanceObject.transform.localScale = Vector3.one * _itemScale;
				_instanceObject.gameObject.SetActive(true);
                //步骤四、设置类型，设置伤害数据
                FacadeCategoryEnum _category = FacadeCategoryEnum.Neutral3;
                if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                    _category = FacadeCategoryEnum.Enemy;
                }

                switch (_itemType)
                {
                    case BattleItemType.LivingBomb:
                        LivingBomb _bomb = _instanceObject as LivingBomb;
                        _bomb.SetMyCategory(_category);
                        _bomb.Init(_radius, _instanceDamage, _levelDeadDuration);
                        break;
                    case BattleItemType.Artillery:
                        ArtilleryController _ar = _instanceObject as ArtilleryController;
                        _ar.SetMyCategory(_category);
                        _ar.Init(_radius, _instanceDamage, _levelDeadDuration, _makeDamageDestination);
                        break;
					case BattleItemType.StoneFall:
                        {
                            StoneFallController _stoneFall = _instanceObject as StoneFallController;
                            _stoneFall.SetMyCategory(_category);

                            // The stone-fall start point is moved by WallRowSpace along z after
                            // the item is placed. It also gets a new BattleAbility made from the
                            // cast ability's ID, so this case needs a cast ability.
                            m_Position.z += MapFactory.WallRowSpace;
                            BattleAbility instanceAbiltiy = new BattleAbility(instance.CastAbility.Data.AbilityID);
                            _stoneFall.Init(instanceAbiltiy,instance, _levelDeadDuration, m_Position);
                            break;
                        }
                }

                //步骤五、设置子弹的消失时间通过技能等级 后比对本身剩余时间
                if (_instanceObject is BattleItemController)
                {
                    BattleItemController _item = (BattleItemController)_instanceObject;
                    // The timed lifetime adds the enhancement bonus in seconds before
                    // floor-converting to turns, once for each item.
                    if (_timeDeadDuration > 0)
                    {
                        float destScale = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.SummonItemDuration, instance, null);
                        // The lifetime in turns is the floor of (seconds + enhancement) *
                        // TurnPerSeconds. For example, 2.5 + 0.5 seconds at 10 gives 30.
                        _deadDuration = Mathf.FloorToInt((_timeDeadDuration + destScale)*TurnManager.TurnPerSeconds);
                    }
                    // CurDuration restarts at 0. DestDuration is set only when parameter 15 is
                    // positive, and is truncated to turns.
                    _item.DeadDuration = _deadDuration;
                    _item.CurDuration = 0;
			        if (_destDuration > 0)
			        {
                        _item.DestDuration = (int)(_destDuration * TurnManager.TurnPerSeconds);
			        }

                    // The operation mob is looked up by gamer ID and destiny index joined with an
                    // underscore. It is given the item, and CreateAbilityName is called with null
                    // and 10.
                    if(_canReplace)
                    {
                        int itemIndex = instance.DestinyInfo.Index;
                        GameControl.Instance.DictOperationMob[gamerid + "_" + itemIndex].SetItem(_instanceObject as BattleItemController);

                        GameControl.Instance.DictOperationMob[gamerid + "_" + itemIndex].CreateAbilityName(null, 10f);
                    }
                    
                   
                }
            }
            return new BattleEffectResult();
        }
    }
}
