/*
 * Keeps a beam running from the caster toward a first target and moves a status onto whichever
 * living unit the beam's ray hits nearest the caster. init takes the first target, picks a raycast
 * layer mask and a lifetime in turns, applies the status and spawns the line. Each Execute counts
 * turns and calls SetRayMob, which casts from the caster toward the first target; when a different
 * unit is nearest, it takes the status off the old holder, repoints the line's far end and applies
 * the status to the new unit. Dispose removes the status, destroys the line and this object, and
 * sets dying so later Execute calls do nothing.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using UnityEngine;

    public class RayLight : BaseAbilityEffectMono
    {
        private Transform myTransform;
        /// <summary>
        /// The first target and its transform stay fixed for the whole effect; the ray is always
        /// aimed at them, even after the status has moved to another unit.
        /// </summary>
        private MobController destTarget;
        private Transform tranDest;
        /// <summary>
        /// The unit that currently holds the status. It starts as the first target and is changed
        /// only in SetRayMob.
        /// </summary>
        private MobController curTarget;
        private Transform curTranDest;
        private bool dying = false;
        private LineEffect line;
        /// <summary>
        /// Bit mask handed to Physics.RaycastAll, chosen in init from Para3.
        /// </summary>
        private int layer;
        private int curTurn;
        /// <summary>
        /// Lifetime in turns. A value of 0 or less means Execute never ends the effect by turn
        /// count.
        /// </summary>
        private int duration;

        public RayLight()
            : base()
        {
        }

        public override void init()
        {
            base.init();

            // When CheckUnit returns true, setup stops here and none of the fields below are set.
            if (CheckUnit())
            {
                return;
            }

            this.myTransform = this.transform;

            if (this.targets == null || this.targets.Count == 0 || this.targets[0] == null)
            {
                this.Dispose();
                return;
            }

            this.destTarget = this.targets[0];
            this.curTarget = this.targets[0];
            this.tranDest = this.destTarget.TransformTakeAttack;
            this.curTranDest = this.destTarget.TransformTakeAttack;
            this.dying = false;
            this.curTurn = 0;
            // Para2 is in seconds and is truncated to whole turns. For example, Para2 = 2.5 with
            // 10 turns per second gives 25.
            this.duration = (int)(this.Para2 * TurnManager.TurnPerSeconds);

            // Only a Para3 of exactly 1 selects the Default-layer mask; every other value tests
            // the three listed layers.
            if (this.Para3 == 1.0f)
            {
                this.layer = (1 << Layer.Default);
            }
            else
            {
                this.layer = (1 << Layer.Monster | 1 << Layer.NoMonster | 1 << Layer.ItemObstacle);
            }

            this.AddTargetStatus();
            this.CreateLineEffect();
        }

        private void CreateLineEffect()
        {
            GameObject goEffect = AssetFactory.CreateEffectFromSpawn(this.Para5);
            this.line = goEffect.AddComponent<LineEffect>();

            if (this.duration > 0)
            {
                // The spawned effect's auto-destruct is reset to the same turn count, so the
                // visual lasts as long as the effect does.
                this.line.GetComponent<CFX_AutoDestructShuriken>().ResetTurn(this.duration);
            }

            // The beam starts at the caster's hit transform if it has one, otherwise at the
            // caster's root transform.
            if (this.ActionInstance.CasterUnit.TransformTakeAttack != null)
            {
                this.line.Postion1 = this.ActionInstance.CasterUnit.TransformTakeAttack;
            }
            else
            {
                this.line.Postion1 = this.ActionInstance.CasterUnit.transform;
            }

            this.line.Postion2 = this.tranDest;
        }

        private void AddTargetStatus()
        {
            // Applies the status from Para1 to curTarget only. RemoveTargetStatus passes Para1 in
            // its own argument layout, so the two lists must be changed together.
            AddStatus.ApplyBattleEffect(ActionInstance, new List<MobController>() { this.curTarget }, new List<string>() { this.Para1.ToString(), "0", "1", "0", "0", "0", "0", "0" });
        }

        private void RemoveTargetStatus()
        {
            RemoveStatus.ApplyBattleEffect(ActionInstance, new List<MobController>() { this.curTarget }, new List<string>() { "0", this.Para1.ToString(), "0", "0" });
        }

        public override void Execute(int turn)
        {
            if (this.dying)
            {
                return;
            }

            // Both ray endpoints are needed, so losing the caster or the first target ends the
            // effect.
            if (ActionInstance.CasterUnit == null || this.destTarget == null || this.tranDest == null)
            {
                this.Dispose();
                return;
            }

            base.Execute(turn);

            if (this.duration > 0)
            {
                // With a duration of 25, the 25th Execute disposes before any ray test, so
                // SetRayMob runs on the first 24 turns only.
                this.curTurn++;

                if (this.curTurn >= duration)
                {
                    this.Dispose();
                    return;
                }
            }

            this.SetRayMob();
        }

        private void SetRayMob()
        {
            Vector3 centerPos = ActionInstance.CasterUnit.transform.position;
            Vector3 direction = this.tranDest.position - centerPos;

            // The origin is moved to height 0.5 whatever the caster's height. The direction's y is
            // also set to 0.5 rather than copied from the target offset.
            centerPos.y = 0.5f;
            direction.y = 0.5f;

            Ray ray = new Ray(centerPos, direction);
            // RaycastAll returns its hits in no guaranteed order, so the loop below searches for
            // the nearest one itself. Hits farther than 100 units, or outside the mask, are never
            // seen.
            RaycastHit[] raycastHits = Physics.RaycastAll(ray, 100.0f, layer);
            int hitLength = raycastHits.Length;
            float distance = 999.0f;
            bool isHit = false;
            MobController hitter = null;

            for (int i = 0; i < hitLength; i++)
            {
                // Hits without a MobController are skipped, as are dead or destroyed units and the
                // caster itself.
                MobController mobBullseye = BattleHelper.GetMobController(raycastHits[i].transform);

                if (mobBullseye == null)
                {
                    continue;
                }

                if (mobBullseye.State == MobActionState.Die || mobBullseye.State == MobActionState.Destroy)
                {
                    continue;
                }

                if (mobBullseye == ActionInstance.CasterUnit)
                {
                    continue;
                }

                // Distance is measured from the hit object's position, not the hit point, with
                // both points at height 0.5. Because the start value is 999, any qualifying hit
                // closer than that wins.
                Vector3 targetCenterPos = raycastHits[i].transform.position;
                targetCenterPos.y = 0.5f;
                float currentDistance = TargetHelper.GetDistanceInBoundaryY(targetCenterPos, centerPos);

                if (currentDistance < distance)
                {
                    distance = currentDistance;
                    hitter = mobBullseye;
                    isHit = true;
                }
            }

            // The status moves only when a different unit is nearest. If nothing qualifies, the
            // status and the line's far end stay on the last holder.
            if (isHit && hitter != null && hitter != this.curTarget)
            {
                this.RemoveTargetStatus();
                this.curTarget = hitter;
                this.curTranDest = hitter.TransformTakeAttack;
                this.line.Postion2 = this.curTranDest;
                this.AddTargetStatus();
            }
        }

        private void Dispose()
        {
            // The status is taken off the current holder, which may no longer be the first target.
            if (this.curTarget != null)
            {
                this.RemoveTargetStatus();
            }

            if (this.line != null)
            {
                GameObject.Destroy(this.line.gameObject);
                this.line = null;
            }

            // Destroy only takes effect later in the frame, so dying is what stops Execute from
            // running again in the meantime.
            this.dying = true;
            GameObject.Destroy(this.gameObject);
        }
    }
}
