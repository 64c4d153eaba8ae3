/*
 * Drives a two-speaker story dialogue panel. Each story step is turned into a line of text, a
 * speaker name, a portrait and a side; the portraits slide and fade between fixed spots, the text
 * is typed out, and finished lines are kept as a scrollable history. SetData starts a line,
 * GetData parses the step, and ShowByHead picks a transition. Update then advances a small state
 * machine held in status, and DeltaTime ends each 0.2 s phase and chooses the next. When typing
 * completes, DoNext finishes the step or closes the panel; GetStory runs every frame to manage the
 * skip and speed-up buttons, and Skip fast-forwards the story while still filling the history.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 这是两个人物对话，左右都会有
    /// </summary>
    public class DialogueContinueController : MonoBehaviour
    {
        /// <summary>
        /// Portrait anchors for each side: Out is off screen, Start is the dimmed waiting spot and
        /// End is the speaking spot; the left values mirror the right ones on x. Coming in from Out
        /// to End covers about 541 units, and from Start to End about 57.
        /// </summary>
        private UnityEngine.Vector3 RightOutPosition = new UnityEngine.Vector3(1000f, -206f, 0f);
        private UnityEngine.Vector3 RightStartPosition = new UnityEngine.Vector3(500f, -206f, 0f);
        private UnityEngine.Vector3 RightEndPosition = new UnityEngine.Vector3(460f, -166f, 0f);
        private UnityEngine.Vector3 LeftOutPosition = new UnityEngine.Vector3(-1000f, -206f, 0f);
        private UnityEngine.Vector3 LeftStartPosition = new UnityEngine.Vector3(-500f, -206f, 0f);
        private UnityEngine.Vector3 LeftEndPosition = new UnityEngine.Vector3(-460f, -166f, 0f);
        /// <summary>
        /// Portraits fade between these two tints: StartC is the dim tint of a waiting or entering
        /// speaker, and EndC is the full white of the active one.
        /// </summary>
        private UnityEngine.Color StartC = new UnityEngine.Color(0.196f, 0.196f, 0.196f);
        private UnityEngine.Color EndC = new UnityEngine.Color(1f, 1f, 1f);
        /// <summary>
        /// Length in seconds of every slide, fade and of the panel's open animation. Each Init
        /// divides its distance by this value to get a speed, so every motion ends on time.
        /// </summary>
        private const float MoveTime = 0.2f;
        private bool showing;
        /// <summary>
        /// Side of the speaker shown last, coded like headPosition; -1 means no side. Awake and
        /// Hide set -1 so the next line is treated as a fresh side.
        /// </summary>
        private int lastHeadPosition;
        private int lastMobID;
        /// <summary>
        /// Status that ShowByHead chose for the latest line; DeltaTime restores it once the open
        /// animation (status 6) has finished.
        /// </summary>
        private int lastStatus;
        private bool _useInMijing;
        /// <summary>
        /// Write-only switch. When set, DoNext skips its story checks and fires OnFinish after each
        /// line instead of relying on a StoryControl.
        /// </summary>
        public bool UseInMijing
        {
            set
            {
                _useInMijing = value;
            }
        }
        public GameObject DialoguePanel;
        public TextShowComponent txtComponent;
        public UnityEngine.Transform TransLeft;
        public UnityEngine.Transform TransRight;
        public UITexture TextureLeft;
        public UITexture TextureRight;
        public UILabel LblText;
        public UILabel LblName;
        public UITable TableContainer;
        public GameObject Scroll;
        public GameObject BtnToTop;
        public GameObject BtnSkip;
        public GameObject BtnSpeedUp;
        public UITable TableOperator;
        public UITexture TextureLeft0;
        public UITexture TextureLeft1;
        public UITexture TextureRight0;
        public UITexture TextureRight1;
        public UIPanel UIPanelAlpha;
        public UISprite SpriteBG;
        public UnityEngine.Transform TransformBoard;
        /// <summary>
        /// Invoked by DoNext after each completed line, and only while UseInMijing is set.
        /// </summary>
        public DialogueContinueController.DelegateFinish OnFinish;
        /// <summary>
        /// True for the whole of a Skip run. While it is set, DoNext does nothing, GetStory keeps
        /// the skip button hidden, and Hide does not finish the step.
        /// </summary>
        public bool Skipping;
        private Step curStep;
        /// <summary>
        /// Hold StartC and EndC as vectors so that Distance and normalized can give a fade
        /// direction and a fade speed.
        /// </summary>
        private UnityEngine.Vector3 sc;
        private UnityEngine.Vector3 ec;
        /// <summary>
        /// Tint step for each side: a unit vector turned into a Color, scaled each frame by
        /// colorSpeed and the frame time.
        /// </summary>
        private UnityEngine.Color leftDeltaColor;
        private UnityEngine.Color rightDeltaColor;
        /// <summary>
        /// Slide speed of each side in units per second; every Init call recomputes it.
        /// </summary>
        private float moveSpeedLeft;
        private float moveSpeedRight;
        private float boardSpeed;
        private float colorSpeed;
        /// <summary>
        /// Seconds spent in the current phase; DeltaTime resets it to zero once it reaches
        /// MoveTime.
        /// </summary>
        private float curTime;
        private float alphaSpeed;
        /// <summary>
        /// True when the current line is the last one, so DoNext closes the panel instead of
        /// finishing the step directly.
        /// </summary>
        private bool nextFinish;
        private UnityEngine.Vector3 leftDeltaPos;
        private UnityEngine.Vector3 rightDeltaPos;
        private UnityEngine.Vector3 leftDeltaColorVec;
        private UnityEngine.Vector3 rightDeltaColorVec;
        private UnityEngine.Vector3 boardDeltaPos;
        private StoryControl curStory;
        private DialogueImgSource source;
        /// <summary>
        /// History rows with the newest at index 0. CreateHistoryItem and ResetHistoryPos rebuild
        /// the table's children in this order.
        /// </summary>
        private List<UnityEngine.Transform> listHistory;
        /// <summary>
        /// Number of 32-unit text rows the table was last laid out for; RepositionTable uses it.
        /// </summary>
        private int curLine;
        /// <summary>
        /// Full portraits already loaded, keyed as "mobID_imgID".
        /// </summary>
        private Dictionary<string, UnityEngine.Texture> dicTexture;
        /// <summary>
        /// Latches once a battle result is seen, so Update closes the panel and drops the story
        /// only once.
        /// </summary>
        private bool IsBattleOver;
        #region 初始化
        /// <summary>
        /// Sets up the caches and button hooks and derives the fade speed shared by both sides. The
        /// skip button starts hidden; GetStory shows it later when skipping is allowed.
        /// </summary>
        void Awake()
        {
            this.showing = false;
            this.dicTexture = new Dictionary<string, UnityEngine.Texture>();
            this.listHistory = new List<UnityEngine.Transform>();
            this.lastHeadPosition = -1;
            UIEventListener.Get(this.BtnToTop).onClick = this.ToTop;
            if (this.BtnSkip != null)
            {
                UIEventListener.Get(this.BtnSkip).onClick = this.Skip;
                this.BtnSkip.SetActive(false);
            }
            // With StartC at 0.196 per channel and EndC at 1, the distance is 0.804 × √3 ≈ 1.393,
            // so colorSpeed ≈ 6.96 per second. Along the unit direction each channel then moves
            // 6.96 / √3 ≈ 4.02 per second, which covers the 0.804 gap in exactly 0.2 s.
            this.sc = new UnityEngine.Vector3(this.StartC.r, this.StartC.g, this.StartC.b);
            this.ec = new UnityEngine.Vector3(this.EndC.r, this.EndC.g, this.EndC.b);
            float color_distance = UnityEngine.Vector3.Distance(this.sc, this.ec);
            this.colorSpeed = color_distance / MoveTime;
        }

        #endregion
        private int status; //0默认  普通  1右移  2左移  3右out左in  4左out右in  5收缩 6打开
        private int mobID;
        private string content;
        private int headPosition; //左右  0右  1左
        private int nameColor; //颜色  0红  1蓝  2黄
        private int imgID;
        private int heroPosition; //头像来源  0怪物表  1主角位置
        /// <summary>
        /// Read from field 7 of a step in DoNext once that step's text is typed. It therefore
        /// decides how the current speaker leaves when the next line, on the other side, starts.
        /// </summary>
        private bool needExit = false; //说话人退场
        private bool showBigImg = false; //显示大图
        /// <summary>
        /// Entry point for each dialogue line, and the order of steps matters. The previous line is
        /// archived while LblName and LblText still hold it. Status is reset to 0 so ToTop can
        /// scroll. The step is then parsed, and only after that is a transition picked and the open
        /// animation or typing started.
        /// </summary>
        public void SetData(StoryControl story, bool bNextFinish, Step stepParam = null)
        {
            this.CreateHistoryItem();
            this.LblText.text = string.Empty;
            this.status = 0;
            this.curTime = 0f;
            this.curLine = 0;
            this.ToTop(null);
            this.nextFinish = bNextFinish;
            this.curStory = story;
            this.curStep = stepParam;
            // A given story overrides stepParam with its own curStep. Without a story, stepParam
            // must be non-null, because GetData reads it directly.
            if (this.curStory != null)
            {
                this.curStep = story.curStep;
            }
            this.GetData(this.curStep);
            // Same side but a different speaker. The old portrait first slides back and dims
            // (status 7 or 8); DeltaTime then swaps the textures and slides the new one in, so the
            // change takes two 0.2 s phases. lastStatus is left unchanged on this path.
            if (this.lastHeadPosition == this.headPosition && this.mobID != this.lastMobID)
            {
                if (this.headPosition == 0)
                {
                    this.RightMoveRightInit();
                    this.status = 8;
                }
                else
                {
                    this.LeftMoveLeftInit();
                    this.status = 7;
                }
            }
            else
            {
                // Every other case goes through ShowByHead, and the status it chooses is
                // remembered for use after the open animation.
                this.ShowByHead();
                this.lastStatus = this.status;
            }
            // On the first line this starts the open animation and delays typing; on later lines
            // it starts typing at once.
            this.PlayOpenAnim();
            this.TableContainer.Reposition();
            // Remembered so the next SetData can spot a new speaker on the same side.
            this.lastMobID = this.mobID;
        }

        /// <summary>
        /// Reads one step's ListData by index: 0 text, 1 side, 2 name colour, 3 image id, 4 hide
        /// name, 5 hero slot, 6 big-image flag, 8 background alpha; DoNext reads index 7 later.
        /// Missing entries fall back to the defaults given. The method also sets source, mobID and
        /// the name label, and Skip calls it for lines that are never shown.
        /// </summary>
        private void GetData(Step step)
        {

            GetDialogue(LinqHelper.GetString(step.ListData, 0, ""));
            this.headPosition = LinqHelper.GetInt(step.ListData, 1, 0);
            this.nameColor = LinqHelper.GetInt(step.ListData, 2, 0);
            this.imgID = LinqHelper.GetInt(step.ListData, 3, 0);
            bool bHideName = LinqHelper.GetBool(step.ListData, 4, false);
            // Background alpha defaults to 0.5 when field 8 is absent.
            float alpha = LinqHelper.GetFloat(step.ListData, 8, 0.5f);
            this.SpriteBG.color = new Color(0f, 0f, 0.003921569f, alpha);
            // A 0 in field 6, which is also the default, means the portraits are shown; any other
            // value clears them.
            this.showBigImg = (LinqHelper.GetInt(step.ListData, 6, 0) == 0);

            // The image record gives the default speaker; a hero slot below can replace it.
            this.source = Destiny.Framework.SourceCache<DialogueImgSource>.GetSource(this.imgID);
            this.mobID = this.source.MobID;
            this.heroPosition = LinqHelper.GetInt(step.ListData, 5, 0);
            // Field 5 is a 1-based slot in the current hero list, so 2 reads heroList[1]. If that
            // slot is missing, the image record's mob stays; if the result is still 0, the first
            // hero is used.
            if (this.heroPosition > 0)
            {
                List<BaseController> heroList = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false, false, false, false);
                if (heroList != null)
                {
                    if (heroList.Count > this.heroPosition - 1 && heroList[this.heroPosition - 1] != null)
                    {
                        this.mobID = (heroList[this.heroPosition - 1] as MobController).MobModel.mobID;
                    }
                    if (this.mobID == 0 && heroList.Count > 0 && heroList[0] != null)
                    {
                        this.mobID = (heroList[0] as MobController).MobModel.mobID;
                    }
                }
            }
            this.GetName(this.mobID, bHideName, this.nameColor);
        }

        /// <summary>
        /// 显示内容
        /// </summary>
        /// <param name="text"></param>
        private void GetDialogue(string text)
        {
            // The raw text may hold several '|'-separated variants. GetContent picks one before
            // the gamer name is substituted.
            this.content = text;
            this.GetContent();
            this.content = UIHelper.ReplaceGamerName(this.content);
        }
        /// <summary>
        /// 显示名称
        /// </summary>
        private void GetName(int nMobID, bool bHideName, int nNameColor)
        {
            // With no label there is no name and no colour change. An unknown mob gives an empty
            // name, and a hidden name shows a placeholder of question marks.
            if (LblName != null)
            {
                MobSource mobSource = Destiny.Framework.SourceCache<MobSource>.GetSource(nMobID);
                if (mobSource == null)
                {
                    LblName.text = string.Empty;
                }
                else
                {
                    if (!bHideName)
                    {
                        LblName.text = mobSource.Name;
                    }
                    else
                    {
                        LblName.text = "？？？？";
                    }
                }
                // The colour is applied even when the name is empty.
                this.ChangeNameColor(nNameColor);
            }
        }
        /// <summary>
        /// 按钮消息
        /// </summary>
        private void ToTop(GameObject go)
        {
            // Spring-scrolls the history back to its top position, but only while no transition is
            // running (status 0).
            if (this.status == 0)
            {
                SpringPanel.Begin(this.Scroll, new Vector3(0f, 251f, 0f), 13f);
            }
        }

        /// <summary>
        /// Archives the line currently shown in the labels as a history row. Because it runs at the
        /// start of SetData, it records the previous line. A mobID of 0 (before any line, or after
        /// SkipFinish) means there is nothing to archive.
        /// </summary>
        private void CreateHistoryItem()
        {
            if (this.mobID != 0)
            {
                int HistoryCount = this.listHistory.Count;
                // Existing rows are moved out and back in after the new row is parented. Unity
                // appends re-parented transforms as last children, so the new row ends up first
                // under the table, followed by the older rows newest first.
                for (int i = 0; i < HistoryCount; i++)
                {
                    this.listHistory[i].parent = this.TableContainer.transform.parent;
                }
                Transform objItem = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIBattleDialogueHistoryItem, Vector3.zero, string.Empty, 0, 0, null, null);
                DialogueHistoryItemUI HistoryItem = objItem.GetComponent<DialogueHistoryItemUI>();
                HistoryItem.SetData(this.LblName.text, this.LblText.text, this.LblName.color);
                objItem.parent = this.TableContainer.transform;
                objItem.localPosition = Vector3.zero;
                objItem.localScale = Vector3.one;
                HistoryCount = this.listHistory.Count;
                for (int j = 0; j < HistoryCount; j++)
                {
                    this.listHistory[j].parent = this.TableContainer.transform;
                }
                // Inserting at index 0 keeps listHistory newest first, matching the child order
                // just built.
                this.listHistory.Insert(0, objItem);
            }
        }
        /// <summary>
        /// 颜色  0红  1蓝  2黄
        /// </summary>
        private void ChangeNameColor(int nNameColor)
        {
            // Any value other than 0, 1 or 2 leaves the label with its previous colours.
            switch(nNameColor)
            {
                case 0:
                    {
                        this.LblName.color = BattleConfig.HeroColor;
                        this.LblName.effectColor = BattleConfig.HeroBorderColor;
                    }
                    break;
                case 1:
                    {
                        this.LblName.color = BattleConfig.EnenmyColor;
                        this.LblName.effectColor = BattleConfig.EnenmyBorderColor;
                    }
                    break;
                case 2:
                    {
                        this.LblName.color = BattleConfig.NeutralColor;
                        this.LblName.effectColor = BattleConfig.NeutralBorderColor;
                    }
                    break;
            }
        }
        /// <summary>
        /// 显示局部texture
        /// </summary>
        /// <param name="isRight">    1右边   -1左边</param>
        private void ShowComponentTexture(UITexture setTexture0, UITexture setTexture1, List<DialogueImgComponent> list, int isRight, bool needShow)
        {
            // Places up to two overlay pieces of a portrait; a third entry and any later ones are
            // ignored. An empty list, or needShow set to false, clears both slots.
            if (list != null && list.Count >= 1 && needShow != false)
            {
                UnityEngine.Texture texture;

                texture = TextureLoadManager.GetTexture(list[0].Path, false);

                setTexture0.mainTexture = texture;
                setTexture0.MakePixelPerfect();

                // isRight mirrors the stored x offset: a PosX of 30 lands at 30 on the right side
                // and at -30 on the left.
                setTexture0.transform.localPosition = new UnityEngine.Vector3(isRight * list[0].PosX, list[0].PosY, 0f);
                // The second slot is filled only when the list has exactly two entries; a single
                // entry clears it.
                if (list.Count == 2)
                {
                    texture = TextureLoadManager.GetTexture(list[1].Path, false);
                    
                    setTexture1.mainTexture = texture;
                    setTexture1.MakePixelPerfect();

                    setTexture1.transform.localPosition = new UnityEngine.Vector3(isRight * list[1].PosX, list[1].PosY, 0f);
                }
                else
                {
                    setTexture1.mainTexture = null;
                }
            }
            else
            {
                setTexture0.mainTexture = null;
                setTexture1.mainTexture = null;
            }
        }
        /// <summary>
        /// 显示整张图
        /// </summary>
        private void ShowMainTexture(UITexture setTexture, bool needShow)
        {
            // Key example: mob 12 with image 3 gives "12_3". Hidden portraits are cleared without
            // touching the cache, and a texture is loaded and cached only the first time its key
            // is shown.
            string key = this.mobID.ToString() + "_" + this.imgID.ToString();
            if (!needShow)
            {
                setTexture.mainTexture = null;
            }
            else if (this.dicTexture.ContainsKey(key))
            {
                setTexture.mainTexture = this.dicTexture[key];
            }
            else
            {
                string path = UIHelper.GetImgString(this.mobID, 0, this.imgID, 3);
                UnityEngine.Texture texture = TextureLoadManager.GetTexture(path, false);
                setTexture.mainTexture = texture;
                this.dicTexture.Add(key, texture);
            }
        }
        /// <summary>
        /// 刷新列表
        /// </summary>
        private void RepositionTable()
        {
            // Re-lays the table only when the label has grown past the rows last counted. With a
            // height of 64, curLine becomes 2, and nothing happens again until the height exceeds
            // 64.
            if (this.LblText.height > this.curLine * 32)
            {
                this.curLine = this.LblText.height / 32;
                this.TableContainer.Reposition();
            }
        }
        /// <summary>
        /// 显示界面
        /// </summary>
        private void PlayOpenAnim()
        {
            // On the first line this activates the panel, parks the board 333 units below its rest
            // spot at y -667, and starts both portraits off screen and dimmed. Status 6 then runs
            // for one MoveTime. Later lines go straight to typing.
            if (!this.showing)
            {
                this.DialoguePanel.SetActive(true);
                this.showing = true;
                this.status = 6;
                this.curTime = 0f;
                this.TransformBoard.localPosition = new Vector3(0f, -1000f, 0f);
                this.LeftInInit(true);
                this.RightInInit(true);
                this.UIPanelAlpha.alpha = 0f;

                // The board moves straight up. 333 units at 1665 per second, and alpha from 0 to 1
                // at 5 per second, both take 0.2 s, matching MoveTime.
                this.boardDeltaPos = (new Vector3(0f, -667f, 0f) - this.TransformBoard.localPosition).normalized;
                this.boardSpeed = 1665f;
                this.alphaSpeed = 5f;
            }
            else
            {
                // The text component calls DoNext once the line is fully shown, and that moves the
                // story on.
                this.txtComponent.SetText(this.content, this.LblText, true, true, GlobalVar.StoryTalkTime);
                this.txtComponent.OnShowCompleted = new TextShowComponent.ShowCompletedDelegate(this.DoNext);
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void PlayCloseAnim()
        {
            // Status 5 makes Hide run on the next Update. Clearing showing makes the next SetData
            // play the open animation again.
            this.showing = false;
            this.status = 5;
        }

        #region 出入方向
        /// <summary>
        /// Prepares the left portrait to leave: from the speaking spot towards Out, fading to the
        /// dim tint. When the phase ends, DeltaTime places it at Start and deactivates it if
        /// needExit is set.
        /// </summary>
        private void LeftOutInit()
        {
            this.TransLeft.localPosition = this.LeftEndPosition;
            this.TextureLeft.color = this.EndC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
            this.leftDeltaPos = (this.LeftOutPosition - this.LeftEndPosition).normalized;
            float leftDistance = UnityEngine.Vector3.Distance(this.LeftOutPosition, this.LeftEndPosition);
            this.moveSpeedLeft = leftDistance / MoveTime;
            this.leftDeltaColorVec = (this.sc - this.ec).normalized;
            this.leftDeltaColor = new Color(this.leftDeltaColorVec.x, this.leftDeltaColorVec.y, this.leftDeltaColorVec.z);
        }
        /// <summary>
        /// Prepares the left portrait to step back from End to Start and dim over one MoveTime:
        /// about 57 units at about 283 units per second.
        /// </summary>
        private void LeftMoveLeftInit()
        {
            this.TransLeft.localPosition = this.LeftEndPosition;
            this.TextureLeft.color = this.EndC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
            this.leftDeltaPos = (this.LeftStartPosition - this.LeftEndPosition).normalized;
            float leftDistance = UnityEngine.Vector3.Distance(this.LeftStartPosition, this.LeftEndPosition);
            this.moveSpeedLeft = leftDistance / MoveTime;
            this.leftDeltaColorVec = (this.sc - this.ec).normalized;
            this.leftDeltaColor = new Color(this.leftDeltaColorVec.x, this.leftDeltaColorVec.y, this.leftDeltaColorVec.z);
        }
        /// <summary>
        /// Right-side counterpart of LeftOutInit: from End towards Out at about 541 / 0.2 ≈ 2707
        /// units per second, fading to dim.
        /// </summary>
        private void RightOutInit()
        {
            this.TransRight.localPosition = this.RightEndPosition;
            this.TextureRight.color = this.EndC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
            this.rightDeltaPos = (this.RightOutPosition - this.RightEndPosition).normalized;
            float rightDistance = UnityEngine.Vector3.Distance(this.RightOutPosition, this.RightEndPosition);
            this.moveSpeedRight = rightDistance / MoveTime;
            this.rightDeltaColorVec = (this.sc - this.ec).normalized;
            this.rightDeltaColor = new Color(this.rightDeltaColorVec.x, this.rightDeltaColorVec.y, this.rightDeltaColorVec.z);
        }
        /// <summary>
        /// Right-side counterpart of LeftMoveLeftInit.
        /// </summary>
        private void RightMoveRightInit()
        {
            this.TransRight.localPosition = this.RightEndPosition;
            this.TextureRight.color = this.EndC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
            this.rightDeltaPos = (this.RightStartPosition - this.RightEndPosition).normalized;
            float rightDistance = UnityEngine.Vector3.Distance(this.RightEndPosition, this.RightStartPosition);
            this.moveSpeedRight = rightDistance / MoveTime;
            this.rightDeltaColorVec = (this.sc - this.ec).normalized;
            this.rightDeltaColor = new Color(this.rightDeltaColorVec.x, this.rightDeltaColorVec.y, this.rightDeltaColorVec.z);
        }
        /// <summary>
        /// Prepares the left portrait to enter, starting from Out when fromOut is true and from
        /// Start otherwise. It always ends at End, with the tint rising from StartC to EndC, and is
        /// placed at its start spot immediately.
        /// </summary>
        private void LeftInInit(bool fromOut)
        {
            UnityEngine.Vector3 start = this.LeftStartPosition;
            if (fromOut)
            {
                start = this.LeftOutPosition;
            }
            this.TransLeft.localPosition = start;
            this.TextureLeft.color = this.StartC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
            this.leftDeltaPos = (this.LeftEndPosition - start).normalized;
            float leftDistance = UnityEngine.Vector3.Distance(this.LeftEndPosition, start);
            this.moveSpeedLeft = leftDistance / MoveTime;
            this.leftDeltaColorVec = (this.ec - this.sc).normalized;
            this.leftDeltaColor = new Color(this.leftDeltaColorVec.x, this.leftDeltaColorVec.y, this.leftDeltaColorVec.z);
        }
        /// <summary>
        /// Right-side counterpart of LeftInInit. From Out the trip is about 541 units and from
        /// Start about 57, both taking 0.2 s.
        /// </summary>
        private void RightInInit(bool fromOut)
        {
            UnityEngine.Vector3 start = this.RightStartPosition;
            if (fromOut)
            {
                start = this.RightOutPosition;
            }
            this.TransRight.localPosition = start;
            this.TextureRight.color = this.StartC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
            this.rightDeltaPos = (this.RightEndPosition - start).normalized;
            float rightDistance = UnityEngine.Vector3.Distance(this.RightEndPosition, start);
            this.moveSpeedRight = rightDistance / MoveTime;
            this.rightDeltaColorVec = (this.ec - this.sc).normalized;
            this.rightDeltaColor = new Color(this.rightDeltaColorVec.x, this.rightDeltaColorVec.y, this.rightDeltaColorVec.z);
        }
        /// <summary>
        /// Loads the speaker's portrait on the side given by headPosition (0 right, otherwise
        /// left), puts that side on top, and picks the transition. While the panel is closed it
        /// only shows the speaker at full colour and hides the other side. A side change starts
        /// status 3 or 4; the same side sets status 0 with no motion.
        /// </summary>
        private void ShowByHead()
        {
            if (this.headPosition == 0)
            {
                this.ShowMainTexture(this.TextureRight, this.showBigImg);
                this.ShowComponentTexture(this.TextureRight0, this.TextureRight1, this.source.ListComponent, 1, this.showBigImg);
                this.TextureRight.depth = 2;
                this.TextureLeft.depth = 1;
                // The panel is closed here; PlayOpenAnim, called after this method, slides the
                // portrait in, so only visibility and colour are set now.
                if (!this.showing)
                {
                    if (this.TransLeft.gameObject.activeSelf)
                    {
                        this.TransLeft.gameObject.SetActive(false);
                    }
                    if (!this.TransRight.gameObject.activeSelf)
                    {
                        this.TransRight.gameObject.SetActive(true);
                    }
                    this.status = 0;
                    this.lastHeadPosition = this.headPosition;
                    this.TextureRight.color = this.EndC;
                    this.TextureRight0.color = this.TextureRight.color;
                    this.TextureRight1.color = this.TextureRight.color;
                    return;
                }
                // The speaker has switched to the right. The left portrait exits or steps back
                // while the right one enters (status 3).
                if (this.lastHeadPosition != this.headPosition)
                {
                    if (this.needExit)
                    {
                        this.LeftOutInit();
                    }
                    else
                    {
                        this.LeftMoveLeftInit();
                    }
					
                    this.status = 3;
                    this.lastHeadPosition = this.headPosition;
                }
                else
                {
                    // Same side as the last line, so the portrait is already in place.
                    if (!this.TransRight.gameObject.activeSelf)
                    {
                        this.TransRight.gameObject.SetActive(true);
                    }
                    this.status = 0;
                    return;
                }
                // A hidden right portrait, for example one that exited earlier, comes in from off
                // screen; a visible one comes in from its waiting spot.
                if (!this.TransRight.gameObject.activeSelf)
                {
                    this.RightInInit(true);
                    this.TransRight.gameObject.SetActive(true);
                }
                else
                {
                    this.RightInInit(false);
                }
            }
            else
            {
                // Mirror of the branch above for a left-side speaker, using status 4.
                this.ShowMainTexture(this.TextureLeft, this.showBigImg);
                this.ShowComponentTexture(this.TextureLeft0, this.TextureLeft1, this.source.ListComponent, -1, this.showBigImg);
                this.TextureRight.depth = 1;
                this.TextureLeft.depth = 2;
                if (!this.showing)
                {
                    if (this.TransRight.gameObject.activeSelf)
                    {
                        this.TransRight.gameObject.SetActive(false);
                    }
                    if (!this.TransLeft.gameObject.activeSelf)
                    {
                        this.TransLeft.gameObject.SetActive(true);
                    }
                    this.status = 0;
                    this.lastHeadPosition = this.headPosition;
                    this.TextureLeft.color = this.EndC;
                    this.TextureLeft0.color = this.TextureLeft.color;
                    this.TextureLeft1.color = this.TextureLeft.color;
                    return;
                }
                if (this.lastHeadPosition != this.headPosition)
                {
                    if (this.needExit)
                    {
                        this.RightOutInit();
                    }
                    else
                    {
                        this.RightMoveRightInit();
                    }
                    this.status = 4;
                    this.lastHeadPosition = this.headPosition;
                }
                else
                {
                    if (!this.TransLeft.gameObject.activeSelf)
                    {
                        this.TransLeft.gameObject.SetActive(true);
                    }
                    this.status = 0;
                    return;
                }
                if (!this.TransLeft.gameObject.activeSelf)
                {
                    this.LeftInInit(true);
                    this.TransLeft.gameObject.SetActive(true);
                }
                else
                {
                    this.LeftInInit(false);
                }
            }
        }
        #endregion
        /// <summary>
        /// Runs every frame. It refreshes the buttons, closes the panel once a battle result
        /// appears, advances the current animation phase and re-lays the history table.
        /// </summary>
        void Update()
        {
            if (GameControl.Instance != null) //EditorData为true时，GameControl.instance为空。
            {                
                if (!GameControl.Instance.LoadFinished)
                	return;                
                // Passing null asks GetStory to keep the current story or fetch the main story
                // list.
                this.GetStory(null);                
            }
            // A nonzero isWin means a battle result is known; IsBattleOver stops this block from
            // repeating each frame.
            if (!this.IsBattleOver && BattleRuleManager.Instance.isWin != 0)
            {
                this.PlayCloseAnim();
                this.curStory = null;
                this.IsBattleOver = true;
            }
            // Each status moves the portraits it involves, and DeltaTime counts the time and ends
            // the phase. Status 0 does nothing, and status 5 hides the panel without timing.
            switch (this.status)
            {
                case 1:
                    this.RightIn();
                    this.DeltaTime();
                    break;
                case 2:
                    this.LeftIn();
                    this.DeltaTime();
                    break;
                case 3:
                    this.RightIn();
                    this.LeftOut();
                    this.DeltaTime();
                    break;
                case 4:
                    this.LeftIn();
                    this.RightOut();
                    this.DeltaTime();
                    break;
                case 5:
                    this.Hide();
                    break;
                case 6:
                    this.WaitToStart();
                    this.DeltaTime();
                    break;
                case 7:
                    this.LeftOut();
                    this.DeltaTime();
                    break;
                case 8:
                    this.RightOut();
                    this.DeltaTime();
                    break;
            }
            this.TableContainer.Reposition();
        }
        /// <summary>
        /// Adds the frame time and, once a phase has lasted MoveTime, snaps everything to its exact
        /// end pose and sets the next status, so uneven frame times cannot leave motion off target.
        /// Phases 1 to 4 end in status 0, phases 7 and 8 chain into 2 and 1, and phase 6 returns to
        /// lastStatus and starts typing.
        /// </summary>
        private void DeltaTime()
        {            
            float deltaTime = UnityEngine.Time.deltaTime;
            this.curTime += deltaTime;
            if (this.curTime >= MoveTime)
            {
                
                this.curTime = 0f;
                switch (this.status)
                {
                    case 1:
                        this.TransRight.localPosition = this.RightEndPosition;
                        this.TextureRight.color = this.EndC;
                        this.TextureRight0.color = this.TextureRight.color;
                        this.TextureRight1.color = this.TextureRight.color;
                        this.status = 0;
                        break;
                    case 2:
                        this.TransLeft.localPosition = this.LeftEndPosition;
                        this.TextureLeft.color = this.EndC;
                        this.TextureLeft0.color = this.TextureLeft.color;
                        this.TextureLeft1.color = this.TextureLeft.color;
                        this.status = 0;
                        break;
                    // The incoming right speaker ends at full colour. The left one rests dimmed at
                    // its waiting spot and is hidden if it was set to exit.
                    case 3:
                        this.TransRight.localPosition = this.RightEndPosition;
                        this.TextureRight.color = this.EndC;
                        this.TransLeft.localPosition = this.LeftStartPosition;
                        this.TextureLeft.color = this.StartC;
                        this.TextureLeft0.color = this.TextureLeft.color;
                        this.TextureLeft1.color = this.TextureLeft.color;
                        this.TextureRight0.color = this.TextureRight.color;
                        this.TextureRight1.color = this.TextureRight.color;
                        this.status = 0;
                        if (this.needExit)
                        {
                            this.TransLeft.gameObject.SetActive(false);
                        }
                        break;
                    case 4:
                        this.TransLeft.localPosition = this.LeftEndPosition;
                        this.TextureLeft.color = this.EndC;
                        this.TransRight.localPosition = this.RightStartPosition;
                        this.TextureRight.color = this.StartC;
                        this.TextureLeft0.color = this.TextureLeft.color;
                        this.TextureLeft1.color = this.TextureLeft.color;
                        this.TextureRight0.color = this.TextureRight.color;
                        this.TextureRight1.color = this.TextureRight.color;
                        this.status = 0;
                        if (this.needExit)
                        {
                            this.TransRight.gameObject.SetActive(false);
                        }
                        break;
                    // The open animation is done. resetUI fixes every pose, then the status chosen
                    // by ShowByHead resumes and typing begins; DoNext is called once the text is
                    // fully shown.
                    case 6:
                        resetUI();
                        this.status = this.lastStatus;
                        this.txtComponent.SetText(this.content, this.LblText, true, true, GlobalVar.StoryTalkTime);
                        this.txtComponent.OnShowCompleted = new TextShowComponent.ShowCompletedDelegate(this.DoNext);
                        break;
                    // The old left speaker has stepped back. The new speaker's portrait is loaded
                    // now, while dimmed, and slides from Start to End as status 2.
                    case 7:
                        this.TransLeft.localPosition = this.LeftStartPosition;
                        this.TextureLeft.color = this.StartC;
                        this.TextureLeft0.color = this.TextureLeft.color;
                        this.TextureLeft1.color = this.TextureLeft.color;
                        this.ShowMainTexture(this.TextureLeft, this.showBigImg);
                        this.ShowComponentTexture(this.TextureLeft0, this.TextureLeft1, this.source.ListComponent, -1, this.showBigImg);
                        this.LeftInInit(false);
                        this.status = 2;
                        break;
                    // Right-side counterpart: new textures are loaded, then status 1 slides the
                    // portrait in from Start.
                    case 8:
                        this.TransRight.localPosition = this.RightStartPosition;
                        this.TextureRight.color = this.StartC;
                        this.TextureRight0.color = this.TextureRight.color;
                        this.TextureRight1.color = this.TextureRight.color;
                        this.ShowMainTexture(this.TextureRight, this.showBigImg);
                        this.ShowComponentTexture(this.TextureRight0, this.TextureRight1, this.source.ListComponent, 1, this.showBigImg);
                        this.RightInInit(false);
                        this.status = 1;
                        break;
                }

                // If a transition ends while the panel is still not fully opaque, the full open
                // pose is forced so the panel becomes visible.
                if (this.status == 0 && this.UIPanelAlpha.alpha != 1f)
                {
                    resetUI();
                }


            }
        }

        /// <summary>
        /// Forces the settled open layout: both portraits at their speaking spots at full colour,
        /// the board at y -667 and the panel fully opaque. This also moves a waiting portrait to
        /// End.
        /// </summary>
        private void resetUI()
        {
            this.TransRight.localPosition = this.RightEndPosition;
            this.TextureRight.color = this.EndC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
            this.TransLeft.localPosition = this.LeftEndPosition;
            this.TextureLeft.color = this.EndC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
            this.TransformBoard.localPosition = new Vector3(0f, -667f, 0f);
            this.UIPanelAlpha.alpha = 1f;
        }
        /// <summary>
        /// Shared per-frame step for left motion. Direction, speed and tint step come from
        /// whichever Init ran last, so LeftIn and LeftOut perform the same update.
        /// </summary>
        private void LeftIn()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            this.TransLeft.localPosition += this.leftDeltaPos * this.moveSpeedLeft * deltaTime;
            this.TextureLeft.color += this.leftDeltaColor * this.colorSpeed * deltaTime;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
        }
        private void LeftOut()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            this.TransLeft.localPosition += this.leftDeltaPos * this.moveSpeedLeft * deltaTime;
            this.TextureLeft.color += this.leftDeltaColor * this.colorSpeed * deltaTime;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
        }
        /// <summary>
        /// Right-side counterpart of LeftIn; RightOut performs the same update.
        /// </summary>
        private void RightIn()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            this.TransRight.localPosition += this.rightDeltaPos * this.moveSpeedRight * deltaTime;
            this.TextureRight.color += this.rightDeltaColor * this.colorSpeed * deltaTime;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
        }
        private void RightOut()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            this.TransRight.localPosition += this.rightDeltaPos * this.moveSpeedRight * deltaTime;
            this.TextureRight.color += this.rightDeltaColor * this.colorSpeed * deltaTime;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
        }
        /// <summary>
        /// Replaces content with one of its '|'-separated variants. Split always returns at least
        /// one element, so an empty text stays empty and "A|B" gives two candidates.
        /// MathHelper.GetRandom is given the bounds 0 and num - 1.
        /// </summary>
        private void GetContent()
        {
            List<string> list = new List<string>();
            string[] array = this.content.Split(new char[]
            {
                '|'
            });
            int num = array.Length;
            for (int i = 0; i < num; i++)
            {
                list.Add(array[i]);
            }
            num = list.Count;
            if (num > 0)
            {
                int random = MathHelper.GetRandom(0, num - 1);
                this.content = list[random];
            }
        }

        /// <summary>
        /// Callback for completed typing. It returns if the component has been destroyed (Unity's
        /// overloaded null check) or a skip is running. Outside UseInMijing mode, a story with no
        /// current step data closes the panel. Otherwise it reads whether this speaker exits, then
        /// either closes on the last line or finishes the dialogue step; in UseInMijing mode
        /// OnFinish is called afterwards.
        /// </summary>
        protected void DoNext()
        {
            if (this == null) return;

            if (this.Skipping) return;

            if (!_useInMijing)
            {
                if (this.curStory == null || this.curStory.curStep == null || this.curStory.curStep.ListData == null)
                {
                    this.needExit = false;
                    this.PlayCloseAnim();
                    return;
                }
            }

            // Field 7 of the finished line; its effect appears in the transition of the next
            // SetData.
            this.needExit = LinqHelper.GetBool(this.curStep.ListData, 7, false);
            // On the last line, Hide rather than this method calls StepFinish once the panel is
            // closed.
            if (this.nextFinish)
            {
                this.PlayCloseAnim();
            }
            else
            {
			    // In UseInMijing mode no story is consulted here.
			    if (!_useInMijing && this.curStory.curStep.Type == StepType.Global_NewBigDialogue)
				{
	                this.curStory.StepFinish(this.curStory.curIndex);
				}
            }
            
            if (_useInMijing && OnFinish != null)
            {
                OnFinish();
            }
        }
        /// <summary>
        /// One frame of status 6: slides both portraits in, raises the board and fades the panel
        /// in. The board step is clamped so it never passes -667; at y -670 with a 27-unit step,
        /// for example, it is set to -667.
        /// </summary>
        private void WaitToStart()
        {
            this.RightIn();
            this.LeftIn();
            float speed = this.boardDeltaPos.y * this.boardSpeed * UnityEngine.Time.deltaTime;
            if (this.TransformBoard.localPosition.y + speed > -667f)
            {
                this.TransformBoard.localPosition = new Vector3(0f, -667f, 0f);
            }
            else
            {
                this.TransformBoard.localPosition += this.boardDeltaPos * (this.boardSpeed * UnityEngine.Time.deltaTime);
            }
            // Alpha rises at 5 per second; when the phase ends, resetUI sets it to exactly 1.
            this.UIPanelAlpha.alpha += this.alphaSpeed * UnityEngine.Time.deltaTime;
        }
        /// <summary>
        /// Closes the panel in a single frame. Alpha is zeroed, the current dialogue step is
        /// finished unless a skip is running, and the panel is deactivated. Setting
        /// lastHeadPosition to -1 makes the next line open fresh.
        /// </summary>
        private void Hide()
        {
            if (this.UIPanelAlpha == null) return;
            this.UIPanelAlpha.alpha = 0f;
            if (this.UIPanelAlpha.alpha <= 0f)
            {
                if (!this.Skipping && this.curStory != null && this.curStory.curStep != null && this.curStory.curStep.Type == StepType.Global_NewBigDialogue)
                {
                    this.curStory.StepFinish(this.curStory.curIndex);
                }
                this.UIPanelAlpha.alpha = 0f;
                if (this.DialoguePanel != null)
                {
                    if (this.DialoguePanel.activeSelf)
                    {                    
                        this.DialoguePanel.SetActive(false);
                    }
                }
                this.lastHeadPosition = -1;
                this.status = 0;
            }
        }

        /// <summary>
        /// Per-frame button logic, which can also attach a given story. A finished story is dropped
        /// first, and if either button is unassigned nothing else happens. The checks run in order,
        /// and the first blocking one hides the skip button and returns. Skip appears only in story
        /// state, for a story that can jump and has no normal step pending.
        /// </summary>
        public void GetStory(StoryControl story)
        {
            if (this.curStory != null && this.curStory.isFinish)
            {
                this.curStory = null;
            }
            if (this.BtnSpeedUp == null)
            {
                return;
            }
            if (this.BtnSkip == null)
            {
                return;
            }
            // A null argument keeps the current story or, when there is none, fetches the main
            // story list.
            if (story == null)
            {
                if (this.curStory == null)
                {
                    this.curStory = StoryManager.Instance.GetMainStoryList();
                }
            }
            else
            {
                this.curStory = story;
            }
            if (BattleCache.GetInstance().BattleMode == 1 && GameControl.Instance.state != GameState.Story && !this.BtnSpeedUp.activeSelf)
            {
                this.BtnSpeedUp.SetActive(true);
                this.TableOperator.Reposition();
            }
            if (this.curStory == null)
            {
                this.HideBtn(true, true);
                return;
            }
            if (BattleCache.GetInstance().BlackScreen)
            {
                this.HideBtn(true, true);
                return;
            }
            if (this.Skipping)
            {
                this.HideBtn(true, true);
                return;
            }
            // Outside story state, when a battle result is known, or while another NGUI window is
            // showing, the skip button and the speed-up button are both hidden.
            if (GameControl.Instance.state != GameState.Story || BattleRuleManager.Instance.isWin != 0 || BattleHelper.IsShowNGUI())
            {
                this.HideBtn(true, true);
                if (this.BtnSpeedUp.activeSelf)
                {
                    this.BtnSpeedUp.SetActive(false);
                    this.TableOperator.Reposition();
                }
                return;
            }
            if (!this.BtnSpeedUp.activeSelf)
            {
                this.BtnSpeedUp.SetActive(true);
                this.TableOperator.Reposition();
            }
            if (BattleRuleManager.Instance.isWin != 0)
            {
                this.HideBtn(true, true);
                return;
            }
            if (this.curStory.isFinish)
            {
                this.HideBtn(true, true);
                return;
            }
            // Past the last step, or at a black-screen reset step, skipping is not offered.
            if (this.curStory.curIndex >= this.curStory.listDialogue.Count || this.curStory.listDialogue[this.curStory.curIndex].Type == StepType.Global_BlackScreenResetPosition)
            {
                this.HideBtn(true, true);
                return;
            }
            if (BattleCache.GetInstance().BattleSceneBuffPanelShow != 0)
            {
                this.HideBtn(true, true);
                return;
            }
            bool isNeedHideSkip = false;
            bool isImmediately = false;
            // A story that cannot jump hides skip but keeps checking; one with a normal step
            // pending hides skip and stops here.
            if (!this.curStory.CheckCanJump())
            {
                isNeedHideSkip = true;
                this.HideBtn(isNeedHideSkip, false);
            }
            if (this.curStory.CheckHasNormalStep())
            {
                isNeedHideSkip = true;
                isImmediately = true;
                this.HideBtn(isNeedHideSkip, isImmediately);
            }
            if (isImmediately)
            {
                return;
            }
            bool isNeedHideSkipShow = false;
            if (this.curStory != null)
            {
				// The skip button is activated only when the current battle matches the last one
				// recorded in BattleCache, yet the table is re-laid whenever the button was
				// inactive.
				if (GameControl.Instance.state == GameState.Story)
                {
                    bool isChanged = false;
                    if (!isNeedHideSkip)
                    {
					    if (!this.BtnSkip.gameObject.activeSelf)
					    {
						    if (BattleCache.GetInstance().LastBattleID == BattleCache.GetInstance().CurrentBattleID)
						    {
							    this.BtnSkip.gameObject.SetActive(true);
						    }
						    isChanged = true;
					    }
                    }
                    if (isChanged)
                    {
                        this.TableOperator.Reposition();
                    }
                }
                else
                {
                    isNeedHideSkipShow = true;
                }
            }
            else
            {
                isNeedHideSkipShow = true;
            }
            if (isNeedHideSkipShow)
            {
                bool isChanged = false;
                if (this.BtnSkip.gameObject.activeSelf)
                {
                    if (BattleCache.GetInstance().LastBattleID == BattleCache.GetInstance().CurrentBattleID)
                    {
                        this.BtnSkip.gameObject.SetActive(false);
                    }
                    isChanged = true;
                }
                if (isChanged)
                {
                    this.TableOperator.Reposition();
                }
            }
        }
        /// <summary>
        /// Touches only the skip button, and hides it only while the current battle matches the
        /// last one recorded. The operator table is re-laid whenever the button was active.
        /// </summary>
        private void HideBtn(bool hideSkip, bool hideSpeedUp)
        {
            bool isChanged = false;
            if (hideSkip)
            {
                if (this.BtnSkip.gameObject.activeSelf)
                {
                    if (BattleCache.GetInstance().LastBattleID == BattleCache.GetInstance().CurrentBattleID)
                    {
                        this.BtnSkip.gameObject.SetActive(false);
                    }
                    isChanged = true;
                }
            }
            if (isChanged)
            {
                this.TableOperator.Reposition();
            }
        }
        /// <summary>
        /// Handler for the skip button. It runs the same guards as GetStory, plus a check that
        /// stops a non-dynamic story in battle mode 1 from being skipped. It then stops camera
        /// effects, hides the buttons and walks forward through the steps, archiving each dialogue
        /// line, until the story finishes or a jump step is reached.
        /// </summary>
        private void Skip(GameObject go)
        {
            if (this.Skipping)
            {
                return;
            }
            if (BattleCache.GetInstance().BlackScreen)
            {
                return;
            }
            if (this.curStory == null)
            {
                return;
            }
            if (BattleRuleManager.Instance.isWin != 0)
            {
                return;
            }
            if (GameControl.Instance.state != GameState.Story)
            {
                return;
            }
            if (!this.curStory.DynamicStory && BattleCache.GetInstance().BattleMode == 1)
            {
                return;
            }
            if (!this.curStory.CheckCanJump())
            {
                return;
            }
            if (this.curStory.isFinish)
            {
                return;
            }
            if (this.curStory.curIndex >= this.curStory.listDialogue.Count || this.curStory.listDialogue[this.curStory.curIndex].Type == StepType.Global_BlackScreenResetPosition)
            {
                return;
            }
            if (BattleCache.GetInstance().BattleSceneBuffPanelShow != 0)
            {
                return;
            }
            GameControl.Instance.StopShake();
            GameControl.Instance.cameraFollow.StopStory();
            this.BtnSkip.gameObject.SetActive(false);
            this.BtnSpeedUp.gameObject.SetActive(false);
            this.TableOperator.Reposition();
            bool isDialogueClose = false;
            this.Skipping = true;
            // A dialogue on screen is archived with its shown name and chosen text, and the panel
            // will be closed when the skip ends.
            if (this.curStory.listDialogue[this.curStory.curIndex].Type == StepType.Global_NewBigDialogue)
            {
                this.SetHistoryBySkip(this.LblName.text, this.content, this.LblName.color);
                isDialogueClose = true;
            }
            // For two specific battle ids, sends a use-item request when the gamer holds the
            // matching item.
            this.CheckRequestHero();
            this.curStory.JumpToNextStep();
            if (this.curStory.isFinish)
            {
                this.Skipping = false;
                this.SkipFinish(isDialogueClose);
            }
            else
            {
                // Records in BattleCache which battle's story was jumped.
                BattleCache.GetInstance().JumpStoryDirectly = BattleCache.GetInstance().CurrentBattleID;
                while (this.curStory.curIndex <= this.curStory.listDialogue.Count)
                {
                    Step step = this.curStory.listDialogue[this.curStory.curIndex];
                    // Skipped dialogue lines are parsed with GetData only to fill the name label
                    // and the text, then archived without being shown.
                    if (step.Type == StepType.Global_NewBigDialogue)
                    {
                        this.GetData(step);
                        this.SetHistoryBySkip(this.LblName.text, this.content, this.LblName.color);
                        this.curStory.JumpToNextStep();
                        if (this.curStory.isFinish)
                        {
                            this.Skipping = false;
                            this.SkipFinish(isDialogueClose);
                            break;
                        }
                    }
                    else if (step.Type != StepType.Global_JumpStory)
                    {
                        this.curStory.JumpToNextStep();
                        if (this.curStory.isFinish)
                        {
                            this.Skipping = false;
                            this.SkipFinish(isDialogueClose);
                            break;
                        }
                    }
                    else
                    {
                        // A Global_JumpStory step stops the walk without advancing past it.
                        this.Skipping = false;
                        this.SkipFinish(isDialogueClose);
                        break;
                    }
                }
                // Marks the story as having just jumped and as not auto-jumping. SkipFinish may
                // already have set curStory to null, hence the check.
                if (curStory != null)
                {
                	this.curStory.AutoJump = false;
                	this.curStory.JumpJustnow = true;
                }
            }
        }

        /// <summary>
        /// Runs before the story jumps; the requests depend only on the current battle id, the
        /// dialogue count and the gamer's items.
        /// </summary>
        private void CheckRequestHero()
        {
            if (BattleCache.GetInstance().CurrentBattleID == 89)
            {
                if (LocalCache.Gamer.ItemList.Has(item => item.ItemID == 709))
                {
                    ClientHelper.SendRequest(this, GameRequestType.UseItem, 709, 1);
                }
            }
            if (BattleCache.GetInstance().CurrentBattleID == 351 && curStory.listDialogue.Count > 5)
            {
                if (LocalCache.Gamer.ItemList.Has(item => item.ItemID == 706))
                {
                    ClientHelper.SendRequest(this, GameRequestType.UseItem, 706, 1);
                }
            }
        }

        /// <summary>
        /// Ends a skip. Zeroing mobID stops the next SetData from archiving the labels again, since
        /// the skipped lines were already archived. ResetHistoryPos then restores the newest-first
        /// order.
        /// </summary>
        private void SkipFinish(bool isDialogueClose)
        {
            this.needExit = false;
            this.mobID = 0;
            this.ResetHistoryPos();
            StorySkipControl.Instance.DestorySkipGo();
            if (this.curStory.isFinish)
            {
                this.curStory = null;
            }
            if (isDialogueClose)
            {
                this.PlayCloseAnim();
            }
        }
        /// <summary>
        /// Adds a history row directly at the end of the table's children; ResetHistoryPos later
        /// moves it into newest-first order.
        /// </summary>
        private void SetHistoryBySkip(string mobName, string dialogue, Color mobColor)
        {
            Transform objItem = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIBattleDialogueHistoryItem, Vector3.zero, string.Empty, 0, 0, null, null);
            DialogueHistoryItemUI HistoryItem = objItem.GetComponent<DialogueHistoryItemUI>();
            HistoryItem.SetData(mobName, dialogue, mobColor);
            objItem.parent = this.TableContainer.transform;
            objItem.localPosition = Vector3.zero;
            objItem.localScale = Vector3.one;
            this.listHistory.Insert(0, objItem);
        }
        /// <summary>
        /// Detaches every history row and re-attaches them in listHistory order, so the table's
        /// children run newest first, then lays the table out.
        /// </summary>
        private void ResetHistoryPos()
        {
            int HistoryCount = this.listHistory.Count;
            for (int i = 0; i < HistoryCount; i++)
            {
                this.listHistory[i].parent = this.TableContainer.transform.parent;
            }
            HistoryCount = this.listHistory.Count;
            for (int i = 0; i < HistoryCount; i++)
            {
                this.listHistory[i].parent = this.TableContainer.transform;
            }
            this.TableContainer.Reposition();
        }
        /// <summary>
        /// Signature of OnFinish: no arguments and no result.
        /// </summary>
        public delegate void DelegateFinish();
    }
}
