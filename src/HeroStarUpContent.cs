/*
 * Shows a hero after a star upgrade. It rebuilds the hero's 3D model, lights the star icons up to
 * the hero's StarLevel, and fills a fixed set of label slots with attributes. Each slot shows the
 * hero's current value and a gain. The gain is the life chart rank's value at the hero's level
 * plus the star total for that attribute type.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Framework;
public class HeroStarUpContent : EffectAnimator
{
    public Transform HeroModelOuter;
    public ModelDragRoll HeroModelDrag;
    public Camera modelCamera;

    public List<Transform> listStars;
    public Transform transStarOuter;

    public List<Transform> ListLabelTrans;

    Hero mHero;

    private List<EquipChangeAttrLabel> list_attrLabel = new List<EquipChangeAttrLabel>();

    protected override void OnEnable()
    {
        base.OnEnable();
        if (mHero == null)
        {
            return;
        }
    }

    public void RenewData(Hero hero, bool isStarUp)
    {
        mHero = hero;
        // The old model is removed first, so only one model stays under HeroModelOuter.
        HeroModelOuter.RemoveAllChildren();

        GameObject heroModel = ModelHelper.CreateModel(hero.Data.MobID, Vector3.zero, HeroModelOuter, Layer.HeroSkill
            , 0);
        ModelHelper.SetModelOutline(heroModel, false);

        int   mobLv = hero.StarLevel;
        int count = listStars.Count;
        for (int i = 0; i < count; i++)
        {
            // Star i is shown when i < StarLevel: StarLevel 3 with 5 icons shows icons 0, 1 and 2.
            NGUITools.SetActive(listStars[i].gameObject, i < mobLv);
        }

        transStarOuter.gameObject.RepositionUITable();

        // 更新生命图之后读取法阵属性
        LifeChartSource lifeChartSource = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
        int lifeChartLv = hero.LifeChartLevel;
        // Uses the rank whose Order equals LifeChartLevel; without one, no attribute rows are
        // filled.
        RankLifeChart lifeChart = lifeChartSource.RankLifeChartList.Find(c => c.Order == lifeChartLv);
        List<AttributeValue> lifeChartAtts = lifeChart == null ? new List<AttributeValue>() : lifeChart.AttributeList;

        List<AttributeValue> starAttList = HeroUIHelper.GetIncreaseMobAttribute(hero.Data.MobID, hero.Level, hero.StarLevel); //英雄升星总属性

        List<AttributeData> attrDatas = lifeChartAtts
            .Select(i => new AttributeData(i.Type, hero.GetAttributeValue(i.Type), AttributeHelper.Calculate(i, hero.Level) + HeroUIHelper.GetValue(starAttList, i.Type)))  //洗星属性
            .ToList();

        // The number of slots is fixed by ListLabelTrans. Attributes beyond that count are not
        // shown, and unused slots are hidden by scaling them to zero.
        for (int i = 0; i < ListLabelTrans.Count; i++)
        {
            EquipChangeAttrLabel attrLabel = _getAttrLabel(i, ListLabelTrans.Get(i));
            if (attrDatas.Count > i)
            {
                attrLabel.SetData(attrDatas.Get(i));
                attrLabel.transform.localScale = Vector3.one;
            }
            else
            {
                attrLabel.transform.localScale = Vector3.zero;
            }
        }

    }

    private EquipChangeAttrLabel _getAttrLabel(int index, Transform outer)
    {
        EquipChangeAttrLabel originalAttrLabel = this.list_attrLabel.CreateComponent(index, "UI/Components/Hero/HeroUpgradeLabel", outer);
        originalAttrLabel.ShowPlus = true;
        return originalAttrLabel;
    }

    public void DisplayStar()
    {
    }
}
