/*
 * Panel for building up the current stronghold. It shows the supply value, prosperity against the
 * configured maximum, and the builds left today, and it fills a fixed list of build slots from the
 * build source table by index. Init reads LocalCache.CurrentGuildPointDisplay on every enable and
 * after every GuildPointQuery event. A GuildPointBuild event sends a fresh query, so each build
 * leads to a redraw. The refresh button asks GuildPointHelper to refresh the build items and then
 * locks itself for a ten-step countdown driven by a TimerManager task.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class GuildPointBuildContent : EffectAnimator
{
    public UILabel txtSupplyValue;
    public UILabel txtProsperousValue;
    public UISlider barProgressValue;
    public UILabel txtBuildNum;
    public ButtonBase btnRefreshItem;
    public List<GuildPointBuildItem> buildItemList;

    private GuildPointDisplay pointDisplay;
    private GuildPointSource pointSource;
    private List<GuildPointBuildSource> buildSourceList;
    /// <summary>
    /// Countdown steps left on the refresh lock; SetRefreshBtnAction decrements it on each call.
    /// </summary>
    private int reTime;

    void Awake()
    {
        ClientNotifier.GetInstance().Bind(this);
        // Loaded once; slot i always takes entry i of this list.
        buildSourceList = SourceCache<GuildPointBuildSource>.GetSourceList();
        UIEventListener listener = UIEventListener.Get(btnRefreshItem.gameObject);
        listener.onClick = OnRefreshItems;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        // Removing the countdown task keeps it from updating the button after this panel is
        // destroyed.
        TimerManager.RemoveTask(SetRefreshBtnAction);
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (LocalCache.CurrentGuildPointDisplay == null)
        {
            // Without a current stronghold or its source entry, the panel keeps whatever it showed
            // before.
            return;
        }
        pointDisplay = LocalCache.CurrentGuildPointDisplay;
        pointSource = SourceCache<GuildPointSource>.GetSource(pointDisplay.PointID);
        if (pointSource == null)
        {
            return;
        }
        txtSupplyValue.text = FormulaHelper.GetGuildPointSupplyValue(pointDisplay.Prosperity).ToString("f0");
        txtProsperousValue.text = pointDisplay.Prosperity + "/" + pointSource.MaxProsperity;
        // Multiplying by 1f forces float division; for example, 30 of 120 gives a bar value of
        // 0.25.
        barProgressValue.value = pointDisplay.Prosperity * 1f / pointSource.MaxProsperity;
        // This runs one countdown step. With reTime at 0 it drops to -1 and takes the else branch,
        // which resets the button and enables it. During a running countdown, each Init removes
        // one extra step.
        SetRefreshBtnAction();
        SetBuildItemList();
    }

    void SetBuildItemList()
    {
        SetBuildNumber();
        for (int i = 0; i < buildItemList.Count; i++)
        {
            GuildPointBuildItem item = buildItemList.Get(i);
            if (item)
            {
                // A null source entry leaves that slot untouched.
                GuildPointBuildSource buildItemSource = buildSourceList.Get(i);
                if (buildItemSource == null)
                {
                    continue;
                }
                item.SetData(buildItemSource, i);
            }
        }
    }

    void SetBuildNumber()
    {
        // Example: with a daily maximum of 5 and 2 builds already made today, the label ends with
        // 3/5.
        this.txtBuildNum.text = TranslationHelper.Translate("Msg_JRKJSCS") + " " + (GlobalVar.GuildPointBuildDailyMaxNumber - LocalCache.Gamer.GuildData.DailyPointBuildNumber) + "/" + GlobalVar.GuildPointBuildDailyMaxNumber;
    }

    void OnRefreshItems(GameObject go)
    {
        // Starts the lock at 10, and the label shows the count followed by the translated suffix.
        reTime = 10;
        btnRefreshItem.Text = string.Format("[FFFFFF]{0}[-]", reTime + TranslationHelper.Translate("Msg_M"));
        btnRefreshItem.SetButtonEnable(false, true, false);
        TimerManager.AddTask(1, SetRefreshBtnAction);
        GuildPointHelper.GetInstance().RefreshBuildItems();
        // Slots are redrawn right after the refresh call, from the same index-matched source list.
        SetBuildItemList();
    }

    void SetRefreshBtnAction()
    {
        // Example: starting from 10, successive calls show 9, 8 and so on down to 1. The call that
        // reaches 0 removes the task, restores the normal label and enables the button.
        reTime--;
        if (reTime > 0)
        {
            btnRefreshItem.Text = string.Format("[FFFFFF]{0}[-]", reTime + TranslationHelper.Translate("Msg_M"));
        }
        else
        {
            TimerManager.RemoveTask(SetRefreshBtnAction);
            btnRefreshItem.Text = string.Format("[875B2A]{0}[-]", TranslationHelper.Translate("Msg_SXXQ"));
            btnRefreshItem.SetButtonEnable(true, true, false);
        }
    }

    [Observer(GameLogType.GuildPointQuery)]
    public void GuildPointQuery(GameEvent e)
    {
        Init();
    }

    [Observer(GameLogType.GuildPointBuild)]
    public void OnGuildPointBuild(GameEvent e)
    {
        // Re-queries this stronghold; the resulting GuildPointQuery event runs Init again with the
        // updated cache.
        ClientHelper.SendRequest(this, GameRequestType.GuildPointQuery, new object[] { pointDisplay.PointID });
    }
}
