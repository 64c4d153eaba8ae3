/*
 * Wiki window. On Awake it sets the return handler, binds to ClientNotifier (and unbinds in
 * OnDestroy), and shows the collection tab only when its switch is on. Prepare loads the stone
 * data before the base preparation runs.
 */
using Destiny.Framework;
using System.Collections;
using UnityEngine;

/// <summary>
/// 图鉴菜单
/// </summary>
public class WikiWindowController : WindowBase
{
    public StoneWikiContent stoneWikiContent;

    public UIGrid gridTabs;
    public GameObject tabButton;

    public override void Awake()
    {
        OnReturn = OnReturnClick;

        ClientNotifier.GetInstance().Bind(this);

        tabButton.SetActive(GlobalVar.CollectionWikiSwitch);
        // The tabs are laid out again after the toggle, so a hidden tab leaves no gap.
        gridTabs.Reposition();
    }
    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        stoneWikiContent.initData();

        return base.Prepare(vars);
    }

   

    private void OnReturnClick(GameObject go)
    {
       
        // The return button closes the wiki window.
        WindowManager.CloseWindow(WindowType.Wiki, true, true, true);
    }
}
