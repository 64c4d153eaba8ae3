/*
 * Previews a directional ability aimed from its caster. Init reads the ready time, ready effect
 * and select range from the ability's source record and widens the range by the RangePercent
 * enhancement. It then shows the ability-name UI, plays the caster's operator effect and registers
 * itself with the gamer's operation mob through SetSkillRange. While the player drags, Drag turns
 * the object from the caster toward the drag point and records that point. SetPos aims once and
 * commits at once through UseDestiny. DragEnd or UseDestiny removes the name UI and, depending on
 * battle mode and the drag phase, arms BattleAbilityReady and reports DestinyAbilityFinish, or
 * destroys the object.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class LineDirectionControl : DoNothingController
    {
        private BattleActionInstance instance;

        private BattleAbilityReady ready;

        /// <summary>
        /// Seconds handed to BattleAbilityReady.SetData when the ability is committed.
        /// </summary>
        private float readyTime;

        private AbilityNameShowUI abilityNameShow;
        /// <summary>
        /// 技能开始前effect路径
        /// </summary>
        private string effectPath;
        /// <summary>
        /// 技能开始前effect持续时间
        /// </summary>
        private float effectTime;
        /// <summary>
        /// 颜色类型
        /// </summary>
        private int colorType;

        /// <summary>
        /// Select range doubled, then scaled by RangePercent. For example, SelectRange 3 with
        /// RangePercent 20 gives 3 * 2 * 1.2 = 7.2.
        /// </summary>
        private float range;

        /// <summary>
        /// 召唤不成功时从内存里销毁自己，还原预知技能
        /// </summary>
        private bool needDestory;
        public LineDirectionControl() { }

        void Awake()
        {
            // BattleAbilityReady must sit on the same GameObject, because UseDestiny and DragEnd
            // call SetData on it.
            ready = GetComponent<BattleAbilityReady>();
        }

        public void Init(int pAbility, int pColorType, BattleActionInstance pInstance)
        {
            // The flag is captured only at Init time; a later change of DragEnd does not clear it.
            if (!Destiny2Manager.DragEnd)
                needDestory = true;

            AbilitySource abSource = SourceCache<AbilitySource>.GetSource(pAbility);
            readyTime = abSource.ReadyTime;
            effectPath = abSource.ReadyEffectPath;
            effectTime = abSource.ReadyEffectTime;

            Vector3 size = Vector3.one;
            
            range = abSource.SelectRange * 2f;
            
            // RangePercent is a percentage, so a value of 50 multiplies the range by 1.5.
            float rangePercent = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, null);
            range *= (1 + rangePercent * 0.01f);

            transform.localScale = Vector3.one;
            instance = pInstance;
            colorType = pColorType;

            //专属技能名称
            Transform obj = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIAbilityName);
            abilityNameShow = obj.GetComponent<AbilityNameShowUI>();

            string brf = abSource.BriefText;
            // Falls back to Brief when BriefText is null or empty.
            if (string.IsNullOrEmpty(brf))
            {
                brf = abSource.Brief;
            }

            abilityNameShow.Init(null, colorType, abSource.Name, brf, null, 2f, abSource);

            //技能启动动作
            if (!string.IsNullOrEmpty(abSource.OperatorEffectPath))
            {
                // Converts the effect length from seconds to whole turns, truncating. For example,
                // 1.5 s at 20 turns per second gives 30 turns.
                int effectTurn = (int)(abSource.OperatorEffectTime * TurnManager.TurnPerSeconds);

                Transform effect = EffectFactory.CreateEffect(BattleEffectShowType.AbilityEffect, instance.CasterUnit.transform.position,
                    abSource.OperatorEffectPath,
                    instance.CasterUnit.gameObject.layer, effectTurn, 1f);

                if (effect != null)
                {
                    // Turns the launch effect to match the caster's facing.
                    effect.localEulerAngles = instance.CasterUnit.transform.localEulerAngles;
                } 
            }

            // The operation mob is looked up by the instance's GamerID.
            GameControl.Instance.DictOperationMob[pInstance.GamerID].SetSkillRange(this);
        }

        public void SetPos(Vector3 pos)
        {
            // Aims and commits in one step, without waiting for a drag to end.
            SetDirection(pos);
            UseDestiny();
        }

        void SetDirection(Vector3 pos)
        {
            // The raw target point is kept on the instance; Drag and DragEnd copy it into the
            // battle record.
            instance.Direction = pos;

            transform.position = instance.CasterUnit.transform.position;

            // Zeroing y keeps the rotation to a turn about the vertical axis, whatever the height
            // of the point.
            Vector3 vel = pos - transform.position;
            vel.y = 0f;
            Quaternion tilt = Quaternion.LookRotation(vel);
            transform.rotation = tilt;
        }

        public override void Execute(int turn)
        {

        }

        public void UseDestiny()
        {
            // Without a name UI nothing is committed and the preview is just removed.
            if (abilityNameShow == null)
            {
                Destroy(gameObject);
                return;
            }

            Destroy(abilityNameShow.gameObject);

            // In story state the ready phase is not armed, but the name UI is still removed.
            if (GameControl.Instance.state != GameState.Story)
                ready.SetData(readyTime, instance, instance.TargetList, effectPath, effectTime);

            //技能提示
            if (LocalCache.BattleMode == BattleModeEnum.Franchise)
            {
                // In Franchise mode the record is saved before DestinyAbilityFinish is sent with
                // the current use index.
                Destiny2Manager.SaveRecord();

                GameEvent evt = new GameEvent();
                evt.addArgs(Destiny2Manager.CurUseIndex);
                ClientNotifier.GetInstance().Notify<Destiny2Control>(
                    GameLogType.DestinyAbilityFinish, evt);
            }
        }

        public override void Drag(int index, int count, Vector3 vec)
        {
            SetDirection(vec);
            abilityNameShow.SetVec(vec);
            // The destination is recorded only while the drag phase has not ended.
            if (!Destiny2Manager.DragEnd)
            {
                //记录技能目标位置
                Destiny2Manager.AbilityDestPos = instance.Direction;
            }
            // As soon as Destiny2Manager.DragOut is false, the preview is removed at once with
            // DestroyImmediate rather than at frame end.
            if (!Destiny2Manager.DragOut)
            {
                DestroyImmediate(gameObject);
            }
        }

        public override void DragEnd()
        {
            if (abilityNameShow == null)
            {
                Destroy(gameObject);
                return;
            }
            Destroy(abilityNameShow.gameObject);

            // The direction is written to the temporary record before any branch, so it is stored
            // even when the object is destroyed below.
            Destiny2Manager.BattleRecordTemp.ArrPara.Vec = instance.Direction;

            if (needDestory)
            {
                Destroy(gameObject);
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Franchise && Destiny2Manager.DragEnd)
            {
                GameEvent evt = new GameEvent();
                evt.addArgs(Destiny2Manager.CurUseIndex);
                ClientNotifier.GetInstance().Notify<Destiny2Control>(
                    GameLogType.DestinyAbilityFinish, evt);

                if (GameControl.Instance.state != GameState.Story)
                    ready.SetData(readyTime, instance, instance.TargetList, effectPath, effectTime);

                Destiny2Manager.SaveRecord();
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
