/*
 * A settings window whose tab grid shows the tab with Value 2 only while GlobalVar.IsCDKeyOpen
 * equals 1. That check runs at Prepare and again on each GlobalVar event. Initialize can preselect
 * a tab. While the window is enabled, the root window's background is hidden, and it is shown
 * again when the window is disabled.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
/// <summary>
/// 设置页面
/// </summary>
public class SettingWindow : WindowBase
{
    public List<TabButtonBase> listTabs;
    public UIGrid gridTabOuter;

    void Start()
    {
        ClientNotifier.GetInstance().Bind<SettingWindow>(this);
        // IsOpened marks that Start has run, so OnEnable hides the background only on later
        // activations.
        IsOpened = true;
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        UnityHelper.SetGOActive(listTabs.Find(t => { return t.Value == 2; }),
            GlobalVar.IsCDKeyOpen == 1);
        // The grid is laid out again because the tab may have just changed visibility.
        gridTabOuter.Reposition();
        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
        // vars[0] must be a boxed int; 0 or no argument keeps the default tab, and a value with no
        // matching tab checks nothing.
        int tab = vars.Length > 0 ? (int)vars[0] : 0;
        if(tab > 0)
        {
            var theTab = listTabs.Find(t => t.Value == tab);
            if (theTab != null)
                theTab.Checked = true;
        }
    }

    protected void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<SettingWindow>(this);
    }

    protected void OnEnable()
    {
        if (IsOpened && WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    protected void OnDisable()
    {
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(false);
        }
    }

    [Observer(GameLogType.GlobalVar)]
    public void OnGlobalVarChange(GameEvent evt)
    {
        UnityHelper.SetGOActive(listTabs.Find(t => { return t.Value == 2; }),
            GlobalVar.IsCDKeyOpen == 1);
        gridTabOuter.Reposition();
    }
}
