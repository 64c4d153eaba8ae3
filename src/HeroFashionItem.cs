/*
 * Renders one entry of the hero fashion carousel: name, icon, a worn, obtained or not-obtained
 * status, and buttons whose click callbacks the owning screen supplies. SetData takes a Fashion_UI
 * and calls renewStatus. The owner toggles IsChoosed as the entry gains or loses the center, which
 * resizes the entry and shows or hides its buttons and lock text. For a timed fashion, renewStatus
 * queues a per-second countdown (onTimeRefresh) and an expiry check (onExpiredCD) with
 * TimerManager. When the fashion has expired, the expiry check asks the server to refresh the
 * hero's fashions. Enable and disable clear both timer tasks, and enable re-renders the entry if
 * data is already set.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using UnityEngine;

public class HeroFashionItem : MonoBehaviour, IDataFill
{
    public Transform transContent;
    public UILabel txtName;
    public UILabel txtStatus;
    public UILabel txtLocked;
    public UITexture txtIcon;
    public UISprite spIconDark;
    public ButtonBase btnDetail;
    public ButtonBase btnWear;
    public CostValueButton btnBuy;
    public ButtonBase btnActive;

    public Action<int> OnDetailAction;
    public Action<int> OnWearAction;
    public Action<int> OnActiveAction;
    public Action<int> OnBuyAction;

    private Fashion_UI mFashion;

    private Vector3 defaultScale = new Vector3(.85f, .85f, .85f);
    private Vector3 defaultPos = new Vector3(0, 10f, 0);
    // Use this for initialization
    void Start()
    {
        this.btnActive.Text = TranslationHelper.Translate("Msg_JH");
        this.btnWear.Text = TranslationHelper.Translate("Msg_CD");
        this.btnBuy.Text = TranslationHelper.Translate("Msg_GM");

        UIEventListener.Get(btnDetail.gameObject).onClick = onDetailClick;
        UIEventListener.Get(btnWear.gameObject).onClick = onWearClick;
        UIEventListener.Get(btnActive.gameObject).onClick = onActiveClick;
        UIEventListener.Get(btnBuy.gameObject).onClick = onBuyClick;
    }

    private bool _isChoosed;
    public bool IsChoosed
    {
        set
        {
            _isChoosed = value;

            // An unselected entry is shrunk to 0.85 and lifted 10 units; the centered entry uses
            // full scale at the origin.
            this.transContent.localScale = !value ? defaultScale : Vector3.one;
            this.transContent.localPosition = !value ? defaultPos : Vector3.zero;

            if (value)
            {
                renewStatus();
            }
            else
            {
                // Unselected entries hide all action buttons and show only the status text.
                UnityHelper.SetGOActive(btnBuy, false);
                UnityHelper.SetGOActive(btnActive, false);
                UnityHelper.SetGOActive(btnWear, false);
                UnityHelper.SetGOActive(txtStatus, true);
            }
        }
    }

    void OnEnable()
    {
        // Clearing the tasks before renewStatus re-adds them keeps one copy of each callback
        // registered.
        TimerManager.RemoveTask(onTimeRefresh);
        TimerManager.RemoveTask(onExpiredCD);
        if (this.mFashion != null)
        {
            renewStatus();
        }
    }

    void OnDisable()
    {
        TimerManager.RemoveTask(onTimeRefresh);
        TimerManager.RemoveTask(onExpiredCD);
    }

    public void SetData(object data)
    {
        initColor();

        // The cast throws if anything other than a Fashion_UI is passed. reset clears text left
        // over from the previous data before this item is refilled.
        this.mFashion = (Fashion_UI)data;
        reset();
        this.txtName.text = this.mFashion.FashionName;
        var t = TextureLoadManager.GetTexture(this.mFashion.FashionImgPath, false);
        if (t == null)
        {
            // When the fashion image is missing, the hero's mob wiki icon is used instead.
            t = TextureLoadManager.GetTexture("WikiImg/" + this.mFashion.HeroData.MobData.Icon + "_Wiki", false);
        }
        this.txtIcon.mainTexture = t;
        renewStatus();
    }

    void renewStatus()
    {
        if (_isChoosed)
        {
            // Wear is offered only on the chosen entry, and only when the fashion is active, not
            // already worn, and the hero is owned.
            var enabled = mFashion.HasActive && !mFashion.HasWear && mFashion.HasHero;
            UnityHelper.SetGOActive(btnWear, enabled);
        }

        this.txtStatus.color = Color.white;
        string remain = string.Empty;
        // DateTime.MinValue marks a fashion with no expiry.
        if (this.mFashion.ExpiredTime != DateTime.MinValue)
        {
            var remainTime = (int)TimeHelper.GetRemainTime(this.mFashion.ExpiredTime);
            if (remainTime > 0)
            {
                remain = string.Format(TranslationHelper.Translate("Msg_SZSYTS"), TimeHelper.GetTimeText2(remainTime));
                // Existing tasks are removed before new ones are added, so repeated calls do not
                // stack timers. The expiry check is queued at the remaining seconds and the
                // countdown refresh at 1 second.
                TimerManager.RemoveTask(onExpiredCD);
                TimerManager.RemoveTask(onTimeRefresh);
                TimerManager.AddTask(remainTime, onExpiredCD);
                TimerManager.AddTask(1, onTimeRefresh);
            }
            else
            {
                // With no time left, the expiry check runs at once instead of being queued.
                onExpiredCD();
            }
        }


        if (this.mFashion.HasWear)
        {
            this.txtStatus.text = string.Format("[A2FF00]{0}[-]", TranslationHelper.Translate("Msg_YCD")) + remain;
        }
        else if (this.mFashion.HasActive)
        {
            this.txtStatus.text = string.Format("[A2FF00]{0}[-]", TranslationHelper.Translate("Msg_YHD")) + remain;
        }
        else
        {
            this.txtStatus.text = TranslationHelper.Translate("Msg_WHD");
            this.txtStatus.color = grayColor;
            // For a fashion not yet obtained, the lock text shows the first unlock requirement, or
            // nothing if there is none.
            this.txtLocked.text = this.mFashion.Data.UnlockRequireList.Count <= 0 ? string.Empty : this.mFashion.Data.UnlockRequireList.Get(0).Description;
        }
        UnityHelper.SetGOActive(this.txtLocked, _isChoosed);
        // The dark overlay is hidden by zero scale rather than deactivated; it covers the icon
        // only when the fashion is not active.
        this.spIconDark.transform.localScale = !this.mFashion.HasActive ? Vector3.one : Vector3.zero;
    }

   

    public int FashionID
    {
        get
        {
            // Returns 0 before data is set, the same value as the default-look entry.
            return mFashion == null ? 0 : this.mFashion.FashionID;
        }
    }

    /// <summary>
    /// Worn counts as active even if HasActive is false. Calling this before SetData throws,
    /// because mFashion is dereferenced unguarded.
    /// </summary>
    public bool IsFashionActive()
    {
        if (mFashion.HasWear)
        {
            return true;
        }

        if (mFashion.HasActive)
        {
            return true;
        }

        return false;
    }
    #region Button

    void onDetailClick(GameObject go)
    {
        if (this.OnDetailAction != null && this.mFashion != null)
        {
            this.OnDetailAction(this.mFashion.FashionID);
        }
    }

    void onWearClick(GameObject go)
    {
        if (this.OnWearAction != null && this.mFashion != null)
        {
            this.OnWearAction(this.mFashion.FashionID);
        }
    }

    void onActiveClick(GameObject go)
    {
        if (this.OnActiveAction != null && this.mFashion != null)
        {
            this.OnActiveAction(this.mFashion.FashionID);
        }
    }

    void onBuyClick(GameObject go)
    {
        if (this.OnBuyAction != null && this.mFashion != null)
        {
            this.OnBuyAction(this.mFashion.FashionID);
        }
    }

    void onExpiredCD()
    {
        // The server refresh is requested only once the underlying fashion reports HasExpired, and
        // this task is removed before sending.
        if (this.mFashion != null && this.mFashion.Fashion != null && this.mFashion.Fashion.HasExpired)
        {
            TimerManager.RemoveTask(onExpiredCD);
            ClientHelper.SendRequest(this, GameRequestType.RefreshHeroFashion, this.mFashion.HeroID);
        }
    }

    /// <summary>
    /// This repeats the status-text part of renewStatus without rescheduling or button changes. It
    /// removes itself once data is missing or the time has run out.
    /// </summary>
    void onTimeRefresh()
    {
        if (this.mFashion == null)
        {
            TimerManager.RemoveTask(onTimeRefresh);
            return;
        }

        string remain = string.Empty;
        if (this.mFashion.ExpiredTime != DateTime.MinValue)
        {
            var remainTime = (int)TimeHelper.GetRemainTime(this.mFashion.ExpiredTime);
            if (remainTime > 0)
            {
                remain = string.Format(TranslationHelper.Translate("Msg_SZSYTS"), TimeHelper.GetTimeText2(remainTime));
            }
            else
            {
                TimerManager.RemoveTask(onTimeRefresh);
            }
        }

        if (this.mFashion.HasWear)
        {
            this.txtStatus.text = string.Format("[A2FF00]{0}[-]", TranslationHelper.Translate("Msg_YCD")) + remain;
        }
        else if (this.mFashion.HasActive)
        {
            this.txtStatus.text = string.Format("[A2FF00]{0}[-]", TranslationHelper.Translate("Msg_YHD")) + remain;
        }
        else
        {
            this.txtStatus.text = TranslationHelper.Translate("Msg_WHD");
            this.txtStatus.color = grayColor;
            this.txtLocked.text = this.mFashion.Data.UnlockRequireList.Count <= 0 ? string.Empty : this.mFashion.Data.UnlockRequireList.Get(0).Description;
        }
    }

    #endregion

    /// <summary>
    /// Clears texts and hides all three action buttons; IsChoosed and renewStatus decide what
    /// reappears.
    /// </summary>
    private void reset()
    {
        this.txtStatus.text = string.Empty;
        this.txtLocked.text = string.Empty;
        this.txtName.text = string.Empty;
        UnityHelper.SetGOActive(this.btnBuy, false);
        UnityHelper.SetGOActive(this.btnActive, false);
        UnityHelper.SetGOActive(this.btnWear, false);
    }

    private Color _grayColor;
    private Color _greenColor;
    private bool hasInitColor = false;
    Color grayColor
    {
        get
        {
            return this._grayColor;
        }
    }

    Color greenColor
    {
        get
        {
            return this._greenColor;
        }
    }

    /// <summary>
    /// The colors are built only once per instance. grayColor is used for the not-obtained status;
    /// greenColor is not used in this class.
    /// </summary>
    void initColor()
    {
        if (hasInitColor)
        {
            return;
        }

        this._grayColor = this.CreateColor(64, 64, 64, 255);
        this._greenColor = this.CreateColor(162, 255, 0, 255);
        this.hasInitColor = true;
    }
}
