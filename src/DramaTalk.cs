/*
 * Shows one dialogue line at a time, typewriter style, with the speaker's name, title and head
 * image. Refresh fills in the speaker and calls SetText, which splits the text into colour
 * segments and seeds a StringBuilder with markup. Update then calls ShowNextText at least 0.02
 * seconds apart and at most once a frame, and each call moves one character from the hidden tail
 * into the visible markup. A click while typing reveals the rest. A click on a finished line calls
 * NextTodo after a 0.2 second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 剧情对话框，逐字显示对白
/// </summary>
public class DramaTalk : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel PreNameLabel;
    public UILabel ContentLabel;
    public UITexture HeadImg;
    /// <summary>
    /// WaitSeconds invokes this after a click on a finished line. DramaController sets it to its
    /// own StartTalk.
    /// </summary>
    public System.Action NextTodo;

    private bool _ClickEnable;
    private float startTime;
    private string strDialogue;
    private int curWordLen;
    private int curTotalIndex;
    private int totalLen;
    private float wordTime;
    /// <summary>
    /// The value is 0 until the first Refresh, so Update does nothing before then. It is 1 while
    /// characters are still being revealed and 2 once the whole line is shown.
    /// </summary>
    public int status;
    private string curColor;
    private List<string> list;
    private List<string> listColor;
    private int curListIndex;
    private StringBuilder sb;
    private string defaultColor;
    /// <summary>
    /// Number of characters that curWordLen advances within the current segment on each step.
    /// </summary>
    private int deltaWord = 1;

    public void Refresh(string text, int mobID, bool left)
    {
        MobSource mob = SourceCache<MobSource>.GetSource(mobID);
        SetText(text, ContentLabel);
        NameLabel.text = mob.Name;
        PreNameLabel.text = mob.PreName;
        string imgName = UIHelper.GetImgString(mobID, 0, 0, 3);
        HeadImg.mainTexture = TextureLoadManager.GetTexture(imgName, false);
        _ClickEnable = true;
        startTime = 0f;

        Transform headRoot = HeadImg.transform.parent;
        if (left)
        {
            // A left speaker sits at x -378 with normal scale. A right speaker sits at x 378 with
            // an x scale of -1, which mirrors the head image.
            headRoot.localPosition = new Vector3(-378f, -342f);
            headRoot.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            headRoot.localPosition = new Vector3(378f, -342f);
            headRoot.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Splits strText into parallel lists: list holds the plain text segments and listColor holds
    /// each segment's 8-character colour tag, with "[ffffff]" for untagged text. Every '[' is read
    /// as the start of an 8-character tag that must be closed by "[-]". For example, "Hi
    /// [aabbcc]yes[-]!" gives list ["Hi ", "yes", "!"] and listColor ["[ffffff]", "[aabbcc]",
    /// "[ffffff]"].
    /// </summary>
    private void SetText(string strText, UILabel lbl)
    {
        defaultColor = "[ffffff]";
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

        //按颜色标签拆分成若干段
        int start = 0;
        int tagIndex = strText.IndexOf('[', start);
        if (tagIndex == -1)
        {
            listColor.Add(defaultColor);
            list.Add(strText);
            // Text with no tag becomes one default-coloured segment. Setting start to the length
            // stops the block after the loop from adding it again. Empty text becomes a single
            // empty segment, which ShowNextText treats as finished at once.
            start = totalLen;
        }
        else if (tagIndex > 0)
        {
            listColor.Add(defaultColor);
            list.Add(strText.Substring(0, tagIndex));
        }

        while (tagIndex >= 0)
        {
            listColor.Add(strText.Substring(tagIndex, 8));
            start = tagIndex + 8;
            tagIndex = strText.IndexOf("[-]", start);
            list.Add(strText.Substring(start, tagIndex - start));
            start = tagIndex + 3;
            // Stops when the closing tag ends at the last character or one before it. A single
            // trailing character is still picked up by the block after the loop, as with the "!"
            // in the example above.
            if (start >= totalLen - 1)
            {
                break;
            }
            tagIndex = strText.IndexOf('[', start);
            // Plain text between a closing tag and the next '[' becomes its own default-coloured
            // segment. If no '[' follows, tagIndex is -1, the loop ends and the tail is added
            // below.
            if (tagIndex > start)
            {
                listColor.Add(defaultColor);
                list.Add(strText.Substring(start, tagIndex - start));
            }
        }

        if (start < totalLen)
        {
            listColor.Add(defaultColor);
            list.Add(strText.Substring(start, totalLen - start));
        }

        // sb starts as the first segment's colour tag followed by "[-]". Setting curTotalIndex to
        // 8 points between the two, so revealed characters are inserted inside the coloured span.
        sb.Append(listColor[curListIndex]).Append("[-]");
        curTotalIndex += 8;
    }

    void Awake()
    {
        sb = new StringBuilder();
        list = new List<string>();
        listColor = new List<string>();
        defaultColor = "[ffffff]";
    }

    void Update()
    {
        startTime += Time.deltaTime;
        if (Input.GetButtonDown("Fire1"))
        {
            if (status == 2)
            {
                OnClick();
            }
            else if (status == 1)
            {
                //点击时直接显示全部文字
                int maxSteps = 100;
                // With maxSteps at 100, one click reveals at most 100 characters, and longer text
                // carries on typing from there.
                while (status == 1 && maxSteps-- > 0)
                {
                    ShowNextText();
                }
            }
        }

        // Runs only while typing. The gap is measured with Time.time against wordTime, separately
        // from startTime.
        if (status == 1 && Time.time - wordTime > 0.02f)
        {
            ShowNextText();
            wordTime = Time.time;
        }
    }

    private void ShowNextText()
    {
        string segment = list[curListIndex];
        if (string.IsNullOrEmpty(segment))
        {
            status = 2;
            return;
        }

        // Inserting at curTotalIndex keeps each new character just before the current segment's
        // "[-]".
        sb.Insert(curTotalIndex, segment[curWordLen]);
        curTotalIndex++;
        ContentLabel.text = sb.ToString();
        curWordLen += deltaWord;

        if (curWordLen >= segment.Length)
        {
            curWordLen = 0;
            curListIndex++;
            if (curListIndex >= list.Count)
            {
                status = 2;
            }
            else
            {
                sb.Append(listColor[curListIndex]).Append("[-]");
                // Steps past the previous segment's "[-]" (3 characters) and the new colour tag (8
                // characters), which lands inside the new span.
                curTotalIndex += 11;
            }
        }

        //未显示的文字以透明色占位
        if (curListIndex < list.Count)
        {
            // Rebuilds the unshown remainder on every step, from the rest of the current segment
            // through all later segments, and appends it after the visible markup.
            StringBuilder hidden = new StringBuilder(list[curListIndex].Substring(curWordLen));
            for (int i = curListIndex + 1; i < list.Count; i++)
            {
                hidden.Append(list[i]);
            }
            ContentLabel.text += "[ffffff00]" + hidden.ToString() + "[-]";
        }
    }

    private void OnClick()
    {
        // Refresh sets _ClickEnable again, so only the first click on a finished line schedules
        // NextTodo. Further clicks during the 0.2 second wait are ignored.
        if (!_ClickEnable)
        {
            return;
        }
        _ClickEnable = false;
        StartCoroutine(WaitSeconds(0.2f));
    }

    private IEnumerator WaitSeconds(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (NextTodo != null)
        {
            NextTodo();
        }
    }
}
