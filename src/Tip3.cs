/*
 * Shows a title and a description for either a venture licence or a feature looked up by ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;

public class Tip3 : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescriptionLabel;

    public void SetVentureTip(VentureLicenceSource ventureLicence)
    {
        TitleLabel.text = ventureLicence.Name;
        List<string> strs = new List<string>();

        // Reads up to four texts with keys R_0 to R_3 and skips null or empty ones. The rest are
        // joined with CRLF, so missing entries leave no blank lines.
        for (int i = 0; i < 4; i++)
        {
            string r = TranslateHelper.LoadText(ventureLicence, "R_" + i);
            if (!string.IsNullOrEmpty(r))
            {
                strs.Add(r);
            }
        }
        DescriptionLabel.text = string.Join("\r\n", strs.ToArray());
	}

	public void SetFeatureTip(int featureID)
	{
	    FeatureSource featureSource = Destiny.Framework.SourceCache<FeatureSource>.GetSource(featureID);
        TitleLabel.text = featureSource.Name;
        DescriptionLabel.text = featureSource.Description;
	}
}
