/*
 * Shows one hero slot from an id. A negative id locks it, an id with no matching hero leaves it
 * empty, and otherwise a lazily created hero icon shows that hero. IsLocked, IsEmpty and HeroID
 * keep the result for click handlers.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
public class MoneyHouseHeroPos : MonoBehaviour
{
	public GameObject PosSprite;
	public GameObject LockSprite;

	[HideInInspector]
	public bool IsLocked;
	[HideInInspector]
	public bool IsEmpty;
	[HideInInspector]
	public int HeroID;

	private HeroContentItem _heroIcon;
	public HeroContentItem HeroIcon
	{
		get
		{
			if (_heroIcon == null)
			{
				GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem", 0f, 0f, 0f);
				go.transform.parent = this.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				_heroIcon = go.GetComponent<HeroContentItem>();
			}
			return _heroIcon;
		}
	}

	public void SetData(int heroID)
	{
		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);

		HeroID = heroID;
		IsEmpty = (hero == null);
		IsLocked = heroID < 0;

		NGUITools.SetActive(LockSprite, IsLocked);

		if (IsLocked || IsEmpty)
		{
			// Reads the field first so hiding never creates an icon.
			if (_heroIcon != null)
			{
				NGUITools.SetActive(HeroIcon.gameObject, false);
			}
		}
		else
		{
			HeroIcon.SetData(new Hero_UI(hero, HeroUIType.Normal));
			NGUITools.SetActive(HeroIcon.gameObject, true);
		}
	}
}
