/*
 * Runs a report dialog for a target player in two steps: a choice panel with four toggles, then an
 * optional free-text panel for a custom reason. SetReportInfo must be called first; it stores the
 * target id plus optional problem text and sound id, then shows the window on the choice panel.
 * Each submit path sends a single ReportChatDirty request through ClientHelper and closes the
 * window. The mask, the cancel buttons and a finished submit all only deactivate the GameObject,
 * so the stored fields stay until the next SetReportInfo overwrites them.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Core;


public class ReportWindow : MonoBehaviour
{
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIToggle toggle4;

    public GameObject chooseWindow;
    public GameObject inpterWindow;
    public UIInput contentInput;
    public UILabel showLabel;

    public GameObject cancelBtn1, cancelBtn2;
    public GameObject submitBtn1, submitBtn2;
    public GameObject eventMask;


    string targetGamerId;
    string problemInfo;
    string soundId;

    /// <summary>
    /// The handlers are wired in Start, so the five button references must be assigned before the
    /// component first runs.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(cancelBtn1).onClick = OnCancelClick;
        UIEventListener.Get(cancelBtn2).onClick = OnCancelClick;
        UIEventListener.Get(submitBtn1).onClick = OnSubmit1Click;
        UIEventListener.Get(submitBtn2).onClick = OnSubmit2Click;
        UIEventListener.Get(eventMask).onClick = OnMaskClick;
    }

    void OnMaskClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Always reopens on the choice panel, even if the last report ended on the text panel.
    /// </summary>
    public void SetReportInfo(string targetGamerId, string problemInfo=null, string soundId=null)
    {
        this.targetGamerId = targetGamerId;
        this.problemInfo = problemInfo;
        this.soundId = soundId;
        gameObject.SetActive(true);
        inpterWindow.SetActive(false);
        chooseWindow.SetActive(true);
    }

    /// <summary>
    /// 显示输入框
    /// </summary>
    /// <param name="go"></param>
    void onBtn4(GameObject go)
    {
        inpterWindow.SetActive(true);
        chooseWindow.SetActive(false);
    }

    /// <summary>
    /// Shows the placeholder label only while the input is empty, and checks this every frame so
    /// typing or clearing updates it at once.
    /// </summary>
    void Update()
    {
        if (contentInput.value == string.Empty)
            UnityHelper.SetGOActive(showLabel, true);
        else
            UnityHelper.SetGOActive(showLabel, false);
    }

    void OnCancelClick(GameObject go)
    {
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles are read in order 1 to 4 and only the first one that is on counts; that toggle is
    /// reset so the next report starts with it off.
    /// </summary>
    void OnSubmit1Click(GameObject go)
    {
        ReportType type = ReportType.None;
        if (toggle1.value)
        {
            toggle1.Set(false);
            type = ReportType.Advertisement;
        }
        else if (toggle2.value)
        {
            toggle2.Set(false);
            type = ReportType.DirtyWords;
        }
        else if (toggle3.value)
        {
            toggle3.Set(false);
            type = ReportType.Repeat;
        }
        else if (toggle4.value)
        {
            toggle4.Set(false);
            type = ReportType.Custom;
        }
        // With nothing selected the click is ignored and the window stays open.
        if (type == ReportType.None)
        {
            return;
        }
        // A custom reason sends nothing yet; it switches to the text panel, where OnSubmit2Click
        // sends the request.
        if (type == ReportType.Custom)
        {
            inpterWindow.SetActive(true);
            chooseWindow.SetActive(false);
        }
        else
        {
            // Null problemInfo and soundId are sent as empty strings, and a preset reason carries
            // no free text.
            ClientHelper.SendRequest(this, GameRequestType.ReportChatDirty, targetGamerId, type, string.Empty, problemInfo != null ? problemInfo : string.Empty, soundId != null ? soundId : string.Empty);
            Close();
        }
    }

    void OnSubmit2Click(GameObject go)
    {
        var content = contentInput.value;
        // The input is cleared before sending, so the next opening starts blank.
        contentInput.value = string.Empty;
        ClientHelper.SendRequest(this, GameRequestType.ReportChatDirty, targetGamerId, ReportType.Custom, content != null ? content : string.Empty, problemInfo != null ? problemInfo : string.Empty, soundId != null ? soundId : string.Empty);
        Close();
    }

}
