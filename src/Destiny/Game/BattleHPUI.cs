/*
 * Health bar for one unit. SetData stores the unit and shows its name. Execute, run each turn by
 * the core executor it joins in Start, pushes the current and maximum HitPoint to the progress
 * bar; the bar leaves the executor on destroy.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class BattleHPUI : MonoBehaviour,IExecutable
    {
        public UILabel LblName;
        public ProgressBar Progress;

        private MobController mob;

        void Start()
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
        }

  

        void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void SetData(MobController pMob)
        { 
            mob = pMob;
            // mob is stored before the null check, so passing null also stops Execute's updates.
            if (mob == null) return;
            if (LblName != null)
            {
                LblName.text = mob.MobModel.Data.Name;
            }
        }


        #region IExecutable 成员
        /// <summary>
        /// Defaults to true and is exposed to the executor through IsPauseWhenGamePause.
        /// </summary>
        private bool isPausingWhenPause = true;
        public bool IsPauseWhenGamePause
        {
            get
            {
                return isPausingWhenPause;
            }
            set
            {
                isPausingWhenPause = value;
            }
        }

        public void Pause()
        {

        }

        public void Execute(int turn)
        { 
            if(mob == null)
            {
                return;
            }

            Progress.SetValue(mob.MobModel.GetAttribute(AttributeType.HitPoint), mob.MobModel.GetAttribute(AttributeType.MaxHitPoint));
        }

        public void TimeScale(float t)
        {

        }
        #endregion
    }

  
}
