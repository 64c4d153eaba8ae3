/*
 * Previews an area ability as a range marker the player drags. Init registers the marker with the
 * local gamer's operation mob and reads ready time, effects and select range from the ability
 * source. It scales the marker to the range widened by RangePercent, picks a red or green prefab
 * by target camp, and shows the ability-name UI and the caster effect. Drag moves the marker to
 * the boundary-clamped drag point. SetSummonPos commits the marker: it can notify, arm
 * BattleAbilityReady and spawn a RangeControl there, while DragEnd only tears the preview down.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class SkillRangeControl : DoNothingController
    {
        private BattleActionInstance instance;

        /// <summary>
        /// Filled in Awake from the same GameObject; SetSummonPos arms it in Franchise mode.
        /// </summary>
        public BattleAbilityReady ready;

        private float readyTime;

        /// <summary>
        /// 显示时间
        /// </summary>
        private float showTime;

        /// <summary>
        /// 图片物件
        /// </summary>
        public GameObject ShowRenderer;

        /// <summary>
        /// 专属技能名称
        /// </summary>
        private AbilityNameShowUI abilityNameShow;

        /// <summary>
        /// 颜色类型
        /// </summary>
        private int colorType;

        /// <summary>
        /// 技能开始前effect路径
        /// </summary>
        private string effectPath;

        /// <summary>
        /// 技能开始前effect持续时间
        /// </summary>
        private float effectTime;

        /// <summary>
        /// RedRange when the ability selects enemies, GreenRange for any other camp.
        /// </summary>
        private BattlePrefabEnum pf;

        /// <summary>
        /// Full width used for the marker's x and z scale; RangeControl receives half of it. For
        /// example, SelectRange 4 with RangePercent 25 gives 4 * 2 * 1.25 = 10, so the scale is 10
        /// and the radius 5.
        /// </summary>
        private float range;

        /// <summary>
        /// 召唤不成功时从内存里销毁自己，还原预知技能
        /// </summary>
        private bool needDestory;
        public SkillRangeControl()
        {

        }

        void Awake()
        {
            ready = GetComponent<BattleAbilityReady>();
        }

        public void Init(int pAbility, int pColorType, BattleActionInstance pInstance)
        {
            if (!Destiny2Manager.DragEnd)
                needDestory = true;

            // Registration and DragSetPos use the local gamer's id, and both run before the
            // ability source is read.
            GameControl.Instance.DictOperationMob[LocalCache.Gamer.GamerID].SetSkillRange(this);
            GameControl.Instance.DictOperationMob[LocalCache.Gamer.GamerID].DragSetPos();

            AbilitySource abSource = SourceCache<AbilitySource>.GetSource(pAbility);
            readyTime = abSource.ReadyTime;
            effectPath = abSource.ReadyEffectPath;
            effectTime = abSource.ReadyEffectTime;

            Vector3 size = Vector3.one;

            range = abSource.SelectRange * 2f;

            if (abSource.SelectCamp == SelectTargerCampEnum.Enemy)
                pf = BattlePrefabEnum.RedRange;
            else
                pf = BattlePrefabEnum.GreenRange;

            //加成特殊逻辑
            float rangePercent = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, null);
            range *= (1 + rangePercent * 0.01f);

            // Only x and z are scaled; y stays 1.
            size.x = range;
            size.z = range;
            transform.localScale = size;

            instance = pInstance;

            showTime = abSource.RangeShowTime;

            colorType = pColorType;

            //专属技能名称
            Transform obj = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIAbilityName);
            abilityNameShow = obj.GetComponent<AbilityNameShowUI>();

            string brf = abSource.BriefText;
            if (string.IsNullOrEmpty(brf))
            {
                brf = abSource.Brief;
            }
            
            // The name UI is anchored to this marker's transform and given the range, then placed
            // at the marker's position.
            abilityNameShow.Init(null, colorType, abSource.Name, brf, transform, range, abSource);
            abilityNameShow.SetVec(transform.position);

            //技能启动动作
            if (!string.IsNullOrEmpty(abSource.OperatorEffectPath))
            {
                int effectTurn = (int)(abSource.OperatorEffectTime * TurnManager.TurnPerSeconds);

                Transform effect = EffectFactory.CreateEffect(
                    BattleEffectShowType.AbilityEffect, 
                    instance.CasterUnit.transform.position,
                    abSource.OperatorEffectPath,
                    instance.CasterUnit.gameObject.layer, effectTurn);

                if (effect != null)
                {
                    effect.localEulerAngles = instance.CasterUnit.transform.localEulerAngles;
                } 
            }
        }

        public override void Execute(int turn)
        {

        }

        public override void Drag(int index, int count, Vector3 vec)
        {
            // The drag point is first clamped into the battle boundary.
            vec = UnitContainer.Instance.GetInBoundaryByDrag(vec);

            transform.position = vec;

            //记录技能施放
            if (!Destiny2Manager.DragEnd)
                Destiny2Manager.AbilityDestPos = vec;

            // When DragOut is false, the name UI is removed and the marker is destroyed at once.
            if (!Destiny2Manager.DragOut)
            {
                if (abilityNameShow != null)
                    Destroy(abilityNameShow.gameObject);
                DestroyImmediate(gameObject);
            }
        }

        public override void SetSummonPos()
        {
            // Without a name UI nothing is committed.
            if (abilityNameShow == null)
                return;

            Destroy(abilityNameShow.gameObject);
            ShowRenderer.SetActive(false);

            // The marker position is recorded before the needDestory check, so it is stored even
            // when the marker is then destroyed.
            Destiny2Manager.BattleRecordTemp.ArrPara.Vec = transform.position;

            if (needDestory)
            {
                Destroy(gameObject);
                return;
            }

            if (Destiny2Manager.DragEnd)
            {
                // Stays true except in Multiple mode, and is passed to RangeControl.init.
                bool checkEnmey = true;

                //技能提示
                if (LocalCache.BattleMode == BattleModeEnum.Franchise)
                {
                    GameEvent evt = new GameEvent();
                    evt.addArgs(Destiny2Manager.CurUseIndex);
                    ClientNotifier.GetInstance().Notify<Destiny2Control>(
                    GameLogType.DestinyAbilityFinish, evt);
                 
                    // The only ready target is this marker itself.
                    ready.SetData(readyTime, instance, new List<MobController>() { this }, effectPath, effectTime);

                }
                else if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                {
                    checkEnmey = false;
                }

                // In story state no RangeControl is spawned.
                if (GameControl.Instance.state != GameState.Story)
                {
                    GameObject go = BattlePrefabFactory.CreateGo(pf);
                    go.name = Utils.getGUID();
                    RangeControl rc = go.GetComponent<RangeControl>();
                    // RangeControl receives the radius, half of range.
                    rc.init(transform.position, range * 0.5f, showTime, checkEnmey);

                    // In Multiple mode the spawned control's GUID is written to the record, the
                    // control is registered by that GUID, and the marker is destroyed; in other
                    // modes the marker stays.
                    if (!checkEnmey)
                    {
                        //多人战斗打包记录
                        Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag = go.name;
                        CollectionHelper.Add(UnitContainer.Instance.DictGUIDToRangeControl, go.name, rc);
                        Destroy(gameObject);
                    }
                }
            }
        }

        public override void DragEnd()
        {
            // With no name UI, DragEnd leaves the marker untouched.
            if (abilityNameShow == null)
                return;

            Destroy(abilityNameShow.gameObject);
            ShowRenderer.SetActive(false);

            Destroy(gameObject);
        }
    }
}
