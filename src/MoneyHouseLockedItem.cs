/*
 * Shows a not-yet-owned house from its source config and keeps HouseID for the list's unlock
 * confirmation; textures change only when loaded, and the background only when one is named.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
public class MoneyHouseLockedItem : MonoBehaviour, IDataFill
{
	public UILabel HouseName;
	public UITexture BuildingTexture;
	public UITexture BGTexture;
	public UILabel ReleaseLabel;
	public GameObject DetailBtn;

	[HideInInspector]
	public int HouseID;

	#region IDataFill 成员

	public void SetData(object obj)
	{
		MoneyHouseSource source = (MoneyHouseSource)obj;
		// HouseID is the only state the unlock click reads back.
		HouseID = source.HouseID;
		HouseName.text = source.Name;

		Texture2D _BuildingTex = AssetBundleLoader.getInstance().GetLoadGameObject("Icon/Item/" + source.Icon) as Texture2D;
		if (_BuildingTex != null)
		{
			BuildingTexture.mainTexture = _BuildingTex;
		}

		if (!string.IsNullOrEmpty(source.BG))
		{
			Texture2D BGTexture = AssetBundleLoader.getInstance().GetLoadGameObject("Icon/Item/" + source.BG) as Texture2D;
			if (BGTexture != null)
			{
				this.BGTexture.mainTexture = BGTexture;
			}
		}

		ReleaseLabel.text = MoneyHouseUIHelper.GetReleaseText(source);
	}

	#endregion
}
