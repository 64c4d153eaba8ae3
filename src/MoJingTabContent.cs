/*
 * Shows a hero's MoJing tab: the equipped slots, the combined attribute list and the suit bonus
 * lines, for either the normal or the PvP configuration. RenewData fills all three parts, and it
 * must run once before the handlers, because curHero starts as null. Tab changes, slot presses and
 * clicks lead to tips, the manager window, the lazily created detail panel or a server request to
 * switch PvP MoJing on or off. In Start the class binds to ClientNotifier, and OnDestroy unbinds
 * it. While bound, the Observer methods re-render the tab when the hero's MoJing, bag, suits or
 * config change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class MoJingTabContent : MonoBehaviour 
{
    public List<MojingItem> listMojingItems;
    public List<GameObject> listEmptyItem;
    public UITable gridAttOuter;
    public UITable tableSuit;

    public ButtonBase btnManage;
    public List<TabButtonBase> listSetTab;
    public ButtonBase tabPvpSet;
    public UISprite spPvpChecked;
    public UILabel txtSuitOuter;
    public List<UILabel> listSuitItem;
    public UILabel txtNone;
    public UISprite spEntrance;
    public UILabel txtEditor;

    [HideInInspector]
    public HeroDetailContent ContentDetail;

    /// <summary>
    /// This is the configuration shown at present. renewMojingData and renewMojingSuit read it for
    /// the PvP checks, even when RenewData is given a different type.
    /// </summary>
    MoJingConfigType _curConfigType;

    MoJingDetailContent _detailContent;
    MoJingSetChoosePanel _setPvPMoJingConfirmPanel;

    List<AttributeLabel> listAttLabel = new List<AttributeLabel>();

    Hero curHero;

    /// <summary>
    /// These attribute type ids are cast to AttributeType. renewAllMojingAtt adds a label for each
    /// of them in this order when the MoJing attributes lack that type.
    /// </summary>
    List<int> defaultAttTypes = new List<int> 
    { 
        2,
        14,
        12,
        11,
        13,
        54,
        56,
        59,
        30,
        62,
        100,
        400,
        66,
        50,
        52,
    };

    /// <summary>
    /// Each slot reports presses to the tooltip handler and clicks to the open handler. The manage
    /// button, the entrance sprite and the editor label all open the manager window.
    /// </summary>
    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);

        UIEventListener.Get(btnManage.gameObject).onClick = this.onManagerClick;
        UIEventListener.Get(spEntrance.gameObject).onClick = onManagerClick;
        UIEventListener.Get(txtEditor.gameObject).onClick = onManagerClick;

        for (int i = listMojingItems.Count, j = 0; j < i; j++)
        {
            MojingItem temp = listMojingItems.Get(j);
            temp.OnPressAction = this.onMoJingItemToolTip;
            temp.OnClickAction = this.onMoJingItemClick;
        }

        listEmptyItem.ForEach(t =>
        {
            UIEventListener.Get(t).onClick = this.onEmptyItemClick;
        });

        UIEventListener.Get(tabPvpSet.gameObject).onClick = this.OnPVPTabChange;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// The first tab is checked even when no hero is set. The method then resets the view to the
    /// normal config, but it refreshes only the slot items. The attribute and suit sections keep
    /// their previous contents.
    /// </summary>
    public void RenewTabs()
    {
        listSetTab.Get(0).Checked = true;

        if (curHero == null)
        {
            return;
        }

        _curConfigType = MoJingConfigType.Normal;

        List<MoJing> list = curHero.GetMoJingList(_curConfigType);

        renewMojingData(list);
    }

    /// <summary>
    /// The lists come from type, but the gray and PvP checks downstream use _curConfigType. Callers
    /// change both together: the tab handler sets _curConfigType first, and the observers pass it
    /// in.
    /// </summary>
    public void RenewData(Hero hero, MoJingConfigType type = MoJingConfigType.Normal)
    {
        curHero = hero;

        List<MoJing> list = curHero.GetMoJingList(type);
        List<MoJingSuit> listSuit = curHero.GetMoJingSuitList(type);

        renewMojingData(list);
        renewAllMojingAtt(list, listSuit);
        renewMojingSuit(listSuit);

        tableSuit.Reposition();
    }

    void renewMojingData(List<MoJing> mojingList)
    {
        // Each slot shows the first MoJing whose Data.Type matches the slot's Type. When no MoJing
        // matches, null is passed and the slot shows as empty.
        int i = 0, j = listMojingItems.Count;

        for (; i < j; i++)
        {
            MojingItem item = listMojingItems.Get(i);
            MoJing data = mojingList.Find(t => { return t.Data.Type == item.Type; });

            item.SetData(data, true);
            item.SetBorder(item.Type);

            // In the PvP config, while the hero's PvP MoJing is not in effect, slots are grayed,
            // and the editor label replaces the entrance sprite.
            if (_curConfigType == MoJingConfigType.PvP && !curHero.IsHeroPvPMoJingEffect())
            {
                item.SetGray(true);
            }
            else
            {
                item.SetGray(false);
            }
        }

        if (_curConfigType == MoJingConfigType.PvP && !curHero.IsHeroPvPMoJingEffect())
        {
            UnityHelper.SetGOActive(txtEditor, true);
            UnityHelper.SetGOActive(spEntrance, false);
        }
        else
        {
            UnityHelper.SetGOActive(txtEditor, false);
            UnityHelper.SetGOActive(spEntrance, true);
        }
    }

    /// <summary>
    /// The per-MoJing attributes are merged with the suit bonuses that are not abilities. Ability
    /// suits appear only as text in renewMojingSuit.
    /// </summary>
    void renewAllMojingAtt(List<MoJing> mojingList, List<MoJingSuit> listMojingSuit)
    {
        // 魔晶
        List<AttributeValue> listAttValue = HeroUIHelper.GetMoJingAttList(mojingList, true);
        List<MoJingSuit_UI> listMIUI = listMojingSuit.ToSuiUIList();

        foreach (var item in listMIUI)
        {
            if (item.IsAbiltiy)
            {
                continue;
            }
            else
            {
                AttributeHelper.Combine(listAttValue, new AttributeValue { Type = item.Type, Value = item.Value, PercentageValue = item.PercentageValue });
            }
        }

        // Labels are laid out by a running index: first every merged attribute in list order, then
        // each default type the merge lacks. For example, take 4 merged attributes that include
        // types 2 and 14. They fill labels 0 to 3, and the other 13 defaults fill labels 4 to 16,
        // so cnt ends at 17.
        int cnt = 0;
        for (int j = 0, len = listAttValue.Count; j < len; j++)
        {
            var t = listAttValue.Get(j);
            AttributeLabel label = _getLabel(cnt);
            UnityHelper.SetGOActive(label, true);
            label.SetData(t);

            cnt++;
        }

        for (int j = 0, len = defaultAttTypes.Count; j < len; j++)
        {
            int type = defaultAttTypes.Get(j);

            AttributeValue t = listAttValue.Find(q => { return (int)q.Type == type; });

            if (t != null)
            {
                continue;
            }

            AttributeLabel label = _getLabel(cnt);
            UnityHelper.SetGOActive(label, true);
            label.SetData((AttributeType)type);

            cnt++;
        }

        // Cached labels from index cnt upward are left over from a longer earlier render, so they
        // are hidden.
        for (int j = cnt, len = listAttLabel.Count; j < len; j++)
        {
            UnityHelper.SetGOActive(listAttLabel[j], false);
        }

        gridAttOuter.Reposition();
    }

    /// <summary>
    /// The header text and the suit lines depend on state. While PvP is selected but not in effect,
    /// a notice replaces every line. With no suits, another notice is shown. Otherwise the header
    /// is cleared and each line label gets one suit.
    /// </summary>
    void renewMojingSuit(List<MoJingSuit> listMojingSuit)
    {
        if (_curConfigType == MoJingConfigType.PvP && !curHero.IsHeroPvPMoJingEffect())
        {
            UIHelper.SetTransText(txtSuitOuter, "Msg_WQYGYPVPSZ");
            listSuitItem.ForEach(t =>
            {
                UnityHelper.SetGOActive(t, false);
            });

            UnityHelper.SetGOActive(txtNone, false);
            return;
        }

        UIHelper.SetTransText(txtSuitOuter, "Msg_YQYGYPVPSZ");

        List<MoJingSuit_UI> listMSUI = listMojingSuit.ToSuiUIList();

        if (listMSUI.Count == 0)
        {
            UIHelper.SetTransText(txtSuitOuter, "Msg_SWJHRHTZ");
            listSuitItem.ForEach(t =>
            {
                UnityHelper.SetGOActive(t, false);
            });

            UnityHelper.SetGOActive(txtNone, false);

            return;
        }
        else
        {
            txtSuitOuter.text = String.Empty;
            UnityHelper.SetGOActive(txtNone, false);
        }

        // Only as many suits as there are line labels are shown. When Get yields null for index i,
        // that label is hidden.
        for (int i = 0, j = listSuitItem.Count; i < j; i++)
        {
            UILabel item = listSuitItem.Get(i);
            MoJingSuit_UI suit = listMSUI.Get(i);

            UnityHelper.SetGOActive(item, suit != null);

            if (suit == null)
            {
                continue;
            }

            string txtValue = String.Empty;

            if (suit.IsAbiltiy)
            {
                // This picks the last ability in list order whose RequireMoJingNumber is at most
                // the suit level and whose rarity matches. Given requirements 2, 4 and 6 at level
                // 5, it takes the entry that needs 4.
                var ability = suit.Data.RankAbilityList.LastOrDefault(ra => { return ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity; });

                if (ability == null)
                {
                    // A missing ability hides only this line.
                    UnityHelper.SetGOActive(item, false);
                    continue;
                }

                // This gives the suit name, then the level, then the translated separator, a
                // full-width colon and the ability description.
                txtValue = string.Format("{2}{0}"+TranslationHelper.Translate("Msg_JT")+"：{1}", suit.Level, ability.Data.Description.GetAbilityDescription(ability.AbilityLevel, false), suit.Data.Name);
            }
            else
            {
                string valueStr = String.Empty;

                // A flat Value has priority over PercentageValue. When both are 0, the line shows
                // only the name, the level and the attribute type.
                if (suit.Value != 0)
                {
                    valueStr = UIHelper.GetAttributeValue(suit.Type, suit.Value);
                }
                else if (suit.PercentageValue != 0)
                {
                    valueStr = suit.PercentageValue + "%";
                }

                txtValue = string.Format("{3}{0}"+TranslationHelper.Translate("Msg_JT")+"：{1}{2}", suit.Level, TranslationHelper.Translate(suit.Type.EnumToString()), valueStr, suit.Data.Name);
            }

                item.text = txtValue;
        }
    }

    #region Entity Handlers

    /// <summary>
    /// Pressing a slot that holds a MoJing shows its tip for the current config, and releasing
    /// hides the tip again.
    /// </summary>
    void onMoJingItemToolTip(MojingItem item, bool isPress)
    {
        if (isPress)
        {
            if (item != null && item.mMojing != null)
            {
                Tip.ShowMoJingTip(item.mMojing, curHero, item.gameObject, TipPosition.Crosswise, true, _curConfigType);
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    void onMoJingItemClick(MojingItem item)
    {
        if (item == null)
        {
            return;
        }

        // An empty slot opens the manager window with type 0. A filled slot opens the detail
        // panel, which is created on first use.
        if (item.mMojing == null)
        {
            WindowManager.OpenWindow(WindowType.MoJingManager, false, curHero, 0, _curConfigType, ContentDetail.GetHeroList);
        }
        else
        {
            UnityHelper.SetGOActive(DetailContent, true);

            DetailContent.RenewData(curHero, _curConfigType, item.mMojing);
        }
    }

    void onEmptyItemClick(GameObject go)
    {
        MoJingEmptyItem item = go.GetComponent<MoJingEmptyItem>();
        // The type comes from the MoJingEmptyItem on the clicked object. If that component is
        // missing, 0 is used, the same as for the manage button.
        int type = item == null ? 0 : item.Type.ToInt();

        WindowManager.OpenWindow(WindowType.MoJingManager, false, curHero, type, _curConfigType, ContentDetail.GetHeroList);
    }

    void onManagerClick(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.MoJingManager, false, curHero, 0, _curConfigType, ContentDetail.GetHeroList);
    }

    void onSuitItemClick(GameObject go)
    {
        MoJingSuitItem item = go.GetComponent<MoJingSuitItem>();
        if (item == null || item.suitData == null)
        {
            return;
        }

        MoJingConfigType curType = _curConfigType;

        Tip.ShowMoJingSuitTip(item.suitData, curHero, go, TipPosition.Crosswise, false, curType);
    }

    void onSuitGroupClick(GameObject go)
    {
        // Any config that is not PvP uses the PvE suit list. Only the first suit's tip is shown.
        List<MoJingSuit_UI> list = _curConfigType != MoJingConfigType.PvP ? HeroUIHelper.ToSuiUIList(curHero.MoJingSuitList_PvE) : HeroUIHelper.ToSuiUIList(curHero.MoJingSuitList_PvP);

        if (list.Count > 0)
        {
            MoJingConfigType curType = _curConfigType;

            Tip.ShowMoJingSuitTip(list.Get(0), curHero, go, TipPosition.Crosswise, false, curType);
        }
    }

    #endregion

    #region OnValueChange

    /// <summary>
    /// Only a tab that has become checked is acted on. Its Value is read as the config type and
    /// stored before RenewData, so that the PvP checks see the new type. For PvP, the check mark's
    /// alpha shows whether that config is in effect.
    /// </summary>
    public void OnMoJingConfigTabChange(TabButtonBase tab)
    {
        if (curHero == null)
        {
            return;
        }

        if (!tab.Checked)
        {
            return;
        }

        MoJingConfigType configType = (MoJingConfigType)tab.Value;

        _curConfigType = configType;

        RenewData(curHero, configType);

        if (configType == MoJingConfigType.PvP)
        {
            MoJingConfig config = curHero.MoJingConfigList.Find(c => { return c.Type == configType; });

            bool active = config != null && config.IsEffect;

            this.spPvpChecked.alpha = active ? 1 : 0;
        }
    }

    /// <summary>
    /// The request asks for the inverse of the current IsEffect. When GetConfirm returns true, it
    /// is sent at once. Otherwise the confirm panel is opened with the same inverted value. The
    /// local config is not changed here. OnMoJingConfigRenew applies the result.
    /// </summary>
    public void OnPVPTabChange(GameObject go)
    {
        if (curHero == null)
        {
            return;
        }

        MoJingConfig config = curHero.MoJingConfigList.Find(c => { return c.Type == MoJingConfigType.PvP; });

        if (config != null)
        {
            if (OperateConfirmHelper.GetConfirm(OperateConfirmType.SetMoJingAffect))
            {
                ClientHelper.SendRequest(this, GameRequestType.SetMoJingConfigAffect, curHero.HeroID, !config.IsEffect);
            }
            else
            {
                UnityHelper.SetGOActive(SetPVPMoJingConfirmPanel, true);
                SetPVPMoJingConfirmPanel.RenewData(curHero, !config.IsEffect);
            }
        }
    }

    #endregion

    #region Observer

    /// <summary>
    /// Only a change for the displayed hero re-renders the tab. An open detail panel is closed
    /// whichever hero changed.
    /// </summary>
    [Observer(GameLogType.MoJingHeroChange)]
    public void OnMoJingHeroChange(GameEvent evt)
    {
        int heroID = evt.GetInt(0);

        if (curHero != null && curHero.HeroID == heroID)
        {
            RenewData(curHero, _curConfigType);
        }

        if (_detailContent != null && _detailContent.isActiveAndEnabled)
        {
            _detailContent.Close(null);
        }
    }

    [Observer(GameLogType.MoJingBagChange)]
    public void OnMoJingBagChange(GameEvent evt)
    {
        if (curHero == null)
        {
            return;
        }

        RenewData(curHero, _curConfigType);
    }

    /// <summary>
    /// The refresh uses the tab's current config type, not the one carried by the event. The detail
    /// panel is refreshed whenever it exists.
    /// </summary>
    [Observer(GameLogType.HeroMoJingSuitRenew)]
    public void OnMoJingSuitRenew(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        MoJingConfigType configType = evt.GetObj<MoJingConfigType>(1);

        if (curHero != null && curHero.HeroID == heroID)
        {
            RenewData(curHero, _curConfigType);
        }

        if (_detailContent != null)
        {
            _detailContent.RenewData();
        }
    }

    [Observer(GameLogType.MoJingRenew)]
    public void OnMoJingRenew(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        MoJing mojing = evt.GetObj<MoJing>(1);
        MoJingConfigType configType = evt.GetObj<MoJingConfigType>(2);

        if (curHero != null && curHero.HeroID == heroID)
        {
            RenewData(curHero, _curConfigType);
        }

        if (_detailContent != null)
        {
            _detailContent.RenewData(curHero, _curConfigType);
        }
    }

    [Observer(GameLogType.MoJingBuyBag)]
    public void OnBuyMoJingBag(GameEvent evt)
    {
    }

    /// <summary>
    /// The server result is written into the hero's local config before RenewData. This lets the
    /// gray state and the suit notice follow the new value.
    /// </summary>
    [Observer(GameLogType.MoJingConfigRenew)]
    public void OnMoJingConfigRenew(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        MoJingConfigType type = evt.GetObj<MoJingConfigType>(1);
        bool isAffect = evt.GetBool(2);

        if (curHero != null && curHero.HeroID == heroID)
        {
            MoJingConfig config = curHero.MoJingConfigList.Find(c => { return c.Type == type; });

            if (config != null)
            {
                config.IsEffect = isAffect;

                this.spPvpChecked.alpha = isAffect ? 1 : 0;

                RenewData(curHero, _curConfigType);
            }
        }
    }

    /// <summary>
    /// The label at this index is created or taken from listAttLabel, under the attribute table.
    /// </summary>
    AttributeLabel _getLabel(int index)
    {
        AttributeLabel item = UnityHelper.CreateComponent<AttributeLabel>(listAttLabel, index,
            "UI/Components/Hero/MoJing/MoJingAttrLabel", gridAttOuter.transform);

        return item;
    }
    #endregion

    /// <summary>
    /// This property always returns false.
    /// </summary>
    public bool IsManageDisplay 
    {
        get 
        {
            return false;
        }
    }

    /// <summary>
    /// The panel is created on first access under ContentDetail and starts inactive, so callers
    /// activate it themselves. ContentDetail must therefore be assigned before the first slot
    /// click.
    /// </summary>
    public MoJingDetailContent DetailContent
    {
        get
        {
            if (_detailContent == null)
            {
                _detailContent =
                    UnityHelper.CreateContent<MoJingDetailContent>(this, "UI/Components/Hero/MoJing/MoJingDetailContent", ContentDetail.transform);
                UnityHelper.SetGOActive(_detailContent, false);
            }

            return _detailContent;
        }
    }


    /// <summary>
    /// The panel is also created on first access under ContentDetail. Unlike the detail panel, it
    /// is not deactivated after creation.
    /// </summary>
    public MoJingSetChoosePanel SetPVPMoJingConfirmPanel
    {
        get
        {
            if (_setPvPMoJingConfirmPanel == null)
            {
                _setPvPMoJingConfirmPanel =
                    UnityHelper.CreateContent<MoJingSetChoosePanel>(this, "UI/Components/Hero/MoJing/MoJingSetChoosePanel", ContentDetail.transform);
            }

            return _setPvPMoJingConfirmPanel;
        }
    }
}
