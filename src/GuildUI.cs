/*
 * Holds guild UI hooks. The static Content and _instance properties store their values in
 * CacheManager, so they outlive any GuildUI object, and Instance creates a GuildUI on first use.
 * ShowBadgeCtx records a parent transform and then shows the badge picker with the selection
 * callback. BadgeContent builds that picker from its asset path under the parent, or moves the
 * existing picker there with unit scale and zero local position.
 */
using System;
using System.Collections;using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

public class GuildUI
{
    public static GuildContent Content
    {
        get
        {
            return CacheManager.GuildUI_Content;
        }
        set
        {
            CacheManager.GuildUI_Content = value;
        }
    }
    private Transform myContentTrans;
    private GuildBadgeContent _badgeContent;
    public static GuildUI _instance
    {
        get
        {
            return CacheManager.GuildUI__instance;
        }
        set
        {
            CacheManager.GuildUI__instance = value;
        }
    }
    public static GuildUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GuildUI();
            }
            return _instance;
        }
    }

    public void ShowBadgeCtx(Action<int> choseAction, Transform outer)
    {
        // Must be set before BadgeContent is read, because that getter parents the picker to this
        // transform.
        myContentTrans = outer;
        UnityHelper.SetGOActive(this.BadgeContent, true);
        this.BadgeContent.Show(choseAction);
    }
    public GuildBadgeContent BadgeContent
    {
        get
        {
            if (_badgeContent == null)
            {
                _badgeContent = UnityHelper.CreateContent<GuildBadgeContent>(AssetBundleLoader.getInstance(), "UI/Components/Guild/GuildBadgeContent", myContentTrans);
            }
            else
            {
                _badgeContent.transform.parent = myContentTrans;
                _badgeContent.transform.localScale = Vector3.one;
                _badgeContent.transform.localPosition = Vector3.zero;
            }
            return _badgeContent;
        }
    }
}
