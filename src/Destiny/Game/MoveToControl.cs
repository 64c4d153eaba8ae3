/*
 * Moves this object in a straight line to a destination on the game's turn clock rather than on
 * Unity frames. Awake registers it with CoreExecutor, which calls Execute each turn, and OnDestroy
 * unregisters it. Nothing runs until SetData supplies timing and destination. Then state 0 waits,
 * state 1 moves a fixed distance per turn, and state 2, reached on arrival, does nothing more.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
    public class MoveToControl : MonoBehaviour, IExecutable
    {
        int waitTurn;

        int durationTurn;
        float moveSpeed;
        Vector3 dest;
        Transform myTransform;

        int curTurn;
        int state;
        bool hasData;
        int dieMode;

        void Awake()
        {
            myTransform = transform;
            GameControl.Instance.CoreExecutor.AddExecutable(this, false);
            state = 0;
            hasData = false;
        }

        void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        public void SetData(float pWaitTime, float pDuration, Vector3 pDest, int pDieMode = 0)
        {
            dieMode = pDieMode;

            // Seconds are converted to turns and truncated toward zero.
            waitTurn = (int)(pWaitTime * TurnManager.TurnPerSeconds);

            durationTurn = (int)(pDuration * TurnManager.TurnPerSeconds);
            dest = pDest;
            // Speed is fixed from the distance at this moment, so 6 units over 10 turns moves 0.6
            // per turn. Zero turns with a non-zero distance gives infinite speed, so the object
            // lands on its first moving turn.
            float dis = Vector3.Distance(myTransform.position, dest);
            moveSpeed = dis / durationTurn;

            hasData = true;

        }

        void DoWaitTime()
        {
            curTurn++;
            // curTurn is incremented before the check, so waitTurn 3 switches to moving on the
            // third turn and first moves on the fourth.
            if (curTurn >= waitTurn)
            {
                state = 1;
                curTurn = 0;
            }
        }

        void DoMove()
        {
            float dis = Vector3.Distance(myTransform.position, dest);
            if (dis <= moveSpeed)//到达
            {
                myTransform.position = dest;
                state = 2;
                // dieMode 0 destroys the effect on arrival; any other value leaves it at dest.
                if (dieMode == 0)
                {
                    EffectFactory.DestroyEffect(myTransform);
                }
            }
            else
            {
                var dir = dest - myTransform.position;
                myTransform.position += dir.normalized * moveSpeed;
            }
        }

        #region IExecutable
        bool pausing = true;
        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public void Pause()
        {

        }

        public void Execute(int turn)
        {
            if (!hasData)
            {
                return;
            }
            switch (state)
            {
                case 0:
                    DoWaitTime();
                    break;

                case 1:
                    DoMove();
                    break;
            }
        }

        public void TimeScale(float scale)
        {
        }
        #endregion
    }
}
