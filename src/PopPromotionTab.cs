/*
 * Holds a grid reference for the inspector; Start and RenewData do nothing.
 */
using UnityEngine;

using Destiny;
using Destiny.Framework;
using Destiny.Game;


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
