/*
 * Drives a bubble dialogue in battle. Each turn the core executor calls it, and it either polls
 * StoryManager for pending dialogue steps or advances the dialogue already running. A run starts
 * in DoPerFrame (polled steps) or in InitDialogue (a list passed in, which sets fromNPC). DoStory
 * then sets up one Step at a time from its ListData: name, text, side, colour and portrait, plus
 * an anchor on the speaker's head. The Animator integer "showDialogue" gates each step (0 hidden,
 * 1 shown, 2 hiding). TextShowComponent types the text, and its completion calls DoNext, which
 * advances curIndex or calls Finish to start hiding.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Destiny.Framework;

/// <summary>
/// 角色气泡对话控制器
/// </summary>
namespace Destiny.Game
{
    public class DialogueControl : MonoBehaviour, IExecutable
    {
        /// <summary>
        /// Called by DoNext. When there are story indices, it gets the story index for the current
        /// step, and a true return ends the run. Otherwise it gets (0, -1) when the last step ends.
        /// </summary>
        public DialogueDelegate OnDialogueCallback;

        /// <summary>
        /// 整个对话的UI
        /// </summary>
        public GameObject goDialogue;

        /// <summary>
        /// 对话文本
        /// </summary>
        public UILabel lblText;

        public UILabel lblName;

        public UILabel lblPreName;

        public UITable tableName;

        public UITexture texture;

        public Transform Head;

        public UISprite spriteClick;

        public GameObject GoDialogueBG;

        public GameObject GoDialogueTop;

        /// <summary>
        /// 剧情中的Step动作类型
        /// </summary>
        protected StepType dialogueType;

        /// <summary>
        /// Step being shown, taken from listDialogue[curIndex] by DoStory.
        /// </summary>
        protected Step curStep;

        /// <summary>
        /// Speaker's mob id from column 0. It is used for the name lookup, as the portrait cache
        /// key and to find the unit to focus on.
        /// </summary>
        private int mobID;

        /// <summary>
        /// Text of the current step. After GetContent it holds one '|'-separated variant, with the
        /// gamer name then replaced.
        /// </summary>
        private string content;

        private int headPosition; //左右

        private int nameColor;//颜色

        private int expression;//表情动作

        private int heroPosition;//文字气泡冒泡

        /// <summary>
        /// 是否正在执行剧情中
        /// </summary>
        private bool isDoingStory;

        /// <summary>
        /// 剧情动画序号
        /// </summary>
        [HideInInspector]
        public int curStoryIndex;

        /// <summary>
        /// 执行动作的序号
        /// </summary>
        protected int doIndex;

        /// <summary>
        /// 当前播放的剧情脚本序号
        /// </summary>
        protected int curIndex;

        /// <summary>
        /// Steps of the running dialogue; set to null by Finish.
        /// </summary>
        protected List<Step> listDialogue;

        /// <summary>
        /// 对话的序号，计算剧情的deltaindex
        /// </summary>
        [HideInInspector]
        public List<int> listStoryIndex;

        protected Dictionary<int, GameObject> dicModel;

        /// <summary>
        /// Portrait textures keyed by mob id, so each speaker's image is loaded only once per
        /// control.
        /// </summary>
        protected Dictionary<int, Texture> dicTexture;

        /// <summary>
        /// 对话的script
        /// </summary>
        protected TextShowComponent txtComponent;

        /// <summary>
        /// Enabled only from AnimatorFinish until Finish, so the bubble takes clicks just while it
        /// is fully shown.
        /// </summary>
        protected Collider boxCollider;

        private Animator animator;

        /// <summary>
        /// Head position and scale pairs. The right side uses the mirrored scale (-1 on x), so the
        /// same portrait faces the other way.
        /// </summary>
        private Vector3 rightPos = new Vector3(378, -342.47f, 0);

        private Vector3 leftPos = new Vector3(-378, -342.47f, 0);

        //左侧的名称
        private Vector3 namePos = new Vector3(45f, -21, 0);

        //头像在左侧
        private Vector3 leftScale = Vector3.one;

        //头像在右侧
        private Vector3 rightScale = new Vector3(-1, 1, 1);

        private Color heroColorBorder = new Color(0f, 2f / 255f, 15f / 255f);

        private Color enenmyColorBorder = new Color(55f / 255f, 4f / 255f, 3f / 255f);

        private Color neutralColorBorder = new Color(13f / 255f, 60f / 255f, 2f / 255f);

        //点击图标的位置
        private Vector3 clickOriginal;

        //跟随target的交互点
        private Transform transAnchorPoint;

        /// <summary>
        /// True for a dialogue started through InitDialogue and false for one polled in DoPerFrame.
        /// It selects which ListData columns give the bubble position and whether the portrait may
        /// be hidden.
        /// </summary>
        private bool fromNPC;

        /// <summary>
        /// Head transform of the unit now speaking, followed every frame by FocusOnPerFrame.
        /// </summary>
        private Transform TransFocus;

        /// <summary>
        /// Backing field for IsPauseWhenGamePause.
        /// </summary>
        private bool pausing;

        private void Awake()
        {
            // Fetches the Animator, BoxCollider and TextShowComponent from this GameObject,
            // creates the caches and turns the collider off.
            AwakeInit();
            //设置为气泡
            dialogueType = StepType.Dialogue_ShowBigDialog;

            spriteClick.gameObject.SetActive(false);
            // Stored so each click-icon tween restarts from the same spot instead of drifting.
            clickOriginal = spriteClick.transform.localPosition;
 
            listStoryIndex = new List<int>();
        }

        private void Start()
        {
            if (GameControl.Instance != null)
            {
                // Registers with the core executor so Execute is called each turn; OnDestroy
                // removes it again.
                GameControl.Instance.CoreExecutor.AddExecutable(this);
            }
        }

        private void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        protected void AwakeInit()
        {
            animator = GetComponent<Animator>();

            dicModel = new Dictionary<int, GameObject>();
            dicTexture = new Dictionary<int, Texture>();

            boxCollider = GetComponent<BoxCollider>();
            boxCollider.enabled = false;

            txtComponent = GetComponent<TextShowComponent>();
        }

        #region IExecutable接口

        /// <summary>
        /// 设置本次执行器执行逻辑的暂停
        /// </summary>
        public bool IsPauseWhenGamePause { get { return pausing; } set { pausing = value; } }

        public void Pause()
        {
        }

        public void Execute(int turn)
        {
            // Nothing runs until game loading has finished.
            if (!GameControl.Instance.LoadFinished)
                return;
            DoPerFrame();
        }

        public void TimeScale(float t)
        {
        }
        #endregion

        protected virtual void DoPerFrame()
        {
            if (!isDoingStory)
            {
                if (listStoryIndex != null && listStoryIndex.Count > 0)
                {
                    // A new dialogue starts without story indices left over from the previous one.
                    listStoryIndex.Clear();
                }

                // Polls for pending big-dialog steps. If none come back, the control stays idle
                // and polls again on the next call.
                listDialogue = StoryManager.Instance.GetStepFromDialogue(this, dialogueType);

                if (listDialogue != null && listDialogue.Count > 0)
                {
                    fromNPC = false;
                    isDoingStory = true;

                    // doIndex (-1) differs from curIndex (0), so the first DoStory call sets up
                    // step 0.
                    doIndex = -1;
                    curIndex = 0;

                    #region （0）添加战斗日志
                    if (LocalCache.BattleMode == BattleModeEnum.Normal)
                    {
                        // In normal battle mode, logs the dialogue start with curIndex, which is 0
                        // here.
                        BattleRecordManager.Instance.Record(LocalCache.Gamer.GamerID, BattleRecordType.Dialogue, new List<float>() { curIndex });
                    }
                    #endregion

                    lblText.text = string.Empty;
                }
            }
            else
            {
                DoStory();
            }
        }

        /// <summary>
        /// 根据问号来初始化对话
        /// </summary>
        /// <param name="list"></param>
        public void InitDialogue(List<Step> list)
        {
            // Ignored while a dialogue is running; the list passed in is not queued.
            if (!isDoingStory)
            {
                listDialogue = list.Clone();
                if (listDialogue != null && listDialogue.Count > 0)
                {
                    // Marks the run as NPC-started, so DoStory reads the bubble position from
                    // column 9 and never hides the portrait.
                    fromNPC = true;
                    isDoingStory = true;

                    doIndex = -1;
                    curIndex = 0;
                    #region （0）添加战斗日志
                    if (LocalCache.BattleMode == BattleModeEnum.Normal)
                    {
                        BattleRecordManager.Instance.Record(LocalCache.Gamer.GamerID, BattleRecordType.Dialogue, new List<float>() { curIndex });
                    }
                    #endregion

                    lblText.text = string.Empty;
                }
            }
        }

        protected virtual void SetPosition()
        {
        }

        /// <summary>
        /// Picks one variant at random. 'A|B|C' gives three candidates, and an index from
        /// MathHelper.GetRandom(0, 2) chooses one. Split always yields at least one entry, so text
        /// without '|' stays as it is.
        /// </summary>
        private void GetContent()
        {
            List<string> list = new List<string>();
            string[] arr = content.Split('|');
            int arrLength = arr.Length;
            for (int i = 0; i < arrLength; i++)
            {
                list.Add(arr[i]);
            }

            arrLength = list.Count;
            if (arrLength > 0)
            {
                int index = MathHelper.GetRandom(0, arrLength - 1);
                content = list[index];
            }
        }
        protected virtual void DoStory()
        {
            #region （1）即将显示下一段故事
            // The set-up block runs once per step: doIndex is set to curIndex below, and the
            // increment in DoNext makes the two differ again.
            if (doIndex != curIndex)
            {
                //动画正在隐藏
                if (animator.GetInteger("showDialogue") == 2)
                {
                    // Waits while the hide animation plays. AnimatorHideFinish resets the state to
                    // 0, and the step is set up on a later frame.
                    return;
                }

                //若是剧情
                lblText.text = string.Empty;

                //当前故事结束
                if (curIndex >= listDialogue.Count)
                {
                    // Past the last step: shows '...' and calls DoNext, which ends the run because
                    // curIndex is at least Count - 1.
                    lblText.text = "...";
                    DoNext();
                    return;
                }

                #region 每步剧情处理

                {
                    curStep = listDialogue[curIndex];

                    // ListData columns: 0 mob id, 1 text, 2 side, 3 name colour, 4 expression, 5
                    // hide-name flag. After these come columns 6 and 7, or column 9, depending on
                    // fromNPC.
                    mobID = curStep.ListData.GetInt(0);

                    #region 对话文字
                    content = curStep.ListData.GetString(1);

                    //读取文本
                    GetContent();

                    // 名字标签等需要进行内容替换 #gamername#
                    content = UIHelper.ReplaceGamerName(content);
                    #endregion

                    headPosition = curStep.ListData.GetInt(2);//左右

                    nameColor = curStep.ListData.GetInt(3);//颜色

                    expression = curStep.ListData.GetInt(4);//表情动作

                    bool isUnknow = curStep.ListData.GetBool(5);
                    bool needShow = true;

                    if (fromNPC)
                    {
                        heroPosition = curStep.ListData.GetInt(9);//文字气泡冒泡
                    }
                    else
                    {
                        heroPosition = curStep.ListData.GetInt(6);//文字气泡冒泡
                        // A polled dialogue shows the portrait only when column 7 is 0.
                        needShow = curStep.ListData.GetInt(7) == 0 ? true : false;
                    }

                    if (lblName != null)
                    {
                        MobSource monster = SourceCache<MobSource>.GetSource(mobID);

                        // With no mob source the name is emptied, and lblPreName keeps its
                        // previous text.
                        if (monster == null)
                        {
                            lblName.text = string.Empty;
                        }
                        else
                        {
                            if (!isUnknow)
                            {
                                lblName.text = monster.Name;
                                lblPreName.text = string.Empty;
                            }
                            else
                            {
                                lblName.text = "？？？？";
                                lblPreName.text = string.Empty;
                            }
                        }

                        // The table lays the labels out first, and then both labels get their
                        // local y forced back to 0.
                        tableName.Reposition();

                        Vector3 lblNameCenter = lblName.transform.localPosition;
                        lblNameCenter.y = 0;
                        lblName.transform.localPosition = lblNameCenter;

                        lblNameCenter = lblPreName.transform.localPosition;
                        lblNameCenter.y = 0;
                        lblPreName.transform.localPosition = lblNameCenter;
                    }

                    ShowImg(needShow);

                }

                #endregion

                // Attaches the anchor to the speaker before doIndex marks the step as set up.
                FocusOn();

                //赋值正在执行的动作index
                doIndex = curIndex;

                //完成动作
                if (animator.GetInteger("showDialogue") == 0)
                {
                    goDialogue.SetActive(true);
                    animator.SetInteger("showDialogue", 1);
                }
                else
                {
                    txtComponent.SetText(content, lblText, !BattleCache.GetInstance().IsAuto, true);
                    // When typing completes, DoNext ends this step.
                    txtComponent.OnShowCompleted = DoNext;

                    // Turns the background and top off and on again, as AnimatorFinish does.
                    GoDialogueBG.SetActive(false);
                    GoDialogueTop.SetActive(false);
                    GoDialogueBG.SetActive(true);
                    GoDialogueTop.SetActive(true);
                }
            }
            #endregion

            // 大气泡需要出现操作图标
            if (txtComponent.status == 2 && !spriteClick.gameObject.activeSelf)
            {
                spriteClick.gameObject.SetActive(true);

                //位置上下移
                spriteClick.transform.localPosition = clickOriginal;
                Vector3 endPos = spriteClick.transform.localPosition;
                endPos.y -= 20;
                TweenPosition tweenPos = TweenPosition.Begin(spriteClick.gameObject, 0.2f, endPos);
                tweenPos.style = UITweener.Style.PingPong;
            }

            // Runs every frame while a dialogue is active, not only when a step is set up.
            FocusOnPerFrame();

            // Empty hook for subclasses, called last on each frame.
            SetPosition();
        }

        private void FocusOn()
        {
            // Finds the first MobController whose model mobID equals the speaker's and places a UI
            // anchor point 2 units above its head. When nameColor is not 0, heroes are skipped. If
            // nothing matches, TransFocus and transAnchorPoint keep their earlier values.
            var alltarget = UnitContainer.Instance.GetControllerAllMob();
            {
                int count = alltarget.Count;
                for (int i = 0; i < count; i++)
                {

                    MobController target = alltarget[i] as MobController;
                    if (target != null)
                    {
                        if (nameColor != 0 && target.Category == FacadeCategoryEnum.Hero)
                        {
                            continue;
                        }
                        if (target.MobModel.mobID == mobID)
                        {
                            TransFocus = target.roleHpFloatUp.head;

                            Vector3 worldPos = TransFocus.position;
                            worldPos.y += 2;
                            transAnchorPoint = BattleUIFactory.CreateBattleUI(BattleUIEnum.AnchorPoint, worldPos);

                            break;
                        }
                    }
                }
            }
        }

        private void FocusOnPerFrame()
        {
            if (TransFocus != null && transAnchorPoint != null)
            {
                // Converts the head position, raised by 2 on y, to UI space each frame so the
                // anchor follows a moving unit.
                Vector3 worldPos = TransFocus.position;
                worldPos.y += 2;
                transAnchorPoint.position = BattleUIHelper.GetUIPosByWorld(worldPos);
            }
        }

        /// <summary>
        /// 动画进入后，才可点击
        /// </summary>
        private void AnimatorFinish()
        {
            // This is the only place the collider is turned on. The text set-up matches the
            // already-shown branch of DoStory and passes !IsAuto as the third argument.
            boxCollider.enabled = true;
            if (txtComponent != null)
            {
                txtComponent.SetText(content, lblText, !BattleCache.GetInstance().IsAuto, true);
                txtComponent.OnShowCompleted = DoNext;
            }

           //隐藏弹出框再弹出 —时间补丁 文本始终存在导致NGUI 遮罩显示降级
            GoDialogueBG.SetActive(false);
            GoDialogueTop.SetActive(false);
            GoDialogueBG.SetActive(true);
            GoDialogueTop.SetActive(true);
        }

        private void AnimatorHideFinish()
        {
            // Finishes hiding: deactivates the dialogue and sets the state to 0, which DoStory
            // waits for. Does nothing unless the state is still 2.
            if (animator.GetInteger("showDialogue") == 2)
            {
                goDialogue.SetActive(false);
                animator.SetInteger("showDialogue", 0);
            }
        }

        private void ShowImg(bool needShow)
        {
            #region 名称颜色
            // nameColor values outside 0–2 leave both label colours unchanged.
            switch (nameColor)
            {
                case 0: //英雄
                    lblName.color = BattleConfig.HeroColor;
                    lblPreName.color = BattleConfig.HeroColor;
                    break;
                case 1: //怪物
                    lblName.color = BattleConfig.EnenmyColor;
                    lblPreName.color = BattleConfig.EnenmyColor;
                    break;
                case 2: //中立
                    lblName.color = BattleConfig.NeutralColor;
                    lblPreName.color = BattleConfig.NeutralColor;
                    break;
            }
            #endregion

            #region 左右位置以及动画

            // headPosition 0 puts the head on the right; any other value puts it on the left.
            if (headPosition == 0)
            {
                Head.localPosition = rightPos;
                Head.localScale = rightScale;
            }
            else
            {
                Head.localPosition = leftPos;
                Head.localScale = leftScale;
            }

            #endregion

            if (!needShow)
            {
                // Without a portrait, the texture is cleared and the cache is left untouched.
                texture.mainTexture = null;
                return;
            }

            #region 头像

            if (dicTexture.ContainsKey(mobID))
            {
                texture.mainTexture = dicTexture[mobID];
            }
            else
            {
                // The first use of a mob id loads its texture and caches whatever GetTexture
                // returns. The ContainsKey check keeps Add from meeting a duplicate key.
                string path = UIHelper.GetImgString(mobID, 0, 0, 3);
                Texture tex = TextureLoadManager.GetTexture(path);
                texture.mainTexture = tex;
                dicTexture.Add(mobID, tex);
            }

            #endregion
        }

        protected void DoNext()
        {
            // Ends the current step. It removes the anchor and click icon, decides whether the run
            // is over, and always increments curIndex so the following step is set up next frame.
            // Without story indices, a 3-step run advances at curIndex 0 and 1, and at curIndex 2
            // it fires the callback with (0, -1) and calls Finish. With story indices, a true
            // return from the callback ends the run. A missing callback, or a curIndex past
            // listStoryIndex, also ends it.
            BattleUIFactory.Dispose(transAnchorPoint);
            spriteClick.gameObject.SetActive(false);

            if (listStoryIndex == null || listStoryIndex.Count == 0)
            {
                if (curIndex >= listDialogue.Count - 1)
                {
                    OnDialogueCallback.Invoke(0, -1);
                    Finish();
                }
            }
            else
            {
                if (OnDialogueCallback != null && curIndex < listStoryIndex.Count)
                {
                    if (OnDialogueCallback.Invoke(listStoryIndex[curIndex], -1))
                    {
                        Finish();
                    }
                }
                else
                {
                    Finish();
                }
            }

            curIndex++;
        }

        protected virtual void Finish()
        {
            // State 2 starts the hide animation; AnimatorHideFinish later deactivates the UI.
            animator.SetInteger("showDialogue", 2);

            boxCollider.enabled = false;
            // Clearing isDoingStory lets DoPerFrame poll for the next dialogue. Dropping the list
            // means a later run starts from a new list.
            isDoingStory = false;

            if (listDialogue != null)
            {
                listDialogue.Clear();
                listDialogue = null;
            }
        }

        /// <summary>
        /// This class never passes jump and always passes -1 as toIndex.
        /// </summary>
        public delegate bool DialogueDelegate(int curStoryIndex, int toIndex = -1, bool jump = false);



    }
}
