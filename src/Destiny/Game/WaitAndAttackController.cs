
/*
 * Stationary mob that stays idle until something damages it, then keeps that attacker as its
 * target while it remains within attack range. AddjustHp records the damage source, and Move,
 * after the base behaviour, refreshes the target from it and drops both target and source once the
 * gap exceeds range. With no target it faces a fixed direction chosen by its side.
 */
namespace Destiny.Game
{
    public class WaitAndAttackController : MobController
    {
        public BaseController DamageFrom;

        
        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
        }

        
        /// <summary>
        /// After the base reset, looks up candidates by tag and picks an attack target.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.FindWithTag();

            this.GetAtkTarget();
        }


        protected override void Move()
        {
            base.Move();

            //如果正在死亡状态，则不可攻击
            if (this.State == MobActionState.Die ||
                this.State == MobActionState.Destroy
                || this.State == MobActionState.CastSkill)
            {
                return;
            }

            //如果正在特殊动作，则不可攻击
            if (this.State == MobActionState.SpecialAnimate)
            {
                return;
            }

            // Also skipped while hasStoryWhenDead is set or the game is in the Story state.
            if (this.hasStoryWhenDead)
            {
                return;
            }

            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }

            if (DamageFrom != null)
            {
                GetAtkTarget();
                if (destTarget != null)
                {
                    float distance = TargetHelper.GetDistanceInBoundaryY(this.myTransform.position, destTarget.transform.position);
                    // AttackRange is scaled by 0.01 and compared with the gap between edges, which
                    // is the distance minus both radii. For example, AttackRange 300 gives 3: a
                    // target 4 away with radii 0.5 each leaves a gap of 3 and is kept, while one
                    // 4.1 away leaves 3.1 and is dropped.
                    var attackrange = this.MobModel.GetAttribute(AttributeType.AttackRange)*0.01f;
                    if (distance - this.targetRadius - this.MobModel.radius > attackrange)
                    {
                        //脱离AI单位的有效攻击范围，则清除目标
                        destTarget = null;
                        DamageFrom = null;
                    }
                }
            }
            else
            {
                destTarget = null;
            }

            // Idle enemies face -z and all other sides face +z.
            if (destTarget == null)
            {
                if (this.Category == FacadeCategoryEnum.Enemy)
                {
                    this.Turning(new UnityEngine.Vector3(0, 0, -1), false);
                }
                else
                {
                    this.Turning(new UnityEngine.Vector3(0, 0, 1), false);
                }
            }
        }

        /// <summary>
        /// 对怪物造成伤害。
        /// </summary>
        public override void AddjustHp(BattleDamage damage, BaseController damageFrom, DamageType dt, bool isCritical = false,
            bool isNormalAttack = false, bool showNumber = true, bool justShow = false, int showHP = 0)
        {
            base.AddjustHp(damage, damageFrom, dt, isCritical, isNormalAttack, showNumber, justShow, showHP);
            // Set after the base call, so each hit, from any source, replaces the remembered
            // attacker.
            this.DamageFrom = damageFrom;
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }

        /// <summary>
        /// 显示伤害飘字
        /// </summary>
        /// <param name="hp">飘黑字</param>
        /// <param name="isCritical">飘红字</param>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            // Enemies show enemy-style numbers; every other side shows player-style numbers.
            if (this.Category == FacadeCategoryEnum.Enemy)
            {
                this.roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
            else
            {
                this.roleHpFloatUp.ShowPlayer(hp, isCritical);
            }
        }
    }
}
