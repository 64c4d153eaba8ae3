/*
 * Shows one copy's enemy item and the world quests in progress that belong to that copy, and the
 * challenge button opens a detail panel for the copy. RenewData stores the copy data and fills one
 * pooled quest slot for each matching quest, in list order. It then hides the leftover slots and
 * repositions the grid. The challenge handler reads the stored copy ID, so RenewData must run
 * before the first click. Disabling or destroying the component sets the cached window type back
 * to the copy window.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
public class CopyQuestContent : MonoBehaviour {

    public ButtonBase btnChallenge;
    public CopyEnemyItem copyItem;
    public List<QuestCopyItem> ListQuestItem;
    public UIGrid gridOuter;  

    private CopyData_UI mCopyData;
    private CopyDetailContent _copyDetail;      
    
    public CopyDetailContent CopyDetail
    {
        get
        {
            if (_copyDetail == null)
            {
                // Created under this transform on first access and reused after that.
                _copyDetail = this.CreateContent<CopyDetailContent>("UI/Components/Copy/CopyDetailContent", transform);
            }
            return _copyDetail;
        }
    }
   
    void Start() {
        UIEventListener.Get(btnChallenge.gameObject).onClick = onChallengeClick;
    }

    void OnDisable() {

        LocalCache.WinType = InterfaceType.CopyWindow;
    }

    void OnDestroy()
    {
        LocalCache.WinType = InterfaceType.CopyWindow;
    }

    public void RenewData(CopyData_UI copyData) {
        mCopyData = copyData;
        copyItem.SetData(mCopyData);
        copyItem.transform.localPosition = new Vector3(-260,0,0);
        // i counts the matching quests, so it is the next slot to fill and, after the loop, the
        // first slot to hide. Example: three matching quests and five slots show slots 0 to 2 and
        // hide slots 3 and 4.
        int i = 0;
        List<WorldQuest> list = LocalCache.Gamer.WorldQuestData.ProgressList;

        foreach (WorldQuest wq in list)
        {
            if (wq != null)
            {

                // Null entries and quests of other copies are skipped without using a slot.
                if (wq.CopyID == mCopyData.CopyID)
                {
                    QuestCopyItem ctx = CollectionHelper.Get<QuestCopyItem>(ListQuestItem, i);
                    ctx.SetData(wq, copyData.CopyID);
                    UnityHelper.SetGOActive(ctx, true);

                    i++;
                }
            }
        }
        for (int j = i; j < ListQuestItem.Count; j++) {
            QuestCopyItem ctx = CollectionHelper.Get<QuestCopyItem>(ListQuestItem, j);
            UnityHelper.SetGOActive(ctx, false);
        }
        gridOuter.Reposition();
    }

    void onChallengeClick(GameObject go) {
        UnityHelper.SetGOActive(CopyDetail, true);
        // Uses the copy ID stored by the last RenewData call.
        CopyDetail.RenewData(mCopyData.CopyID);
    }    
}
