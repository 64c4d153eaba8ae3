/*
 * Shows a hero's next life-chart step: a heading line and the strength, agility and intelligence
 * gains. The "max" message appears when there is no next step. The rank arithmetic comes from
 * HeroUIHelper, and the two private helpers are thin pass-throughs to it.
 */
using System.Collections.Generic;

using UnityEngine;

using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class TipPanel_StarUp : MonoBehaviour
{
	public UILabel txtTitle;
	public UILabel txtBegin;
	public UIGrid gridAttOuter;

	public List<TipStarUpLabel> listLabel;

	public UITable tableOuter;
	/// <summary>
	/// The title is set once when the component starts; SetData never changes it.
	/// </summary>
	void Start()
	{
		txtTitle.text = TranslationHelper.Translate("Msg_YXSX");
	}
	public void SetData(Hero hero)
    {
       LifeChartSource LifeChart = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
       // The next step is the entry whose Order is one above the hero's current LifeChartLevel; a
       // missing chart source is treated the same as having no next step.
       RankLifeChart nextRequire = LifeChart != null ? LifeChart.RankLifeChartList.Find((RankLifeChart d) =>
        {
            return d.Order == hero.LifeChartLevel + 1;
        }) : null;
        string beginSpan = string.Empty;
        if (nextRequire == null)
        {
            // At max, txtBegin shows the max-star message and the attribute rows are hidden.
            beginSpan = TranslationHelper.Translate("Msg_StarMax");
            txtBegin.text = beginSpan;
            gridAttOuter.gameObject.SetActive(false);
        }
        else
        {
            gridAttOuter.gameObject.SetActive(true);
            // An approve-rank step shows the star level the hero will reach, one above the current
            // one.
            int starLevel = !nextRequire.IsApproveRank ? hero.StarLevel : hero.StarLevel + 1;
            // Example: LifeChartLevel 12 with prepare rank 10 gives growthRank 2, which is shown
            // as step 3.
            int growthRank = hero.LifeChartLevel - HeroUIHelper.GetLifeChartPrepareRank(hero);
            int approveRank = HeroUIHelper.GetLifeChartApproveRank(hero);
            int approveTotalRank = 0;
            // With no approve rank, the span runs to the chart's last rank instead.
            if (approveRank == 0)
            {
            	approveTotalRank = HeroUIHelper.GetLastChartRank(hero) - HeroUIHelper.GetLifeChartPrepareRank(hero); 
            }
            else
            {
            	approveTotalRank = approveRank - HeroUIHelper.GetLifeChartPrepareRank(hero);
            }
            
            if (nextRequire.IsApproveRank)
            {
                txtBegin.text = string.Format(TranslationHelper.Translate("Msg_YXSXXG"), starLevel);
            }
            else
            {
                txtBegin.text = string.Format(TranslationHelper.Translate("Msg_YXSXXGn"), starLevel, growthRank + 1,approveTotalRank);
            }

            // listLabel must hold at least three rows, one each for strength, agility and
            // intelligence, in that order.
            listLabel.Get(0).SetData(TranslationHelper.Translate("Msg_MJLLCZ"), getStarAtt(hero, AttributeType.Strength), getStarUpAtt(hero, nextRequire, AttributeType.Strength));
            listLabel.Get(1).SetData(TranslationHelper.Translate("Msg_MJMJCZ"), getStarAtt(hero, AttributeType.Agility), getStarUpAtt(hero, nextRequire, AttributeType.Agility));
            listLabel.Get(2).SetData(TranslationHelper.Translate("Msg_MJZLCZ"), getStarAtt(hero, AttributeType.Intelligence), getStarUpAtt(hero, nextRequire, AttributeType.Intelligence));
        }
    }

    private double getStarAtt(Hero hero, AttributeType type)
    {
      return HeroUIHelper.getStarAtt(hero,type);
    }

    private double getStarUpAtt(Hero hero, RankLifeChart nextRequire, AttributeType type)
    {
        return HeroUIHelper.getStarUpAtt(hero, nextRequire, type);
    }
}
