/*
 * A row for one pet stone configuration. SetData hides locked configurations and otherwise shows
 * the name, a selection mark, and use and detail buttons according to whether the configuration is
 * the current set and active. The use button sends a request to apply this configuration by pet ID
 * and index. The detail button hands the row to OnDetailClick. RenewStatusData refreshes only the
 * status visuals.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodConfigureItem : MonoBehaviour, IDataFill
{
	public UILabel txtName;
	public Transform transSelect;
	public GameObject btnUse;
	public GameObject btnDetail;
	public PetStoneConfig_UI myConfig;
	public Action<GodConfigureItem> OnDetailClick;
	private GameObject _tipPanel;

	/// <summary>
	/// Loads the prefab once and caches it, but instantiates a new panel on every read. Each access
	/// therefore creates another GameObject that the caller must own.
	/// </summary>
	public GodConfigureTipPanel TipGodConfig
	{
		get
		{
			if (_tipPanel == null)
			{
				_tipPanel = (AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Formation/GodConfigureTipPanel", null) as GameObject);
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(_tipPanel) as GameObject;
			return gameObject.GetComponent<GodConfigureTipPanel>();
		}
	}

	private void Start()
	{
		UIEventListener.Get(btnUse).onClick = onUseClick;
		UIEventListener.Get(btnDetail).onClick = onDetailClick;
	}

	public void SetData(object obj)
	{
		myConfig = (PetStoneConfig_UI)obj;
		// A null config returns early, leaving the row's previous visibility and text in place.
		if (myConfig == null)
		{
			return;
		}
		// Locked configurations are hidden entirely and skip the display refresh.
		if (myConfig.Status == PetStoneConfigStatus.Locked)
		{
			UnityHelper.SetGOActive(this, false);
			return;
		}
		UnityHelper.SetGOActive(this, true);
		renewDisplay(myConfig);
	}

	private void renewDisplay(PetStoneConfig_UI config)
	{
		txtName.text = config.ConfigName;
		transSelect.localScale = ((!config.IsCurrentSet) ? Vector3.zero : Vector3.one);
		UnityHelper.SetGOActive(btnUse, !config.IsCurrentSet);
		UnityHelper.SetGOActive(btnDetail, config.Status == PetStoneConfigStatus.Active);
	}

	public void RenewStatusData()
	{
		if (myConfig == null)
		{
			return;
		}
		transSelect.localScale = ((!myConfig.IsCurrentSet) ? Vector3.zero : Vector3.one);
		UnityHelper.SetGOActive(btnUse, !myConfig.IsCurrentSet);
		UnityHelper.SetGOActive(btnDetail, myConfig.Status == PetStoneConfigStatus.Active);
	}

	private void onUseClick(GameObject go)
	{
		if (myConfig != null)
		{
			// Only sends the request and does not update the row, so RenewStatusData must be
			// called once the current set changes.
			ClientHelper.SendRequest(this, GameRequestType.PetApplyStoneConfig, myConfig.PetID, myConfig.Index);
		}
	}

	private void onDetailClick(GameObject go)
	{
		if (myConfig != null && OnDetailClick != null)
		{
			OnDetailClick(this);
		}
	}
}
