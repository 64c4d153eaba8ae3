/*
 * Shows a world quest tied to a copy. Its challenge button closes all windows and opens the
 * formation window with the copy ID and quest ID.
 */
using Destiny.Game;
using UnityEngine;

public class QuestCopyItem : MonoBehaviour
{

    public UISprite spQuest;
    public UILabel txtName;
    public ButtonBase btnChallenge;


    private WorldQuest mQuest;
    private int mCopyID;


    void Start()
    {
        UIEventListener.Get(btnChallenge.gameObject).onClick = onChallengeClick;
    }


    public void SetData(WorldQuest quest,int copyID)
    {
        mQuest = quest;
        mCopyID = copyID;
        // A null quest hides the row, and later clicks do nothing.
        if (mQuest == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this,true);
        txtName.text = mQuest.Data.Name;
    }



    private void onChallengeClick(GameObject go)
    {
        if (mQuest != null)
        {
            WindowManager.CloseAllWindow(false);
            WindowManager.OpenFormationWindow(WindowType.Formation,false,new object[]{FormationType.Copy,mCopyID,mQuest.QuestID});
        }
    }
}
