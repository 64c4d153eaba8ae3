/*
 * Fixed-step turn loop. On each FixedUpdate, LogicUpdate runs every registered IExecutable once
 * for each turn the TurnManager has reached since the last run, then advances the turn while it
 * trails SyncTurn. Pausing does not stop turns: executables that opt in get Pause instead of
 * Execute. Turns added while paused are counted in PauseTurn so that GetTurn can subtract them.
 * Bullet time slows every executable outside a given set to 0.1 for a number of turns.
 * FrameEndActions run after a turn advance and are then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Destiny.Game
{
    public class CoreExecutor : MonoBehaviour
    {
        private TurnManager _TurnManager;
        /// <summary>
        /// Ordered run list. Entries before insertIndex were added to the front section, and later
        /// entries were added to the bottom.
        /// </summary>
        private List<IExecutable> _Executables = new List<IExecutable>();
        private int _LastPlayedTurn = -1;
        private bool isStopAddTurn;
        private bool pausing;
        //以下两个变量是子弹时间用的
        private float _BulletTimeScale = 0.1f;
        /// <summary>
        /// Turns of bullet time left; zero means normal speed.
        /// </summary>
        private int bulletTimeTurn;

        public List<Action> FrameEndActions = new List<Action>();
        /// <summary>
        /// Target turn. The counter only advances while GetTurn(true) is below this value.
        /// </summary>
        public int SyncTurn = 0;
        private int pauseTurn;

        public int PauseTurn
        {
            get { return pauseTurn; }
            set { pauseTurn = value; }
        }

        void Start()
        {
            _TurnManager = new TurnManager();
        }

        /// <summary>
        /// Position for the next front-section insert, so front additions keep their arrival order
        /// ahead of bottom additions. Example: adding A and B to the front and then C to the bottom
        /// gives A, B, C. Adding D to the front after that gives A, B, D, C.
        /// </summary>
        private int insertIndex = 0;
        /// <summary>
        /// Replaces the list and resets the insertion point. The TurnManager and the turn counters
        /// are left as they are.
        /// </summary>
        public void Init()
        {
            _Executables = new List<IExecutable>();
            insertIndex = 0;
        }

        public void RemoveIBaseController()
        {
            _Executables.RemoveAll((a) => { return a is BaseController; });
        }

        public void AddExecutable(IExecutable executable, bool addToBottom = false)
        {
            // A unit added during bullet time starts slowed, matching the ones already present.
            if (bulletTimeTurn > 0)
            {
                executable.TimeScale(_BulletTimeScale);
            }

            if (addToBottom)
            {
                _Executables.Add(executable);
            }
            else
            {
                _Executables.Insert(insertIndex, executable);
                insertIndex++;
            }
        }

        public void RemoveExecutable(IExecutable executable)
        {
            int index = _Executables.IndexOf(executable);
            if (index >= 0)
            {
                // Removing at or before the insertion point shifts the front section back by one.
                // The clamp keeps the insertion point from going below zero.
                if (index <= insertIndex)
                {
                    insertIndex--;
                }
                if (insertIndex < 0)
                {
                    insertIndex = 0;
                }
                _Executables.Remove(executable);
                executable = null;
            }
        }

        public void RemoveExecutableAll()
        {
            _Executables.Clear();
        }

        /// <summary>
        /// Executables in list keep their current time scale, and every other one is slowed. The
        /// turn count drops by one on each LogicUpdate.
        /// </summary>
        public void SetBulletTime(int turn, List<IExecutable> list)
        {
            bulletTimeTurn = turn;
            int length = _Executables.Count;
            for (int i = 0; i < length; i++)
            {
                if (_Executables[i] == null) continue;
                if (list.Contains(_Executables[i])) continue;
                _Executables[i].TimeScale(_BulletTimeScale);
            }
        }

        public void SetBulletEnd()
        {
            bulletTimeTurn = 0;
            int length = _Executables.Count;
            for (int i = 0; i < length; i++)
            {
                if (_Executables[i] == null) continue;
                _Executables[i].TimeScale(1);
            }
        }

        public bool InBulletTime()
        {
            return bulletTimeTurn > 0;
        }

        public void Pause()
        {
            pausing = true;
        }

        public bool IsPausing()
        {
            return pausing;
        }

        public void Resume()
        {
            pausing = false;
        }

        void FixedUpdate()
        {
            LogicUpdate();
        }

        public void SetTurnManager(TurnManager turnManager)
        {
            _TurnManager = turnManager;
        }

        public float GetTime()
        {
            if (_TurnManager == null) return 0;
            return _TurnManager.GetTimePassed();
        }

        public void SetTurn(int turn)
        {
            // Needs a TurnManager, which is created in Start or supplied through SetTurnManager.
            _TurnManager.setTurn(turn);
        }

        /// <summary>
        /// 获取当前回合数
        /// </summary>
        /// <param name="minusPauseTurn"> 是否减去暂停回合数</param>
        /// <returns></returns>
        public int GetTurn(bool minusPauseTurn = true)
        {
            // Example: at manager turn 120 with 20 paused turns, this returns 100.
            if (_TurnManager == null) return 0;
            if (minusPauseTurn)
            {
                return _TurnManager.getTurn() - pauseTurn;
            }
            return _TurnManager.getTurn();
        }

        public void StopAddTurn()
        {
            isStopAddTurn = true;
        }

        public void ResumeAddTurn()
        {
            isStopAddTurn = false;
        }

        public bool IsStopAddTurn()
        {
            return isStopAddTurn;
        }

        public List<IExecutable> Executables
        {
            get { return _Executables; }
        }

        /// <summary>
        /// 游戏主循环方法
        /// </summary>
        public void LogicUpdate()
        {
            if (_TurnManager != null)
            {
                // When the countdown reaches zero, every executable is set back to scale 1.
                if (bulletTimeTurn > 0)
                {
                    bulletTimeTurn--;
                    if (bulletTimeTurn <= 0)
                    {
                        int length = _Executables.Count;
                        for (int i = 0; i < length; i++)
                        {
                            if (_Executables[i] == null) continue;
                            _Executables[i].TimeScale(1);
                        }
                    }
                }

                // Catches up on every turn since the last run. Example: if the last played turn
                // was 5 and the current turn is 7, turns 6 and 7 both run. If the turn has not
                // moved, the body does not run.
                for (int turn = _LastPlayedTurn + 1; turn <= _TurnManager.getTurn(); ++turn)
                {
                    // Works on a copy so that Execute can add or remove units. The Contains check
                    // skips units removed mid-turn, and units added during this turn first run on
                    // a later turn.
                    var list = _Executables.ToList();
                    list.RemoveAll(a => a == null);
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (!_Executables.Contains(list[i])) continue;
                        // While the executor is paused, units with IsPauseWhenGamePause get Pause
                        // and all other units keep executing.
                        if (!pausing || !list[i].IsPauseWhenGamePause)
                        {
                            list[i].Execute(turn);
                        }
                        else if (pausing && list[i].IsPauseWhenGamePause)
                        {
                            list[i].Pause();
                        }

                    }
                }
                _LastPlayedTurn = _TurnManager.getTurn();
                if (!isStopAddTurn)
                {
                    // When the turn has already caught up with SyncTurn, this returns early. That
                    // also skips FrameEndActions for this frame, and they stay queued.
                    if (SyncTurn <= GetTurn(true))
                    {
                        return;
                    }
                    // A turn added while paused is counted, so GetTurn(true) leaves it out.
                    _TurnManager.addTurn();
                    if (pausing)
                    {
                        pauseTurn++;
                    }
                }
                if (FrameEndActions.Count > 0)
                {
                    // Reads Count on every pass, so an action appended during this loop also runs
                    // before the Clear.
                    for (int i = 0; i < FrameEndActions.Count; i++)
                    {
                        FrameEndActions[i]();
                    }
                    FrameEndActions.Clear();
                }
            }
        }
    }
}
