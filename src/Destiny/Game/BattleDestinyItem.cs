/*
 * One skill button in the player's destiny bar, with its drag-to-cast input. SetData fills the
 * icon, frame, quality sprite and texts and builds OperatorData. DoPerFrame, driven from
 * elsewhere, restores the button when skills become usable and flies it back home after a drop.
 * Dragging above a local y of 200 calls CastAbility, which hides the button and fills
 * Destiny2Manager.BattleRecordTemp. Releasing there calls ConfirmCastAbility, which clears
 * DestinyManager.CanUse and starts scaling. Every input path returns early in Story state unless
 * DestinyActiveInStoryMode is set.
 */
using Destiny.Core;
using System;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 技能按钮控制
    /// </summary>
    public class BattleDestinyItem : MonoBehaviour
    {
        public UISprite Sprite;
        /// <summary>
        /// 可使用效果
        /// </summary>
        public ParticleSystem[] CanUseEffect;
        private UISprite borderSprite;
        public UISprite SpriteColor;
        public UISprite SpriteCD;
        public UISprite SpriteDark;
        public UILabel LblCD;
        private DestinyData data;
        private DestinyOperatorData OperatorData;
        private const float flySpeed = 400;
        private Vector3 originalVec;
        private bool isFlying;
        private string abilityName;
        private string abilityDes;
        private bool draging;
        private int showColorType;
        private const float ChangeNeedTime = 0.5f;

        private int index;
        private UISprite[] sprites;
        /// <summary>
        /// In PVP, when MyGroup is not 1, the unit comes from the enemy dictionary; a missing gamer
        /// ID key makes the indexer throw.
        /// </summary>
        private MobController DestinyUnit
        {
            get
            {
                if (BattleCache.GetInstance().IsPVP && BattleCache.GetInstance().MyGroup != 1)
                {
                    return UnitContainer.Instance.DictEnemyDestinyUnit[LocalCache.Gamer.GamerID];
                }
                else
                {
                    return UnitContainer.Instance.DictDestinyUnit[LocalCache.Gamer.GamerID];
                }
            }
        }

        private void Awake()
        {
            // The start position is the home that drags, flights and enable or disable events
            // return to.
            originalVec = transform.localPosition;
            borderSprite = GetComponent<UISprite>();
            showColorType = -1;
            sprites = GetComponentsInChildren<UISprite>();
        }
        private float curTime;
        private float cdAlphaSpeed;
        private float darkAlphaSpeed;
        /// <summary>
        /// The fade speeds match ChangeNeedTime: 0.706 / 0.5 = 1.412, so over 0.5 s the dark
        /// overlay goes from 0.706 to 0 while the CD sprite goes from 0 to 1; at 0.25 s they are
        /// 0.353 and 0.5.
        /// </summary>
        private const float darkAlpha = 0.706f;

        public void Reset()
        {
            curTime = 0;
            SpriteCD.alpha = 0;
            SpriteDark.alpha = darkAlpha;
        }

        public void SetData(DestinyData pData, int pIndex)
        {
            Reset();
            transform.localScale = Vector3.one;
            LblCD.text = (pData.CoolDown / TurnManager.TurnPerSeconds).ToString();
            cdAlphaSpeed = 2;
            darkAlphaSpeed = 1.412f;
            index = pIndex;
            data = pData;
            OperatorData = new DestinyOperatorData() { AbilityID = data.AbilityID, ID = data.ID, Index = data.Index };
            UIHelper.SetIcon(Sprite, data.Icon, "w1006");
            // The special frame goes only on index 1, and only while currentSpecialIndex is not
            // -1.
            if (DestinyManager.currentSpecialIndex != -1 && pIndex == 1)
            {
                borderSprite.spriteName = "specialFrame";
            }
            else
            {
                borderSprite.spriteName = "skillFrame";
            }
            // The quality sprite is ColorType plus one, so ColorType 0 gives "quality_1".
            SpriteColor.spriteName = "quality_" + (data.ColorType + 1).ToString();
            if (data != null)
            {
                AbilitySource source = Destiny.Framework.SourceCache<AbilitySource>.GetSource(data.AbilityID);
                this.abilityName = source.Name;
                string desc = source.BriefText;
                if (string.IsNullOrEmpty(desc))
                {
                    desc = source.Brief;
                }
                this.abilityDes = desc;
            }
            // Hiding first resets showColorType to -1, so the show call replays the effect even
            // when the colour is the same as before.
            ShowDestiny(false);
            ShowDestiny(true);
        }
        private void ShowDestiny(bool show)
        {
            for (int i = sprites.Length - 1; i >= 0; i--)
            {
                sprites[i].enabled = show;
            }
            if (show)
            {
                if (DestinyManager.CanUse)
                {
                    ShowEffect(data.ColorType);
                }
                else
                {
                    ShowEffect();
                }
            }
            else
            {
                ShowEffect();
            }
            LblCD.enabled = show;
        }

        /// <summary>
        /// The early return keeps a playing effect from restarting every frame; colorType must be a
        /// valid index into CanUseEffect, and -1 turns all effects off.
        /// </summary>
        private void ShowEffect(int colorType = -1)
        {
            if (showColorType == colorType)
            {
                return;
            }
            showColorType = colorType;
            for (int i = CanUseEffect.Length -1; i >= 0; i--)
            {
                CanUseEffect[i].gameObject.SetActive(false);
            }
            if (colorType >= 0)
            {
                CanUseEffect[colorType].gameObject.SetActive(true);
                CanUseEffect[colorType].Play();
            }
        }

        /// <summary>
        /// 从不能使用到可以使用
        /// </summary>
        public void ChangeToCanUse()
        {
            // Each call adds one frame's time until 0.5 s has passed, then snaps to the final
            // alphas; Reset starts the fade again.
            if (curTime < ChangeNeedTime)
            {
                curTime += Time.deltaTime;
                if (curTime >= ChangeNeedTime)
                {
                    SpriteCD.alpha = 1;
                    SpriteDark.alpha = 0;
                }
                else
                {
                    SpriteCD.alpha = curTime * cdAlphaSpeed;
                    SpriteDark.alpha = (ChangeNeedTime - curTime) * darkAlphaSpeed;
                }
            }
        }

        // 为了技能刷新有延迟，故不用写成方法传参的方式
        public bool CheckDataUpdate()
        {
            // Returns true only for an item whose data has been cleared while its GameObject is
            // still active.
            if (data == null)
            {
                return this.gameObject.activeSelf;
            }
            return false;
        }

        /// <summary>
        /// 缩小
        /// </summary>
        public void Scaling(Vector3 speed)
        {
            ShowEffect();
            // Each call shrinks by speed, and on reaching zero the data is cleared, which
            // CheckDataUpdate then reports.
            transform.localScale -= speed;
            if (transform.localScale.x <= 0)
            {
                transform.localScale = Vector3.zero;
                data = null;
                OperatorData = null;
            }
        }

        public void ScalingFinish()
        {
            data = null;
            OperatorData = null;
        }

        private void OnEnable()
        {
            // Enable and disable both put a button that has data back home and visible, and clear
            // the shared drag flags.
            if (data != null)
            {
                transform.localPosition = originalVec;
                ShowDestiny(true);
                Destiny2Manager.DragOut = false;
                Destiny2Manager.DragEnd = false;
            }
        }

        private void OnDisable()
        {
            if (data != null)
            {
                transform.localPosition = originalVec;
                ShowDestiny(true);
                Destiny2Manager.DragOut = false;
                Destiny2Manager.DragEnd = false;
            }
        }

        public void DoPerFrame()
        {
            // Skipped while an item is dragged out, so a button hidden by CastAbility stays
            // hidden.
            if (DestinyManager.CanUse && !Destiny2Manager.DragOut)
            {
                //解除XP弹框的置灰
                this.Sprite.color = Color.white;
                if (data != null)
                {
                    ShowEffect(data.ColorType);
                }
                if (!Sprite.enabled)
                {
                    ShowDestiny(true);
                }
            }
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && draging && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                transform.localPosition = originalVec;
                isFlying = false;
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                draging = false;
            }
            else if (isFlying)
            {
                // The button moves flySpeed units per call; for example 1000 units away becomes
                // 600, then 200, then snaps home.
                if (Vector3.Distance(transform.localPosition, originalVec) < flySpeed)
                {
                    transform.localPosition = originalVec;
                    isFlying = false;
                }
                else
                {
                    transform.localPosition += (originalVec - transform.localPosition).normalized * flySpeed;
                }
            }
        }

        private void OnPress(bool isDown)
        {
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }
            // Press stores this item's name, description, colour and index in the managers, and
            // release clears them.
            if (isDown)
            {
                Destiny2Manager.AbilityDes = this.abilityDes;
                Destiny2Manager.AbilityName = this.abilityName;
                DestinyManager.AbilityColorType = data.ColorType;
                DestinyManager.AbilityIndex = index;
                draging = true;
            }
            else
            {
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                DestinyManager.AbilityColorType = 0;
                DestinyManager.AbilityIndex = 0;
            }
        }

        private void OnDrag()
        {
            //演示过程中只能使用普通攻击
            if (DestinyManager.JustUseCenter && index != 1)
            {
                return;
            }
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                transform.localPosition = originalVec;
                ShowDestiny(true);
                Destiny2Manager.DragOut = false;
                Destiny2Manager.DragEnd = false;
                return;
            }
            if (!DestinyManager.CanUse)
                return;
            if (!draging)
                return;
            if (LocalCache.BattleMode == BattleModeEnum.Single || LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                isFlying = false;
                // The pointer is mapped through the UI camera with z flattened to 0, and the 200
                // threshold is tested in local coordinates.
                Vector3 position = UIContainer.Instance.uiCamera.ScreenToWorldPoint(Input.mousePosition);
                position.z = 0;
                transform.position = position;
                if (transform.localPosition.y >= 200f)
                {
                    // DragOut set by CastAbility stops a repeat cast for the rest of the drag, and
                    // dragging back below 200 clears it and shows the button again.
                    if (!Destiny2Manager.DragOut)
                    {
                        //少许卡顿
                        CastAbility();
                    }
                }
                else
                {
                    Destiny2Manager.DragOut = false;
                    ShowDestiny(true);
                }
            }
        }

        private void OnDragEnd()
        {
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
                return;
            if (!DestinyManager.CanUse)
                return;
            // Releasing above 200 confirms the cast in any battle mode, while a release below it
            // flies back home only in Single or Multiple mode.
            if (transform.localPosition.y >= 200f)
            {
                ConfirmCastAbility();
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Single || LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                draging = false;
                isFlying = true;
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
            }
        }

        public void ConfirmCastAbility()
        {
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
                return;
            if (!DestinyManager.CanUse)
                return;
            // Clearing CanUse blocks further casts from every item until it is set again
            // elsewhere.
            draging = false;
            DestinyManager.CanUse = false;
            Destiny2Manager.AbilityDes = string.Empty;
            Destiny2Manager.AbilityName = string.Empty;
            Destiny2Manager.BattleRecordTemp.GamerID = LocalCache.Gamer.GamerID;
            Destiny2Manager.BattleRecordTemp.ArrPara.Category = DestinyUnit.Category;
            Destiny2Manager.BattleRecordTemp.ArrPara.Data = OperatorData;
            Destiny2Manager.BattleRecordTemp.ArrPara.Level = DestinyUnit.MobModel.level;
            Destiny2Manager.BattleRecordTemp.ArrPara.Vec = Vector3.zero;
            Destiny2Manager.DragEnd = true;

            // Only Single mode records the last ability and stone and selects the destiny here,
            // and IsScaling is set in every mode.
            if (LocalCache.BattleMode == BattleModeEnum.Single)
            {
                Destiny2Manager.LastAbilityID = data.AbilityID;
                Destiny2Manager.LastStoneID = data.ID;
                DestinyManager.SelectDestiny(data);
            }
            DestinyManager.IsScaling = true;
        }

        public void CastAbility()
        {
            //关闭盟主助阵技能
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }
            if (!DestinyManager.CanUse)
            {
                return;
            }

            // Unlike ConfirmCastAbility, this leaves CanUse set and marks DragOut rather than
            // DragEnd, preparing the record without committing it.
            ShowDestiny(false);
            Destiny2Manager.AbilityDes = string.Empty;
            Destiny2Manager.AbilityName = string.Empty;
            Destiny2Manager.BattleRecordTemp.GamerID = LocalCache.Gamer.GamerID;
            Destiny2Manager.BattleRecordTemp.ArrPara.Category = DestinyUnit.Category;
            Destiny2Manager.BattleRecordTemp.ArrPara.Data = OperatorData;
            Destiny2Manager.BattleRecordTemp.ArrPara.Level = DestinyUnit.MobModel.level;
            Destiny2Manager.BattleRecordTemp.ArrPara.Vec = Vector3.zero;
            Destiny2Manager.DragOut = true;
        }
    }
}
