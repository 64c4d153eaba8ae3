/*
 * Picks out a scene object by moving it and all its descendants onto the Novice layer. It also
 * places this object at the pose of the camera that views the target. Each object's previous layer
 * is recorded so that SetLayerBack can restore it. Update casts a ray on each tap and compares the
 * hit with the click box collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

[ExecuteInEditMode()]
public class NoviceCoverGameObj : MonoBehaviour
{
    public Renderer Cover;
    public Transform ClickBox;
    public Camera CurCamera;
    BoxCollider CliderClickBox = null;

    List<GameObject> goList;
    List<int> layerList;

    /// <summary>
    /// goList and layerList are matched by index, and each Refresh replaces both lists.
    /// </summary>
    public void Refresh(GameObject target, Camera targetCamera)
    {
        transform.position = targetCamera.transform.position;
        transform.rotation = targetCamera.transform.rotation;

        goList = new List<GameObject>();
        layerList = new List<int>();
        Transform[] goChildList = target.GetComponentsInChildren<Transform>();

        goList.Add(target);
        layerList.Add(target.layer);
        target.layer = Layer.Novice;
        for (int Index = 0; Index < goChildList.Length; Index++)
        {
            goList.Add(goChildList[Index].gameObject);
            layerList.Add(goChildList[Index].gameObject.layer);
            goChildList[Index].gameObject.layer = Layer.Novice;
        }
    }

    /// <summary>
    /// Restores layers by walking the two lists in the order they were filled.
    /// </summary>
    void SetLayerBack()
    {
        for (int Index = 0; Index < goList.Count; Index++)
        {
            goList[Index].layer = layerList[Index];
        }
    }
    void Start()
    {
        CliderClickBox = ClickBox.GetComponent<BoxCollider>();
        // The camera used for the tap ray must be on this same object.
        CurCamera = this.GetComponent<Camera>();
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            //进行Hit测试，如果击中场景物体
            Ray ray = CurCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider == CliderClickBox)
                {

                }
            }
        }
    }
}
