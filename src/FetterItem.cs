/*
 * Fills one bond row from a HeroEntanglement passed to SetData. renewData shows the bond name and
 * a star total, fills one HeroContentItem per hero in the bond and hides unused slots. It then
 * picks the current and next attribute tiers from the bond's star level. Bonds at star level 0
 * show the first tier's value and keep a full-size shadow overlay; active bonds hide the overlay
 * and show how many more stars the next tier needs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Core;
using Destiny.Framework;

public class FetterItem : MonoBehaviour, IDataFill
{
    public UILabel txtName;
    public UILabel txtStar;
    public List<HeroContentItem> ListHeroItem;
    public UIGrid HeroOuter;

    //当前的属性, 下一阶段属性
    public UILabel txtNext;
    public UILabel txtType;
    public UILabel txtAttAdd;
    public Transform transShadow;

    public void SetData(object obj)
    {
        // The cast throws InvalidCastException for objects of other types; null passes through and
        // renewData ignores it.
        HeroEntanglement data = (HeroEntanglement)obj;
        renewData(data);
    }

    private void renewData(HeroEntanglement data)
    {
        if(data == null)
        {
            return;
        }
        HeroEntanglementSource dataSource = data.Data;
        txtName.text = dataSource.Name;
        int allStart = HeroUIHelper.GettHeroAllStart(dataSource.HeroList);
        txtStar.text = allStart.ToString();
        for (int i = 0, max = ListHeroItem.Count; i < max; i++)
        {
            HeroContentItem heroItem = ListHeroItem.Get(i);
            // Slots beyond the bond's hero count are hidden, and heroes beyond the slot count are
            // not shown.
            if(dataSource.HeroList.Count > i)
            {
                Hero_UI uiData = null;
                Hero myHero = HeroHelper.GetHero(LocalCache.Gamer, dataSource.HeroList.Get(i));
                // A hero the player does not own is built from its static source data with the
                // UnGetList UI type.
                if (myHero == null)
                {
                    HeroSource sources = SourceCache<HeroSource>.GetSource(dataSource.HeroList.Get(i));
                    uiData = new Hero_UI(sources, HeroUIType.UnGetList);
                }
                else
                    uiData = myHero.ToUIData() as Hero_UI;
                heroItem.SetData(uiData);
                UnityHelper.SetGOActive(heroItem, true);
            }
            else
            {
                UnityHelper.SetGOActive(heroItem, false);
            }
        }
        HeroOuter.Reposition();

        // The type label always uses the first tier's first attribute, whatever tier is current.
        AttributeValue av = dataSource.EntanglementList.FirstOrDefault().AttributeList.Get(0);

        HeroEntanglementData cur = null;
        HeroEntanglementData next = null;
        if (data.StarLevel > 0)
        {
            // cur is the last tier in list order whose StarLevel does not exceed the bond's, and
            // next is the first tier above it. For example, tiers 5, 10, 15 and StarLevel 12 give
            // cur 10 and next 15.
            HeroEntanglementData newLevelData = dataSource.EntanglementList.FindLast((ld) =>
            {
                return ld.StarLevel <= data.StarLevel;
            });
            if (newLevelData != null)
            {
                cur = dataSource.EntanglementList.Find((t) => { return t.StarLevel == newLevelData.StarLevel; });
            }

            next = dataSource.EntanglementList.Find((t) => { return t.StarLevel > data.StarLevel; });
        }
        else
        {
            // At star level 0 both cur and next are the first tier, so the first tier's value is
            // what the row shows.
            cur = dataSource.EntanglementList.FirstOrDefault();
            next = dataSource.EntanglementList.FirstOrDefault();
        }

        AttributeType type = av.Type;
        double curValue = cur.AttributeList.Get(0).Value;
        double nextValue = next == null ? 0 : next.AttributeList.Get(0).Value;
        bool isActived = data.StarLevel > 0;
        txtType.text = "" + TranslationHelper.Translate("Msg_SYYXD") + "" + (TranslationHelper.Translate(UnityHelper.EnumToString(type)));
        txtAttAdd.text = string.Format("+{0}", curValue);
        if (next != null && isActived != false)
        {
            // The stars still needed are next.StarLevel minus allStart: a next tier of 15 with
            // allStart 12 shows 3.
            txtNext.text = "" + TranslationHelper.Translate("Msg_ZHD") + "" + (next.StarLevel - allStart) + "" + TranslationHelper.Translate("Msg_X") + "   +" + nextValue;
        }
        else
        {
            txtNext.text = string.Empty;
        }

        // Scale zero hides the shadow overlay for active bonds; inactive bonds keep it at full
        // size.
        transShadow.localScale = isActived ? Vector3.zero : Vector3.one;
    }

    //已获得小伙伴的总星级
    private int _getHeroAllStart(List<int> listHero)
    {
        // Sums StarLevel over the listed heroes the player owns. Unowned heroes add nothing, and
        // an empty list gives 0.
        int allStar = 0;
        foreach (int item in listHero)
        {
            Hero myHero = HeroHelper.GetHero(LocalCache.Gamer, item);
            if (myHero == null)//这个小伙伴还未获得, 不算
                continue;
            allStar += myHero.StarLevel;
        }
        return allStar;
    }

    //链上是否有未获得小伙伴
    private bool _isUnGetAllHero(List<int> listHero)
    {
        // Returns true at the first listed hero the player does not own; an empty list gives
        // false.
        bool isUnGet = false;
        foreach (int item in listHero)
        {
            Hero myHero = HeroHelper.GetHero(LocalCache.Gamer, item);
            if (myHero == null)
            {
                isUnGet = true;
                break;
            }
        }
        return isUnGet;
    }
}
