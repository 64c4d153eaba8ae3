/*
 * Drives the boss skill bar from a CastAbilityByCDController. SetData binds the controller,
 * installs the cast and interrupt callbacks and shows the current ability name. FixedUpdate then
 * polls the controller's state each step: state -1 holds the yellow bar at its stored progress,
 * and a state change swaps sprites and which of the yellow or gray sliders is visible. It also
 * sets a countdown label in seconds, refreshes the name when the controller flags ShowNextAbility,
 * and fires a tutorial trigger near 90 percent. The callbacks run a short light flash on cast, or
 * the interrupt sprite and animation.
 */
using Destiny.Core;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleBossAbilityCDUI : MonoBehaviour
    {
        private const string YellowReady = "bossPowerBar1";
        private const string YellowLead = "bossPowerBar2";
        private const string YellowLight = "bossPowerBar3";
        private const string GrayReady = "bossPowerBar1_no";
        private const string GrayLead = "bossPowerBar2_no";
        private const string GrayLight = "bossPowerBar3_no";
        private const string RedInterrupt = "bossPowerBarInterrupt";

        public UISlider SliderThumbYellow;
        public UISlider SliderThumbGray;

        public GameObject GoTip;
        public UILabel LblAbilityBrief;

        public UISprite SpriteYellow;
        public UISprite SpriteGray;
        public UISprite GoLightYellow;
        public UISprite GoLightGray;
        public UILabel LblTime;

        private CastAbilityByCDController control;
        public Animator AnimInterrupt;
        private bool start = false;

        private int curState = -1;
        private float curProgress;
        public void SetData(CastAbilityByCDController pMob)
        {
            if (pMob == null)
            {
                Hide();
                return;
            }
            // Resetting curState to -1 makes the next FixedUpdate treat any state as a change and
            // reapply the sprites.
            curState = -1;
            start = true;
            control = pMob;
            // Plain assignment replaces any handlers already on the controller, not adds to them.
            control.OnDelegateCastSkill = CastSkill;
            control.OnDelegateInterruptSkill = InterruptSkill;
            GetCurrentAbility();
        }

        private void GetCurrentAbility()
        {
            AbilitySource source = control.GetCurrentSource();
            if (source != null)
            {
                LblAbilityBrief.text = source.Name;
            }
            else
            {
                Hide();
            }
            // Clearing the flag stops FixedUpdate from re-reading the source every step until the
            // controller raises it again.
            control.ShowNextAbility = false;
        }

        private void Hide()
        {
            GoTip.SetActive(false);
            SliderThumbYellow.gameObject.SetActive(false);
            SliderThumbGray.gameObject.SetActive(false);
        }

        /// <summary>
        /// 技能释放
        /// </summary>
        private void CastSkill()
        {
            // Only states 0 and 1 flash; the light fades to full alpha over 0.5 s, then its end
            // handler hides it and sets alpha back to 0.5 for the next flash.
            switch (curState)
            {
                case 0:
                    if (GoLightGray != null)
                    {
                        TweenAlpha tween = TweenAlpha.Begin(GoLightGray.gameObject, 0.5f, 1);
                        tween.AddOnFinished(() => { OnTweenEndGray(); });
                        GoLightGray.gameObject.SetActive(true);
                    }
                    break;
                case 1:
                    if (GoLightYellow != null)
                    {
                        TweenAlpha tween = TweenAlpha.Begin(GoLightYellow.gameObject, 0.5f, 1);
                        tween.AddOnFinished(() => { OnTweenEndYellow(); });
                        GoLightYellow.gameObject.SetActive(true);
                    }
                    break;
            }
        }

        private void OnTweenEndYellow()
        {
            GoLightYellow.gameObject.SetActive(false);
            GoLightYellow.alpha = 0.5f;
        }

        private void OnTweenEndGray()
        {
            GoLightGray.gameObject.SetActive(false);
            GoLightGray.alpha = 0.5f;
        }

        private void InterruptSkill()
        {
            if (SliderThumbYellow == null || SpriteYellow == null || LblTime == null || AnimInterrupt == null)
            {
                return;
            }
            // The progress at the interrupt moment is kept so that the paused state -1 can hold
            // the yellow bar there.
            curProgress = SliderThumbYellow.value;
            SpriteYellow.spriteName = RedInterrupt;
            LblTime.text = TextLocation.GetText("T0031");
            AnimInterrupt.Play("EjectBar", 0, 0);
            // Setting curState to -1 forces the next non-paused state to restore the normal
            // sprites over RedInterrupt.
            curState = -1;
        }

        private void FixedUpdate()
        {
            if (!start)
            {
                return;
            }
            if (control == null)
            {
                return;
            }
            int state = control.GetAbilityState();
            //暂停
            if (state == -1)
            {
                // While paused, the label, sliders and name are left as they are.
                SliderThumbYellow.value = curProgress;
                return;
            }
            if (curState != state)
            {
                curState = state;
                switch (curState)
                {
                    case 0:
                        SpriteGray.spriteName = GrayReady;
                        SliderThumbYellow.gameObject.SetActive(false);
                        SliderThumbGray.gameObject.SetActive(true);
                        break;
                    case 1:
                        SpriteYellow.spriteName = YellowReady;
                        SliderThumbYellow.gameObject.SetActive(true);
                        SliderThumbGray.gameObject.SetActive(false);
                        break;
                    case 2:
                        SpriteYellow.spriteName = YellowLead;
                        SliderThumbYellow.gameObject.SetActive(true);
                        SliderThumbGray.gameObject.SetActive(false);
                        break;
                    case 3:
                        SpriteGray.spriteName = GrayLead;
                        SliderThumbYellow.gameObject.SetActive(false);
                        SliderThumbGray.gameObject.SetActive(true);
                        break;
                }
            }
            int curTurn = 0;
            switch (curState)
            {
                case 0://满怒气
                case 1:
                    // Remaining turns are counted down to the next skill; for example
                    // NextSkillTurn 10 and CurTurnToNextSkill 4 give 6 turns, shown as 6 ×
                    // TIME_PERTURN to one decimal.
                    curTurn = control.NextSkillTurn - control.CurTurnToNextSkill;
                    break;
                case 2://满读气
                case 3:
                    curTurn = control.curLeadTurn;
                    break;
                case 4://质变
                    curTurn = 0;
                    break;
            }
            // Zero or negative time, including state 4 and any unlisted state, clears the label.
            if (curTurn <= 0)
            {
                LblTime.text = string.Empty;
            }
            else
            {
                LblTime.text = string.Format("{0:F1}", curTurn * TurnManager.TIME_PERTURN);
            }
            if (control.ShowNextAbility)
            {
                GetCurrentAbility();
            }

            float percent = control.GetTurnPercent();
            SliderThumbYellow.value = percent;
            SliderThumbGray.value = percent;
            // This window is checked on every step, so the trigger is sent on each step whose
            // percent falls between 0.89 and 0.91; a missing source reports ability ID 0.
            if (percent >= 0.89f && percent <= 0.91f)
            {
                AbilitySource curAs = control.GetCurrentSource();
                NoviceManager.CurrentBattleBossAbilityID = curAs != null ? curAs.AbilityID : 0;
                if (NoviceManager.Controller != null)
                {
                    NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.BattleBossSkillPer90, BattleCache.GetInstance().CurrentBattleID.ToString());
                }
            }
        }
    }
}
