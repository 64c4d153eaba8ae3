using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon of a crystal suit, lit when the hero's setup wears a crystal of the suit in the
/// position (0: any); unlit icons hide unless all are shown. A click hands the suit to
/// OnClickAction.
/// </summary>
public class MoJingSuitIconItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UILabel txtName;

    public Action<MoJingSuitSource> OnClickAction;

    private MoJingSuitSource _data;

    public int SuitID { get { return _data == null ? 0 : _data.MoJingSuitID; } }

    public bool IsHide { get; private set; }

    public void SetData(object obj)
    {
        _data = (MoJingSuitSource)obj;
        spIcon.spriteName = _data.Icon;
        if (txtName != null) txtName.text = _data.Name;
    }

    public void RenewData(int heroID, int position, MoJingConfigType configType, bool showAll = false)
    {
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        List<MoJing> list = hero == null ? new List<MoJing>() : hero.GetMoJingList(configType);
        bool isActive = list.Has(m => m.Data != null && LocalCache.HeroMoJingSuitTable.Get(m.Data.RootID) == SuitID && (position == 0 || (int)m.Data.Type == position));
        spIcon.color = isActive ? Color.white : Color.gray;
        IsHide = !showAll && !isActive;
        NGUITools.SetActive(gameObject, !IsHide);
    }

    public void Reset()
    {
        IsHide = false;
        spIcon.color = Color.white;
    }

    void OnClick()
    {
        if (OnClickAction != null) OnClickAction(_data);
    }
}
