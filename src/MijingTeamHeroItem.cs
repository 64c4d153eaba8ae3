/*
 * Shows one hero inside a team card. SetData stores the HP state and hero, refreshes the icon, HP
 * bar and dead marker, and clears the selection. SetSeleted marks the hero with its pick order. A
 * click reports the HeroID through OnHeroClickEvent. IsCaptain switches the BoxCollider, so a
 * non-captain card's heroes receive no clicks.
 */
using System;
using UnityEngine;
using Destiny.Game;

public class MijingTeamHeroItem : MonoBehaviour
{
    public HeroContentItem heroItem;
    public Transform transSelect;
    public UILabel TxtIndex;
    public GameObject GoDead;
    public ProgressBar PBBlood;
    public Hero heroData;        //其中ID，level，star，quality已经信息全的
    private HPHero hero;

    public Action<int> OnHeroClickEvent;

    private bool _selected = false;
    private bool _isCaptain = false;

    private BoxCollider _collider;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnHeroClick;
    }

    /// <summary>
    /// 设置对象数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj, HPHero pHero)
    {
        this.hero = pHero;
        heroData = (Hero)obj;
        RefreshDisplay();
        Selected = false;
    }

    /// <summary>
    /// 刷新英雄状态显示
    /// </summary>
    private void RefreshDisplay()
    {
        // Without hero data nothing visual is refreshed.
        if (heroData == null)
        {
            return;
        }
        this.heroItem.SetData(heroData.ToUIData() as Hero_UI);


        // An HPRatio of 0 or below shows the dead marker.
        if (hero.HPRatio <= 0)
        {
            GoDead.SetActive(true);
        }
        else
        {
            if (GoDead.activeSelf)
            {
                GoDead.SetActive(false);
            }
        }
        PBBlood.SetValue((float)hero.HPRatio);
    }

    /// <summary>
    /// 英雄被选中
    /// </summary>
    /// <param name="index"></param>
    public void SetSeleted(int index)
    {
        Selected = true;
        // index is 0-based and shown one higher, so the first pick reads as 1.
        TxtIndex.text = string.Format("["+TranslationHelper.Translate("Msg_xZ") + "{0}", index + 1);
    }

    private void OnHeroClick(GameObject go)
    {
        // Clicks are ignored when there is no subscriber or no hero data.
        if (OnHeroClickEvent != null && heroData != null)
        {
            OnHeroClickEvent(heroData.HeroID);
        }
    }
    //选中状态
    public bool Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            NGUITools.SetActive(transSelect.gameObject, _selected);
        }
    }

    public bool IsCaptain
    {
        set
        {
            _isCaptain = value;
            // The collider is fetched lazily the first time the property is set.
            if (_collider == null)
            {
                _collider = GetComponent<BoxCollider>();
            }
            _collider.enabled = value;
        }
    }

    public int HeroID
    {
        // Returns 0 when the slot is empty, so MijingTeamItem.SetHeroIndex only matches a hero ID
        // of 0.
        get { return heroData == null ? 0 : heroData.HeroID; }
    }
}
