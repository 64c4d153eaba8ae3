/*
 * Shows and hides tooltip panels in an NGUI interface, using one shared TipPanel stored in
 * CacheManager and created on first use. Each Show* helper builds a fresh content object from a
 * cached prefab, fills it with game data and passes it on through ShowContent. ShowContent
 * activates the shared panel and leaves placement to the panel's ShowContentTip. ShowSpecial
 * instead places the panel itself through _show, which either follows the touch point or anchors
 * the panel's Container widget to the target object. Hide only deactivates the shared panel.
 */
using System.Collections.Generic;

using UnityEngine;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 这个类只用于管理tip的显示与隐藏
/// 所有关于tip的样式与数据逻辑，都统一放在tippanel中处理
/// </summary>
public static class Tip
{
    /// <summary>
    /// The shared panel is stored in CacheManager rather than in a field of this class, so every
    /// method here reads and writes the same instance through that cache. It stays null until
    /// getTipPanel creates it, which is why Hide and _show check it first.
    /// </summary>
    private static TipPanel _tip
    {
        get { return CacheManager.Tip__tip; }
        set { CacheManager.Tip__tip = value; }
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="content">内容</param>
    /// <param name="go">目标</param>
    /// <param name="pos">方向</param>
    /// <param name="offset">偏移值（默认将centerrect放在目标Go的正右方）</param>
    public static void ShowContent(GameObject content, GameObject go, TipPosition pos, RectOffset offset = null, bool isToolTip = false)
    {
        // This lazily creates and parents the shared panel on first use, then activates it before
        // the content is handed over.
        TipPanel tip = Tip.getTipPanel();
        NGUITools.SetActive(tip.gameObject, true);
        tip.ShowContentTip(content, go, pos, offset, isToolTip);
    }

    public static void Show(string content, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        var tip = _NormalTip;
        tip.SetText(content);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowSpecial(GameObject tipObj, GameObject go, TipPosition pos, RectOffset offset = null, bool isToolTip = false)
    {
        // ShowSpecial differs from ShowContent in that it positions the panel here through _show
        // after the panel takes the object, instead of passing the target and offset on to the
        // panel.
        TipPanel tip = Tip.getTipPanel();
        NGUITools.SetActive(tip.gameObject, true);
        tip.ShowSpeicalTip(tipObj, isToolTip);
        Tip._show(go, pos, offset);
    }

    public static void Hide()
    {
        // Nothing has been shown yet if the shared panel was never created, so there is nothing to
        // hide.
        if (_tip == null)
        {
            return;
        }
        // Only the shared panel is deactivated here; the content objects built by the getters
        // below are not destroyed.
        NGUITools.SetActive(_tip.gameObject, false);
    }

    /// <summary>
    /// Each of these getters instantiates a new copy of a cached prefab on every access and returns
    /// one component from it, so read a getter once per tip. If the cached asset is not a
    /// GameObject, the "as" cast yields null and GetComponent then throws.
    /// </summary>
    public static Tip1 Tip1
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_1")) as GameObject;
            return obj.GetComponent<Tip1>();
        }
    }

