/*
 * Drives one reusable modal dialog in five shapes: a one-button alert, a two-button confirm, a
 * confirm with a cost row, a checkbox confirm with or without cost, and a confirm with a countdown
 * bar. Each Show method sets confirmType, stores its callbacks, calls _showPanel to fill the title
 * and content and activate the panel, and then toggles the buttons, cost row and checkbox. The
 * confirm, cancel and OK handlers wired in Start call CloseConfirm first and then pick the stored
 * callback to run from confirmType. For the countdown shape, Update ticks the bar and cancels on
 * expiry, and OnOpenFinished starts a repeating OnTimer that fires the trigger callback;
 * CloseConfirm and OnDisable stop it.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ConfirmPanel : EffectAnimator
{
    public UIWidget MiddleWidget;
    public UIWidget MiddleContentWidget;
	public Transform contentParent;
	public GameObject BtnConfirm;
	public GameObject BtnCancel;
    public GameObject BtnOk;
    public UILabel OkTxt;
	public UILabel ConfirmTxt;
	public UILabel CancelTxt;
    public GameObject CheckBoxObject;
    public UILabel CheckBoxLabel;
    public UISprite CheckBox;
    public UILabel TxtTitle;
    public UILabel TxtContent;
    public GameObject CostObj;
    public UISprite CostSprite;
    public UILabel TxtCost;
    /// <summary>
    /// Runs on confirm or OK in the Alert, Confirm and CountDownConfirm modes; the checkbox modes
    /// use _CheckBoxOKEvent instead.
    /// </summary>
    private Action _ConfirmEvent;
    private Action _CancelEvent;
    /// <summary>
    /// Every Show method sets this before _showPanel, and the click handlers use it to choose which
    /// callback pair to run.
    /// </summary>
    private ConfirmType confirmType;
    private Action<bool> _CheckBoxOKEvent;
    private Action<bool> _CheckBoxCancelEvent;
    /// <summary>
    /// OnTimer invokes this every interval seconds while a countdown dialog is open; CloseConfirm,
    /// OnDisable and Reset null it.
    /// </summary>
    private Action _CountDownTriggerEvent;
    private ProgressBar _ProgressBar;
    /// <summary>
    /// Update gathers deltaTime in _p over five frames and then subtracts it from countDown in one
    /// step, so the bar moves on every fifth frame.
    /// </summary>
    private int _frame;
    /// <summary>
    /// maxCountdown holds the starting seconds, and countDown / maxCountdown gives the bar fill
    /// from 1 down to 0.
    /// </summary>
    private float maxCountdown;
    private float countDown;
    //动画播放是否完成
    private bool aniFinished;
    private float _p;
    /// <summary>
    /// Repeat period in seconds for OnTimer; ShowCountDownContent overwrites it with itv.
    /// </summary>
    private float interval = 0.5f;

    protected override void Awake()
    {
        base.Awake();
        aniFinished = false;
    }

	private void Start()
	{
	    UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
	    UIEventListener.Get(BtnCancel).onClick = OnCancelClick;
	    UIEventListener.Get(BtnOk).onClick = OnOkClick;
        UIEventListener.Get(CheckBoxObject).onClick = OnCheckBoxClick;
	}

    private void Update()
    {
        // The countdown ticks only for the countdown dialog, only while time remains, and only
        // after OnOpenFinished has reported the opening animation done.
        if (confirmType!=ConfirmType.CountDownConfirm)
            return;
        if (countDown < 0f)
            return;
        if (!aniFinished)
            return;

        // At 60 fps each frame adds about 0.0167 s, so five frames take about 0.083 s off
        // countDown; with second = 10 the bar then reads about 0.992.
        _p += Time.deltaTime;
        _frame++;
        if (_frame < 5)
            return;
        countDown -=_p;
        _frame=0;
        _p=0;
        if (_ProgressBar != null)
            _ProgressBar.SetValue(countDown / maxCountdown);
        if (countDown <= 0)
        {
            // Expiry goes through OnCancelClick, so the panel closes and the cancel callback runs
            // as if the player had pressed cancel.
            OnCancelClick(null);
            _CountDownTriggerEvent = null;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Tells the window manager that the confirm panel opened; OnDisable sends the matching
        // false.
        if(WindowManager.OnWindowOpenOrClose!=null)
            WindowManager.OnWindowOpenOrClose(WindowType.ConfirmPanel,true);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops the repeating OnTimer and drops the trigger, so a panel hidden by any path stops
        // firing it, not only one closed through CloseConfirm.
        CancelInvoke("OnTimer");
		_CountDownTriggerEvent=null;
        if(WindowManager.OnWindowOpenOrClose!=null)
            WindowManager.OnWindowOpenOrClose(WindowType.ConfirmPanel,false);
    }

    /// <summary>
    /// 警示框
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="okAction"></param>
    /// <param name="txtOk"></param>
    public void ShowAlert(string title, object content, Action okAction = null, string txtOk = "", bool hasColor = false)
    {
        // Only an exactly empty string gets the default label translated from key Msg_QD.
        if (txtOk == string.Empty)
        {
            txtOk = TranslationHelper.Translate("Msg_QD");
        }

        confirmType = ConfirmType.Alert;
        _showPanel(title, content, hasColor);
        _ConfirmEvent = okAction;

        // An alert shows only the OK button; the cost row, checkbox, confirm and cancel buttons
        // are hidden.
        NGUITools.SetActive(CostObj, false);
        NGUITools.SetActive(BtnConfirm, false);
        NGUITools.SetActive(BtnCancel, false);
        NGUITools.SetActive(CheckBoxObject, false);
        NGUITools.SetActive(BtnOk, true);
        OkTxt.text = txtOk;
    }

    /// <summary>
    /// 确认窗
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="confirmAction"></param>
    /// <param name="cancelAction"></param>
    /// <param name="txtConfirm"></param>
    /// <param name="txtCancel"></param>
	public void ShowConfirm(string title, object content, Action confirmAction = null, Action cancelAction = null, string txtConfirm = "", string txtCancel = "")
    {
        if (txtConfirm == string.Empty)
        {
            txtConfirm = TranslationHelper.Translate("Msg_QD");
        }
        // An empty cancel label falls back to the translation of key Msg_QX.
        if (txtCancel == string.Empty)
        {
            txtCancel = TranslationHelper.Translate("Msg_QX");
        }

        confirmType = ConfirmType.Confirm;

        _showPanel(title, content, false);
		_ConfirmEvent = confirmAction;
		_CancelEvent = cancelAction;

		ConfirmTxt.text = txtConfirm;
		CancelTxt.text = txtCancel;

        NGUITools.SetActive(CostObj, false);
        NGUITools.SetActive(CheckBoxObject, false);
        NGUITools.SetActive(BtnOk, false);
        NGUITools.SetActive(BtnConfirm, true);
        NGUITools.SetActive(BtnCancel, true);
	}

    /// <summary>
    /// 带消耗的确认
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="costValue"></param>
    /// <param name="confirmAction"></param>
    /// <param name="cancelAction"></param>
    /// <param name="txtConfirm"></param>
    public void ShowConfirm(string title, object content, GameValueType costType, int costValue, Action confirmAction = null, Action cancelAction = null, string txtConfirm = "", bool hasColor = false)
    {
        if (txtConfirm == string.Empty)
        {
            txtConfirm = TranslationHelper.Translate("Msg_QD");
        }

        confirmType = ConfirmType.Confirm;

        _showPanel(title, content, hasColor);
        // The cost row shows the sprite for costType, and a costValue of zero or less shows the
        // Msg_MF translation instead of a number.
        NGUITools.SetActive(CostObj, true);
        CostSprite.spriteName = UIHelper.GetCostTypeSpriteName(costType);
        TxtCost.text = costValue > 0 ? MathHelper.ToDigital(costValue) : TranslationHelper.Translate("Msg_MF");
        _ConfirmEvent = confirmAction;
        _CancelEvent = cancelAction;

        // The cancel label is not set here, so it keeps the text the previous dialog left on it.
        ConfirmTxt.text = txtConfirm;

        NGUITools.SetActive(CheckBoxObject, false);
        NGUITools.SetActive(BtnOk, false);
        NGUITools.SetActive(BtnConfirm, true);
        NGUITools.SetActive(BtnCancel, true);
    }

    public void ShowCheckBoxConfirm(string title, object content, string checkBoxText, bool defaultChecked, Action<bool> okFunc = null, Action<bool> cancelFunc = null)
    {
        confirmType = ConfirmType.CheckBoxConfirm;

        _showPanel(title, content, false);
        CheckBoxLabel.text = checkBoxText;
        // The starting checked state is stored in the checkbox sprite's alpha; see setCheckBox.
        setCheckBox(defaultChecked);
        // Both checkbox callbacks receive the checked state as it is when the player clicks.
        _CheckBoxOKEvent = okFunc;
        _CheckBoxCancelEvent = cancelFunc;

        NGUITools.SetActive(CostObj, false);
        NGUITools.SetActive(CheckBoxObject, true);
        NGUITools.SetActive(BtnOk, false);
        NGUITools.SetActive(BtnConfirm, true);
        NGUITools.SetActive(BtnCancel, true);
    }


    /// <summary>
    /// Unlike the cost ShowConfirm, this overload formats costValue with ToDigital even at zero,
    /// and it leaves CheckBoxLabel text as it was.
    /// </summary>
    public void ShowCheckBoxConfirm(string title, object content, GameValueType costType, int costValue, bool defaultChecked, Action<bool> confirmAction = null, Action<bool> cancelAction = null)
    {
        confirmType = ConfirmType.CheckBoxConfirm;

        _showPanel(title, content, false);
        NGUITools.SetActive(CostObj, true);
        CostSprite.spriteName = UIHelper.GetCostTypeSpriteName(costType);
        TxtCost.text = MathHelper.ToDigital(costValue);

        setCheckBox(defaultChecked);
        _CheckBoxOKEvent = confirmAction;
        _CheckBoxCancelEvent = cancelAction;


        NGUITools.SetActive(CostObj, true);
        CostSprite.spriteName = UIHelper.GetCostTypeSpriteName(costType);
        TxtCost.text = MathHelper.ToDigital(costValue);

        NGUITools.SetActive(CheckBoxObject, true);
        NGUITools.SetActive(BtnOk, false);
        NGUITools.SetActive(BtnConfirm, true);
        NGUITools.SetActive(BtnCancel, true);
    }

    private void OnTimer()
    {
        // The trigger can be cleared between repeats, so each tick checks it again.
        if (_CountDownTriggerEvent == null)
            return;
        _CountDownTriggerEvent();
    }

    /// <summary>
    /// 带倒计时条的界面。
    /// </summary>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="bar"></param>
    /// <param name="second"></param>
    /// <param name="txtConfirm"></param>
    /// <param name="confirmAction"></param>
    /// <param name="cancelAction"></param>
    /// <param name="itv"></param>
    public void ShowCountDownContent(string title, object content, ProgressBar bar, float second, string txtConfirm, Action triggerAction, Action confirmAction=null,Action cancelAction = null,float itv=1)
    {
        confirmType = ConfirmType.CountDownConfirm;

        _showPanel(title, content, false);
        _ConfirmEvent = confirmAction;
        _CancelEvent = cancelAction;
        _CountDownTriggerEvent = triggerAction;
        _ProgressBar = bar;
        // second must be above zero, because Update divides by maxCountdown to get the bar fill.
        maxCountdown = second;
        countDown = second;
        interval = itv;

        NGUITools.SetActive(CostObj, false);
        NGUITools.SetActive(BtnCancel, true);
        NGUITools.SetActive(CheckBoxObject, false);
        NGUITools.SetActive(BtnOk, false);

        // With a confirm label, cancel sits at x = -106 beside the confirm button; without one,
        // cancel is shown alone at the origin.
        if (!string.IsNullOrEmpty(txtConfirm))
        {
            ConfirmTxt.text = txtConfirm;
            NGUITools.SetActive(BtnConfirm, true);
            BtnCancel.transform.localPosition = new Vector3(-106, 0, 0);
        }
        else
        {
            NGUITools.SetActive(BtnConfirm, false);
            BtnCancel.transform.localPosition = Vector3.zero;
        }

        if (bar == null)
            return;
    }

    private void _showPanel(string title, object content, bool hasColor=false)
    {
        TxtTitle.text = title;
        // The text is cleared first, so component content leaves no earlier string showing.
        TxtContent.text = string.Empty;

        // Content that is a MonoBehaviour or Transform is reparented under contentParent and
        // shown; anything else is shown as text through ToString, so content must not be null.
        if (content is MonoBehaviour || content is Transform)
        {
            // Hides any earlier content so that only the new content is visible.
            UnityHelper.HideAllChildren(contentParent);

            Transform trans = null;
            if (content is Transform)
            {
                trans = content as Transform;
            }
            else
            {
                trans = (content as MonoBehaviour).transform;

            }
            UIWidget wid = trans.GetComponent<UIWidget>();
            if (MiddleWidget != null)
                MiddleWidget.transform.localScale = Vector3.one;
            // The content is placed at zero position and unit scale under contentParent, whatever
            // its previous parent.
            trans.parent = contentParent;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            NGUITools.SetActive(trans.gameObject, true);
        }
        else
        {
            UnityHelper.HideAllChildren(contentParent);
            TxtContent.text = content.ToString();
            if (hasColor)
            {
                // hasColor only switches the text to white; Reset restores the normal color.
                TxtContent.color = Color.white;
            }
        }

        NGUITools.SetActive(gameObject, true);
    }

    private void OnConfirmClick(GameObject go)
	{
        // The panel is closed first and the callback runs afterwards; CloseConfirm does not clear
        // the stored callback fields, so they can still be called.
        CloseConfirm();
        if ((confirmType == ConfirmType.Confirm || confirmType == ConfirmType.CountDownConfirm) && _ConfirmEvent != null)
        {
            _ConfirmEvent();
        }
        else if (confirmType == ConfirmType.CheckBoxConfirm && _CheckBoxOKEvent != null)
        {
            bool isChecked = this.isChecked();
            _CheckBoxOKEvent(isChecked);
        }
	}

    private void OnCancelClick(GameObject go)
    {
        CloseConfirm();
        if ((confirmType == ConfirmType.Confirm || confirmType == ConfirmType.CountDownConfirm) && _CancelEvent != null)
        {
            _CancelEvent();
        }
        else if (confirmType == ConfirmType.CheckBoxConfirm && _CheckBoxCancelEvent != null)
        {
            bool isChecked = this.isChecked();
            _CheckBoxCancelEvent(isChecked);
        }
    }

    private void OnOkClick(GameObject go)
    {
        CloseConfirm();
        if (_ConfirmEvent != null)
        {
            _ConfirmEvent();
        }
    }

    private void OnCloseClick(GameObject go)
    {
        // Maps a generic close to the alert's OK path or the confirm's cancel path; other types
        // close without running any callback.
        if(confirmType == ConfirmType.Alert)
            OnOkClick(go);
        else if(confirmType == ConfirmType.Confirm)
            OnCancelClick(go);
        else
            CloseConfirm();
    }

    private void OnCheckBoxClick(GameObject go)
    {
        setCheckBox(!isChecked());
    }

    private void setCheckBox(bool isChecked)
    {
        // The checked state has no separate field: it is the sprite's alpha, 1 when checked and 0
        // when not.
        UISprite check = CheckBox.GetComponent<UISprite>();
        if (isChecked)
        {
            check.color = new Color(1, 1, 1, 1);
        }
        else
        {
            check.color = new Color(1, 1, 1, 0);
        }
    }

    private bool isChecked()
    {
        UISprite check = CheckBox.GetComponent<UISprite>();
        // The small threshold treats any visible alpha as checked.
        return check.color.a > 0.0001f;
    }

    public void CloseConfirm()
    {
        // The repeating trigger is stopped before the content is cleared and the base Close runs.
        CancelInvoke("OnTimer");
        _CountDownTriggerEvent = null;

        // contentParent is cleared through UnityHelper here, while _showPanel only hides earlier
        // children.
        UnityHelper.RemoveAllChildrenImmediate(contentParent);
        Close(null);
    }

    /// <summary>
    /// 动画播放完
    /// </summary>
    public override void OnOpenFinished()
    {
        // Lets Update start ticking; for countdown dialogs it also starts OnTimer with no delay,
        // repeating every interval seconds.
        aniFinished = true;
        if (confirmType==ConfirmType.CountDownConfirm)
        {
            // One frame's delta is taken off here, so countDown starts slightly below second.
            countDown -= Time.deltaTime;
            InvokeRepeating("OnTimer", 0, interval);
        }
    }


    public void Reset()
    {
        // Returns the panel to a blank state: texts empty, content color restored, cancel back at
        // x = -106, trigger dropped, checkbox and all three buttons hidden; the cost row's
        // visibility is not changed.
        TxtContent.text = string.Empty;
        TxtContent.color = UIHelper.CreateColor(this, 100, 64, 40,255);
        TxtCost.text = string.Empty;
        TxtTitle.text = string.Empty;
        BtnCancel.transform.localPosition = new Vector3(-106, 0, 0);
        _CountDownTriggerEvent = null;
        UnityHelper.HideAllChildren(contentParent);
        NGUITools.SetActive(CheckBoxObject, false);
        NGUITools.SetActive(BtnOk, false);
        NGUITools.SetActive(BtnConfirm, false);
        NGUITools.SetActive(BtnCancel, false);
    }
}
