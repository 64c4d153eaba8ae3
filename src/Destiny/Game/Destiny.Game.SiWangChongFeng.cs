/*
 * Sends a purple, half-transparent copy of the caster's model charging at the first target, hits
 * the target once and then removes the copy. init records the target position, the contact
 * distance and a scaled physical damage value. Start clones the caster's model, removes its
 * movement and UI components, tints its materials, attaches an effect and subscribes to animator
 * events. Execute runs a state machine: state 0 chases the target until it is within contact
 * distance and then starts the attack animation (state 1, still moving). The animator event deals
 * the damage, and the animation finish sets state 2, so the next Execute disposes everything.
 */
namespace Destiny.Game
{
    using UnityEngine;
    using System.Collections.Generic;

    public class SiWangChongFeng : BaseAbilityEffectMono
    {
        private const DamageType damageType = DamageType.Physical;
        private const float speed = 20.0f;

        private Transform tranUnit;
        private AnimatorEx animator;
        private BattleDamage battleDamage;
        private int statusLevel;
        private Transform myTransform;
        private Vector3 destPos;
        private Vector3 direction;
        private Transform effect;
        /// <summary>
        /// 0 while chasing, 1 while attacking and still sliding forward, 2 once the attack
        /// animation has finished.
        /// </summary>
        private int state;
        /// <summary>
        /// The sum of the two model radii. The chase stops when the clone is this close to the
        /// destination.
        /// </summary>
        private float atkDistance;

        public SiWangChongFeng()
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

            if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            this.destPos = this.targets[0].transform.position;
            this.atkDistance = this.targets[0].MobModel.radius + ActionInstance.CasterUnit.MobModel.radius;
            // This direction is used only if the clone starts within atkDistance. Otherwise
            // Execute recomputes it from the clone's position on its first turn.
            Vector3 dir = this.destPos - myTransform.position;
            this.direction = dir.normalized;
            this.myTransform.position = ActionInstance.CasterUnit.transform.position;
            this.myTransform.localScale = Vector3.one;
            this.statusLevel = 1;

            if (ActionInstance.CastAbility != null)
            {
                this.statusLevel = ActionInstance.CastAbility.Level;
            }

            this.battleDamage = ActionInstance.CasterUnit.MobModel.CastAttack(SiWangChongFeng.damageType);
            this.battleDamage.Type = SiWangChongFeng.damageType;

            if (ActionInstance.CastAbility != null)
            {
                // Scaled by DamageRadio. Convert.ToInt32 rounds halves to even, so 10.5 becomes
                // 10.
                this.battleDamage.Damage = System.Convert.ToInt32(this.battleDamage.Damage * ActionInstance.CastAbility.Data.DamageRadio);
            }
        }

        private void Start()
        {
            // The clone comes from the cached prefab of the caster's original model and is placed
            // at the caster's position, rotation and scale.
            GameObject goRole = AssetFactory.GetGameObjectFromCache(ActionInstance.CasterUnit.MobSourceOriginal.Model.Model);
            goRole = GameObject.Instantiate(goRole, ActionInstance.CasterUnit.transform.position, ActionInstance.CasterUnit.transform.rotation) as GameObject;
            this.tranUnit = goRole.transform;
            this.tranUnit.localScale = ActionInstance.CasterUnit.transform.localScale;

            // The navigation and HP/property UI components carried over from the prefab are
            // destroyed, so the clone's position is set only by Execute.
            NavMeshAgentExtend nMoveControl = goRole.GetComponent<NavMeshAgentExtend>();

            if (nMoveControl != null)
            {
                GameObject.Destroy(nMoveControl);
            }

            NavMeshAgent nm = goRole.GetComponent<NavMeshAgent>();

            if (nm != null)
            {
                GameObject.Destroy(nm);
            }

            RoleHpFloatUp boss = goRole.GetComponent<RoleHpFloatUp>();

            if (boss != null)
            {
                GameObject.Destroy(boss);
            }

            RolePropertyItemUI rpiUI = goRole.GetComponentInChildren<RolePropertyItemUI>();

            if (rpiUI != null)
            {
                GameObject.Destroy(rpiUI);
            }

            List<Material> lstMaterial = new List<Material>();
            // Renderer.materials returns per-renderer instances, so the tint below affects only
            // the clone's materials, not materials shared with the caster.
            SkinnedMeshRenderer[] arrSkinMesh = goRole.GetComponentsInChildren<SkinnedMeshRenderer>();

            if (arrSkinMesh != null)
            {
                int meshCount = arrSkinMesh.Length;

                for (int i = 0; i < meshCount; i++)
                {
                    lstMaterial.AddRange(arrSkinMesh[i].materials);
                }
            }

            Color color = new Color(0.26f, 0.0f, 0.64f);
            color.a = 0.5f;

            lstMaterial.ForEach((a) => { a.SetColor("_Color", color); });

            // The effect is parented to the clone so it follows the charge; Dispose destroys it.
            this.effect = EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/new/C_M_83", 0, -1, 1.0f, this.tranUnit);

            this.animator = goRole.GetComponentInChildren<AnimatorEx>();
            this.animator.InitByModelID(ActionInstance.CasterUnit.MobModel.Data.MobModelID);
            this.animator.Play(UnityHelper.EnumToString(AnimateType.Run), false, false, true);

            // These handlers drive the ending: only DispatchAnimatorFinish sets state 2, so
            // without it the clone is never removed.
            this.animator.OnEvent += this.DispatchAnimatorEvent;
            this.animator.OnAnimateFinish += this.DispatchAnimatorFinish;
        }

