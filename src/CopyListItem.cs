/*
 * A chapter row in ChapterListContent. SetData records chapterID and the name from a
 * ChapterSource. IsSelect shows or hides transSelect by scale. A click, wired in Start, passes the
 * row to OnChapterHandle.
 */
using System;
using Destiny;
using Destiny.Game;
using Destiny.Core;
using UnityEngine;

public class CopyListItem : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public Transform transSelect;

    /// <summary>
    /// Assigned by ChapterListContent when it fetches the row.
    /// </summary>
    public Action<CopyListItem> OnChapterHandle;


    [HideInInspector]
    public int chapterID;


	void Start () 
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
	}

    public void SetData(object obj)
    {
        ChapterSource data = (ChapterSource)obj;
        this.chapterID = data.ChapterID;
        TxtName.text = data.Name;
    }

    // 显示选中效果
    public bool IsSelect
    {
        set
        {
            transSelect.localScale = !value ? Vector3.zero : Vector3.one;
        }
    }
    
    // 进入选中章节
    private void OnItemClick(GameObject go)
    {
        // Passes this row so the list can move the highlight and load the chapter.
        OnChapterHandle( this );
    }
}
