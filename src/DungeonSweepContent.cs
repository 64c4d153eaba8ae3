/*
 * Shows sweep results as a scrollable list of reward rows, reusing the row components kept in
 * ListRewardItem.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;


public class DungeonSweepContent : EffectAnimator
{
    #region UI
    public Transform ResultOuter;
    public List<CopySweepRewardItem> ListRewardItem = new List<CopySweepRewardItem>();
    public UIScrollView _scrollView;
    #endregion

    /// <summary>
    /// 刷新扫荡结果
    /// </summary>
    /// <param name="resultList">自动掉落表</param>
    public void RenewAutoResult(List<CopyAutoDrop> resultList)
    {
        UnityHelper.ReShow(ListRewardItem, resultList, _getCopyResultItem);

        UnityHelper.RepositionUITable(ResultOuter.gameObject);

        // The scroll returns to its start for each new result list.
        _scrollView.ResetPosition();

        // The view is turned off and on again so it refreshes after the table reposition.
        UnityHelper.SetGOActive(_scrollView, false);
        UnityHelper.SetGOActive(_scrollView, true);
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // The same off-and-on toggle is repeated once the opening animation has finished.
        UnityHelper.SetGOActive(_scrollView, false);
        UnityHelper.SetGOActive(_scrollView, true);
    }

    /// <summary>
    /// 创建扫荡掉落条目
    /// </summary>
    /// <param name="index">下标</param>
    private CopySweepRewardItem _getCopyResultItem(int index)
    {
        // Rows are created under ResultOuter at the origin; RepositionUITable then lays them out.
        CopySweepRewardItem item = UnityHelper.CreateComponent(ListRewardItem, index, "UI/Components/Copy/CopySweepRewardItem", ResultOuter);

        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }
}
