/*
 * Runs a timed click step tied to a special-rule count. Once loading is done, Update registers the
 * object as an Item observer and an executable and creates an anchor-point UI above it. When
 * BattleCache.SpecialRuleCount equals specialRuleCount, the anchor appears and a five-second timer
 * starts. A DRAG event naming this object, or the timer running out, picks hero curIndex in
 * DoClick, and Execute walks that hero to this object. On arrival GoSmall shows; two seconds later
 * the step counts as correct, and GoBig shows once RuleCorrectCount reaches 2. The hero array and
 * counters are static and shared by every instance.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class MagicClickController : MonoBehaviour, IObserver<BattleEvent>, IExecutable, ISoundPlay
    {
        public int specialRuleCount;

        public GameObject GoSmall;

        public GameObject GoBig;

        public int curIndex;

        public float MoveSpeed;

        /// <summary>
        /// Static hero list, filled by the first instance that sees its rule count while the list
        /// is empty; cleared in OnDestroy.
        /// </summary>
        private static BaseController[] heros;

        /// <summary>
        /// Static, reset together with heros and correctCount.
        /// </summary>
        private static int index;

        private static int correctCount;

        /// <summary>
        /// Allocated with 5 entries when the shared hero list is built.
        /// </summary>
        private static int[] soundindex;

        private bool hasGetHero;

        private bool hasClicked;

        private MobController mob;

        private Transform myTransform;

        private GameObject goPoint;

        //关联的物体世界坐标点
        private Vector3 vecDest;

        private bool inited;
        
        //0未点击，1第一步点击，2第二步点击成功，3结束
        private int state;

        private float waitTime;

        private bool startTime;

        public GameObject GoNoActive;

        /// <summary>
        /// Starts as true and is exposed through IsPauseWhenGamePause.
        /// </summary>
        private bool pausing = true;

        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public virtual void Pause()
        {
        }

        public void PreLoadSound()
        {

        }

        /// <summary>
        /// Runs once, from Update, after GameControl reports LoadFinished.
        /// </summary>
        private void Init()
        {
            GoSmall.SetActive(false);

            BattleFacade.GetInstance().AddObserverToCategory(this, FacadeCategoryEnum.Item);
            GameControl.Instance.CoreExecutor.AddExecutable(this, false);

            myTransform = transform;
            vecDest = myTransform.position;
            // The anchor tracks a point 3 units above this object.
            vecDest.y += 3f;

            // The anchor lives under the UI root, and Update moves it each frame to the screen
            // position of vecDest.
            goPoint = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/UI/AnchorPoint", 0, 0, 0);
            goPoint.transform.parent = UIContainer.Instance.UIRoot.transform;
            goPoint.transform.localScale = Vector3.one;

            goPoint.SetActive(false);
        }

        private void Update()
        {
            // Every other step waits until loading has finished and Init has run.
            if (!inited)
            {
                if (GameControl.Instance.LoadFinished)
                {
                    Init();
                    inited = true;
                }

                return;
            }


            if (!hasGetHero)
            {
                // Only the instance that finds the shared list empty and matches the rule count
                // builds it; later instances just mark hasGetHero.
                if (heros == null)
                {
                    if (BattleCache.GetInstance().SpecialRuleCount == specialRuleCount)
                    {
                        hasGetHero = true;
                        List<BaseController> heroList =
                            UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false);
                        heros = heroList.ToArray();

                        index = 0;
                        correctCount = 0;

                        soundindex = new int[5];
                    }
                }
                else
                {
                    hasGetHero = true;
                }
            }

            // Requires an exact match with the rule count, and it stops once the click has
            // happened.
            if (BattleCache.GetInstance().SpecialRuleCount == specialRuleCount && !hasClicked)
            {
                if (!goPoint.activeSelf)
                {
                    goPoint.SetActive(true);
                }

                startTime = true;
            }


            if (goPoint.activeSelf)
            {
                goPoint.transform.position = BattleUIHelper.GetUIPosByWorld(vecDest);
            }

            switch (state)
            {
                case 0:

                    if (startTime)
                    {
                        waitTime += Time.deltaTime;

                        // After five seconds without player input, the click happens
                        // automatically.
                        if (waitTime >= 5)
                        {
                            DoClick();
                        }

                    }

                    break;
                case 1:
                    // waitTime was reset to 0 in Execute on arrival, so this waits two seconds
                    // from arrival.
                    waitTime += Time.deltaTime;

                    if (waitTime >= 2)
                    {
                        state = 2;
                    }

                    break;
                case 2:

                    // State 2 runs for a single frame: the success is counted once and the state
                    // moves to 3.
                    BattleCache.GetInstance().RuleCorrectCount++;

                    correctCount++;
                
                    // RuleCorrectCount is shared across the battle, so GoBig appears once two
                    // successes have been counted in total.
                    if (BattleCache.GetInstance().RuleCorrectCount >= 2)
                    {
                        GoBig.SetActive(true);
                    }

                    mob = null;
                    state = 3;
                    break;


            }


        }

        void OnDestroy()
        {
            // The singletons are checked for null before unregistering.
            if (BattleFacade.GetInstance() != null)
            {
                BattleFacade.GetInstance().RemoveObserverFromCategory(this, FacadeCategoryEnum.Item);
            }
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }

            // Clears the shared statics, so destroying any instance resets them for all instances.
            heros = null;
            index = 0;
            correctCount = 0;
        }

        public virtual void Execute(int turn)
        {
            // Movement happens only after DoClick has picked a hero and before arrival.
            if (mob != null && state == 0)
            {
                // A true result from MoveOutsideControl is taken as arrival at this object's
                // position.
                if (mob.MoveOutsideControl(myTransform.position, MoveSpeed, true))
                {
                    GoSmall.SetActive(true);
                    GoNoActive.SetActive(false);
                    state = 1;
                    waitTime = 0f;
                }
            }
        }

        public void TimeScale(float t)
        {

        }

        public bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (hasClicked)
            {
                return true;
            }

            // Events are ignored until the shared hero list exists.
            if (heros == null)
            {
                return true;
            }

            if (evet.eventName == BattleEventEnum.DRAG)
            {
                // args[2] carries the target object name and must match this GameObject's name.
                if ((string)evet.args[2] != name)
                    return true;

                DoClick();
            }

            return true;
        }

        private void DoClick()
        {
            hasClicked = true;

            goPoint.SetActive(false);

            // curIndex must be a valid index into the shared hero array; a hero that is not a
            // MobController gives null, and Execute then never moves anything.
            mob = heros[curIndex] as MobController;

            startTime = false;
            waitTime = 0f;
        }
    }
}
