/*
 * Hosts a tutorial UI layer. Start picks the first UICamera found among all loaded GameObjects. It
 * then clones each object named in ChangeLayerPaths under this object, keeping its world position
 * and local scale. Update has that camera process touches every frame, and NextNovice raises a
 * NoviceEvent notification and destroys the layer.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

public class NoviceUI : MonoBehaviour {
    public GameObject ClickButton;
    public UICamera uiCamera;
    public List<string> ChangeLayerPaths;
	// Use this for initialization
	void Start () {
        foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
        {
            UICamera camera = go.GetComponent<UICamera>();
            if (camera == null) continue;
            uiCamera = camera;
            break;
        }
        // With no path list the clones are skipped, but the camera search above has already run.
        if (ChangeLayerPaths == null) return;
        for (int i = 0; i < ChangeLayerPaths.Count; i++)
        {
          
            // Each path must name an active scene object, because the clone is made from what Find
            // returns.
            GameObject realUnit = GameObject.Find(ChangeLayerPaths[i]);
            GameObject unit = GameObject.Instantiate(realUnit) as GameObject;
            unit.transform.parent = this.transform;
            unit.transform.localScale = realUnit.transform.localScale;
            unit.transform.position = realUnit.transform.position;
        }
	}
	
	// Update is called once per frame
	void Update () {
       
        uiCamera.ProcessTouches();
    }

    void OnDestroy()
    {
      
    }

    public void NextNovice()
    {
		// 通知相关脚本
		GameEvent e = new GameEvent();
		ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, e);
		DestroyObject(this.gameObject);
    }
}
