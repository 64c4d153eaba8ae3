/*
 * Shows one stone in a change list and reports taps on it. Start hands the click and press
 * callbacks to the inner GodSkillItem and also registers them on this object. The callbacks must
 * therefore be assigned before Start; setting them later does not reach the inner item.
 */
using System;
using UnityEngine;
using Destiny.Game;

public class GodSkillChangeItem : MonoBehaviour,IDataFill
{
    public GameObject SelectObj;
    public GameObject ShadowObj;
    public GodSkillItem GodSkillIcon;
    public GameObject NotSameRarityObj;
    public GameObject UsedObj;

    public ProgressBar FragmentProgress;


    public int stoneID;
    public int position;
    public Stone_UI stoneUI;

    public Action<int , int> OnStoneClick;
    public Action<int, int,GameObject , bool> OnStonePress;

    private bool showShadow;

    void Start()
    {
        GodSkillIcon.OnStonePress = OnStonePress;
        GodSkillIcon.OnStoneClick = OnStoneClick;
        UIEventListener.Get(gameObject).onClick = onThisClick;
        UIEventListener.Get(gameObject).onPress = onThisPress;
    }

    private void onThisPress(GameObject go, bool isPress)
    {
        if (OnStonePress != null)
        {
            // The inner icon's object, not this one, is passed as the anchor for the press.
            OnStonePress(stoneID, position, GodSkillIcon.gameObject, isPress);
        }
    }

    private void onThisClick(GameObject go)
    {
        if (OnStoneClick != null)
        {
            OnStoneClick(stoneID, position);
        }
    }

    //显示符卡data，点击展示详细介绍，点击加载，分情况
    public void SetData(object obj)
    {
        stoneUI = (Stone_UI)obj;
        stoneID = stoneUI.StoneSource.StoneID;
        GodSkillIcon.SetIcon(stoneUI.StoneSource, stoneUI.StoneSource.Rarity);
        // The shadow shows when the player has no such stone or when its rarity differs.
        bool show = stoneUI.Stone == null || !stoneUI.IsSameRarity;

        NGUITools.SetActive(ShadowObj, show);
        NGUITools.SetActive(FragmentProgress.gameObject, stoneUI.FragmentNum > 0);
        if (stoneUI.FragmentNum > 0)
        {
            int needFragmentNum = stoneUI.StoneSource.FragmentItemNumber;
            // Fragment progress is capped at 1. Example: 3 of 10 gives 0.3 with the text 3/10,
            // while 12 of 10 gives 1 with the text 12/10.
            float curProgress = Math.Min(1.0f, stoneUI.FragmentNum * 1.0f / needFragmentNum);
            FragmentProgress.SetText(string.Format("{0}/{1}", stoneUI.FragmentNum, needFragmentNum), curProgress);
        }

        // The rarity marker shows only when there are no fragments, and the Used marker shows only
        // for a same-rarity stone that is in use.
        NGUITools.SetActive(NotSameRarityObj, !stoneUI.IsSameRarity && stoneUI.FragmentNum <= 0);
        bool hasUsed = stoneUI.IsUsing && stoneUI.IsSameRarity;
        NGUITools.SetActive(UsedObj, hasUsed);
    }

    public void ShowSelect(bool isSelect)
    {
        NGUITools.SetActive(SelectObj, isSelect);
    }

}
