/*
 * Lazily created singleton that cycles through temporary stones built from PetStone data. On
 * creation it registers with GameControl's core executor, which calls Execute. Outside story
 * state, each call counts down the current stone. At zero, it raises a cancel event, queues a copy
 * of the stone as ready and moves to the next stone, wrapping around. GetReadyDestinyData moves
 * the head of the ready queue onto the replace queue. ReplaceDestinyData then triggers that
 * stone's ability from a hidden cast unit and announces the swap. Clear drops everything, so the
 * next Instance access builds a new object.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class TempDestinyControl : IExecutable
    {
        public DestinyData CurDestinyData;
        public List<DestinyData> listReplaceDestinyData;
        public List<DestinyData> listReadyDestinyData;
        private List<DestinyData> listTempDestiny;

        private static TempDestinyControl _instance;
        private int curIndex;
        private int readyTurn;

        private MobController castUnit;

        /// <summary>
        /// Returned by IsPauseWhenGamePause; true unless set otherwise.
        /// </summary>
        private bool pausing = true;

        private TempDestinyControl()
        {
            listTempDestiny = new List<DestinyData>();
            listReplaceDestinyData = new List<DestinyData>();
            listReadyDestinyData = new List<DestinyData>();
            // Starts at -1 so the first EnterNextTempDestiny lands on index 0.
            curIndex = -1;
        }

        public static TempDestinyControl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TempDestinyControl();
                    // If GameControl is absent when the instance is created, no registration
                    // happens and it is not retried later.
                    if (GameControl.Instance != null)
                    {
                        GameControl.Instance.CoreExecutor.AddExecutable(_instance);
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The lists are set to null, so this object must not be used after Clear; Instance creates
        /// a fresh one instead.
        /// </summary>
        public  void Clear()
        {
            if (listTempDestiny != null)
            {
                listTempDestiny.Clear();
                listTempDestiny = null;
            }
            if (listReplaceDestinyData != null)
            {
                listReplaceDestinyData.Clear();
                listReplaceDestinyData = null;
            }
            if (listReadyDestinyData != null)
            {
                listReadyDestinyData.Clear();
                listReadyDestinyData = null;
            }
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(_instance);
            }
            _instance = null;
        }

        /// <summary>
        /// 初始化临时石头列表
        /// </summary>
        public void Init(List<PetStone> listPetStone)
        {
            for (int i = 0, length = listPetStone.Count; i < length; i++)
            {
                var stone = listPetStone[i];
                var data =  CreateDestinyData(stone);
                listTempDestiny.Add(data);
            }
            // Each call advances one place in the rotation, so on a new instance this activates
            // the first stone.
            EnterNextTempDestiny();
        }
        /// <summary>
        /// 创建一个怪物用于放被动等技能id
        /// </summary>
        private void CreateCastUnit()
        {
            // The hidden enemy unit with DoNothing AI acts as the source for the abilities that
            // stones trigger.
            var mob = MobFactory.CreateUnit(260, "TempDestiny", UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, 1, 1, AIEnum.DoNothing, FacadeCategoryEnum.Enemy, UnityEngine.Vector3.one, 0, 0, 0);
            mob.name = "TempDestiny";
            castUnit = mob as MobController;
        }

        public  void SetCastUnitPos(UnityEngine.Vector3 pos)
        {
            if (castUnit != null)
            {
                castUnit.transform.position = pos;
            }
        }
        public  void AddDestinyData(PetStone stone)
        {
            var data = CreateDestinyData(stone);
            listTempDestiny.Add(data);
            // Starts the rotation only if nothing is active; otherwise the new stone waits its
            // turn.
            if (CurDestinyData == null)
            {
                EnterNextTempDestiny();
            }
        }
        public  void RemoveDestinyData(int stoneID)
        {
            // Removes every entry with this ID, iterating backwards so RemoveAt does not skip
            // entries; CurDestinyData is left as it is.
            for(int i=listTempDestiny.Count-1;i>=0;i--)
            {
                if (listTempDestiny[i].ID == stoneID)
                {
                    listTempDestiny.RemoveAt(i);
                }
            }
        }
        public  int GetReadyTime()
        {
            // Remaining turns converted to time and rounded up: 7 turns at 0.5 per turn gives
            // CeilToInt(3.5) = 4.
            return UnityEngine.Mathf.CeilToInt(readyTurn * TurnManager.TIME_PERTURN);
        }        public  void ReplaceDestinyData()
        {
            // Consumes only what GetReadyDestinyData has moved into the replace queue, one stone
            // per call.
            if (listReplaceDestinyData.Count > 0)
            {
                var data = listReplaceDestinyData[0].Copy();
                data.CoolDown = 0;
                var ability = new BattleAbility(data.AbilityID);
                ability.SetLevel(data.Level);
                ability.StoneID = data.ID;
                // A new ability at the stone's level is fired from the cast unit with the
                // TempDestinyActive trigger.
                ability.Trigger(castUnit, BattleTriggerType.TempDestinyActive);
                //换石动画表现
                GameEvent ge = new GameEvent();
                ge.addArgs(data.Index);
                ge.addArgs(data);
			    ge.addArgs(castUnit);
                // Listeners receive the stone's Index, the data and the cast unit, in that order.
                ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyReplace, ge);
                listReplaceDestinyData.RemoveAt(0);
            }
        }
        public  DestinyData GetReadyDestinyData()
        {
            if (listReadyDestinyData.Count > 0)
            {
                // The stone handed out here is also queued for ReplaceDestinyData to consume
                // later.
                var data = listReadyDestinyData[0];
                //收回被替换石头，指石头责任表现里调
                listReplaceDestinyData.Add(data);
                listReadyDestinyData.RemoveAt(0);    
                return data;
            }
            return null;
        }
        private void EnterNextTempDestiny()
        {
            //如果已达当前关卡最大石头，从头开始
            curIndex++;
            // Wraps around, so with three stones index 2 moves to 3 and then resets to 0.
            if (curIndex >= listTempDestiny.Count)
            {
                curIndex = 0;
            }
            //一个临时石头也没有则空着
            if (listTempDestiny.Count <= curIndex)
            {
                CurDestinyData = null;
                return;
            }
            CurDestinyData = listTempDestiny[curIndex];
            // The countdown starts from CoolDown, which CreateDestinyData already converted into
            // turns.
            readyTurn = CurDestinyData.CoolDown;
            if (castUnit == null)
            {
                CreateCastUnit();
            } 
        }
        private void DoInExecute()
        {
            if (CurDestinyData == null)
                return;  
            // Countdown is frozen while the game is in story state.
            if (GameControl.Instance.state != GameState.Story)
            {
                // Falls by one per Execute call.
                readyTurn--;
                if (readyTurn <= 0)
                {
                    //冷却时间到0时。它被替换掉
                    GameEvent ge = new GameEvent();
                    ge.addArgs(CurDestinyData.Index);
                    ge.addArgs(castUnit);
                    ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyCancelByTempActive, ge);
                    readyTurn = 0; 
                    // The ready queue receives a copy, while the rotation moves on to the next
                    // stone.
                    listReadyDestinyData.Add(CurDestinyData.Copy());
                    EnterNextTempDestiny();
                } 
            }
        }
        private DestinyData CreateDestinyData(PetStone pet)
        {
            var sts = pet.Data;
            // CoolDown becomes turns: 3 seconds at 10 turns per second gives 30; ColorType is the
            // rarity minus one.
            var data = new DestinyData
            {
                AbilityID = sts.AbilityID,
                ColorType = (int)sts.Rarity - 1,
                CoolDown = sts.Cooldown * TurnManager.TurnPerSeconds,
                ID = pet.StoneID,
                Icon = sts.Icon,
                isSpecial = sts.Type == StoneType.Special,
                Level = pet.Level,
                InnerCD = sts.InnerCD,
                CurrentInnerCD = 0,
                Chance = sts.GainEnergy,
                SoundID = sts.SoundID,
                EffectType = sts.EffectType,
                Index = pet.Position - 1,//表里0代表无此石头
            };
            return data;
        }
        #region IExecutable接口
        /// <summary>
        /// 游戏暂停时继续被调用
        /// </summary>
        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public virtual void Pause()
        { 
        }
        public virtual void Execute(int turn)
        {
            // The turn argument is ignored; each call is one countdown step.
            DoInExecute();
        }
        public virtual void TimeScale(float t)
        { 
        }
        #endregion

    }
}
