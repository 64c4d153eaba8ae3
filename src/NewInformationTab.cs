using UnityEngine;

using Destiny;
using Destiny.Collection;
using Destiny.Framework;
using Destiny.Framework.Asset;
using Destiny.Game;
using Destiny.Tool;


	/// <summary>
	/// Tab with no content logic; RenewData does nothing.
	/// </summary>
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
