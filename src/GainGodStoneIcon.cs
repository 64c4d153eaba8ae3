/*
 * Fills a stone portrait cell from a Stone_UI record and forwards button clicks and presses with
 * the stone ID and slot position. SetData drives SetIcon for the artwork, then ShowShadow for
 * unowned stones with no fragments, then either a fragment progress bar or the stone name. SetIcon
 * writes stoneID and HideIcon clears it, while SetPosition writes position. Both values are read
 * only when a button event fires, so they must be set before the player interacts. Most widget
 * references are null-checked, so one component can serve prefabs that leave some of them out.
 */
using System;
using UnityEngine;
using Destiny.Game;

//石头目录和图鉴预制的头像控件统一
public class GainGodStoneIcon : MonoBehaviour, IDataFill
{
    public UISprite IconSprite;
    public UISprite spGear;
    public UISprite ShadowSprite;
    public UILabel NameLabel;
    public UISprite spStonePet;
    public UISprite spType;
    public ProgressBar barUnget;
    public Transform transHave;
    public Transform transFragment;

    public GameObject BtnObj;

    public int stoneID;
    public int position;

    public Stone_UI stoneUI;
    public Action<int,int> OnStoneClick;
    public Action<int, int, GameObject, bool> OnStonePress;
    private bool showShadow;


    /// <summary>
    /// Handlers are wired only when BtnObj is assigned. They read the delegates at event time, so
    /// OnStoneClick and OnStonePress can be set after Awake.
    /// </summary>
    private void Awake()
    {   
        if (BtnObj != null)
        {
            UIEventListener.Get(BtnObj).onClick = (go) =>
            {
                if (OnStoneClick != null)
                {
                    OnStoneClick(stoneID,position);
                }
            };
            UIEventListener.Get(BtnObj).onPress = (go,isPress) =>
            {
                if (OnStonePress != null)
                {
                    OnStonePress(stoneID,position,go,isPress);
                }
            };
        }
        
    }

    #region IDataFill

    /// <summary>
    /// Expects a Stone_UI, and any other object makes the cast throw. Example: with Stone null,
    /// FragmentNum 3 and FragmentItemNumber 10, there is no shadow, the bar is active and given 3
    /// and 10, and the name is blank. A non-null Stone shows the source name instead.
    /// </summary>
    public void SetData(object obj)
    {
        stoneUI = (Stone_UI)obj;
        SetIcon(stoneUI.StoneSource);
        ShowShadow(stoneUI.Stone == null && stoneUI.FragmentNum <= 0);

        if (stoneUI.Stone == null)
        {
            if (barUnget != null)
            {
                NGUITools.SetActive(barUnget.gameObject, stoneUI.Stone == null && stoneUI.FragmentNum > 0);
                barUnget.SetValue(stoneUI.FragmentNum, stoneUI.StoneSource.FragmentItemNumber);
            }
            if (NameLabel != null)
            {
                NameLabel.text = "";
            }
        }else
        {
            if (NameLabel != null)
            {
                NameLabel.text = stoneUI.StoneSource.Name;
            }
        }
    }

    #endregion

    public void SetIcon(StoneSource stoneSource)
    {
        stoneID = stoneSource.StoneID;

        if (IconSprite != null)
        {
            UIHelper.SetIcon(IconSprite, stoneSource.Icon);
            NGUITools.SetActive(IconSprite.gameObject, true);
        }
        if (spStonePet != null)
        {
            if (stoneSource.PetData != null)
            {
                UIHelper.SetIcon(spStonePet, "specialSkill");
                spStonePet.alpha = 1;
            }
            else
            {
                spStonePet.alpha = 0;
            }
        }
        
        // spGear is not null-checked, so it must be assigned. The gear type's integer value picks
        // the frame, e.g. 2 gives skillFrame_2.
        UIHelper.SetIcon(spGear, "skillFrame_" +(int)stoneSource.GearType);

        if (spType != null)
        {
            spType.spriteName = UIHelper.GetDestinyTypeSpriteName( stoneSource.EffectType);
        }

    }

    /// <summary>
    /// Clears stoneID, so a later click reports 0. spStonePet must be assigned here because it is
    /// not null-checked.
    /// </summary>
    public void HideIcon( Rarity rarity)
    {
        stoneID = 0;
        if (IconSprite != null)
        {
            NGUITools.SetActive(IconSprite.gameObject, false);
        }
        NGUITools.SetActive(spStonePet.gameObject, false);
       
    }

    public void SetPosition(int pos)
    {
        position = pos;
    }

    public void SetHaveStatus(bool isHave)
    {
        if (transHave != null)
        {
            transHave.localScale = isHave?Vector3.one:Vector3.zero;
        }
    }

    public void SetName(StoneSource stone,Color color)
    {
        if (NameLabel != null)
        {
            NameLabel.text = stone.Name;
            NameLabel.color = color;
        }
    }

    /// <summary>
    /// The icon is tinted black while shadowed, and the flag is kept so IsUnGet can report it
    /// later.
    /// </summary>
    public void ShowShadow(bool _showShadow)
    {
        showShadow = _showShadow;
        if (ShadowSprite != null)
        {
            NGUITools.SetActive(ShadowSprite.gameObject,_showShadow);
        }
        if (IconSprite != null)
        {
            IconSprite.color = _showShadow ? Color.black : Color.white;
        }
    }


    public bool IsFragment
    {
        set
        {
            if (transFragment != null)
            {
                transFragment.localScale = value? Vector3.one: Vector3.zero;
            }
        }
    }

    public bool IsUnGet
    {
        get
        {
            return showShadow;
        }
    }


}
