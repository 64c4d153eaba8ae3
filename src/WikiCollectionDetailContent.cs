/*
 * Detail panel for one collection entry. When the entry is unlocked it shows the icon, name,
 * description and a paged story; when it is locked it shows a placeholder name and the lock text.
 * RefreshDisplay stores the entry, activates the panel, clears every field through Reset, and then
 * fills them through renewData. The left and right buttons move pageIndex through storyList, and
 * SetStoryContent redraws the page text, the page counter and the grey state of both buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

/// <summary>
/// 促成wiki详细界面
/// </summary>
public class WikiCollectionDetailContent : EffectAnimator
{
    //促成名字
    public UILabel txtName;

    //促成物品
    public ItemIcon itemIcon;

    //开启方式or获取途径
    public UILabel txtBlurb;

    //下方区域显示控制
    public GameObject goBottom;

    //故事名字
    public UILabel txtStoryName;

    //故事内容
    public UILabel txtStory;

    //翻页说明
    public UILabel txtPage;
    public ButtonBase btnLeft;
    public ButtonBase btnRight;

    //当前显示的促成数据
    private Destiny.Game.Collection_UI curData;
    /// <summary>
    /// Story pages are the entries whose Tag contains "DD_", sorted by tag. This is assigned only
    /// in the unlocked branch of renewData.
    /// </summary>
    private List<TagText> storyList;
    private int pageIndex;

    void Start()
    {
        UIEventListener.Get(btnLeft.gameObject).onClick = OnLeftClick;
        UIEventListener.Get(btnRight.gameObject).onClick = OnRightClick;
    }

    public void RefreshDisplay(Collection_UI dataUI)
    {
        curData = dataUI;

        // curData is overwritten before this check, so a null call leaves the shown fields as they
        // were but clears the stored entry.
        if (curData == null)
            return;

        if (!isActiveAndEnabled)
            NGUITools.SetActive(gameObject, true);

        // Reset sets pageIndex back to 0, so every newly shown entry starts on its first story
        // page.
        Reset();

        renewData();
    }

    /// <summary>
    /// 重置面板上所有内容
    /// </summary>
    private void Reset()
    {
        pageIndex = 0;
        txtName.text = string.Empty;
        itemIcon.Reset();
        txtBlurb.text = string.Empty;
        txtStoryName.text = string.Empty;
        txtStory.text = string.Empty;
        txtPage.text = string.Empty;
    }

    private void renewData()
    {
        itemIcon.SetCollection(curData.source);
        UIHelper.SetGray(itemIcon.gameObject, !curData.active);

        //解锁
        if (curData.active)
        {
            txtName.text = curData.source.Name;
            // The lower section is shown or hidden by scale rather than by active state; a locked
            // entry scales it to zero.
            goBottom.transform.localScale = Vector3.one;

            txtBlurb.text = curData.source.Description;

            txtStoryName.text = curData.source.TextTitle;
            storyList = curData.source.TextList.Where(t => t.Tag.IndexOf("DD_") > -1).ToList();
            // This is a string sort, so with more than nine pages "DD_10" comes before "DD_2".
            storyList = storyList.OrderBy(t => t.Tag).ToList();
            SetStoryContent();
        }
        //未解锁
        else
        {
            txtName.text = "?  ?  ?";
            goBottom.transform.localScale = Vector3.zero;

            txtBlurb.text = curData.source.LockText;
        }
    }

    /// <summary>
    /// 刷新翻页文本
    /// </summary>
    private void SetStoryContent()
    {
        UIHelper.SetGray(btnLeft.gameObject, pageIndex <= 0);
        // With 3 pages, pageIndex 0 greys the left button and pageIndex 2 greys the right one;
        // with no pages, both buttons are greyed.
        UIHelper.SetGray(btnRight.gameObject, pageIndex >= storyList.Count - 1);
           
        txtStory.text = storyList.Count > 0 ? storyList.Get(pageIndex).Text : string.Empty;
        txtPage.text = string.Format(TranslationHelper.Translate("Msg_YS") + "：{0}/{1}", pageIndex + 1, storyList.Count);
    }

    private void OnLeftClick(GameObject go)
    {
        // Bounds are checked here rather than relying on the greyed look, which keeps pageIndex
        // within 0 to Count-1.
        if (storyList == null || storyList.Count <= 0 || pageIndex - 1 < 0)
            return;

        pageIndex--;
       SetStoryContent();
    }
    private void OnRightClick(GameObject go)
    {
        if (storyList == null || storyList.Count <= 0 || pageIndex + 1 >= storyList.Count)
            return;

        pageIndex++;
        SetStoryContent();
    }

}
