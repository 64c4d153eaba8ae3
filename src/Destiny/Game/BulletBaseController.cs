/*
 * Shared base for projectile controllers. It holds the hit payload (damage, source unit, target
 * and ability instance), a per-instance ID that lets a bullet recognise its own BULLET_HIT events,
 * and the delay, speed and time-scale fields that subclasses read in their per-turn Execute.
 * AbilityTrigger forwards hit and destroy moments to the casting ability or status and spawns hit
 * effects. CheckInScreen decides when a bullet has left the view and should be removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public abstract class BulletBaseController : BaseController
    {
        /// <summary>
        /// Each instance gets its own GUID; subclasses compare it with the second BULLET_HIT
        /// argument so that they react only to their own hits.
        /// </summary>
        public string ID = Utils.getGUID();

        public BattleActionInstance ActionInstance;

        public FacadeCategoryEnum CategoryFrom;

        public BaseController UnitFrom;

        public Transform Target;

        public MobController TargetMob;

        public BattleDamage Damage;

        public string TakenAttackName;

        public bool IsCastingAbility;

        /// <summary>
        /// Subclasses spend the first DelayTurn Execute calls only incrementing curTurn before the
        /// bullet acts.
        /// </summary>
        protected int DelayTurn;

        protected int curTurn;

        public string effectPath;

        public string SoundUnique;

        protected float timeScale = 1f;

        protected float speed = 20f;

        public abstract void SetOriginPosition(Vector3 orgPosition);

        public abstract void SetTargetPosition(Vector3 targetPosition);

        public virtual void SetTargetList()
        {
        }

        public override void Execute(int turn)
        {
        }

        public override void TimeScale(float t)
        {
            timeScale = t;
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            return true;
        }

        protected bool CheckInScreen()
        {
            // Unity's overloaded equality reports a destroyed component as null, so a destroyed
            // bullet counts as off screen.
            if (this == null)
            {
                return false;
            }

            // In multiplayer, with PVP data or in PVP replays, the screen test is skipped and
            // bullets stay alive wherever they are.
            if (LocalCache.BattleMode == BattleModeEnum.Multiple||BattleCache.GetInstance().IsPVPData||(LocalCache.BattleMode == BattleModeEnum.Record&&BattleCache.GetInstance().IsPVP))
            {
                return true;
            }

            if (BattleHelper.CheckInScreen(transform.position, 0, 0))
            {
                return true;
            }
            return false;
        }

        public void SetDelay(int delayTurn)
        {
            DelayTurn = delayTurn;
        }

        public virtual void SetTarget(Transform pTarget)
        {
            Target = pTarget;
        }

        public virtual void SetSpeed(float pSpeed)
        {
            speed = pSpeed;
        }

        /// <summary>
        /// The ability takes priority over the status, and only one of them is triggered. With
        /// Onece set, ActionInstance is cleared afterwards, so later calls skip the trigger and
        /// only the effect part can still run.
        /// </summary>
        protected void AbilityTrigger(bool Onece, BattleTriggerType type, List<MobController> targets)
        {
            if (ActionInstance != null)
            {
                if (ActionInstance.CastAbility != null)
                {
                    ActionInstance.CastAbility.Trigger(ActionInstance.CasterUnit, ActionInstance, type, targets);
                }
                else if (ActionInstance.Status != null)
                {
                    ActionInstance.Status.TriggerForInstance(type, ActionInstance.CasterUnit, ActionInstance,
                                                             targets, true);
                }
                if (Onece)
                {
                    ActionInstance = null;
                }
            }

            // Hit effects are spawned only for BulletHit with a target list; each one is parented
            // to the target's take-attack transform, sized by the model size and given a duration
            // of TurnManager.TurnPerSeconds.
            if (type == BattleTriggerType.BulletHit && effectPath != string.Empty && targets != null)
            {
                int n = targets.Count;
                for (int i = 0; i < n; i++)
                {
                    if (targets[i] != null)
                    {
                        float scale = targets[i].MobModel.ModelSize;
                        string resPath = EffectFactory.GetEffectPath(effectPath, scale);
                        int duration = TurnManager.TurnPerSeconds;
                        EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, resPath, 0, duration, 1f, targets[i].TransformTakeAttack);
                    }
                }
            }
        }

        void OnDestroy()
        {
            BattleSyncManager.LogD("die bullet ", transform.position,
                              " damage:", Damage.Damage);
            // Stops the sound registered under SoundUnique whenever the object is destroyed,
            // whichever path destroyed it.
            if(!string.IsNullOrEmpty(SoundUnique))
            {
                SoundManager.Instance.StopSoundByUnique(SoundUnique);
            }
        }
    }
}
