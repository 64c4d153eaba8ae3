/*
 * On Awake, clears the scene-switch cache, then spawns the prefab loaded from ResourcePath at the
 * origin under the prefab's name. A null load spawns nothing.
 */
using UnityEngine;

public class AwakeAddPrefab : MonoBehaviour {

	public string ResourcePath;
	
	void Awake () {
		CacheManager.ClearWhenSwitchScene();
		AwakeInit();
	}
	
	public virtual void AwakeInit()
	{
		var prefab = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(ResourcePath, null);
		if (prefab != null)
		{
			GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			go.name = prefab.name;
		}
	}
}
