/*
 * Panel for guild donations, with a title and a fixed list of donation items. It listens for
 * donate events only while enabled, and redraws each item's status when one arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class GuildDonateContent : EffectAnimator
{
    public UILabel txtTitle;
    public List<GuildDonateItem> ListDonateItem;

    /// <summary>
    /// Static, so other code can tell whether an instance currently exists without holding a
    /// reference to it; it is true from Awake until OnDestroy.
    /// </summary>
    public static bool HasCreate = false;
    protected override void Awake()
    {
        base.Awake();
        HasCreate = true;
    }
    void OnDestroy()
    {
        HasCreate = false;
    }
    void Start()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_GHGXn");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
    }

    #region Public Method
    public void Show()
    {
        // Only activates the panel; the items refresh their status through RenewData or the donate
        // event.
        if (!isActiveAndEnabled)
        {
            NGUITools.SetActive(gameObject, true);
        }
    }
    public void RenewData()
    {
        for (int i = 0; i < ListDonateItem.Count; i++)
        {
            ListDonateItem.Get(i).RenewStatus();
        }
    }

    #endregion

    #region Observer

    [global::Observer(GameLogType.GuildGamerDonate)]
    public void OnGuildDonateNotify(GameEvent evt)
    {
        RenewData();
    }

    #endregion Observer
}
