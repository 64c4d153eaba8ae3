/*
 * One chapter card in ChapterListBoard. SetData stores the computed ChapterSource_UI, sets the
 * icon (Icon plus "_m") and name, and shows the activity flag. It then blackens the icon and shows
 * the lock when the chapter is not open. IsSelect lowers and shrinks the content when unselected
 * and shows the glow when selected. GetData and Chapter expose the stored data to the board.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class CopyChapterItem : MonoBehaviour
{
    // 界面组件
    public UILabel txtCPName;
    public UISprite spIcon;                        // 章节图片
    public UISprite spLight;
    public UISprite spActFlag;                  // 活动标记
    public UISprite spLock;
    public UISprite spQuest;
    public UILabel txtAct;
	public Transform transContent;
    private ChapterSource_UI mChapter;

	void Start () 
    {
        txtAct.text = TranslationHelper.Translate("Msg_HDn");
	}

    public ChapterSource_UI GetData
    {
        get
        {
            return mChapter;
        }
    }
    
    public void SetData(ChapterSource_UI data)
    {
        mChapter = data;
        UIHelper.SetIcon( spIcon, data.Source.Icon + "_m", "copyMap_2_m", 0, 0 );

        txtCPName.text = data.Source.Name; 

        bool isAct = ActivityUIHelper.HasCopyDropActivity(data.Source);
        // Scaling to zero hides the flag while leaving its object active.
        spActFlag.transform.localScale = isAct ? Vector3.one : Vector3.zero;

        SetIcon();      
    }

    private void SetIcon()
    {
        if (!mChapter.bOpen)
        {
            // 未开图标
            spIcon.color = Color.black;
            spLock.gameObject.SetActive(true);
        }
        else
        {
            // 开启的章节图标
            spIcon.color = Color.white;
            spLock.gameObject.SetActive(false);

        }

        // spQuest is optional; the Unity object check skips it when unassigned.
        if (spQuest)
        {
            spQuest.gameObject.SetActive(mChapter.bHasQuest);
        }
    }
   
    public int ChapterID
    {
        get
        {
            // Returns 0 before SetData; Chapter has no such guard.
            return mChapter == null ? 0 : mChapter.Source.ChapterID;
        }
    }

    public ChapterSource Chapter
    {
        get
        {
            return mChapter.Source;
        } 
    }
    

    // 显示选中效果
    public bool IsSelect
    {
        set
        {
            // Unselected: content drops 10 units and scales to 0.8, and the glow is hidden by zero
            // scale.
            transContent.localPosition = !value ? new Vector3(0f,-10f,0f) : Vector3.zero;
            transContent.localScale = !value ? new Vector3(.8f, .8f, .8f) : Vector3.one;
            spLight.transform.localScale = !value ? Vector3.zero : Vector3.one;
        }
    }
}
