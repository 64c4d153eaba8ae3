using UnityEngine;

using Destiny;
using Destiny.Collection;
using Destiny.Framework;
using Destiny.Framework.Asset;
using Destiny.Game;
using Destiny.Tool;


	/// <summary>
	/// Tab with no content logic; Start and RenewData are empty.
	/// </summary>
	public class PopPromotionTab : MonoBehaviour
	{
	    public UIGrid gridOuter;

	    // Use this for initialization
	    void Start()
	    {
	    }

	    public void RenewData()
	    {
	    }
	}
