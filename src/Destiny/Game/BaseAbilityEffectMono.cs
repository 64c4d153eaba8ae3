/*
 * Base for per-turn ability scripts: Awake registers the component with the core executor and
 * OnDestroy unregisters it. Subclasses override init and Execute, reading the caster context from
 * ActionInstance, the affected units from targets and their tuning values from Para1 to Para5. The
 * pause flag starts true, init clears it while a skill is in progress, and base Execute sets it
 * again once no skill is running.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 技能逻辑基类
    /// </summary>
    public class BaseAbilityEffectMono : MonoBehaviour, IExecutable
    {
        public BattleActionInstance ActionInstance;
        public List<MobController> targets;

        /// <summary>
        /// 技能传入参数，在子类里可以区分为自己想要处理的事情
        /// </summary>
        public float Para1;
        public float Para2;
        public float Para3;
        public float Para4;
        public string Para5;

        protected bool CheckUnit()
        {
            // Destroys the object and returns true only when there are no targets and there is no
            // caster either; having either one keeps the object alive.
            if (targets == null || targets.Count == 0)
            {
                if (ActionInstance.CasterUnit == null)
                {
                    Destroy(gameObject);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 播放被击中特效
        /// </summary>
        protected void ShowEffect(MobController mob, string effectPath , int duration)
        {
            if (mob == null)
            {
                return;
            }

            var transfrom = mob.transform;
            var para = mob.transform.position;
            // The hit effect goes to the unit's TransformTakeAttack when it has one, and otherwise
            // to the unit's own transform and position.
            if (mob.TransformTakeAttack != null)
            {
                para = mob.TransformTakeAttack.position;
                transfrom = mob.TransformTakeAttack;
            }
            EffectFactory.CreateEffect(BattleEffectShowType.Effect,para,effectPath,0, duration,1f,transfrom,true);
        }
        public virtual void init()
        {
            if (GameControl.Instance.SkillControl != null && GameControl.Instance.SkillControl.IsSkilling)
            {
                pausing = false;
            }
        }

        void Awake()
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
        }

        private void OnDestroy()
        {
            // The null check lets teardown go ahead when GameControl.Instance no longer exists.
            if (GameControl.Instance!=null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }
        /// <summary>
        /// 每帧都执行该方法，以逻辑帧跑
        /// </summary>
        public virtual void Execute(int turn)
        {
            if (IsPauseWhenGamePause==false && GameControl.Instance.SkillControl != null && GameControl.Instance.SkillControl.IsSkilling == false)
            {
                IsPauseWhenGamePause = true;
            }
        }
        private bool pausing = true;
        public bool IsPauseWhenGamePause
        {
            set { pausing = value; }
            get { return pausing; }
        }
        public void Pause()
        {
        }
        public void TimeScale(float scale)
        {
        }
    }
}