        public override void Execute(int turn)
        {
            base.Execute(turn);

            // Until Start has built the clone, Execute does nothing beyond base.Execute.
            if (this.tranUnit == null)
            {
                return;
            }

            // The animator is advanced once per turn here, so animation timing follows turns
            // rather than frames.
            this.animator.UpdateManual();

            switch (this.state)
            {
                case 0:
                    // While the target exists, the destination follows it. If the target is gone,
                    // the clone heads for the last recorded position.
                    if (this.targets[0] != null)
                    {
                        this.destPos = this.targets[0].transform.position;
                        this.atkDistance = this.targets[0].MobModel.radius + ActionInstance.CasterUnit.MobModel.radius;
                    }

                    float distance = TargetHelper.GetDistanceInBoundaryY(this.destPos, this.tranUnit.position);

                    if (distance > this.atkDistance)
                    {
                        Vector3 dir = this.destPos - this.tranUnit.position;
                        this.direction = dir.normalized;
                    }
                    else
                    {
                        this.animator.Play(UnityHelper.EnumToString(AnimateType.Attack01), false, false, true);
                        this.animator.speedRate = 5.0f;
                        this.state = 1;
                    }

                    // The clone moves even on the turn it switches to attacking. Each step is 20 *
                    // TIME_PERTURN, so a TIME_PERTURN of 0.05 gives 1 unit per turn.
                    this.tranUnit.position += this.direction * speed * TurnManager.TIME_PERTURN;
                    break;
                case 1:
                    // During the sped-up attack animation, the clone keeps sliding along its last
                    // direction.
                    this.tranUnit.position += this.direction * speed * TurnManager.TIME_PERTURN;
                    break;
                case 2:
                    this.Dispose();
                    break;
            }
        }

        private void DispatchAnimatorEvent(string name)
        {
            // Damage is dealt on every animator event, whatever its name, so an attack clip with
            // several events hits several times.
            if (this.targets[0] != null)
            {
                int maxHp = this.targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                // 60% of the first target's max HP, truncated: 1000 max HP gives 600. Every unit
                // in targets receives this same amount.
                int damagePer = (int)(maxHp * 0.6f);

                ApplyDamage.ApplyBattleEffect(ActionInstance, targets, new List<string>() { UnityHelper.EnumToString(SiWangChongFeng.damageType), damagePer.ToString(), "0", "0", "1" });
                EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/new/C_C_6", 0, 10, 1.0f, this.targets[0].transform);
                EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/new/C_E_1", 0, 15, 1.0f, this.targets[0].transform);
            }
        }

        private void DispatchAnimatorFinish(string name)
        {
            // Any animation finish sets state 2. The Run animation started here shows only until
            // the next Execute disposes.
            this.state = 2;
            this.animator.Play(UnityHelper.EnumToString(AnimateType.Run), false, false, true);
        }

        private void Dispose()
        {
            if (this.effect != null)
            {
                GameObject.Destroy(this.effect.gameObject);
            }

            if (this.tranUnit != null)
            {
                GameObject.Destroy(this.tranUnit.gameObject);
            }

            GameObject.Destroy(this.gameObject);
        }
    }
}
