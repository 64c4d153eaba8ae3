/*
 * Lists the initial feature icons from a hero's life chart and offers a detail tip.
 * RenewFeatureData looks up the life chart by the ID in the hero's source data. It passes the
 * chart's initial feature IDs to UnityHelper.ReShow, with _getFeatureIcon as the icon factory,
 * then relays out. The detail button shows a fixed two-part tip.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public class HeroFeatureBoard : MonoBehaviour
{
    public GameObject BtnDetail;
    public Transform FeatureOuter;
    List<FeatureIcon> list_feature = new List<FeatureIcon>();
    HeroWindowController _controller;
    Hero currentHero;
    // Use this for initialization
    void Start()
    {
        _controller = FindObjectOfType<HeroWindowController>();
        UIEventListener.Get(BtnDetail).onClick = onDetailPress;
    }

    public void RenewFeatureData(Hero_UI heroui)
    {
        if (heroui == null) return;
        currentHero = heroui.Hero;
        LifeChartSource source = SourceCache<LifeChartSource>.GetSource(heroui.HeroSource.LifeChartID);
        List<int> idlist = source.InitFeatureIDList.ToList();
        // list_feature is kept across calls and handed to both ReShow and the factory.
        UnityHelper.ReShow(list_feature, idlist, _getFeatureIcon, null);
        UnityHelper.RepositionUITable(FeatureOuter.gameObject);
    }

    void onDetailPress(GameObject go)
    {
        // NGUI colour markup: the title is wrapped in green, the body in yellow, and "[-]" ends
        // each colour.
        Tip.ShowNormalTip("[00FF00]" + TranslationHelper.Translate("Msg_YXTXHYXYXZMXZZCDPDYJD") + "[-]", "[FFFF6E]" + TranslationHelper.Translate("Msg_MXZLTZBSWTRDYXDTXHKZ") + "[-]", go, TipPosition.LeftAbreast, new RectOffset(0, 0, 20, 0));
    }

    FeatureIcon _getFeatureIcon(int index)
    {
        return UnityHelper.CreateComponent<FeatureIcon>(list_feature, index, "UI/Components/Hero/FeatureIcon", FeatureOuter);
    }
}
