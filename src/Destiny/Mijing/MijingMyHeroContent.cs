/*
 * Shows the local player's score, remaining time and hero team for one MiJing instance in a bottom
 * panel that slides between collapsed and open positions. Awake wires the click handlers and binds
 * to ClientNotifier, which routes score updates to the Observer-tagged method; OnDestroy unbinds
 * and cancels the countdown task. Initialize finds the player's gamer entry and the instance's
 * display record, fills the hero slots through RenewHero, starts the time display through
 * RenewRemainTime and then slides the panel. SetController must be called before any map or hero
 * click, because those handlers go through _controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingMyHeroContent : MonoBehaviour
    {
        public UILabel MyScoreLabel;
        public Transform iconIntegral;

        public UILabel RemainTimeLabel;
        public ButtonBase BuffBtn;
        public ButtonBase MapBtn;
        public List<MijingUIHPHero> HeroList;

        public GameObject HeroListOuter;

        public UISprite LeaderRoleSprite;

        public GameObject CollapseBtn;
        public UILabel CollapseLabel;
        public GameObject ArrowObj;

        private MijingController _controller;

        private MiJing mMijing = null;
        private MiJingDisplay mDisplay = null;
        private bool isAnimating;
        private int deltaTime;

        public void SetController(MijingController controller)
        {
            _controller = controller;
        }

        void Awake()
        {
            UIEventListener.Get(CollapseBtn).onClick = OnCollapseClick;

            // The loop starts at 1, so slot 0, the leader, gets no click handler and cannot open
            // the change-hero view.
            for (int i = 1, iMax = HeroList.Count; i < iMax; i++)
            {
                UIEventListener.Get(HeroList[i].gameObject).onClick = OnHeroClick;
            }

            UIEventListener.Get(MapBtn.gameObject).onClick = OnMapClick;
            ClientNotifier.GetInstance().Bind(this);
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
            TimerManager.RemoveTask(StartRemainTime);
        }

        public void Initialize(MiJing mj)
        {
            mMijing = mj;
            // mDisplay stays null when no display entry matches; RenewRemainTime checks for null
            // before it starts a countdown.
            mDisplay = LocalCache.Gamer.MiJingDisplayList.Find(t => t.MiJingID == mMijing.MiJingID);
            // The gamer ID is compared as a string against the cached local ID. When nothing
            // matches, only SlideContent runs and the labels keep their previous values.
            MiJingGamer gamer = mj.GamerList.Find(m => m.GamerID.ToString() == LocalCache.Gamer.GamerID);

            if (gamer != null)
            {
                if (mMijing.Mode == MiJingMode.GuildBoss)
                {
                    MyScoreLabel.SetGOActive(false);
                }
                else
                {
                    iconIntegral.transform.localScale = Vector3.one;
                    MyScoreLabel.text = gamer.Score.ToString();
                }

                RenewHero(gamer.HeroList, gamer.HeroDisplayList);

                // The remaining time is the per-player limit minus the time already used, e.g. 600
                // - 150 = 450 seconds. A MaxTime of 0 means there is no per-player limit, so the
                // time until the instance's EndDate is used instead, and auto makes
                // RenewRemainTime write the label at once.
                int time = gamer.MaxTime - gamer.TotalTime;
                bool auto = false;

                if (gamer.MaxTime == 0)
                {
                    time = (int)TimeHelper.GetRemainTime(mj.EndDate);
                    auto = true;
                }

                RenewRemainTime(time, auto);
            }

            SlideContent();
        }

        // 刷新上方队伍信息
        public void RenewHero(List<HPHero> heroList, List<HeroDisplay> displayList)
        {
            for (int i = 0, iMax = HeroList.Count; i < iMax; i++)
            {
                MijingUIHPHero item = HeroList[i];
                // Slots beyond the hero count are hidden. For example, 5 slots with 3 heroes hide
                // slots 3 and 4.
                if (i >= heroList.Count)
                {
                    NGUITools.SetActive(item.gameObject, false);
                    continue;
                }

                HPHero mjHero = heroList[i];
                HeroDisplay display = displayList.Find(h => h.HeroID == mjHero.HeroID);

                item.SetData(mjHero, display);

                if (i == 0)
                {
                    var role = display.Data.BasicRole;
                    // A leader with no BasicRole counts as Attack. Attack selects one sprite, and
                    // any other role selects the other.
                    var roleType = (BasicRoleType?)(role != null ? role.RoleType : Game.BasicRoleType.Attack);
                    LeaderRoleSprite.spriteName = roleType == BasicRoleType.Attack ? "formationHeroType_2" : "formationHeroType_3";
                }
            }
        }

        /// <summary>
        /// Tweens the panel over 0.3s to y = -820 when collapsed or y = -667 (153 higher) when
        /// open, and turns the arrow 180 degrees in the open state. isAnimating stays true until
        /// the tween finishes, so OnCollapseClick ignores clicks during a slide.
        /// </summary>
        void SlideContent()
        {
            isAnimating = true;

            if (LocalCache.IsMjBottomCollapse)
            {
                ArrowObj.transform.eulerAngles = new Vector3(0, 0, 0);
                CollapseLabel.text = "[" + TranslationHelper.Translate("Msg_DJZK") + "]";
                var collapse = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(0, -820, 0));
                collapse.method = UITweener.Method.CircEaseInOut;
                collapse.AddOnFinished(() => isAnimating = false);
            }
            else
            {
                ArrowObj.transform.eulerAngles = new Vector3(0, 0, 180);
                CollapseLabel.text = "[" + TranslationHelper.Translate("Msg_DJSH") + "]";
                var open = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(0, -820 + 153, 0));
                open.method = UITweener.Method.CircEaseInOut;
                open.AddOnFinished(() => isAnimating = false);
            }
        }

        void OnMapClick(GameObject go)
        {
            _controller.UIContent.OpenMap(true);
        }

        void OnCollapseClick(GameObject go)
        {
            if (isAnimating) return;

            // The collapsed flag lives in LocalCache, so later panels open in the same state.
            LocalCache.IsMjBottomCollapse = !LocalCache.IsMjBottomCollapse;

            SlideContent();
        }

        void OnHeroClick(GameObject go)
        {
            MijingUIHPHero hpHero = go.GetComponent<MijingUIHPHero>();

            // Empty slots do nothing, and dead heroes only show a message instead of opening the
            // change-hero view.
            if (hpHero.HPHero == null) return;
            if (hpHero.IsDead)
            {
                UIManager.ShowMessage(this, "英雄已经死亡", false);
                return;
            }

            _controller.UIContent.OpenChangeHero(true, hpHero.HPHero, hpHero.HeroDisplay);
        }

        [Observer(GameLogType.MiJingScoreRenew)]
        public void OnMiJingScoreRenew(GameEvent evt)
        {
            // The new score is read from event argument 1.
            int value = evt.GetInt(1);
            MyScoreLabel.text = value.ToString();
        }

        public void RenewRemainTime(int second, bool auto)
        {

            // The label is written here only in auto mode. Otherwise the countdown ticks below
            // write it.
            if (auto)
            {
                string str = TimeHelper.GetRemainTimeStr3(second).ToString();
                RemainTimeLabel.text = str;
            }
            // The countdown runs only for GuildBoss mode. The old task is removed before the new
            // one is added, so repeated calls never leave two timers decrementing deltaTime.
            if (mDisplay != null && mDisplay.Mode == MiJingMode.GuildBoss)
            {
                deltaTime = second;
                TimerManager.RemoveTask(StartRemainTime);
                TimerManager.AddTask(1, StartRemainTime);
            }
        }

        void StartRemainTime()
        {
            // Each tick subtracts one. Once deltaTime reaches 0 or below, the task stops and the
            // label is pinned to zero, e.g. 1 → 0 shows zero and stops.
            deltaTime--;
            string str = TimeHelper.GetRemainTimeStr3(deltaTime).ToString();
            if (deltaTime <= 0)
            {
                TimerManager.RemoveTask(StartRemainTime);
                str = TimeHelper.GetRemainTimeStr3(0).ToString();
            }
            RemainTimeLabel.text = str;
        }
    }
}
