/*
 * Draws a beam from a unit looked up by the caster's GamerID; the beam's far end sweeps along a
 * sine arc while enemies near it are hurt at a fixed interval. Start spawns the line effect,
 * presets the elapsed turn count to 2.5 seconds' worth, and works out the hit interval and the
 * damage per hit. Each Execute advances the counters and calls Move to recompute both endpoints
 * from the elapsed turns. Every hurtFrequencyTurn turns, GetTarget collects enemies close to the
 * beam and Hurt applies damage and statuses. The effect ends when the sweep time runs out or the
 * game enters the Story state.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    using UnityEngine;

    public class WaJieSheXian : BaseAbilityEffectMono
    {
        private const DamageType damageType = DamageType.Fire;
        /// <summary>
        /// The sweep starts as if 2.5 seconds had already passed, so the arc begins partway along.
        /// </summary>
        private const float startTime = 2.5f;
        private const float needTime = 8.5f;

        /// <summary>
        /// xMove is the x span of the sweep, and yMove is the amplitude of the sine offset applied
        /// along z.
        /// </summary>
        private const float xMove = 36.0f;
        private const float yMove = 36.0f;
        /// <summary>
        /// Maximum sideways gap allowed between the beam and a target's edge.
        /// </summary>
        private const float range = 1.0f;
        private const float hurtFrequency = 0.25f;

        private Transform myTransform;
        private GameObject goEffect;
        private LineEffect lineEffect;
        private List<MobController> listTarget;
        private Vector3 startPos;
        private Vector3 endPos;
        private float xOffset;
        private int passTurn;
        private float xCalc;
        private float yCalc;
        private int state;
        private int damagePer;
        private float symbol = 1.0f;
        private int curTurn;
        private int hurtFrequencyTurn;

        public WaJieSheXian()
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
            // The x distance advanced per turn: 36 / (8.5 * TurnPerSeconds). With 10 turns per
            // second that is 36 / 85 ≈ 0.42.
            this.xOffset = WaJieSheXian.xMove / (WaJieSheXian.needTime * TurnManager.TurnPerSeconds);
            this.state = -1;
            this.listTarget = new List<MobController>();
        }

        private void Start()
        {
            // With 10 turns per second, passTurn starts at 25 and the sweep ends at 85, so it runs
            // for 60 turns.
            this.passTurn = (int)(WaJieSheXian.startTime * TurnManager.TurnPerSeconds);
            this.goEffect = AssetFactory.CreateEffectFromSpawn("Region1/Battle/Effect/new/C_M_93");
            UIHelper.ChangeLayerWithChildren(this.goEffect, Layer.EffectDownUI, false);
            this.lineEffect = this.goEffect.AddComponent<LineEffect>();

            // Move runs before state becomes 0, so the line has both endpoints before the first
            // Execute.
            this.Move();
            this.state = 0;
            this.curTurn = 0;
            // Truncated, so a rate below 4 turns per second gives 0, and Execute then hurts on
            // every turn.
            this.hurtFrequencyTurn = (int)(hurtFrequency * TurnManager.TurnPerSeconds);
            // Para1 per second times 0.25, truncated, with a minimum of 1. For example, Para1 = 10
            // gives 2.
            this.damagePer = (int)(this.Para1 * hurtFrequency);

            if (this.damagePer == 0)
            {
                this.damagePer = 1;
            }
        }

        private Vector3 GetStartPosition()
        {
            if (ActionInstance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
            {
                return UnitContainer.Instance.DictEnemyGodUnit[ActionInstance.CasterUnit.GamerID].transform.position;
            }
            else
            {
                return UnitContainer.Instance.DictGodUnit[ActionInstance.CasterUnit.GamerID].transform.position;
            }
        }

        public override void Execute(int turn)
        {
            // The Story state ends the effect at once, even before Start has run.
            if (GameControl.Instance.state == GameState.Story)
            {
                this.Dispose();
                return;
            }

            // -1 both before Start and after the sweep has ended.
            if (this.state == -1)
            {
                return;
            }

            base.Execute(turn);

            this.passTurn++;
            this.curTurn++;

            switch (this.state)
            {
                case 0:
                    this.Move();

                    if (this.curTurn >= this.hurtFrequencyTurn)
                    {
                        this.GetTarget();
                        this.Hurt();
                        this.curTurn = 0;
                    }

                    break;
            }
        }

        private void Move()
        {
            this.startPos = this.GetStartPosition();
            this.lineEffect.VectorPosition1 = this.startPos;
            this.endPos = this.startPos;
            // endPos.x = start.x - 36 + xCalc and z = start.z + 36 * sin(xCalc * π / 72). As xCalc
            // goes from 0 to 36, the angle goes from 0 to π/2. At passTurn 25 with 10 turns per
            // second, xCalc ≈ 10.6 and z ≈ +16.1. At the end, the beam points straight along +z.
            this.endPos.x = this.endPos.x - this.symbol * WaJieSheXian.xMove;
            this.xCalc = this.xOffset * this.passTurn;
            float radian = this.xCalc * Mathf.PI / (WaJieSheXian.xMove * 2.0f);
            this.yCalc = yMove * Mathf.Sin(radian);
            this.endPos.x = this.endPos.x + this.symbol * this.xCalc;
            this.endPos.z = this.endPos.z + this.symbol * this.yCalc;
            this.lineEffect.VectorPosition2 = this.endPos;

            // Execute still finishes its current turn after this, so one last hurt check can run
            // against the final endpoints.
            if (passTurn >= WaJieSheXian.needTime * TurnManager.TurnPerSeconds)
            {
                this.Dispose();
                this.state = -1;
            }
        }

        private void GetTarget()
        {
            this.listTarget.Clear();
            this.endPos.y = 0.0f;

            List<MobController> lstTarget = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Enemy, ActionInstance.CasterUnit.listFriendCategory, ActionInstance.CasterUnit.listTargetCategory, false);
            int count = lstTarget.Count;

            float angle = 0.0f;
            float radian = 0.0f;
            float distance = 0.0f;
            float temp = 0.0f;
            float distanceUnitToLine = 0.0f;

            for (int i = 0; i < count; i++)
            {
                // The beam length is compared with each target's distance from the start. Targets
                // farther away than the beam length plus their radius are skipped.
                distanceUnitToLine = TargetHelper.GetDistanceInBoundaryY(this.startPos, this.endPos);
                distance = TargetHelper.GetDistanceInBoundaryY(lstTarget[i].transform.position, this.startPos);

                if (distanceUnitToLine < distance - lstTarget[i].MobModel.radius)
                {
                    continue;
                }

                Vector3 lineDirection = this.endPos - this.startPos;
                // sin(angle) * distance is the target's sideways distance from the beam. For
                // example, a distance of 10 at 5° gives 0.87; minus a radius of 0.5 that is 0.37,
                // which is within range 1, so the target is hit.
                angle = TargetHelper.GetAngleInBoundaryY(lineDirection, lstTarget[i].transform.position - this.startPos);
                radian = Mathf.Deg2Rad * angle;
                temp = Mathf.Sin(radian) * distance;

                if (temp - lstTarget[i].MobModel.radius > range)
                {
                    continue;
                }

                this.listTarget.Add(lstTarget[i]);
            }
        }

        private void Hurt()
        {
            // Nothing happens on a tick with no targets. A positive Para2 also adds a status to
            // every target hit.
            if (this.listTarget.Count > 0)
            {
                ApplyDamage.ApplyBattleEffect(ActionInstance, listTarget, new List<string>() { UnityHelper.EnumToString(DamageType.Fire), damagePer.ToString(), "0", "0", "0" });
                PlayStatusEffect.ApplyBattleEffect(ActionInstance, listTarget, new List<string>() { "Region1/Battle/Effect/new/C_E_3", "0", "0.5", "0", "1", "0", "1" });

                if (Para2 > 0.0f)
                {
                    AddStatus.ApplyBattleEffect(ActionInstance, listTarget, new List<string>() { Para2.ToString(), "20", "1", "0" });
                }
            }
        }

        private void Dispose()
        {
            if (this.goEffect != null)
            {
                GameObject.Destroy(this.goEffect.gameObject);
            }

            GameObject.Destroy(this.gameObject);
        }
    }
}
