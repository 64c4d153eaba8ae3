/*
 * Turns the caster into a charging bomb. It runs at a target, and on contact, or when no target
 * can be found, or when the caster dies, it deals fire damage, plays effects and kills the caster.
 * init builds the damage from the caster's fire attack, the optional DamageRadio, Para2 as a
 * percentage and Para1 as a flat amount, and stores it on ActionInstance.damage. Start flags the
 * caster for outside movement and sets state 0. Execute runs Move in state 0 until Move sets state
 * 1; Bomb then runs once, and Dispose kills the caster and destroys this object.
 */
namespace Destiny.Game
{
    using UnityEngine;
    using System.Collections.Generic;

    public class TongGuiYuJin : BaseAbilityEffectMono
    {
        private const DamageType damageType = DamageType.Fire;
        private const float speed = 25.0f;
        private int statusLevel;
        private Transform myTransform;
        private BattleDamage battleDamage;
        /// <summary>
        /// -1 until Start, 0 while moving, 1 to explode, 2 once Bomb has run.
        /// </summary>
        private int state;

        public TongGuiYuJin()
            : base()
        {
        }

        public override void init()
        {
            base.init();

            if (CheckUnit())
            {
                return;
            }

            this.myTransform = this.transform;

            // With Para3 at 1 the given targets are discarded, so the first Move picks targets
            // through SelectEnemys.
            if (this.Para3 == 1.0f && this.targets != null)
            {
                this.targets.Clear();
            }

            this.myTransform.position = ActionInstance.CasterUnit.transform.position;
            this.myTransform.localScale = Vector3.one;
            this.statusLevel = 1;

            if (ActionInstance.CastAbility != null)
            {
                this.statusLevel = ActionInstance.CastAbility.Level;
            }

            this.battleDamage = ActionInstance.CasterUnit.MobModel.CastAttack(DamageType.Fire);
            this.battleDamage.Type = DamageType.Fire;

            if (ActionInstance.CastAbility != null)
            {
                this.battleDamage.Damage = System.Convert.ToInt32(this.battleDamage.Damage * ActionInstance.CastAbility.Data.DamageRadio);
            }

            // For example, a damage of 200 with Para2 = 50 and Para1 = 30 gives 200 * 50 * 0.01 +
            // 30 = 130. Mathf.Round rounds halves to even.
            this.battleDamage.Damage = (int)Mathf.Round(this.battleDamage.Damage * this.Para2 * 0.01f + this.Para1);
            this.battleDamage.IsRange = true;
            ActionInstance.damage = this.battleDamage;
            state = -1;
        }

        private void Start()
        {
            // The caster is flagged before the first Move, which then steers it with
            // MoveOutsideControl.
            ActionInstance.CasterUnit.isMoveOutside = true;
            this.state = 0;
        }

        public override void Execute(int turn)
        {
            base.Execute(turn);

            // If the caster is gone, Dispose runs its null-checked path and only destroys this
            // object.
            if (ActionInstance.CasterUnit == null)
            {
                this.Dispose();
                return;
            }

            switch (this.state)
            {
                case 0:
                    this.Move();
                    break;
                case 1:
                    this.Bomb();
                    break;
            }
        }

        private void Move()
        {
            // With no target, Para3 0 selects one at random and Para3 1 uses SelectEnemys. If
            // SelectEnemys finds nothing, Para3 drops to 0, so later searches would be random.
            // Other Para3 values search nothing.
            if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
            {
                if (this.Para3 == 0.0f)
                {
                    RandomSelectTargets.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "1", "1", "0", "-1" });
                }
                else if (this.Para3 == 1.0f)
                {
                    SelectEnemys.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "90", "3", ",", "1" });

                    if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
                    {
                        this.Para3 = 0.0f;
                    }
                }

                // If there is still no target, the caster explodes next turn against an empty
                // target list.
                if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
                {
                    this.state = 1;
                    return;
                }
            }

            if (ActionInstance.CasterUnit.State == MobActionState.Die)
            {
                this.state = 1;
                return;
            }

            if (this.targets.Count > 0 && this.targets[0] != null)
            {
                // The caster is steered toward the target's current position every turn at speed
                // 25.
                ActionInstance.CasterUnit.MoveOutsideControl(this.targets[0].transform.position, speed);
                float distance = TargetHelper.GetDistanceInBoundaryY(ActionInstance.CasterUnit.transform.position, this.targets[0].transform.position);

                // Contact is within the sum of the radii plus 0.5. For example, radii of 1 and 0.5
                // give 2.0.
                if (distance <= this.targets[0].MobModel.radius + ActionInstance.CasterUnit.MobModel.radius + 0.5f)
                {
                    this.state = 1;
                }
            }
        }

        private void Bomb()
        {
            EffectFactory.CreateEffect(BattleEffectShowType.Effect, ActionInstance.CasterUnit.transform.position, "Region1/Battle/Effect/new/C_M_11", 0, 33, 0.5f);
            ApplyDamage.ApplyBattleEffect(ActionInstance, targets, new List<string>() { UnityHelper.EnumToString(TongGuiYuJin.damageType), "0", "100", "0", "1" });
            PlayStatusEffect.ApplyBattleEffect(ActionInstance, targets, new List<string>() { "Region1/Battle/Effect/new/C_E_3", "0", "1", "0", "1", "0", "1" });
            state = 2;
            // Dispose kills the caster, so every path through Bomb ends the caster's life.
            Dispose();
        }

        private void Dispose()
        {
            if (ActionInstance.CasterUnit != null)
            {
                ActionInstance.CasterUnit.Die();
            }

            GameObject.Destroy(this.gameObject);
        }
    }
}
