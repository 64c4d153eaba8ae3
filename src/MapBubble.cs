/*
 * Drives a speech bubble that follows a target transform and types its text out one character at a
 * time. Refresh passes the text to SetText, which splits it into colour segments. Update then
 * calls ShowNextText every 0.02 s while status is 1, and status 2 marks the full text as shown. A
 * tap while typing reveals up to 100 characters at once; a tap after that shows the next queued
 * line or hides the bubble. Hide plays the animator's closing state, runs the single hide callback
 * and deactivates the object after about 0.4 s.
 */
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny;
using UnityEngine;

public class MapBubble : MonoBehaviour {
    public UILabel ContentLabel;
    /// <summary>
    /// 是否可以提前播放完毕，防止聊天文字没播放完，自动隐藏了
    /// </summary>    
    private bool _ClickEnable = false;

    private float startTime;

    public bool IsActive;

    /// <summary>
    /// 气泡是否被配置为显示时可以被加速
    /// </summary>
    public bool CanSpeedUp = false;

    /// <summary>
    /// 是否正在隐藏
    /// </summary>
    private bool isHiding = false;

    /// <summary>
    /// 我的Transition
    /// </summary>
    private Transform myTransform;

    /// <summary>
    /// 跟随目标
    /// </summary>
    private MapUIFollowTarget follow;

    /// <summary>
    /// Animator
    /// </summary>
    private Animator animator;

    /// <summary>
    /// 单次点击回调
    /// </summary>
    private Action _onClickAction;

    /// <summary>
    /// 待展示的下一句话
    /// </summary>
    private List<string> _NextTextList = new List<string>();

    private int deltaWord = 1;

    private string strDialogue;
    private int curWordLen;
    private int curTotalIndex;
    private int totalLen;
    private float wordTime;
    public int status = 0;
    private string curColor;

    private List<string> list;
    private List<string> listColor;
    private int curListIndex = 0;
    private System.Text.StringBuilder sb;
    private string defaultColor;

    /// <summary>
    /// 设置位置
    /// </summary>
    public void SetPosition(Transform _BindTransform, bool focusInSceen = false) {
        if (this.follow == null) {
            this.follow = gameObject.AddComponent<MapUIFollowTarget>();
        }
        this.follow.target = _BindTransform;
        myTransform = transform;
        if (focusInSceen) {
            follow.localRect = new MoveRect {
                Up = 375, Down = -635, Left = -214, Right = 230
            };
        }
        // Only one bubble is held in the static slot, and Hide sets it back to null.
        MapUIFollowTarget.MapFollowTarget = follow;
    }

    public void SetLastTime(float time) {
        // Clearing the flag makes OnClick ignore taps, so the bubble now closes on the timer
        // instead.
        _ClickEnable = false;
        StartCoroutine(LastTimeAutoHide(time));
    }

    private IEnumerator LastTimeAutoHide(float time) {
        yield return new WaitForSeconds(time);
        Hide();
    }

    public void Refresh(string text) {
        if (string.IsNullOrEmpty(text)) {
            return;
        }
        gameObject.SetActive(true);
        SetText(text, ContentLabel);        
        _ClickEnable = true;
        startTime = 0f;

        // By operator precedence this reads as (story mode 1 and timeScale at least StoryTalkTime)
        // or (speed-up enabled locally and on this bubble); either pair gives a 1.2 s auto-hide.
        if ((GlobalVar.StoryTalkControl == 1) && (Time.timeScale >= GlobalVar.StoryTalkTime) || (LocalCache.EnableSpeedUp && CanSpeedUp)) {
            SetLastTime(1.2f);
        } 
    }

    public void AddNextText(string text) {
        _NextTextList.Add(text);
    }

    public void Show() {
        isHiding = false;
        animator.enabled = true;
        animator.SetInteger("state", 1);
        IsActive = true;
        // Cancels a pending auto-hide or HideDelay, so a bubble that is shown again while closing
        // stays visible.
        StopAllCoroutines();
    }

    public void Hide() {
        isHiding = true;
        animator.enabled = true;
        animator.SetInteger("state", 2);
        StartCoroutine(HideDelay());

        MapUIFollowTarget.MapFollowTarget = null;
    }

    public void AddHideDelegate(Action act) {
        this._onClickAction = act;
    }

    private IEnumerator HideDelay() {
        yield return new WaitForSeconds(0.2f);
        if (this._onClickAction != null) {
            // The callback is cleared before it runs, so it fires at most once for each
            // AddHideDelegate.
            Action callback = this._onClickAction;
            this._onClickAction = null;
            callback();
        }
        yield return new WaitForSeconds(0.2f);
        animator.enabled = false;
        IsActive = false;
        gameObject.SetActive(false);
    }

