/*
 * Runs tutorial dialogue one line at a time. SetData stores a line's settings, picks which side's
 * portrait speaks, and sets an animation state in status. Update steps that state each frame, and
 * DeltaTime ends each phase after MoveTime seconds by snapping portraits to their final place and
 * colour. The first line after the panel was hidden runs an opening phase (the board rises, the
 * panel fades in, both portraits slide in) before the text starts; later lines start the text at
 * once while the portraits move. When NoviceTextShowComponent reports the text shown, DoNext
 * either starts the fade-out in Hide or notifies a NoviceEvent; Awake must run before SetData
 * because it builds the texture cache and the history list.
 */
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceDialogueContinueController : MonoBehaviour
    {
        #region Constants

        /// <summary>
        /// Length in seconds of every portrait slide, colour fade and the opening phase; each speed
        /// below is a distance divided by this, so every phase covers its full distance in 0.2 s.
        /// </summary>
        private const float MoveTime = 0.2f;

        #endregion

        #region Private Fields

        /// <summary>
        /// True from the start of the opening phase until PlayCloseAnim; decides whether SetData
        /// runs the opening phase or starts typing at once.
        /// </summary>
        private bool showing = false;
        /// <summary>
        /// Side of the previous speaker; -1 means none, set in Awake and after the fade-out, so the
        /// next line is laid out as a first line.
        /// </summary>
        private int lastHeadPosition = 0;
        /// <summary>
        /// Speaker of the previous line; a different mobID on the same side triggers the
        /// step-back-then-return swap in SetData.
        /// </summary>
        private int lastMobID;
        /// <summary>
        /// Status chosen by ShowByHead while PlayOpenAnim replaces status with start; DeltaTime
        /// restores it when the opening phase ends.
        /// </summary>
        private int lastStatus = 0;
        /// <summary>
        /// Three positions per side: Out is off screen, End is the speaking place, Start is a small
        /// step back and down from End. From End to Start is (40, -40), about 56.6 units, so the
        /// speed is 56.6 / 0.2 ≈ 283 units per second.
        /// </summary>
        private Vector3 RightOutPosition = new Vector3(1000, -206, 0);
        private Vector3 RightStartPosition = new Vector3(500, -206, 0);
        private Vector3 RightEndPosition = new Vector3(460, -166, 0);

        private Vector3 LeftOutPosition = new Vector3(-1000, -206, 0);
        private Vector3 LeftStartPosition = new Vector3(-500, -206, 0);
        private Vector3 LeftEndPosition = new Vector3(-460, -166, 0);

        /// <summary>
        /// StartC and EndC as vectors, so colour fades can use Vector3.Distance and normalized.
        /// </summary>
        private Vector3 sc;
        private Vector3 ec;

        /// <summary>
        /// Dim grey for a portrait that is not speaking, full white for the one that is.
        /// </summary>
        private Color StartC = new Color(0.196f, 0.196f, 0.196f);
        private Color EndC = new Color(1f, 1f, 1f);

        /// <summary>
        /// Unit direction of each side's colour fade, built from the normalized difference of sc
        /// and ec; scaled by colorSpeed each frame.
        /// </summary>
        private Color leftDeltaColor;
        private Color rightDeltaColor;

        /// <summary>
        /// Units per second, recomputed by every Init method so that each move takes MoveTime.
        /// </summary>
        private float moveSpeedLeft;
        private float moveSpeedRight;
        private float boardSpeed;
        private float colorSpeed;

        /// <summary>
        /// Time spent in the current phase; DeltaTime resets it to zero when it reaches MoveTime.
        /// </summary>
        private float curTime = 0f;
        /// <summary>
        /// Panel alpha gained per second during the opening; 5 takes alpha from 0 to 1 in 0.2 s.
        /// </summary>
        private float alphaSpeed;
        /// <summary>
        /// When true, DoNext closes the panel after this line's text instead of notifying a
        /// NoviceEvent; SetData also copies it to needExit.
        /// </summary>
        private bool nextFinish = false;

        /// <summary>
        /// Public; while true, DoNext does nothing and Hide sends no NoviceEvent.
        /// </summary>
        public bool Skipping = false;
        
        /// <summary>
        /// Unit direction of each side's current move; the In and Out step methods only add
        /// direction times speed, so the Init method called last decides where a side goes.
        /// </summary>
        private Vector3 leftDeltaPos;
        private Vector3 rightDeltaPos;

        private Vector3 leftDeltaColorVec;
        private Vector3 rightDeltaColorVec;
        /// <summary>
        /// Direction of the board during the opening, (0, 1, 0), since it rises straight up from y
        /// -1000.
        /// </summary>
        private Vector3 boardDeltaPos;

        /// <summary>
        /// Image entry for the current line, looked up by imgID; gives the default MobID and the
        /// overlay components.
        /// </summary>
        private DialogueImgSource source;

        /// <summary>
        /// History rows, newest first.
        /// </summary>
        private List<Transform> listHistory;
        #endregion

        #region Public Properties

        public GameObject DialoguePanel;
        public NoviceTextShowComponent txtComponent;
        public Transform TransLeft;
        public Transform TransRight;

        public UITexture TextureLeft;
        public UITexture TextureRight;
        public UILabel LblText;
        public UILabel LblName;

        public UITable TableContainer;
        public GameObject Scroll;
        public GameObject BtnToTop;

        public Transform TransformBoard;
        public UITexture TextureLeft0;
        public UITexture TextureLeft1;
        public UITexture TextureRight0;
        public UITexture TextureRight1;

        public UIPanel UIPanelAlpha;
        public UISprite SpriteBG;

        /// <summary>
        /// Portrait textures already loaded, keyed by "mobID_imgID".
        /// </summary>
        private Dictionary<string, Texture> dicTexture;
        #endregion

        #region Private Methods

        private void Awake()
        {
            showing = false;
            dicTexture = new Dictionary<string, Texture>();
            listHistory = new List<Transform>();
            lastHeadPosition = -1;

            UIEventListener.Get(BtnToTop).onClick = ToTop;

            // As RGB vectors, grey and white are 0.804 × √3 ≈ 1.393 apart, so colorSpeed ≈ 6.96
            // per second; along the unit direction each channel moves about 4.02 per second,
            // taking 0.196 to 1 in 0.2 s.
            sc = new Vector3(StartC.r, StartC.g, StartC.b);
            ec = new Vector3(EndC.r, EndC.g, EndC.b);
            float dist = Vector3.Distance(sc, ec);
            colorSpeed = dist / MoveTime;
            UIHelper.ChangeLayerWithChildren(gameObject, Layer.Novice);
            // If no UI root for the Novice layer accepts this object, it is placed under a novice
            // root created by NoviceManager and its scale is reset to one.
            if (!UIHelper.AddToUIRootByLayer(transform, Layer.Novice))
            {
                GameObject novie = NoviceManager.Controller.CreateNoviceRoot();
                transform.parent = novie.transform;
                transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Settings of the current line, filled by SetData.
        /// </summary>
        private int status;
        private int mobID;
        private string content;
        private int headPosition;
        private int nameColor;
        private int imgID;
        private int heroPosition;
        /// <summary>
        /// Mirrors nextFinish; when true, the other side's portrait slides fully off screen and is
        /// hidden, instead of stepping back and staying dimmed.
        /// </summary>
        private bool needExit = false;
        private bool showBigImg = false;

        /// <summary>
        /// Shows the next line. content may hold several variants separated by '|'; config is a '|'
        /// separated list read at DialogueContentIndex positions.
        /// </summary>
        public void SetData(string content, string config)
        {
            // Must run first: it copies the previous line's name, text and name colour, which the
            // following steps overwrite.
            CreateHistoryItem();
            LblText.text = string.Empty;
            // Set to Waiting before ToTop, so the scroll view always springs back for a new line.
            status = (int)DialogueContentStatus.Waiting;
            curTime = 0;
            // Resets the row count used by RepositionTable.
            curLine = 0;
            ToTop(null);

            string[] values = StringHelper.SplitTrim(config, "|");
            nextFinish = LinqHelper.GetBool(values, (int)DialogueContentIndex.NextFinish);
            needExit = nextFinish;
            // Chooses one text variant and substitutes the player's name; the result is typed
            // later by txtComponent.
            this.GetDialogue(content);
            headPosition = LinqHelper.GetInt(values, (int)DialogueContentIndex.Position);
            nameColor = LinqHelper.GetInt(values, (int)DialogueContentIndex.NameColor);
            imgID = LinqHelper.GetInt(values, (int)DialogueContentIndex.ImageID);

            bool hideName = LinqHelper.GetBool(values, (int)DialogueContentIndex.HideName);
            // The background alpha comes from config, or 0.5 when it is not given; the colour
            // itself is nearly black.
            float bgAlpha = LinqHelper.GetFloat(values, (int)DialogueContentIndex.BackgroundOpacity, 0.5f);
            SpriteBG.color = new Color(0, 0, 1.0f / 255, bgAlpha);

            // A showImg value of 0 shows the main portrait; any other value leaves it empty, while
            // the overlay components are still shown.
            showBigImg = LinqHelper.GetInt(values, (int)DialogueContentIndex.showImg) == 0 ? true : false;

            // The image entry gives the default speaker; heroPosition below can override it.
            source = SourceCache<DialogueImgSource>.GetSource(imgID);
            mobID = source.MobID;

            // heroPosition is 1-based into the hero controllers, so 2 uses the second hero. If
            // that index is missing, mobID keeps the image entry's value; if the result is 0, the
            // first hero is used.
            heroPosition = LinqHelper.GetInt(values, (int)DialogueContentIndex.heroPosition);
            if (heroPosition > 0)
            {
                var HeroControllers = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);

                if (HeroControllers != null && HeroControllers.Count > heroPosition - 1 && HeroControllers[heroPosition - 1] != null)
                {
                    mobID = (HeroControllers[heroPosition - 1] as MobController).MobModel.mobID;
                }
                if (mobID == 0 && HeroControllers != null && HeroControllers.Count > 0 && HeroControllers[0] != null)
                {
                    mobID = (HeroControllers[0] as MobController).MobModel.mobID;
                }
            }

            GetName(mobID, hideName ,nameColor);
            // Same side but a new speaker: the current portrait first steps back to Start and dims
            // (LeftMoveLeft or RightMoveRight). DeltaTime then swaps in the new textures and
            // slides the portrait back, so the change takes two phases, 0.4 s.
            if (lastHeadPosition == headPosition && mobID != lastMobID)
            {
                if (headPosition == (int)DialogueContentHead.Hero)
                {
                    this.RightMoveRightInit();
                    status = (int)DialogueContentStatus.RightMoveRight;
                }
                else
                {
                    this.LeftMoveLeftInit();
                    status = (int)DialogueContentStatus.LeftMoveLeft;
                }
            }
            else
            {
                // Otherwise ShowByHead sets the textures and any side change; its status is saved
                // in lastStatus because PlayOpenAnim may replace it with start.
                this.ShowByHead();
                lastStatus = status;
            }
            PlayOpenAnim();

            TableContainer.Reposition();

            // Stored only after the comparison above has used the old value.
            lastMobID = mobID;
        }

        private void GetDialogue(string text)
        {
            // The order matters: GetContent reads and replaces this field, and the name
            // substitution then runs on the chosen variant.
            content = text;
            GetContent();
            content = UIHelper.ReplaceGamerName(content);
        }

        /// <summary>
        /// Leaves the label empty when no MobSource exists for the id, and shows a placeholder when
        /// the name is hidden; the colour is applied in either case.
        /// </summary>
        private void GetName(int nMobID, bool bHideName, int nNameColor)
        {
            if (LblName != null)
            {
                MobSource source = SourceCache<MobSource>.GetSource(nMobID);
                if (source == null)
                {
                    LblName.text = string.Empty;
                }
                else
                {
                    if (!bHideName)
                    {
                        LblName.text = source.Name;
                    }
                    else
                    {
                        LblName.text = "？？？？";
                    }
                }
                ChangeNameColor(nNameColor);
            }
        }

        #region Button Listener

        private void ToTop(GameObject go)
        {
            // Springs the scroll view to y 251 (596 - 345) with strength 13, but only while no
            // animation state is active.
            if (status == (int)DialogueContentStatus.Waiting)
            {
                SpringPanel.Begin(Scroll, new Vector3(0, 596f - 345f, 0), 13f);
            }
        }
        #endregion

        private void CreateHistoryItem()
        {
            // Runs only when there was a previous speaker: mobID still holds the last line's value
            // here, and it is 0 before the first line.
            if (mobID != 0)
            {
                int count = listHistory.Count;
                // Existing rows leave the table, the new row is parented, and the old rows are put
                // back. Unity appends a reparented child at the end, so the new row becomes the
                // table's first child and the older rows follow it, newest first.
                for (int i = 0; i < count; i++)
                {
                    listHistory[i].parent = TableContainer.transform.parent;
                }
                Transform item = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Dialogue/DialogueHistoryItem").transform;
                UIHelper.ChangeLayerWithChildren(item.gameObject, Layer.Novice);
                DialogueHistoryItemUI script = item.GetComponent<DialogueHistoryItemUI>();
                script.SetData(LblName.text, LblText.text, LblName.color);
                item.parent = TableContainer.transform;
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;

                count = listHistory.Count;
                for (int i = 0; i < count; i++)
                {
                    listHistory[i].parent = TableContainer.transform;
                }
                listHistory.Insert(0, item);
            }
        }

        private void ChangeNameColor(int nNameColor)
        {
            // Values other than 0, 1 or 2 keep the label colours from the previous line.
            switch (nNameColor)
            {
                case 0://hero
                    LblName.color = BattleConfig.HeroColor;
                    LblName.effectColor = BattleConfig.HeroBorderColor;
                    break;
                case 1://mob
                    LblName.color = BattleConfig.EnenmyColor;
                    LblName.effectColor = BattleConfig.EnenmyBorderColor;
                    break;
                case 2://neutral
                    LblName.color = BattleConfig.NeutralColor;
                    LblName.effectColor = BattleConfig.NeutralBorderColor;
                    break;
            }
        }

        /// <summary>
        /// Loads up to two overlay images from Resources for the speaking side. isRight is 1 or -1
        /// and mirrors the X offset: PosX 30 gives x 30 on the right and -30 on the left. With one
        /// component the second texture is cleared, with none both are cleared, and entries after
        /// the second are not used.
        /// </summary>
        private void ShowComponentTexture(UITexture setTexture0, UITexture setTexture1, List<DialogueImgComponent> list, int isRight)
        {
            if (list != null && list.Count >= 1)
            {
                Texture texture = Resources.Load(list[0].Path) as Texture;
                setTexture0.mainTexture = texture;
                setTexture0.MakePixelPerfect();
                setTexture0.transform.localPosition = new Vector3(isRight * list[0].PosX, list[0].PosY, 0);
                if (list.Count == 2)
                {
                    texture = Resources.Load(list[1].Path) as Texture;
                    setTexture1.mainTexture = texture;
                    setTexture1.MakePixelPerfect();
                    setTexture1.transform.localPosition = new Vector3(isRight * list[1].PosX, list[1].PosY, 0);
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
        /// Example: mobID 12 with imgID 3 gives the key "12_3". The first use loads through
        /// TextureLoadManager and later uses reuse it for this component's lifetime; needShow false
        /// only empties the texture and keeps the cache.
        /// </summary>
        private void ShowMainTexture(UITexture setTexture, bool needShow)
        {
            string GoodsUniqueKey = mobID + "_" + imgID;
            if (!needShow)
            {
                setTexture.mainTexture = null;
            }
            else
            {
                if (dicTexture.ContainsKey(GoodsUniqueKey))
                {
                    setTexture.mainTexture = dicTexture[GoodsUniqueKey];
                }
                else
                {
                    string imgPath = UIHelper.GetImgString(mobID, (int)HeadImageType.Event, imgID, (int)HeadImageState.Small);
                    Texture t = TextureLoadManager.GetTexture(imgPath, false);
                    setTexture.mainTexture = t;
                    dicTexture.Add(GoodsUniqueKey, t);
                }
            }
        }
        /// <summary>
        /// Number of 32-pixel text rows already laid out.
        /// </summary>
        private int curLine = 0;
        /// <summary>
        /// Repositions the table once each time the label grows past curLine rows: height 96 with
        /// curLine 2 (64 pixels) sets curLine to 3.
        /// </summary>
        private void RepositionTable()
        {
            if (LblText.height > curLine * 32)
            {
                curLine = LblText.height / 32;
                TableContainer.Reposition();
            }
        }
        #region Animations

        /// <summary>
        /// First line after hiding: activates the panel and sets status start so that Update runs
        /// WaitToStart, with both portraits at Out in grey and the board at y -1000. Later lines
        /// begin typing at once.
        /// </summary>
        private void PlayOpenAnim()
        {
            if (!showing)
            {
                DialoguePanel.SetActive(true);
                showing = true;
                status = (int)DialogueContentStatus.start;
                curTime = 0;
                TransformBoard.localPosition = new Vector3(0, -1000, 0);
                LeftInInit(true);
                RightInInit(true);
                UIPanelAlpha.alpha = 0;

                // The board travels from -1000 to -667 (-345 - 322), 333 units; at 1665 per second
                // that takes 0.2 s, matching MoveTime.
                boardDeltaPos = (new Vector3(0f, -345 - 322f, 0) - TransformBoard.localPosition).normalized;
                boardSpeed = 1665f;
                alphaSpeed = 5f;
            }
            else
            {
                txtComponent.SetText(this.content, LblText, true, true);
                // When typing completes, txtComponent calls DoNext.
                txtComponent.OnShowCompleted = this.DoNext;
            }
        }

        /// <summary>
        /// Only changes state; Hide performs the fade in Update.
        /// </summary>
        private void PlayCloseAnim()
        {
            showing = false;
            status = (int)DialogueContentStatus.Hide;
        }

        /// <summary>
        /// Starts from End in white and heads for Out while fading to grey: (-540, -40) is about
        /// 541.5 units, or about 2708 units per second.
        /// </summary>
        private void LeftOutInit()
        {
            this.TransLeft.localPosition = this.LeftEndPosition;
            this.TextureLeft.color = this.EndC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;

            leftDeltaPos = (LeftOutPosition - LeftEndPosition).normalized;
            float dist = Vector3.Distance(LeftOutPosition, LeftEndPosition);
            moveSpeedLeft = dist / MoveTime;

            leftDeltaColorVec = (sc - ec).normalized;
            leftDeltaColor = new Color(leftDeltaColorVec.x, leftDeltaColorVec.y, leftDeltaColorVec.z);

        }

        /// <summary>
        /// Like LeftOutInit, but it stops at Start, 56.6 units away, so the portrait stays visible
        /// and dimmed.
        /// </summary>
        private void LeftMoveLeftInit()
        {
            this.TransLeft.localPosition = this.LeftEndPosition;
            this.TextureLeft.color = this.EndC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;

            leftDeltaPos = (LeftStartPosition - LeftEndPosition).normalized;
            float dist = Vector3.Distance(LeftStartPosition, LeftEndPosition);
            moveSpeedLeft = dist / MoveTime;

            leftDeltaColorVec = (sc - ec).normalized;
            leftDeltaColor = new Color(leftDeltaColorVec.x, leftDeltaColorVec.y, leftDeltaColorVec.z);

        }

        /// <summary>
        /// Right-side mirror of LeftOutInit.
        /// </summary>
        private void RightOutInit()
        {
            this.TransRight.localPosition = this.RightEndPosition;
            this.TextureRight.color = this.EndC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;

            rightDeltaPos = (RightOutPosition - RightEndPosition).normalized;
            float dist = Vector3.Distance(RightOutPosition, RightEndPosition);
            moveSpeedRight = dist / MoveTime;

            rightDeltaColorVec = (sc - ec).normalized;
            rightDeltaColor = new Color(rightDeltaColorVec.x, rightDeltaColorVec.y, rightDeltaColorVec.z);
        }

        /// <summary>
        /// Right-side mirror of LeftMoveLeftInit.
        /// </summary>
        private void RightMoveRightInit()
        {
            this.TransRight.localPosition = this.RightEndPosition;
            this.TextureRight.color = this.EndC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;

            rightDeltaPos = (RightStartPosition - RightEndPosition).normalized;
            float dist = Vector3.Distance(RightEndPosition, RightStartPosition);
            moveSpeedRight = dist / MoveTime;

            rightDeltaColorVec = (sc - ec).normalized;
            rightDeltaColor = new Color(rightDeltaColorVec.x, rightDeltaColorVec.y, rightDeltaColorVec.z);
        }

        /// <summary>
        /// fromOut chooses the off-screen Out position (used for the opening or for a hidden side)
        /// or Start (for a side that only stepped back); either way the portrait arrives at End,
        /// turning from grey to white.
        /// </summary>
        private void LeftInInit(bool fromOut)
        {
            Vector3 startPos = LeftStartPosition;
            if (fromOut)
            {
                startPos = LeftOutPosition;
            }
            this.TransLeft.localPosition = startPos;
            this.TextureLeft.color = this.StartC;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;

            leftDeltaPos = (LeftEndPosition - startPos).normalized;
            float dist = Vector3.Distance(LeftEndPosition, startPos);
            moveSpeedLeft = dist / MoveTime;

            leftDeltaColorVec = (ec - sc).normalized;
            leftDeltaColor = new Color(leftDeltaColorVec.x, leftDeltaColorVec.y, leftDeltaColorVec.z);
        }

        /// <summary>
        /// Right-side mirror of LeftInInit.
        /// </summary>
        private void RightInInit(bool fromOut)
        {
            Vector3 startPos = RightStartPosition;
            if (fromOut)
            {
                startPos = RightOutPosition;
            }
            this.TransRight.localPosition = startPos;
            this.TextureRight.color = this.StartC;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;

            rightDeltaPos = (RightEndPosition - startPos).normalized;
            float dist = Vector3.Distance(RightEndPosition, startPos);
            moveSpeedRight = dist / MoveTime;

            rightDeltaColorVec = (ec - sc).normalized;
            rightDeltaColor = new Color(rightDeltaColorVec.x, rightDeltaColorVec.y, rightDeltaColorVec.z);
        }

        /// <summary>
        /// Hero heads use the right side and every other value uses the left. There are three
        /// cases: if the panel is not showing yet, only the speaking side is active at full colour;
        /// if the side changed, the other side leaves while this one enters; if the speaker is the
        /// same, nothing moves. Textures are set before any case is chosen.
        /// </summary>
        private void ShowByHead()
        {
            if (headPosition == (int)DialogueContentHead.Hero)
            {
                this.ShowMainTexture(TextureRight, showBigImg);
                this.ShowComponentTexture(TextureRight0, TextureRight1, source.ListComponent, 1);
                // Draws the speaking portrait above the other.
                TextureRight.depth = 2;
                TextureLeft.depth = 1;

                if (!showing)
                {
                    if (TransLeft.gameObject.activeSelf)
                    {
                        TransLeft.gameObject.SetActive(false);
                    }
                    if (!TransRight.gameObject.activeSelf)
                    {
                        TransRight.gameObject.SetActive(true);
                    }
                    // PlayOpenAnim replaces this with start, and SetData keeps it in lastStatus.
                    status = (int)DialogueContentStatus.Waiting;
                    lastHeadPosition = headPosition;
                    TextureRight.color = this.EndC;
                    TextureRight0.color = this.TextureRight.color;
                    TextureRight1.color = this.TextureRight.color;
                    return;
                }

                // SetData sends a new speaker on the same side to the step-back swap, so the else
                // branch here means the same speaker again.
                if (lastHeadPosition != headPosition)
                {
                    if (needExit)
                    {
                        LeftOutInit();
                    }
                    else
                    {
                        LeftMoveLeftInit();
                    }
                    status = (int)DialogueContentStatus.LeftOutAndRightIn;
                    lastHeadPosition = headPosition;
                }
                else
                {
                    if (!TransRight.gameObject.activeSelf)
                    {
                        TransRight.gameObject.SetActive(true);
                    }
                    status = (int)DialogueContentStatus.Waiting;
                    return;
                }
                // An inactive side slides in from off screen; an active one slides in from Start,
                // where its last step-back left it.
                if (!TransRight.gameObject.activeSelf)
                {
                    this.RightInInit(true);
                    TransRight.gameObject.SetActive(true);
                }
                else
                {
                    this.RightInInit(false);
                }
            }
            else
            {
                this.ShowMainTexture(TextureLeft, showBigImg);
                this.ShowComponentTexture(TextureLeft0, TextureLeft1, source.ListComponent, -1);
                TextureRight.depth = 1;
                TextureLeft.depth = 2;

                if (!showing)
                {
                    if (TransRight.gameObject.activeSelf)
                    {
                        TransRight.gameObject.SetActive(false);
                    }
                    if (!TransLeft.gameObject.activeSelf)
                    {
                        TransLeft.gameObject.SetActive(true);
                    }
                    status = (int)DialogueContentStatus.Waiting;
                    lastHeadPosition = headPosition;
                    TextureLeft.color = this.EndC;
                    TextureLeft0.color = this.TextureLeft.color;
                    TextureLeft1.color = this.TextureLeft.color;
                    return;
                }

                if (lastHeadPosition != headPosition)
                {
                    if (needExit)
                    {
                        RightOutInit();
                    }
                    else
                    {
                        RightMoveRightInit();
                    }
                    status = (int)DialogueContentStatus.RightOutAndLeftIn;
                    lastHeadPosition = headPosition;
                }
                else
                {
                    if (!TransLeft.gameObject.activeSelf)
                    {
                        TransLeft.gameObject.SetActive(true);
                    }
                    status = (int)DialogueContentStatus.Waiting;
                    return;
                }
                if (!TransLeft.gameObject.activeSelf)
                {
                    this.LeftInInit(true);
                    TransLeft.gameObject.SetActive(true);
                }
                else
                {
                    this.LeftInInit(false);
                }

            }

        }
        #endregion

        void Update()
        {
            // Runs the step methods for the current status and then DeltaTime, which ends the
            // phase; Hide ends on alpha instead, and Waiting does nothing. The table is
            // repositioned every frame so the rows follow changes in label height.
            switch (status)
            {
                case (int)DialogueContentStatus.RightIn:
                    RightIn();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.LeftIn:
                    LeftIn();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.LeftOutAndRightIn:
                    RightIn();
                    LeftOut();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.RightOutAndLeftIn:
                    LeftIn();
                    RightOut();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.Hide:
                    Hide();
                    break;
                case (int)DialogueContentStatus.start:
                    WaitToStart();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.LeftMoveLeft:
                    LeftOut();
                    DeltaTime();
                    break;
                case (int)DialogueContentStatus.RightMoveRight:
                    RightOut();
                    DeltaTime();
                    break;
            }
            TableContainer.Reposition();
        }

        /// <summary>
        /// At MoveTime each phase is snapped to its exact final values, because steps of speed ×
        /// frame time can overshoot or fall short by up to one frame.
        /// </summary>
        private void DeltaTime()
        {
            float DT = Time.deltaTime;

            curTime += DT;
            if (curTime >= MoveTime)
            {
                curTime = 0;
                switch (status)
                {
                    case (int)DialogueContentStatus.RightIn:
                        TransRight.localPosition = this.RightEndPosition;
                        TextureRight.color = this.EndC;
                        TextureRight0.color = this.TextureRight.color;
                        TextureRight1.color = this.TextureRight.color;
                        status = (int)DialogueContentStatus.Waiting;
                        break;
                    case (int)DialogueContentStatus.LeftIn:
                        TransLeft.localPosition = this.LeftEndPosition;
                        TextureLeft.color = this.EndC;
                        TextureLeft0.color = this.TextureLeft.color;
                        TextureLeft1.color = this.TextureLeft.color;

                        status = (int)DialogueContentStatus.Waiting;
                        break;
                    // The leaving side ends at Start in grey, even when LeftOutInit aimed it off
                    // screen; with needExit it is then hidden, so its next entrance comes from
                    // Out.
                    case (int)DialogueContentStatus.LeftOutAndRightIn:
                        TransRight.localPosition = this.RightEndPosition;
                        TextureRight.color = this.EndC;
                        TransLeft.localPosition = this.LeftStartPosition;
                        TextureLeft.color = this.StartC;
                        TextureLeft0.color = this.TextureLeft.color;
                        TextureLeft1.color = this.TextureLeft.color;

                        TextureRight0.color = this.TextureRight.color;
                        TextureRight1.color = this.TextureRight.color;
                        status = (int)DialogueContentStatus.Waiting;
                        if (needExit)
                        {
                            TransLeft.gameObject.SetActive(false);
                        }
                        break;
                    case (int)DialogueContentStatus.RightOutAndLeftIn:
                        TransLeft.localPosition = this.LeftEndPosition;
                        TextureLeft.color = this.EndC;
                        TransRight.localPosition = this.RightStartPosition;
                        TextureRight.color = this.StartC;
                        TextureLeft0.color = this.TextureLeft.color;
                        TextureLeft1.color = this.TextureLeft.color;
                        TextureRight0.color = this.TextureRight.color;
                        TextureRight1.color = this.TextureRight.color;

                        status = (int)DialogueContentStatus.Waiting;
                        if (needExit)
                        {
                            TransRight.gameObject.SetActive(false);
                        }
                        break;
                    // The opening has finished: snap to the full layout, restore the status
                    // ShowByHead chose, and start typing.
                    case (int)DialogueContentStatus.start:
                        resetUI();
                        status = lastStatus;

                        txtComponent.SetText(this.content, LblText, true, true);
                        txtComponent.OnShowCompleted = this.DoNext;

                        break;
                    // First half of a same-side speaker swap: the new speaker's textures are set
                    // while the portrait sits at Start in grey, and then it slides back to End as
                    // LeftIn.
                    case (int)DialogueContentStatus.LeftMoveLeft:
                        TransLeft.localPosition = LeftStartPosition;
                        TextureLeft.color = StartC;
                        TextureLeft0.color = TextureLeft.color;
                        TextureLeft1.color = TextureLeft.color;
                        this.ShowMainTexture(TextureLeft, showBigImg);
                        this.ShowComponentTexture(TextureLeft0, TextureLeft1, source.ListComponent, -1);
                        LeftInInit(false);
                        status = (int)DialogueContentStatus.LeftIn;
                        break;
                    case (int)DialogueContentStatus.RightMoveRight:
                        TransRight.localPosition = RightStartPosition;
                        TextureRight.color = StartC;
                        TextureRight0.color = TextureRight.color;
                        TextureRight1.color = TextureRight.color;
                        this.ShowMainTexture(TextureRight, showBigImg);
                        this.ShowComponentTexture(TextureRight0, TextureRight1, source.ListComponent, 1);
                        RightInInit(false);
                        status = (int)DialogueContentStatus.RightIn;
                        break;

                }

                // Whenever a phase ends in Waiting while the panel alpha is not 1, the full layout
                // is forced so the board and alpha are not left partly open.
                if (status == (int)DialogueContentStatus.Waiting && this.UIPanelAlpha.alpha != 1)
                {
                    resetUI();
                }
            }
        }
        /// <summary>
        /// Full open layout: both portraits at End in white, the board at y -667, and panel alpha
        /// 1.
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

            TransformBoard.localPosition = new Vector3(0, -345 - 322, 0);
            UIPanelAlpha.alpha = 1;
        }
        /// <summary>
        /// LeftIn and LeftOut, like the right pair, share one body; the direction set by the last
        /// Init call decides the move, and each frame adds speed × frame time to the position and
        /// colour.
        /// </summary>
        private void LeftIn()
        {
            float DT = Time.deltaTime;
            this.TransLeft.localPosition += leftDeltaPos * moveSpeedLeft * DT;
            this.TextureLeft.color += leftDeltaColor * colorSpeed * DT;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
        }
        private void LeftOut()
        {
            float DT = Time.deltaTime;
            this.TransLeft.localPosition += leftDeltaPos * moveSpeedLeft * DT;
            this.TextureLeft.color += leftDeltaColor * colorSpeed * DT;
            this.TextureLeft0.color = this.TextureLeft.color;
            this.TextureLeft1.color = this.TextureLeft.color;
        }
        private void RightIn()
        {
            float DT = Time.deltaTime;
            this.TransRight.localPosition += rightDeltaPos * moveSpeedRight * DT;
            this.TextureRight.color += rightDeltaColor * colorSpeed * DT;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
        }
        private void RightOut()
        {
            float DT = Time.deltaTime;
            this.TransRight.localPosition += rightDeltaPos * moveSpeedRight * DT;
            this.TextureRight.color += rightDeltaColor * colorSpeed * DT;
            this.TextureRight0.color = this.TextureRight.color;
            this.TextureRight1.color = this.TextureRight.color;
        }

        private void GetContent()
        {
            // Splits on '|' and keeps one entry, indexed by MathHelper.GetRandom(0, length - 1);
            // Split returns at least one entry, so text without '|' is kept whole.
            List<string> list = new List<string>();
            string[] lines = content.Split('|');
            int length = lines.Length;
            for (int i = 0; i < length; i++)
            {
                list.Add(lines[i]);
            }

            length = list.Count;
            if (length > 0)
            {
                int flag = MathHelper.GetRandom(0, length - 1);
                content = list[flag];
            }
        }
        protected void DoNext()
        {
            // Called when the text has been shown; Skipping suppresses both outcomes.
            if (Skipping)
                return;
            if (nextFinish)
            {
                PlayCloseAnim();
            }
            else
            {

                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
        }

        /// <summary>
        /// Opening step: both portraits slide in, the board rises but is clamped at y -667 so it
        /// never passes its place, and the panel alpha grows by 5 per second.
        /// </summary>
        private void WaitToStart()
        {
            RightIn();
            LeftIn();
            float tempMoveDelt = boardDeltaPos.y * boardSpeed * Time.deltaTime;

            if (TransformBoard.localPosition.y + tempMoveDelt > -345 - 322)
            {
                TransformBoard.localPosition = new Vector3(0, -345 - 322, 0);
            }
            else
            {
                TransformBoard.localPosition += boardDeltaPos * boardSpeed * Time.deltaTime;
            }

            UIPanelAlpha.alpha += alphaSpeed * Time.deltaTime;
        }

        private void Hide()
        {
            // Fades at 2 per second, from 1 to 0 in 0.5 s. At 0 the panel is hidden,
            // lastHeadPosition is reset so the next line is treated as a first line, and status
            // becomes Waiting.
            UIPanelAlpha.alpha -= Time.deltaTime * 2;
            if (UIPanelAlpha.alpha <= 0f)
            {
                UIPanelAlpha.alpha = 0f;
                DialoguePanel.SetActive(false);
                lastHeadPosition = -1;
                status = (int)DialogueContentStatus.Waiting;
                if (!Skipping)
                {
                    ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());

                }
            }
        }
        #endregion
    }
}
