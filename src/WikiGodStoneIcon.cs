/*
 * Fills a stone entry in a recycled list from either a prepared Stone_UI or a bare StoneSource,
 * whose ownership it looks up in the local player cache. Both paths call SetIcon for the artwork
 * and ShowShadow for stones that are neither owned nor partly collected, and both leave a Stone_UI
 * in stoneUI. Clicks and tooltip events pass that stored stoneUI to the delegates, so they report
 * whatever SetData last received. The order number, the stone name and SetNumber's count all share
 * NoLabel, so the last writer wins.
 */
using System;
using UnityEngine;
using Destiny.Game;

//石头图鉴
public class WikiGodStoneIcon : LoopItem
{
    public UISprite IconSprite;
    public UISprite spGear;
    public UISprite ShadowSprite;
    public UILabel NoLabel;
    public UISprite spStonePet;
    public UISprite spType;
    public ProgressBar barUnget;
    public Transform transHave;
    public Transform transFragment;
    public int stoneID;
    public int position;

    public Stone_UI stoneUI;
    public Action<Stone_UI> OnStoneClick;
    public Action<GameObject, Stone_UI, bool> OnStoneToolTips;
    private bool showShadow;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = (go) =>
        {
            if (OnStoneClick != null)
            {
                OnStoneClick(stoneUI);
            }
        };
        UIEventListener.Get(gameObject).onTooltip = (go, isTip) =>
         {
             if (OnStoneToolTips != null)
             {
                 OnStoneToolTips(go, stoneUI, isTip);
             }
         };
    }

    /// <summary>
    /// In the Stone_UI path the fragment bar is always hidden, and the label shows the order padded
    /// to three digits, e.g. Order 7 gives No.007. Input of any other type besides StoneSource is
    /// ignored.
    /// </summary>
    public override void SetData(object obj)
    {
        if (obj is Stone_UI)
        {
            this.stoneUI = (Stone_UI)obj;

            SetIcon(stoneUI.StoneSource);
            ShowShadow(stoneUI.Stone == null && stoneUI.FragmentNum <= 0);
            if (barUnget != null)
            {
                UnityHelper.SetGOActive(barUnget, false);
            }
            if (NoLabel!=null)
            {
                NoLabel.text = "No."+stoneUI.StoneSource.Order.ToString("000");
            }
        }
        else if (obj is StoneSource)
        {
            var stone = (StoneSource)obj;
            SetIcon(stone);
            var num = PetHelper.GetStoneFragmentNum(LocalCache.Gamer, stone.StoneID);
            var hasStone = PetHelper.HasStone(LocalCache.Gamer, stone.StoneID);
            ShowShadow(!hasStone && num <= 0);
            // If the player owns the stone but no Stone record is found, a Stone holding only the
            // ID is made, so stoneUI.Stone is non-null for owned stones.
            var hasStoneInfo = PetHelper.GetStone(LocalCache.Gamer, stone.StoneID);
            if (hasStoneInfo == null)
            {
                if (hasStone)
                {
                    hasStoneInfo = new Stone()
                    {
                        StoneID = stone.StoneID,
                    };
                }
            }
            this.stoneUI = new Stone_UI()
            {
                StoneSource = stone,
                Stone = hasStoneInfo,
            };
            if (NoLabel != null)
            {
                NoLabel.text = stone.Name;
            }
        }
    }

    /// <summary>
    /// Unlike spStonePet and spType, IconSprite and spGear are used without null checks and must be
    /// assigned.
    /// </summary>
    public void SetIcon(StoneSource stoneSource)
    {
        stoneID = stoneSource.StoneID;

        UIHelper.SetIcon(IconSprite, stoneSource.Icon);
        NGUITools.SetActive(IconSprite.gameObject, true);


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

        UIHelper.SetIcon(spGear, "skillFrame_" + (int)stoneSource.GearType);

        if (spType != null)
        {
            spType.spriteName = UIHelper.GetDestinyTypeSpriteName(stoneSource.EffectType);
        }



    }

    public void HideIcon(Rarity rarity)
    {
        stoneID = 0;
        NGUITools.SetActive(IconSprite.gameObject, false);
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
            transHave.localScale = isHave ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// Overwrites the shared label with a count, e.g. 4 gives x4.
    /// </summary>
    public void SetNumber(int number)
    {
        if (NoLabel != null)
        {
            NoLabel.text = string.Format("x{0}", number);
        }
    }

    /// <summary>
    /// A black tint marks an unowned stone, and IsUnGet returns the value stored here.
    /// </summary>
    public void ShowShadow(bool _showShadow)
    {
        showShadow = _showShadow;
        if (ShadowSprite != null)
        {
            UnityHelper.SetGOActive(ShadowSprite, _showShadow);
        }
        IconSprite.color = _showShadow ? Color.black : Color.white;
    }


    /// <summary>
    /// Write-only. It shows or hides the fragment marker by scaling it to one or to zero.
    /// </summary>
    public bool IsFragment
    {
        set
        {
            if (transFragment != null)
            {
                transFragment.localScale = value ? Vector3.one : Vector3.zero;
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