    public void SetText(string strText, UILabel lbl) {
        // Overrides the white default set in Awake, so untagged text is typed in black.
        defaultColor = "[000000]";
        sb.Remove(0, sb.Length);
        ContentLabel = lbl;
        ContentLabel.text = string.Empty;
        strDialogue = strText;
        curWordLen = 0;
        curTotalIndex = 0;
        totalLen = strText.Length;
        status = 1;
        curListIndex = 0;
        list.Clear();        
        listColor.Clear();

        //trim color
        int headPos = 0;
        // Splits the text into parallel lists: list holds the plain segments and listColor holds
        // the 8-character tag of each, and untagged runs get defaultColor. Example:
        // "ab[ff0000]cd[-]e" (length 16) gives colours [000000], [ff0000], [000000] and segments
        // "ab", "cd", "e"; the loop stops at headPos 15 and the tail check below adds "e".
        int index = strText.IndexOf('[', headPos);
        if (index == -1) {
            listColor.Add(defaultColor);
            list.Add(strText);
            headPos = totalLen;
        } else if (index > 0) {
            listColor.Add(defaultColor);
            list.Add(strText.Substring(0, index));
        }
        while (index>= 0) {
            listColor.Add(strText.Substring(index, 8));
            headPos = index + 8;
            index = strText.IndexOf("[-]", headPos);
            list.Add(strText.Substring(headPos, index - headPos));
            headPos = index + 3;
            if (headPos >= totalLen - 1) break;
            index = strText.IndexOf('[', headPos);
            if (index > headPos) {
                listColor.Add(defaultColor);
                list.Add(strText.Substring(headPos, index - headPos));
            }
        }       
        if (headPos < totalLen) {
            listColor.Add(defaultColor);
            list.Add(strText.Substring(headPos, totalLen - headPos));
        }     

        // The builder starts as an empty coloured run such as "[000000][-]", and index 8 points
        // between the two tags, where ShowNextText inserts characters.
        sb.Append(listColor[curListIndex]).Append("[-]");
        curTotalIndex += 8;
    }

    void Awake() {
        sb = new System.Text.StringBuilder();
        list = new List<string>();
        listColor = new List<string>();
        defaultColor = "[ffffff]";
        animator = GetComponent<Animator>();
    }

    void Start() {
        ClientNotifier.GetInstance().Bind<MapBubble>(this);
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind<MapBubble>(this);
    }

    void Update() {
        startTime += Time.deltaTime;
        // 对话框遮挡住了人物，且NoviceManager需要在UI上截取操作，因此在这两处做了处理。
        if (Input.GetButtonDown("Fire1")) {
            if (UICamera.currentCamera != null) {
                Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
                // Taps that hit the UI or NGUI layers within 999 units are left to that UI and
                // don't advance the bubble.
                if (Physics.Raycast(ray, 999, (1 << Layer.UI | 1 << Layer.NGUI))) {
                    return;
                }
            }

            if (NoviceManager.InNovice() && !NoviceManager.InNoviceWaittingNotify()) {
                return;
            }

            if (status == 2) {
                // Queued lines are shown first in, first out, and a tap closes the bubble only
                // when the queue is empty.
                if (_NextTextList.Count > 0) {
                    var text = _NextTextList[0];
                    Refresh(text);
                    _NextTextList.Remove(text);
                } else {
                    OnClick();
                }
            } else if (status == 1) {
                // The cap bounds the work done per tap; longer text keeps status 1, and the timed
                // typing below finishes it.
                int count = 100;
                while (status == 1 && count-- > 0) {
                    ShowNextText();
                }
            }
        }

        Vector2 tm = UnityEngine.Random.insideUnitCircle;

        if (status == 1 && (Time.time - wordTime > 0.02f)) {            
            ShowNextText();
            wordTime = Time.time;
        }
    }

    private void ShowNextText() {
        // An empty segment ends typing at once; a tag followed directly by [-] produces one.
        if (string.IsNullOrEmpty(list[curListIndex])) {
            status = 2;
            return;
        }

        // Inserts the next character just before the current run's closing [-].
        sb.Insert(curTotalIndex, list[curListIndex][curWordLen]);
        curTotalIndex++;
        ContentLabel.text = sb.ToString();
        curWordLen += deltaWord;
        
        if (curWordLen >= list[curListIndex].Length) {
            curWordLen = 0;
            curListIndex++;            
            if (curListIndex >= list.Count) {
                status = 2;
            } else {
                sb.Append(listColor[curListIndex]).Append("[-]");
                // At the end of a segment curTotalIndex sits on the old [-]. Skipping those 3
                // characters and the new 8-character tag, 11 in all, puts it inside the run just
                // appended.
                curTotalIndex += 11;
            }
        }        

        //隐形字
        if (curListIndex < list.Count) {        
            // Appends the untyped rest with zero alpha ([ffffff00]), so the label holds the full
            // text from the start while only typed characters are visible.
            string invisible = list[curListIndex].Substring(curWordLen);
            for (int i = curListIndex + 1; i < list.Count; i++) {
                invisible += list[i];                
            }            
            ContentLabel.text += "[ffffff00]" + invisible + "[-]";
        }
    }

    void OnClick() {
        if (!_ClickEnable) {
            return;
        }
        _ClickEnable = false;
        Hide();
    }

    [Observer(GameLogType.MapSpeedUpNotify)]
    public void OnMapSpeedUpNotify(GameEvent evt) {        
        // A speed-up applies only to a bubble that is waiting for a tap and isn't closing; it then
        // closes on a 1.5 s timer.
        if (_ClickEnable && !isHiding) {
            SetLastTime(1.5f);
        }
    }

    /// <summary>
    /// The whole text has been typed out.
    /// </summary>
    public bool IsAllAppear
    {
        get { return status == 2; }
    }

    public bool IsDisposeAppear
    {
        // True from Hide until the next Show.
        get { return isHiding; }
    }

    /// <summary>
    /// The bubble waits for a tap rather than for its timer.
    /// </summary>
    public bool PauseTalkTimer
    {
        get { return _ClickEnable; }
    }
}
