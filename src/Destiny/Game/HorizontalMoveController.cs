/*
 * Drives a rigidbody back and forth across x = 0 while the battle's SpecialRuleCount equals this
 * component's value, and holds it still otherwise. The force always points toward x = 0, so the
 * body passes the centre, slows down and comes back. Whenever its velocity has reversed relative
 * to the direction it was running, the body is held at zero velocity for about waitTurn turns
 * before it starts the other way. At that point the animator's RunRight flag and the trail
 * effect's side and rotation are switched. Start picks the initial direction from the starting
 * side and registers with the core executor.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class HorizontalMoveController : MonoBehaviour, IExecutable, ISoundPlay
    {
        public float force;
        public int specialRuleCount;
        public float waitSeconds;
        public Animator animator;
        public Transform TransEffect;
        public float effectOffset;
        Rigidbody rigid;
        Transform myTransform;
        bool moveRight;
        bool forceRight;
        Vector3 vecForceRight, vecForceLeft;
        int waitTurn;
        int curTurn;
        Vector3 rightScale, leftScale;
        Vector3 leftEffect, rightEffect;
        bool start = false;
        bool pausing = true;

        #region ISoundPlay 成员
        public void PreLoadSound()
        {
            SoundManager sMgr = SoundManager.Instance;
            sMgr.CacheSound((int)GameSoundEnum.SUMMON_SHATTERED_1);
        }
        #endregion

        void Start()
        {
            myTransform = transform;
            rigid = gameObject.GetComponent<Rigidbody>();
            rigid.velocity = new Vector3(0, 0, 0);
            // The effect sits on the trailing side: at -effectOffset rotated 90° when running
            // right, and at +effectOffset rotated -90° when running left.
            leftEffect = new Vector3(effectOffset, 0.1f, -0.1f);
            rightEffect = new Vector3(-effectOffset, 0.1f, -0.1f);

            // The effect stays hidden until the first turn on which the rule is active.
            TransEffect.gameObject.SetActive(false);
            // An object starting left of centre begins running right, and one at 0 or to the right
            // begins running left.
            if (myTransform.position.x < 0)
            {
                moveRight = true;
                forceRight = true;
                animator.SetBool("RunRight", true);
                if (TransEffect != null)
                {
                    TransEffect.localPosition = rightEffect;
                    TransEffect.localEulerAngles = new Vector3(0, 0, 90);
                }
            }
            else
            {
                moveRight = false;
                forceRight = false;
                animator.SetBool("RunRight", false);
                if (TransEffect != null)
                {
                    TransEffect.localPosition = leftEffect;
                    TransEffect.localEulerAngles = new Vector3(0, 0, -90);
                }
            }
            vecForceRight = new Vector3(force, 0, 0);
            vecForceLeft = new Vector3(-force, 0, 0);

            waitTurn = (int)(waitSeconds * TurnManager.TurnPerSeconds);
            curTurn = 0;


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
            if (BattleCache.GetInstance().SpecialRuleCount != specialRuleCount)
            {
                // Velocity is zeroed on every inactive turn, so the body does not drift while the
                // rule is off.
                rigid.velocity = Vector3.zero;
                return;
            }

            if (!start)
            {
                start = true;
                TransEffect.gameObject.SetActive(true);
            }
            Vector3 pos = myTransform.position;
            // At exactly x = 0 the previous force direction is kept.
            if (pos.x < 0)
            {
                forceRight = true;
            }
            else if (myTransform.position.x > 0)
            {
                forceRight = false;
            }
            if (forceRight)
            {
                // This means the force now points right but the body was last running left, and
                // its leftward speed has fallen to zero or below, so it is time to turn around.
                if (rigid.velocity.x >= 0 && !moveRight)
                {
                    curTurn++;
                    // The counter goes up once per turn, and turns 1 to waitTurn-1 return early.
                    // With waitTurn 10, the body is held still for 9 turns and moves on the 10th,
                    // while a waitTurn of 0 or 1 gives no pause.
                    if (curTurn < waitTurn)
                    {
                        // Zeroing the velocity also keeps the turnaround condition true on later
                        // turns, so the wait keeps counting.
                        rigid.velocity = Vector3.zero;
                        TransEffect.gameObject.SetActive(false);
                        return;
                    }
                    moveRight = true;
                    TransEffect.gameObject.SetActive(true);
                    animator.SetBool("RunRight", true);
                    if (TransEffect != null)
                    {
                        TransEffect.localPosition = rightEffect;
                        TransEffect.localEulerAngles = new Vector3(0, 0, 90);
                    }
                    curTurn = 0;
                }
            }
            else
            {
                // This is the mirror case: the force points left while the body was running right
                // and has stopped or started moving left.
                if (rigid.velocity.x <= 0 && moveRight)
                {
                    curTurn++;
                    if (curTurn < waitTurn)
                    {
                        rigid.velocity = Vector3.zero;
                        TransEffect.gameObject.SetActive(false);
                        return;
                    }
                    moveRight = false;
                    TransEffect.gameObject.SetActive(true);
                    animator.SetBool("RunRight", false);
                    if (TransEffect != null)
                    {
                        TransEffect.localPosition = leftEffect;
                        TransEffect.localEulerAngles = new Vector3(0, 0, -90);
                    }
                    curTurn = 0;
                }
            }

            if (forceRight)
            {
                // AddForce uses the default force mode, so the push is applied every active turn
                // that does not return early.
                rigid.AddForce(vecForceRight);
            }
            else
            {
                rigid.AddForce(vecForceLeft);
            }
        }

        public void TimeScale(float t)
        {
        }
        #endregion
    }
}
