/*
 * Shows an item's source: a campaign redirection displays that campaign's name, and any other type
 * leaves the labels unchanged.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class ItemFromIcon : MonoBehaviour, IDataFill {

	public UISprite Icon;
	public UILabel Name;

	
	private void showCampaignData(int campaignID) {
		var source = SourceCache<CampaignSource>.GetSource(campaignID);

		Name.text = source != null ? source.Name : "(unknown)";
	}

	public void SetData(object obj)
	{
		Redirection redirection = (Redirection)obj;
		switch (redirection.Type)
		{
		case RedirectionType.Campaign:
			// int.Parse throws if the ID is not numeric.
			var campaignID = int.Parse(redirection.ID);
			showCampaignData(campaignID);
			break;
		case RedirectionType.None:
			break;
		}
	}
}
