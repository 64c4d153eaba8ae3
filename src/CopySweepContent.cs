/*
 * Rebuilds the sweep result list from a list of drop entries and creates reward items under the
 * result container when needed. After the refill it repositions the table, resets the scroll view
 * and toggles the view's GameObject off and on. The same toggle runs again once the open animation
 * finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

/// <summary>
/// 副本扫荡信息的界面控制
/// </summary>
public class CopySweepContent : EffectAnimator {
    public Transform ResultOuter;
    public UIScrollView _scrollView;

    public List<CopySweepRewardItem> ListRewardItem = new List<CopySweepRewardItem>();
        
    public void RenewAutoResult(List<CopyAutoDrop> resultList) {
        
        // Passes _getCopyResultItem as the factory for any item the cached list cannot supply.
        UnityHelper.ReShow<CopySweepRewardItem, CopyAutoDrop>(ListRewardItem, resultList, _getCopyResultItem, null);
        ResultOuter.gameObject.RepositionUITable();
        _scrollView.ResetPosition();
        UnityHelper.SetGOActive(_scrollView, false);
        UnityHelper.SetGOActive(_scrollView, true);
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        UnityHelper.SetGOActive(_scrollView, false);
        UnityHelper.SetGOActive(_scrollView, true);
    }
        
    private CopySweepRewardItem _getCopyResultItem(int index)
    {
        CopySweepRewardItem comp = UnityHelper.CreateComponent<CopySweepRewardItem>(ListRewardItem, index, "UI/Components/Copy/CopySweepRewardItem", ResultOuter);
        // New items get zero position and rotation relative to ResultOuter.
        comp.transform.localPosition = Vector3.zero;
        comp.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return comp;
    }
}
