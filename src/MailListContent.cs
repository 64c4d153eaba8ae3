/*
 * Shows the cached mail records in a looping grid with unread ones first, and toggles an
 * empty-state marker and a delete-read button. Item clicks are routed to the owner set through
 * SetController or SetWindow; the controller wins if both are set. The list is rebuilt every time
 * the component becomes enabled. The delete button sends a bulk delete only when no record is
 * unread or holds an unclaimed reward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

public class MailListContent : MonoBehaviour
{
    public LoopGrid GridLoopOuter;
    public UIScrollView mScroller;
    public GameObject BtnDeleteReaded;
    public GameObject EmptyObj;

    private HallBuildingController buildingController;
    private MailWindow _windowContrl;
    private bool isComplete;
    #region 

    public void SetController(HallBuildingController controller) { buildingController = controller; }
    public void SetWindow(MailWindow window) { _windowContrl = window; }

    void Start()
    {
        UIEventListener.Get(BtnDeleteReaded).onClick = OnDeleteClick;
    }

    void OnEnable()
    {
        isComplete = true;

        RefreshDisplay();
    }

    void OnDisable()
    {
        isComplete = false;
    }

    public void RefreshDisplay()
    {
        var mailList = LocalCache.MailTable.Values.ToList();
        var mailCount = mailList == null ? 0 : mailList.Count;
        // The sort key is a bool and false sorts before true, so unread and null records come
        // first. LINQ orderby is stable, so within each group the records keep the cache's
        // enumeration order.
        var infos = (from t in mailList orderby t != null && t.HasRead == true select t).ToList();

        GridLoopOuter.ItemClickEvent = onItemClick;
        GridLoopOuter.UpdateListItem<MailRecord>(infos);

        // The scroll view is cycled off and on before ResetPosition, so the reset runs on the
        // re-enabled view.
        mScroller.gameObject.SetActive(false);
        mScroller.gameObject.SetActive(true);
        

        mScroller.ResetPosition();

        var hasMail = mailList.Count > 0;

        // The empty marker is hidden by scaling it to zero rather than by deactivating it.
        EmptyObj.transform.localScale = !hasMail ? Vector3.one : Vector3.zero;
        NGUITools.SetActive(BtnDeleteReaded, hasMail);        
    }

    public void RenewDisplay()
    {
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    /// <summary>
    /// Waits one frame, cycles the scroll view, then springs the panel toward local y = 56 with
    /// strength 13.
    /// </summary>
    private IEnumerator YieldReposition()
    {
        yield return 0;

        mScroller.gameObject.SetActive(false);
        mScroller.gameObject.SetActive(true);

        SpringPanel.Begin(mScroller.gameObject,new Vector3(0,56,0),13f);
    }
    #endregion

    #region 邮件请求相关
    /// <summary>
    /// Refuses with a translated message while any record is unread or still has a reward.
    /// Otherwise it sends DeleteMail with the arguments 0 and true.
    /// </summary>
    private void OnDeleteClick(GameObject go)
    {            
        var mailList = LocalCache.MailTable.Values.ToList();
        var hasUnRead = mailList.Has(t => t != null && !t.HasRead);
        var hasReward = mailList.Has(t => t != null && t.HasReward);

        if (hasUnRead || hasReward)
        {
            UIManager.ShowTransMessage(this, "Msg_YJZYWLQJL");
            return;
        }

        ClientHelper.SendRequest(this,GameRequestType.DeleteMail,new object[] { 0, true });
    }
    #endregion


    private void onItemClick(GameObject go)
    {
        // Only items that carry a HallMailItem with a record open a detail view. The building
        // controller takes priority over the window.
        var item = go.GetComponent<HallMailItem>();
        if (item != null && item.record != null)
        {
            if (buildingController != null)
            {
                buildingController.OpenMailDetail(item.record);
            }
            else if (_windowContrl != null)
            {
                _windowContrl.OpenMailDetail(item.record);
            }
        }
    }
}
