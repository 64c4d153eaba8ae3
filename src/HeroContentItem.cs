/*
 * Draws a hero portrait cell: icon, class icon, name, level, star row, and overlays for selected,
 * dead, invalid, hired or captain. SetData branches on the UI type. Normal and ItemUse show the
 * hero's level and star level. UnGetList, GainHero and Wiki hide the level and show the source's
 * initial stars, and UnGetList and Wiki darken the icon and show a shadow when the fragment or
 * wiki check fails. The star layout is recomputed one frame after changes, by a coroutine started
 * on enable or after SetData while the cell is active. The overlay setters only toggle optional
 * objects and skip any left unassigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using Destiny;

public class HeroContentItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite TypeImg;
    public UISprite FrameImg;
    public UISprite BottomImg;
    public UILabel LevelTxt;
    public UILabel StarTxt;
    public UISprite StarImg;
    public UISprite QualityImg;
    public GameObject StarObj, ChoosedObj, ShadowObj, DeadObj, InvalidObj;
    public UILabel TxtName;
    public UILabel txtHire;
    public Hero HeroData;
    HeroSource HeroSourceData;
    void Awake()
    {
        if (BottomImg != null)
        {
            BottomImg.color = Color.white;
        }
        Transform qualityTrans = transform.FindChild("Quality");
        if (qualityTrans != null)
        {
            qualityTrans.gameObject.SetActive(false);
        }
    }

    public void SetData(Hero_UI heroUI)
    {
        // The shadow is hidden first and only turned back on by the UnGetList and Wiki checks, so
        // a reused cell does not keep a stale shadow.
        NGUITools.SetActive(ShadowObj, false);
        HeroData = heroUI.Hero;
        HeroSourceData = heroUI.HeroSource;
        // A missing Mob passes an empty icon name.
        HeroUIHelper.SetMobIcon(Icon, heroUI.Mob == null ? string.Empty : heroUI.Mob.Icon, string.Empty);
        if (TxtName != null)
        {
            TxtName.text = heroUI.Data.Name;
        }
        BasicRoleSource bss = heroUI.HeroSource.BasicRole;
        UIHelper.SetIcon(TypeImg, bss != null ? bss.Icon : string.Empty, "HT_1");

        if (heroUI.UIType == HeroUIType.Normal
            || heroUI.UIType == HeroUIType.ItemUse)
        {
            Icon.color = Color.white;
            if (LevelTxt != null)
            {
                LevelTxt.alpha = 1;
                LevelTxt.text = heroUI.Level.ToString();
            }
            if (StarObj != null)
            {
                NGUITools.SetActive(StarObj, true);
                int num = heroUI.StarLevel;
                for (int i = 0, icount = StarObj.transform.childCount; i < icount; i++)
                {
                    // Star children are enabled by index. For example, StarLevel 2 with five
                    // children shows children 0 and 1.
                    NGUITools.SetActive(StarObj.transform.GetChild(i).gameObject, i < num);
                }
                // Unity can only start coroutines on an active, enabled behaviour. When the cell
                // is inactive, OnEnable runs the relayout once it is enabled.
                if (isActiveAndEnabled)
                {
                    StartCoroutine(yieldToRepositionStar());
                }
            }
            if (StarTxt != null)
            {
                StarTxt.text = heroUI.StarLevel.ToString();
            }
        }
        else if (heroUI.UIType == HeroUIType.UnGetList
                || heroUI.UIType == HeroUIType.GainHero
                || heroUI.UIType == HeroUIType.Wiki)
        {
            Icon.color = Color.white;
            if (heroUI.UIType == HeroUIType.UnGetList)
            {
                // Checks against the player's cached item list. A hero that cannot be joined gets
                // a black icon and a shadow.
                bool canJoin = HeroHelper.IsHeroFragmentOk(heroUI.HeroSource, LocalCache.Gamer.ItemList);
                Icon.color = canJoin ? Color.white : Color.black;
                NGUITools.SetActive(ShadowObj, !canJoin);
            }
            else if (heroUI.UIType == HeroUIType.Wiki)
            {
                // Either an owned wiki entry or a free one counts as available.
                bool hasWiki = WikiHelper.HasWiki(LocalCache.Gamer, heroUI.HeroID) || WikiHelper.IsFreeWiki(LocalCache.Gamer, heroUI.HeroID);
                Icon.color = hasWiki ? Color.white : Color.black;
                NGUITools.SetActive(ShadowObj, !hasWiki);
            }

            if (LevelTxt != null)
            {
                // The level is hidden through alpha, as ShowLevel does, rather than by
                // deactivating the label.
                LevelTxt.alpha = 0;
            }
            if (StarObj != null)
            {
                NGUITools.SetActive(StarObj, true);
                // Shows the source's initial star level, or zero stars when there is no source
                // data.
                int num = HeroSourceData == null ? 0 : HeroSourceData.InitialStarLevel;
                for (int i = 0, icount = StarObj.transform.childCount; i < icount; i++)
                {
                    NGUITools.SetActive(StarObj.transform.GetChild(i).gameObject, i < num);
                }
                if (isActiveAndEnabled)
                {
                    StartCoroutine(yieldToRepositionStar());
                }
            }
            if (StarTxt != null)
            {
                // StarTxt still shows heroUI.StarLevel in this branch, while the star row above
                // uses the initial star level.
                StarTxt.text = heroUI.StarLevel.ToString();
            }
        }

    }

    void OnEnable()
    {
        StartCoroutine(yieldToRepositionStar());
    }

    IEnumerator yieldToRepositionStar()
    {
        // Waits one frame so the star children's active changes are in place before the table
        // repositions.
        yield return 0;
        if (StarObj != null)
        {
            UnityHelper.RepositionUITable(StarObj);
        }
    }

    /// <summary>
    /// 英雄头像被选中
    /// </summary>
    public bool IsSelected
    {
        set
        {
            if (ChoosedObj != null)
            {
                NGUITools.SetActive(ChoosedObj, value);
            }
        }
    }
    /// <summary>
    /// 英雄头像死亡
    /// </summary>
    public bool IsDead
    {
        set
        {
            if (DeadObj != null)
            {
                NGUITools.SetActive(DeadObj, value);
            }
        }
    }

    public bool IsInvalid
    {
        set
        {
            if (InvalidObj != null)
            {
                NGUITools.SetActive(InvalidObj, value);
            }
        }
    }
    /// <summary>
    /// 修正英雄的等级
    /// </summary>
    /// <param name="level"></param>
    public void SetLevel(int level)
    {
        if (LevelTxt != null)
        {
            LevelTxt.text = level.ToString();
        }
    }

    public void ShowLevel(bool isshow)
    {
        if (LevelTxt != null)
        {
            if (isshow)
            {
                LevelTxt.alpha = 1;
            }
            else
            {
                LevelTxt.alpha = 0;
            }
        }
    }

    public void Reset()
    {
        // Clears the icon and level text and hides the stars. The overlays and the shadow keep
        // their current state.
        HeroUIHelper.SetMobIcon(Icon, string.Empty, string.Empty);
        LevelTxt.text = string.Empty;
        if (StarObj != null)
        {
            NGUITools.SetActive(StarObj, false);
        }
    }

    public int HeroID
    {
        get
        {
            // Returns 0 when no hero has been set.
            return HeroData == null ? 0 : HeroData.HeroID;
        }
    }

    public bool IsHired
    {
        set
        {
            if (txtHire != null)
            {
                // IsHired and IsCaptain share txtHire, so whichever setter ran last decides its
                // text. A false value hides the label by scaling it to zero.
                txtHire.text = "[" + TranslationHelper.Translate("Msg_GY") + "]";
                txtHire.transform.localScale = !value ? Vector3.zero : Vector3.one;
                txtHire.alpha = 1;
            }
        }
    }

    public bool IsCaptain
    {
        set
        {
            if (txtHire != null)
            {
                txtHire.text = "[" + TranslationHelper.Translate("Msg_DC") + "]";
                txtHire.transform.localScale = !value ? Vector3.zero : Vector3.one;
                txtHire.alpha = 1;
            }
        }
    }
}
