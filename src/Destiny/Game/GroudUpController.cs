/*
 * Raises and lowers an object on a timer, active only while the battle's SpecialRuleCount equals
 * this component's specialRuleCount. It waits waitSeconds worth of turns, snaps to height
 * GroupUpY, stays there for duration worth of turns, snaps back to the original local position,
 * and then repeats. With each snap, the effect transform starts sliding along local z by a fixed
 * step per turn, up to 0 while raised and down to minPosZ while lowered. Start converts the
 * seconds into turns and registers with the core executor, and OnDestroy unregisters.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class GroudUpController : MonoBehaviour, IExecutable, ISoundPlay
    {
        public int specialRuleCount;
        public float waitSeconds;
        public float duration;
        public float GroupUpY;
        public Transform effect;
        int waitTurn;
        int curTurn;
        int durationTurn;
        Transform myTransform;
        Vector3 GroupUp, originalVec;
        bool isGroupUp = false;
        public float minPosZ;
        public float effectSpeed;
        int effectMoveState=0;// 1=向上移动，2=向下移动
        Vector3 effectPos;
        private float effectSpeedTurn;
        bool pausing = true;

        #region ISoundPlay 成员
        public void PreLoadSound()
        {
            SoundManager sMgr = SoundManager.Instance;
            sMgr.CacheSound((int)GameSoundEnum.SUMMON_SHATTERED);
        }
        #endregion

        void Start()
        {
            myTransform = transform;
            originalVec = myTransform.localPosition;
            GroupUp = myTransform.localPosition;
            GroupUp.y = GroupUpY;

            // Seconds become whole turns by truncation. For example, if TurnPerSeconds were 20,
            // 1.5 seconds would give 30 turns.
            waitTurn = (int)(waitSeconds * TurnManager.TurnPerSeconds);
            curTurn = 0;
            effectMoveState = 0;
            // The per-turn step is the speed multiplied by the time each turn lasts.
            effectSpeedTurn = effectSpeed * TurnManager.TIME_PERTURN;
            isGroupUp = false;

            durationTurn = (int)(duration * TurnManager.TurnPerSeconds);
            GameControl.Instance.CoreExecutor.AddExecutable(this, false);
        }

    	void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        #region IExecutable 成员

        public bool IsPauseWhenGamePause
        {
            get
            {
                return pausing;
            }
            set
            {
                pausing = value;
            }
        }

        public virtual void Pause()
        {
        }

        public virtual void Execute(int turn)
        {
            // While the rule count differs, nothing advances: the timer, the height and the effect
            // all stay where they are.
            if (BattleCache.GetInstance().SpecialRuleCount != specialRuleCount)
            {
                return;
            }
            curTurn++;
            if (!isGroupUp)
            {
                if (curTurn >= waitTurn)
                {
                    myTransform.localPosition = GroupUp;
                    effectMoveState = 1;

                    // The counter is reset on each switch, so the wait and the raised duration are
                    // each measured from the moment of switching.
                    curTurn = 0;
                    isGroupUp = true;
                }
            }
            else
            {
                if (curTurn >= durationTurn)
                {
                    myTransform.localPosition = originalVec;
                    effectMoveState = 2;

                    curTurn = 0;
                    isGroupUp = false;
                }
            }

            // The movement state is kept after the effect reaches its limit, so each later turn
            // simply clamps the effect at 0 or minPosZ again.
            if (effectMoveState == 1)
            {
                effectPos = effect.localPosition;
                effectPos.z += effectSpeedTurn;
                if (effectPos.z > 0)
                {
                    effectPos.z = 0;
                }
                effect.localPosition = effectPos;
            }
            else if (effectMoveState == 2)
            {
                effectPos = effect.localPosition;
                effectPos.z -= effectSpeedTurn;
                if (effectPos.z < minPosZ)
                {
                    effectPos.z = minPosZ;
                }
                effect.localPosition = effectPos;
            }
        }

        public void TimeScale(float t)
        {
        }
        #endregion
    }
}
