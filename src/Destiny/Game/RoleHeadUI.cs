/*
 * Drives one battle unit's head button. SetBattleUnit binds a MobController, loads its icon and
 * resets the effects. Update then reads the unit's Rage and MaxRage each frame to fill the rage
 * bar. When rage is full, Update enables the button and the full effect and sets the unit's
 * isFullEnergy flag. A click asks BattleManager to use the ability and clears that full state. A
 * missing, dead or destroyed unit greys the icon and disables the button through ChangeState.
 */
using UnityEngine;

namespace Destiny.Game
{
	public class RoleHeadUI : BaseBtnUI 
	{
		
		[HideInInspector]
        public int Rage = 0;
        [HideInInspector]
        public int Blood = 0;

        [HideInInspector]
        public int MaxRage = 1;
        [HideInInspector]
        public int MaxBlood = 1;

        public UITexture Icon;

        MobController unit;                        //当前显示怒气的目标对象

        Collider button;                            //按钮

        bool MobAlive = true;                       //Mob是否死亡

        bool isRageFull = false;

        TweenAlpha tweenAlpha;

        public UISprite UIRage;

        public GameObject FullEffect;

        public GameObject UseEffect;

        const float waitTime = 2f;

        bool isUsing = false;
        float curTime;
		
		void Awake()
		{

            Icon.mainTexture = null;

            UIRage.fillAmount = 0;
		}

	    public void SetBattleUnit( MobController _unit )
		{
		    unit = _unit;

            // The icon name is built from the unit's mobID. The button collider is fetched only
            // here, so it stays null until a unit is set.
            string iconName = UIHelper.GetImgString(_unit.MobModel.mobID, 1, 0, 3);
            Texture tex= TextureLoadManager.GetTexture(iconName);
            Icon.mainTexture = tex;
            button = GetComponent<BoxCollider>();

            FullEffect.SetActive(false);

            UseEffect.SetActive(false);

            isUsing = false;

            MobAlive = true;
            Icon.color = Color.white;
		}

        /// <summary>
        /// Runs its body once per unit, at the first frame the unit is missing or dead. It greys the
        /// icon and disables the button until SetBattleUnit gives it a new unit.
        /// </summary>
        private void ChangeState()
        {
            if (MobAlive)
            {
                Icon.color = Color.black;
                MobAlive = false;
                isRageFull = false;
                if (button != null)
                    button.enabled = false;
                FullEffect.SetActive(false);
                UIRage.fillAmount = 0f;
            }
        }

        // 该角色技能处于完全充能状态
        public bool CheckIsFull()
        {
            return isRageFull;
        }

		// Update is called once per frame
		void Update () 
		{
            // The use effect started in UseAbility stays on for waitTime, two seconds of summed
            // frame time, then hides and the timer restarts from zero.
            if (isUsing)
            {
                curTime += Time.deltaTime;
                if (curTime >= waitTime)
                {
                    UseEffect.SetActive(false);
                    isUsing = false;
                    curTime = 0;
                }
            }

            // A missing or dying unit ends the frame here, so the rage bar stops updating;
            // ChangeState acts only on the first such frame.
            if (unit == null || unit.State == MobActionState.Die || unit.State == MobActionState.Destroy)
            {
                ChangeState();
                return;
            }

            Rage = unit.MobModel.GetAttribute(AttributeType.Rage);
            MaxRage = unit.MobModel.GetAttribute(AttributeType.MaxRage);
            // Rage is clamped to MaxRage, and the full-state changes run only on the frames where
            // fullness changes, so the sprite, button and effect are not reset every frame.
            if (Rage >= MaxRage)
            {
                Rage = MaxRage;
                if (!isRageFull)
                {
                    UIRage.spriteName = "rage2";
                    isRageFull = true;
                    button.enabled = true;
                    unit.isFullEnergy = true;
                    FullEffect.SetActive(true);
                }
            }
            else
            {
                if (Rage < MaxRage && isRageFull)
                {
                    UIRage.spriteName = "rage1";
                    isRageFull = false;
                    button.enabled = false;
                    unit.isFullEnergy = false;
                    FullEffect.SetActive(false);
                }
            }
            // Multiplying by 1f forces float division: Rage 30 of MaxRage 120 gives a fill of 0.25
            // rather than the integer 0.
            UIRage.fillAmount = Rage * 1f / MaxRage;
        }

		public void OnClick()
		{
			UseAbility ();
		}

        private void UseAbility()
        {
            
            if (unit == null)
            {
                return;
            }
            // The ability is used only in Destiny or Multiple battle mode, when the unit reports
            // CanSkillAttack, no use effect is running and rage is full; any failed check returns
            // with nothing changed.
            if (LocalCache.BattleMode == BattleModeEnum.Destiny || LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                if (unit.CanSkillAttack)
                {
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (isUsing)
            {
                return;
            }
            if (!isRageFull)
            {
                return;
            }

            // The full state is cleared here at once, without waiting for Update to see the rage
            // drop.
            BattleManager.TryUseAbility(unit);
            isUsing = true;
            UseEffect.SetActive(true);

            UIRage.spriteName = "rage1";
            isRageFull = false;
            button.enabled = false;
            unit.isFullEnergy = false;
            FullEffect.SetActive(false);

            return;
        }
	}
}
