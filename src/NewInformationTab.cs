/*
 * Tab component whose Start and RenewData do nothing, so refreshing it changes nothing.
 */
using UnityEngine;

using Destiny;
using Destiny.Framework;
using Destiny.Game;


	public class NewInformationTab : MonoBehaviour
	{
	    // Use this for initialization
	    void Start()
	    {

	    }

	    public void RenewData()
	    {
	    }
	}
