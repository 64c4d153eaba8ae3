/*
 * Shows a boss's health as a stack of bars, with its rage and one buff. SetData splits max HP into
 * amount equal segments, each given a sprite cycled from five names, with curIndex pointing at the
 * top segment still holding HP. FixedUpdate polls HP each step: when it changes, ChangeIndex moves
 * curIndex to the segment holding the HP and SetHpSlider fills the current slider. A trailing
 * slider then slides down to match. The object destroys itself when the mob is gone or its HP is
 * at or below zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Boss血量
    /// </summary>
    public class BattleBossHPUI : MonoBehaviour
    {
        public UISprite SpriteImg;
        public UILabel LblHpCount;
        public UISprite SpriteCurrent;
        public UISprite SpriteTween;
        public UISprite SpriteNext;
        public UISlider SliderCurrent;
        public UISlider SliderTween;
        public UISlider SliderNext;
        public UISlider SliderPower;
        public BattleUIBuffItem BuffItem;
        private BattleBossAbilityCDUI AbilityCDUI;
        private string[] strHpSpriteName = new string[] { "bloodBar_5", "bloodBar_4", "bloodBar_3", "bloodBar_2", "bloodBar_1" };
        private const float tweenSpeed = 0.5f;

        private void Awake()
        {
            AbilityCDUI = GetComponent<BattleBossAbilityCDUI>();
        }

        private MobController mob;
        private int hp;
        private int maxHp;
        private int floorHp;
        private int ceilHp;
        private int lastHp;
        private float maxRage;
        private float curRage;
        private List<string> listHpSprites;
        private int curIndex;
        private int hpPerItem;
        private int status;
        private float destValue;

        public void SetData(MobController pMob, int amount)
        {
            mob = pMob;
            if (mob == null)
            {
                Dispose();
                return;
            }
            LblHpCount.text = "x" + amount.ToString();
            AtlasHelper.SetEnemyMobIcon(SpriteImg, mob.MobSourceOriginal.Icon, "common");
            if (listHpSprites != null)
            {
                listHpSprites.Clear();
                listHpSprites = null;
            }
            listHpSprites = new List<string>();
            int count = 0;
            // The five names repeat in order, so amount 7 uses indexes 0, 1, 2, 3, 4, 0, 1.
            for (int i = 0; i < amount; i++)
            {
                listHpSprites.Add(strHpSpriteName[count]);
                count++;
                if (count >= strHpSpriteName.Length)
                {
                    count = 0;
                }
            }
            curIndex = listHpSprites.Count - 1;
            maxHp = mob.MobModel.GetAttribute(AttributeType.MaxHitPoint);
            lastHp = maxHp;
            // Integer division; for example 1000 HP over 3 bars gives 333 per bar, and amount must
            // be positive or this divides by zero.
            hpPerItem = maxHp / amount;
            maxRage = mob.MobModel.GetAttribute(AttributeType.MaxRage);
            SetHpSprite();
            AbilityCDUI.SetData(pMob as CastAbilityByCDController);
        }

        private void SetHpSprite()
        {
            // The tween slider shares the current sprite, and SpriteNext previews the segment
            // below, which is empty on the last one.
            SpriteCurrent.spriteName = listHpSprites[curIndex];
            SpriteTween.spriteName = listHpSprites[curIndex];
            if (curIndex > 0)
            {
                SpriteNext.spriteName = listHpSprites[curIndex - 1];
            }
            else
            {
                SpriteNext.spriteName = string.Empty;
            }
            LblHpCount.text = "x" + (curIndex + 1).ToString();
        }

        private void SetHpSlider()
        {
            // The fill is HP above the segment floor over the segment size; for example curIndex 2
            // and hpPerItem 333 give floor 666, so HP 800 gives 134/333, about 0.40.
            int curHp = hp - floorHp;
            float value = curHp * 1.0f / hpPerItem;
            SliderCurrent.value = value;
        }

        private void ChangeIndex()
        {
            floorHp = curIndex * hpPerItem;
            ceilHp = (curIndex + 1) * hpPerItem;
            bool changed = false;
            // Steps down one segment at a time; for example HP 500 with curIndex 2 ends at
            // curIndex 1 with floor 333, and SliderTween is set to full so the trailing bar starts
            // from the top of the new segment.
            while (hp < floorHp)
            {
                if (curIndex >= 1)
                {
                    curIndex--;
                    floorHp = curIndex * hpPerItem;
                    ceilHp = (curIndex + 1) * hpPerItem;
                    changed = true;
                    SliderTween.value = 1;
                }
                else
                {
                    break;
                }
            }
            // Healing past the top moves the index up and empties the trailing bar; at the top
            // segment the loop stops even if HP exceeds ceilHp.
            while (hp > ceilHp)
            {
                if (curIndex < listHpSprites.Count - 1)
                {
                    curIndex++;
                    floorHp = curIndex * hpPerItem;
                    ceilHp = (curIndex + 1) * hpPerItem;
                    changed = true;
                    SliderTween.value = 0;
                }
                else
                {
                    break;
                }
            }
            if (changed)
            {
                SetHpSprite();
            }
        }

        private void Dispose()
        {
            GameObject.Destroy(gameObject);
            mob = null;
        }

        private void FixedUpdate()
        {
            if (mob == null)
            {
                Dispose();
                return;
            }
            hp = mob.MobModel.GetAttribute(AttributeType.HitPoint);
            if (hp <= 0)
            {
                Dispose();
                return;
            }
            if (lastHp != hp)
            {
                ChangeIndex();
                SetHpSlider();
                // Damage starts the trailing slider's catch-up tween, while a rise snaps it
                // straight to the current value.
                if (SliderTween.value > SliderCurrent.value)
                {
                    destValue = SliderCurrent.value;
                    status = 1; //tween
                }
                else if (SliderTween.value < SliderCurrent.value)
                {
                    SliderTween.value = SliderCurrent.value;
                }
                lastHp = hp;
            }
            curRage = mob.MobModel.GetAttribute(AttributeType.Rage);
            SliderPower.value = curRage / maxRage;

            switch (status)
            {
                case 1://tween
                    // The slider loses 0.5 per second; inside FixedUpdate, Time.deltaTime is the
                    // fixed step, so a drop from 1.0 to 0.4 takes about 1.2 s.
                    SliderTween.value -= tweenSpeed * Time.deltaTime;
                    if (SliderTween.value <= SliderCurrent.value)
                    {
                        SliderTween.value = SliderCurrent.value;
                        status = 0;
                    }
                    break;
            }
            ShowBuff();
        }
        /// <summary>
        /// 显示buff
        /// </summary>
        private void ShowBuff()
        {
            // Walking backwards means the last SetData call wins, so the single BuffItem ends up
            // showing the lowest-indexed status with IsShowIcon.
            for (int i = mob.StatusList.Count - 1; i >= 0; i--)
            {
                if (mob.StatusList[i].Data.IsShowIcon)
                {
                    this.BuffItem.SetData(mob.StatusList[i]);
                }
            }
        }
    }
}