    public static Tip2 Tip2
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_2")) as GameObject;
            return obj.GetComponent<Tip2>();
        }
    }

    public static Tip3 Tip3
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_3")) as GameObject;
            return obj.GetComponent<Tip3>();
        }
    }

    public static Tip4 Tip4
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_4")) as GameObject;
            return obj.GetComponent<Tip4>();
        }
    }

    public static Tip5 Tip5
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_5")) as GameObject;
            return obj.GetComponent<Tip5>();
        }
    }

    public static GodStoneTipPanel StoneTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/GodStoneTipPanel")) as GameObject;
            return obj.GetComponent<GodStoneTipPanel>();
        }
    }

    public static EnemyTipPanel EnemyTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/EnemyTipPanel")) as GameObject;
            return obj.GetComponent<EnemyTipPanel>();
        }
    }

    public static BuffTipPanel BuffTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/BuffTipPanel")) as GameObject;
            return obj.GetComponent<BuffTipPanel>();
        }
    }

    public static GodSkillTipPanel GodSkillTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/GodSkillTipPanel")) as GameObject;
            return obj.GetComponent<GodSkillTipPanel>();
        }
    }

    /// <summary>
    /// MoJingTip and MoJingNewTip return the same component type but build it from two different
    /// prefabs.
    /// </summary>
    public static TipPanel_MoJing MoJingTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/MoJingTipPanel")) as GameObject;
            return obj.GetComponent<TipPanel_MoJing>();
        }
    }

    public static TipPanel_Equip EquipTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_Equip")) as GameObject;
            return obj.GetComponent<TipPanel_Equip>();
        }
    }

    public static NormalTip _NormalTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/NormalTip")) as GameObject;
            return obj.GetComponent<NormalTip>();
        }
    }

    public static TipPanel_Common CommonTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_Common")) as GameObject;
            return obj.GetComponent<TipPanel_Common>();
        }
    }

    public static TipPanel_StarUp StarupTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_StarUp")) as GameObject;
            return obj.GetComponent<TipPanel_StarUp>();
        }
    }

    public static TipPanel_MoJing MoJingNewTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_MoJing")) as GameObject;
            return obj.GetComponent<TipPanel_MoJing>();
        }
    }

    public static TipPanel_Suit SuitNewTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_Suit")) as GameObject;
            return obj.GetComponent<TipPanel_Suit>();
        }
    }

    public static TipPanel_Energy EnergyTip
    {
        get
        {
            GameObject obj = UnityEngine.Object.Instantiate(CacheManager.GetCache("UI/Components/Tip/TipPanel_Energy")) as GameObject;
            return obj.GetComponent<TipPanel_Energy>();
        }
    }

    /// <summary>
    /// A null item or null item data shows nothing, and whatever tip is already up stays as it is.
    /// </summary>
    public static void ShowItemTip(Item item, GameObject go, TipPosition pos = TipPosition.Crosswise, bool isToolTip = false)
    {
        if (item == null || item.Data == null)
        {
            return;
        }
        // The tip's content is chosen by item type: equipment uses the equip panel, stones use
        // Tip2, MoJing items use the MoJingTipPanel prefab, and hero-use items share the common
        // panel with every other type.
        if (item.Data.Type == ItemType.Equip)
        {
            TipPanel_Equip tip = Tip.EquipTip;
            tip.SetItemTip(item, true);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
        else if (item.Data.Type == ItemType.HeroUseItem)
        {

            TipPanel_Common tip = Tip.CommonTip;
            tip.SetItemData(item.Data);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
        else if (item.Data.Type == ItemType.Stone)
        {
            Tip2 tip = Tip.Tip2;
            tip.SetStoneItemTip(item);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
        else if (item.Data.Type == ItemType.MoJing)
        {
            TipPanel_MoJing tip = Tip.MoJingTip;
            tip.SetDataItem(item);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
        else
        {
            TipPanel_Common tip = Tip.CommonTip;
            tip.SetItemData(item.Data);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
    }

    public static void ShowEnmeyTipe(MobSource mob, bool isBoss, GameObject go, TipPosition pos)
    {
        EnemyTipPanel tip = Tip.EnemyTip;
        tip.SetData(mob, isBoss);
        Tip.ShowContent(tip.gameObject, go, pos);
    }

    public static void ShowStoneTip(StoneSource stone, bool hasUnlock, int requireLevel, GameObject go, TipPosition pos = TipPosition.Crosswise, string extraText = null)
    {
        GodStoneTipPanel tip = Tip.StoneTip;
        tip.SetStoneTip(stone, hasUnlock, requireLevel, extraText);
        Tip.ShowContent(tip.gameObject, go, pos, null);
    }

    public static void ShowGodTalentTip(PetTalentData talentData, PetTalent talent, bool hasLevelLearn, int petLevel, GameObject go, TipPosition pos)
    {
        Tip2 tip = Tip.Tip2;
        tip.SetGodTalentTip(talentData, talent, hasLevelLearn, petLevel);
        Tip.ShowContent(tip.gameObject, go, pos);
    }

    public static void ShowFeatureTip(int featureID, GameObject go, TipPosition pos)
    {
        var feature = SourceCache<FeatureSource>.GetSource(featureID);
        var tip = Tip.CommonTip;
        tip.SetFeatureData(feature);
        Tip.ShowContent(tip.gameObject, go, pos);
    }

    /// <summary>
    /// The filled Tip4 is returned so the caller can keep working with the shown instance.
    /// </summary>
    public static Tip4 ShowNormalTip(string title, string content, GameObject go, TipPosition pos = TipPosition.Crosswise, RectOffset offset = null, bool isToolTip = false)
    {
        Tip4 tip = Tip.Tip4;
        tip.SetTip(title, content);
        Tip.ShowContent(tip.gameObject, go, pos, offset, isToolTip);
        return tip;
    }

    /// <summary>
    /// 显示战后奖励Tip
    /// </summary>
    /// <param name="valueList">金钱，坚定终结名录道具</param>
    /// <param name="itemList">其他奖励</param>
    /// <param name="go"></param>
    /// <param name="pos"></param>
    /// <param name="offset"></param>
    public static void ShowRewardlTip(List<GameValue> valueList, List<Item> itemListt, GameObject go, TipPosition pos, RectOffset offset = null)
    {
        // Tip5 receives both lists together; valueList holds the GameValue entries and itemListt
        // holds the other reward items.
        Tip5 tip = Tip.Tip5;
        tip.SetData(valueList, itemListt);
        Tip.ShowContent(tip.gameObject, go, pos, offset);
    }

    public static void ShowBuffTip(string spTitle, string spTip, GameObject go, TipPosition pos = TipPosition.Crosswise, bool isShowCanteenBuff = true)
    {
        var tip = Tip.BuffTip;
        tip.SetData(spTitle, spTip, isShowCanteenBuff);
        Tip.ShowContent(tip.gameObject, go, pos);
    }

    public static void ShowGodSkillTip(Pet pet, GameObject go, TipPosition pos)
    {
        GodSkillTipPanel tip = Tip.GodSkillTip;
        tip.RenewData(pet);
        Tip.ShowContent(tip.gameObject, go, pos);
    }

    public static void ShowEquipTip(Equip_UI equipUI, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Equip tip = Tip.EquipTip;
        tip.SetEquipData(equipUI);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    /// <summary>
    /// The content object is returned so the caller keeps a reference to the shown tip.
    /// </summary>
    public static GameObject ShowAbilityTip(Ability_UI abilityUI, GameObject go, TipPosition pos = TipPosition.Crosswise, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetAbilityData(abilityUI);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        return tip.gameObject;
    }

    public static void ShowNewItemTip(Item item, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetItemData(item.Data);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowHeroAttTypeTip(BasicAttributeDamageSource data, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetHeroAttTypeData(data);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowStarUpTip(Hero hero, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_StarUp tip = Tip.StarupTip;
        tip.SetData(hero);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowMoJingTip(MoJing mojing, Hero hero, GameObject go, TipPosition pos, bool isToolTip = false
            , MoJingConfigType _configType = MoJingConfigType.Normal)
    {
        // Material MoJing gets a plain title-and-text tip instead of the full MoJing panel. The
        // title is the translated format string with the MoJing's name filled in.
        if (mojing.IsMaterial)
        {
            string title = string.Format(TranslationHelper.Translate("Msg_PSMJNAME"), mojing.Data.Name);
            Tip.ShowNormalTip(title, TranslationHelper.Translate("Msg_PSMJTIPS"),
                go, pos, null, isToolTip);
        }
        else
        {
            TipPanel_MoJing tip = Tip.MoJingNewTip;
            tip.SetData(mojing, hero, _configType);
            Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
        }
    }

    public static void ShowMoJingSuitTip(MoJingSuit_UI suit, Hero hero, GameObject go, TipPosition pos, bool isToolTip = false,
            MoJingConfigType configType = MoJingConfigType.Normal)
    {
        TipPanel_Suit tip = Tip.SuitNewTip;
        tip.SetData(suit, hero, configType);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowStoneTipWhitNoIcon(StoneSource stone, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetStoneData(stone);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowEnergyTips(GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Energy tip = Tip.EnergyTip;
        tip.RenewData();
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowGameValeTips(GameValue value, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetGameValue(value);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowWantedTips(WantedSource wantedData, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetWantedData(wantedData);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    public static void ShowGroupTips(GroupSource groupData, GameObject go, TipPosition pos, bool isToolTip = false)
    {
        TipPanel_Common tip = Tip.CommonTip;
        tip.SetGroupData(groupData);
        Tip.ShowContent(tip.gameObject, go, pos, null, isToolTip);
    }

    /// <summary>
    /// The panel is created once and then cached in CacheManager, so later calls return the same
    /// object.
    /// </summary>
    private static TipPanel getTipPanel()
    {
        if (_tip == null)
        {
            var obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/TipPanel", 0, 0, 0);
            Transform parent = null;
            // The panel is parented under the first UIRoot whose GameObject is on the NGUI layer.
            // If there is none, parent stays null and the panel sits at the scene root.
            List<UIRoot> uiRoots = UIRoot.list;
            for (int i = 0; i < uiRoots.Count; i++)
            {
                if (uiRoots[i].gameObject.layer != Layer.NGUI)
                    continue;
                parent = uiRoots[i].transform;
                break;
            }

            obj.transform.parent = parent;

            // Setting transform.parent keeps the world pose, so the local position and scale are
            // reset here to put the panel at the root's centre with unit scale.
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _tip = obj.GetComponent<TipPanel>();
        }
        return _tip;
    }

    /// <summary>
    /// This places the shared panel for one of the TipPosition modes. It does nothing if the panel
    /// does not exist yet.
    /// </summary>
    public static void _show(GameObject go, TipPosition pos, RectOffset offset)
    {
        if (_tip == null)
        {
            return;
        }
        // With no target object, the panel can only follow the touch point, and the method returns
        // before the final SetActive.
        if (go == null)
        {
            Tip._setDefaultPos(_tip.Container, go, offset);
            return;
        }

        // Every anchored mode first zeroes the panel's own local position, because the anchors
        // then place the Container relative to the target. A pos value with no case here leaves
        // the layout untouched and only activates the panel.
        switch (pos)
        {
            case TipPosition.Normal:
                Tip._setDefaultPos(_tip.Container, go, offset);
                break;
            case TipPosition.Crosswise:
                _tip.transform.localPosition = Vector3.zero;
                Tip._setCrosswisePos(_tip.Container, go);
                break;
            case TipPosition.LeftTop:
                _tip.transform.localPosition = Vector3.zero;
                _tip.IsRight = false;
                Tip._setLeftPos(_tip.Container, go, offset, true);
                break;
            case TipPosition.Left:
                _tip.transform.localPosition = Vector3.zero;
                Vector3 point = UICamera.mainCamera.WorldToScreenPoint(go.transform.position);
                // Screen y grows upward in Unity, so a target in the lower half of the screen
                // gives isTop true and the tip is placed above it. Screen.height / 2 is integer
                // division, so a height of 1081 compares against 540.
                bool isTop = point.y < Screen.height / 2;
                Tip._setLeftPos(_tip.Container, go, offset, isTop);
                break;
            case TipPosition.LeftAbreast:
                _tip.transform.localPosition = Vector3.zero;
                Tip._setLeftAbrestPos(_tip.Container, go, offset);
                break;
            case TipPosition.RightAbreast:
                _tip.transform.localPosition = Vector3.zero;
                Tip._setRightAbrestPos(_tip.Container, go, offset);
                break;
        }

        // The panel is activated after its anchors are set, which covers callers that did not
        // activate it themselves.
        NGUITools.SetActive(_tip.gameObject, true);
    }

    #region set position
    /// <summary>
    /// This places the panel beside the current pointer position instead of anchoring it to a
    /// widget. CheckAnchor is turned off so the panel does not treat this as an anchored layout.
    /// </summary>
    static void _setDefaultPos(UIWidget panel, GameObject go, RectOffset _offset)
    {
        _tip.CheckAnchor = false;

        float screenWScale = LocalCache.ScreenWidthScale;
        float screenHScale = LocalCache.ScreenHeightScale;

        Vector2 touchPos = UICamera.currentTouch.pos;
        Vector2 mouse = Destiny.Game.UIHelper.GetTouchPos();

        // The default offset is derived from the panel size. A 300×200 panel gets (60, 140): one
        // fifth of its width sideways and half its height plus 40 upward. A caller's RectOffset
        // supplies only its left and top values.
        Vector2 temOffset = _offset == null ? new Vector2(panel.width * 0.2f, panel.height / 2 + 40) : new Vector2(_offset.left, _offset.top);

        // When the pointer's x is positive, the horizontal offset is negated, so (60, 140) becomes
        // (-60, 140) and the tip lies on the other side of the pointer.
        if (mouse.x > 0)
        {
            temOffset.x = temOffset.x * -1;
        }

		// The Vector2 sum is converted to a Vector3 with z set to 0 when it is assigned to the
		// local position.
		_tip.transform.localPosition = (mouse + temOffset);

        // The offset can push the tip past the screen edge, so it is pulled back inside here.
        fixPosInScreen(_tip);
    }

    /// <summary>
    /// This anchors all four edges of the Container to the target so the tip sits diagonally off
    /// one of its corners. The corner is picked from the target's screen quadrant so the tip
    /// extends toward the screen centre.
    /// </summary>
    static void _setCrosswisePos(UIWidget panel, GameObject go)
    {
        Vector3 point = UICamera.mainCamera.WorldToScreenPoint(go.transform.position);

        // A target in the right half has the tip's right edge on its left edge (relative 0), and
        // the left edge is width units further left. Otherwise the tip's left edge goes on the
        // target's right edge (relative 1). For a 300-wide panel, the offsets are -300/0 or
        // 0/+300.
        bool showRight = point.x > Screen.width / 2;
        // The 30-pixel margin lets a target slightly above the middle still get its tip above it:
        // on a 1080-high screen, a target at y 560 fails 560 > 570.
        bool showOnTop = point.y > Screen.height / 2 + 30;
        _tip.IsRight = showRight;
        _tip.IsTop = showOnTop;
        _tip.CheckAnchor = true;
        if (showRight)
        {
            panel.rightAnchor.target = go.transform;
            panel.rightAnchor.relative = 0;
            panel.rightAnchor.absolute = 0;
            panel.leftAnchor.target = go.transform;
            panel.leftAnchor.relative = 0;
            panel.leftAnchor.absolute = -panel.width;
        }
        else
        {
            panel.leftAnchor.target = go.transform;
            panel.leftAnchor.relative = 1;
            panel.leftAnchor.absolute = 0;
            panel.rightAnchor.target = go.transform;
            panel.rightAnchor.relative = 1;
            panel.rightAnchor.absolute = panel.width;
        }
        // Each anchor also gets the target's UIRect so that the relative values are measured
        // against that widget's edges.
        panel.leftAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.rightAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();

        // A target in the upper part has the tip hang below its bottom edge (relative 0, from 0
        // down to -height). Otherwise the tip stands on its top edge (relative 1, from 0 up to
        // +height).
        if (showOnTop)
        {
            panel.topAnchor.target = go.transform;
            panel.topAnchor.relative = 0;
            panel.topAnchor.absolute = 0;
            panel.bottomAnchor.target = go.transform;
            panel.bottomAnchor.relative = 0;
            panel.bottomAnchor.absolute = -panel.height;
        }
        else
        {
            panel.bottomAnchor.target = go.transform;
            panel.bottomAnchor.relative = 1;
            panel.bottomAnchor.absolute = 0;
            panel.topAnchor.target = go.transform;
            panel.topAnchor.relative = 1;
            panel.topAnchor.absolute = panel.height;
        }
        panel.topAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.bottomAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();

        // OnUpdate re-evaluates the anchors every frame so the tip follows the target if it moves.
        // UpdateAnchors applies the layout immediately, before the next frame.
        panel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        panel.UpdateAnchors();
    }

    /// <summary>
    /// Horizontally, the tip's left edge is on the target's left edge, and the tip extends width
    /// units to the right. Only the vertical side changes with showOnTop.
    /// </summary>
    static void _setLeftPos(UIWidget panel, GameObject go, RectOffset offset, bool showOnTop)
    {
        _tip.CheckAnchor = true;
        panel.leftAnchor.target = go.transform;
        panel.leftAnchor.relative = 0;
        panel.leftAnchor.absolute = 0;
        panel.rightAnchor.target = go.transform;
        panel.rightAnchor.relative = 0;
        panel.rightAnchor.absolute = panel.width;
        panel.leftAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.rightAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();

        // A null offset becomes an all-zero RectOffset. Only bottom is used when the tip goes
        // above the target and only top when it goes below, and left is ignored in this layout.
        offset = offset == null ? new RectOffset() : offset;
        // Above the target, the bottom edge sits on the target's top plus offset.bottom. Below it,
        // the top edge sits on the target's bottom plus offset.top, and the other edge is one
        // panel height away.
        if (showOnTop)
        {
            panel.bottomAnchor.target = go.transform;
            panel.bottomAnchor.relative = 1;
            panel.bottomAnchor.absolute = 0 + offset.bottom;
            panel.topAnchor.target = go.transform;
            panel.topAnchor.relative = 1;
            panel.topAnchor.absolute = panel.height + offset.bottom;
        }
        else
        {
            panel.topAnchor.target = go.transform;
            panel.topAnchor.relative = 0;
            panel.topAnchor.absolute = 0 + offset.top;
            panel.bottomAnchor.target = go.transform;
            panel.bottomAnchor.relative = 0;
            panel.bottomAnchor.absolute = -panel.height + offset.top;
        }
        panel.topAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.bottomAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        panel.UpdateAnchors();
    }

    /// <summary>
    /// The tip is centred vertically on the target and placed flush against its left side.
    /// offset.top shifts it up and offset.left shifts it sideways.
    /// </summary>
    static void _setLeftAbrestPos(UIWidget panel, GameObject go, RectOffset offset)
    {
        _tip.CheckAnchor = true;
        offset = offset == null ? new RectOffset() : offset;

        // panel.height / 2 is integer division, so a height of 201 gives edges at -100 and +100
        // around the target's vertical centre (relative 0.5).
        panel.bottomAnchor.target = go.transform;
        panel.bottomAnchor.relative = 0.5f;
        panel.bottomAnchor.absolute = -panel.height / 2 + offset.top;
        panel.topAnchor.target = go.transform;
        panel.topAnchor.relative = 0.5f;
        panel.topAnchor.absolute = panel.height / 2 + offset.top;
        // The right edge is on the target's left edge plus offset.left, and the left edge is a
        // full width beyond it. A positive left offset therefore moves the tip toward the target.
        panel.rightAnchor.target = go.transform;
        panel.rightAnchor.relative = 0;
        panel.rightAnchor.absolute = 0 + offset.left;
        panel.leftAnchor.target = go.transform;
        panel.leftAnchor.relative = 0;
        panel.leftAnchor.absolute = -panel.width + offset.left;
        panel.leftAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.rightAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.topAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.bottomAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        panel.UpdateAnchors();
    }

    /// <summary>
    /// This mirrors the left-abreast layout, with the tip's left edge on the target's right edge.
    /// CheckAnchor is set true in this mode, as in the other anchored modes.
    /// </summary>
    static void _setRightAbrestPos(UIWidget panel, GameObject go, RectOffset offset)
    {
        _tip.CheckAnchor = true;
        offset = offset == null ? new RectOffset() : offset;

        panel.bottomAnchor.target = go.transform;
        panel.bottomAnchor.relative = 0.5f;
        // As in the left-abreast layout, the integer half-height centres the tip on the target's
        // middle, and offset.top raises it.
        panel.bottomAnchor.absolute = -panel.height / 2 + offset.top;

        panel.topAnchor.target = go.transform;
        panel.topAnchor.relative = 0.5f;
        panel.topAnchor.absolute = panel.height / 2 + offset.top;
        panel.leftAnchor.target = go.transform;
        panel.leftAnchor.relative = 1;
        // offset.left moves both horizontal edges together, so a positive value pushes the tip
        // further right, away from the target's right edge.
        panel.leftAnchor.absolute = 0 + offset.left;
        panel.rightAnchor.target = go.transform;
        panel.rightAnchor.relative = 1;
        panel.rightAnchor.absolute = panel.width + offset.left;
        panel.leftAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.rightAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.topAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.bottomAnchor.rect = panel.leftAnchor.target.GetComponent<UIRect>();
        panel.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        panel.UpdateAnchors();
    }
    #endregion

    /// <summary>
    /// 修正超出屏幕位置
    /// </summary>
    /// <param name="tip"></param>
    static void fixPosInScreen(TipPanel tip)
    {
        // The local position is measured from the UI root's centre. Half the screen size
        // multiplied by the scale from LocalCache converts the screen edges into the same units.
        float x = tip.transform.localPosition.x;
        float y = tip.transform.localPosition.y;
        float sW = LocalCache.ScreenWidthScale;
        float sH = LocalCache.ScreenHeightScale;
        float tX = 0;
        float tY = 0;

        // After a correction, the tip ends 5 units inside the edge it crossed instead of touching
        // it.
        float minCorrect = 5;

        //最左端位置
        float minX = x - tip.Width / 2 + UnityEngine.Screen.width / 2 * sW;
        //最右端位置
        float maxX = x + tip.Width / 2 - UnityEngine.Screen.width / 2 * sW;
        //最底端位置
        float minY = y - tip.Height / 2 + UnityEngine.Screen.height / 2 * sH;
        //最顶端位置
        float maxY = y + tip.Height / 2 - UnityEngine.Screen.height / 2 * sH;

        // Example: with Screen.width 1920 and a scale of 1, a 400-wide tip at x -900 gives minX =
        // -900 - 200 + 960 = -140. tX becomes 145, so the left edge ends at -955, 5 units inside
        // the screen.
        if (minX < 0)
        {
            tX = -minX + minCorrect;
        }

        // The right-edge check runs after the left one and overwrites tX. A tip wider than the
        // screen therefore gets aligned to the right edge.
        if (maxX > 0)
        {
            tX = -maxX - minCorrect;
        }

        if (minY < 0)
        {
            tY = -minY + minCorrect;
        }

        // The same order holds vertically: the top check overwrites the bottom one when the tip is
        // taller than the screen.
        if (maxY > 0)
        {
            tY = -maxY - minCorrect;
        }
        // The horizontal and vertical corrections are added together in one shift, and z is left
        // unchanged.
        tip.transform.localPosition += new Vector3(tX, tY, 0);
    }
}
