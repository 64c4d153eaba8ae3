/*
 * Types text into a UILabel one character at a time. SetText splits the string into runs of
 * "[rrggbb]...[-]" color tags, with untagged text given the default color. It also seeds a buffer
 * with the first run's color and closing tag. In status 1, Update inserts the next character
 * inside the current run's tags at least deltaTime after the last one, and opens the next run's
 * tags when a run ends. Status 2 waits waitTime and then raises OnShowCompleted, but only when no
 * click is needed, the game is sped up, or StoryTalkControl is above 0.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;

//显示文本组件
public class TextShowComponent : MonoBehaviour {
    /// <summary>
    /// Called once when the text has finished and the wait has passed; the component then sets
    /// status 3.
    /// </summary>
    public delegate void ShowCompletedDelegate();

    public ShowCompletedDelegate OnShowCompleted;

    private UILabel lblText;

    private string strDialogue;
    private int curWordLen = 0; //改变list里元素的数量
    private int curTotalIndex = 0;//改变整个字符串的数量
    private int totalLen = 0;//整个字符串长度

    private int deltaWord = 1;// 一次性增加几个单词 单词指的是 \n，\r 或者一个字符

    private float wordTime;//每个字符之间的时间间隔

    /// <summary>
    /// 1 means typing, 2 means typed and waiting to complete, and 3 means idle; Update does nothing
    /// in status 3.
    /// </summary>
    public int status = 3;// 状态

    private bool needClick;

    private string curColor;//当前颜色

    private float deltaTime;//单词间隔时间

    private List<string> list;//保存内容
    private List<string> listColor;

    private int curListIndex;
    private StringBuilder sb;

    private string defaultColor;

    private float curTime;
    private float waitTime;

    private bool startLoopUpdate;
    private float speedUpTimes;
    private void Awake() {
        status = 3;
        Init();
    }

    public void SetDeltaTime(float pDeltaTime)
    {
        this.deltaTime = pDeltaTime;
    }

    public void Init() {
        // The buffers are created once; later calls keep them, and SetText clears them.
        if (sb == null) {
            sb = new StringBuilder ();
            list = new List<string> ();
            listColor = new List<string> ();
            defaultColor = "[000000]";
            deltaTime = 0.001f;
        }
    }

    public void SetText(string strText,UILabel lbl,bool bClick,bool isWhite = true,double pWaitTime = 0){
        Init ();
        // isWhite takes priority. With bClick true and isWhite false, the default color keeps
        // whatever value it had before.
        if (!bClick) {
            defaultColor = "[000000]";
        }
        if (isWhite) {
            defaultColor = "[ffffff]";
        }
        
        sb.Remove (0, sb.Length);
		lblText = lbl;
		strDialogue = strText;
		curWordLen = 0;
		curTotalIndex = 0;
		totalLen = strText.Length;
		status = 1;
		curTime = 0;

		// 战斗有倍速情况
		if (Time.timeScale > 1)
		{
			// When the game runs sped up, the pause after typing is skipped.
			pWaitTime = 0;
		}
		waitTime = (float)pWaitTime;
        needClick = bClick;
		curListIndex = 0;
		list.Clear ();
		listColor.Clear ();

		int index = 0;
		// Each segment is taken to start with an 8-character tag such as "[ff0000]". Example: "Hi
		// [ff0000]red[-] ok" yields "Hi " in the default color, "red" in [ff0000], and " ok" in
		// the default color.
		int offsetIndex = strText.IndexOf ('[', index);
		if (offsetIndex == -1) {
			listColor.Add (defaultColor);
			list.Add (strText);
			index = totalLen;
		} else {
			if(offsetIndex > 0){
				listColor.Add (defaultColor);
				list.Add (strText.Substring (0, offsetIndex));
			}
		}
		while (offsetIndex >= 0) {
			listColor.Add (strText.Substring (offsetIndex, 8));
			index = offsetIndex + 8;
			offsetIndex = strText.IndexOf ("[-]", index);
			if (offsetIndex == -1) {
				list.Add (strText.Substring (index));
				index = totalLen;
				break;
			}
			list.Add (strText.Substring (index, offsetIndex - index));
			index = offsetIndex + 3;
			// When "[-]" ends at or one character before the end, the loop stops and any last
			// character is added by the check after the loop.
			if (index >= totalLen - 1) {
				break;
			}
			offsetIndex = strText.IndexOf ('[', index);
			if (offsetIndex > index) {
				listColor.Add (defaultColor);
				list.Add (strText.Substring (index, offsetIndex - index));
			}
		}
		if (index < totalLen) {
			listColor.Add(defaultColor);
			list.Add (strText.Substring (index, totalLen - index));
		}
		// The buffer begins as the first color tag followed by "[-]". curTotalIndex 8 points
		// between them, so typed characters land inside the color.
		sb.Append (listColor[curListIndex]).Append ("[-]");
		curTotalIndex += 8;
	}

	// for TypeWriter
	public void Stop()
	{
		// Stop jumps straight to the waiting stage, so the text typed so far stays as it is and
		// the completion wait begins.
		status = 2;
	}

	private void Update(){
		Vector2 pt = UnityEngine.Random.insideUnitCircle;
		switch (status) {
		case 1:
			if (Time.time - wordTime > deltaTime) {
				// An empty segment ends typing at once.
				if (string.IsNullOrEmpty (list [curListIndex])) {
					status = 2;
					return;	
				}
				// A backslash is copied together with the character after it in one step, so the
				// pair appears together.
				if (list [curListIndex] [curWordLen] == '\\') {
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
					curWordLen += deltaWord;
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
					curWordLen += deltaWord;
                    lblText.text = sb.ToString();
                } else {
					sb.Insert (curTotalIndex, list [curListIndex] [curWordLen]);
					curTotalIndex++;
                    lblText.text = sb.ToString();
                    curWordLen+=deltaWord;
				}

				// At the end of a segment, the next color and "[-]" are appended. The extra 11
				// skips the previous "[-]" (3) and the new tag (8): "[000000]Hi [-][ff0000][-]"
				// moves the insert point from 11 to 22.
				if (curWordLen >= list [curListIndex].Length) {
					curWordLen = 0;
					curListIndex++;
					if (curListIndex >= list.Count) {
						status = 2;
					} else {
						sb.Append (listColor [curListIndex]).Append ("[-]");
						curTotalIndex += 11; // color text length + [-]
					}
				}

                // 倍速
                if (this.startLoopUpdate == false && Time.timeScale > 1)
                {
                    // On the first character of a sped-up frame, speedUpTimes is loaded with the
                    // time scale.
                    this.startLoopUpdate = true;
                    this.speedUpTimes = Time.timeScale;
                }

                this.speedUpTimes--;

                // Update calls itself until the count runs out, so at time scale 3 three
                // characters are typed in one frame. wordTime advances only after the last of
                // them.
                if (this.speedUpTimes >= 1f)
                {
                    this.Update();
                }
                else
                {
                    this.wordTime = Time.time;
                    this.startLoopUpdate = false;
                }
            }
			break;
		// Without a handler the status stays 2 and curTime keeps growing.
		case 2:
            // 战斗有倍速情况
            if (!needClick || Time.timeScale > 1 || GlobalVar.StoryTalkControl > 0)
            {
                curTime += Time.deltaTime;
                if (curTime >= waitTime)
                {
                    if (OnShowCompleted != null)
                    {
                        status = 3;
                        OnShowCompleted();
                    }
                }
            }
			break;
		}
	}

	private void OnClick(){
		// Click shortcuts work only in the Debug battle mode. The first click shows the whole
		// string at once, and the second raises completion.
		if (LocalCache.BattleMode == BattleModeEnum.Debug) {
			if (status == 1) {
                lblText.text = defaultColor + strDialogue + "[-]";
                status = 2;
			} else if (status == 2) {
                if (OnShowCompleted != null)
                {
                    status = 3;
                    OnShowCompleted();
                }
			}
		}
	}
}
