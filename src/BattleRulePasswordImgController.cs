/*
 * Builds a row of PasswordAmount password images in a UITable and reveals one at random each time
 * the shared SpecialRuleCount rises above the number already shown.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public class BattleRulePasswordImgController : MonoBehaviour
{
    private UITable table;

    public GameObject imgPrefab;

    private UISprite[] sprites;

    public int PasswordAmount;

    private int curPasswordCount;

    private List<int> listNoShow;

    void Awake()
    {
        table = this.GetComponent<UITable>();
    }

    void Start()
    {
        listNoShow = new List<int>();
        curPasswordCount = 0;
        sprites = new UISprite[PasswordAmount];
        for (int i = 0; i < PasswordAmount;i++ )
        {
            GameObject go = GameObject.Instantiate(imgPrefab);
            // Parenting under this transform puts the image in the table; Reposition after the
            // loop lays them all out.
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;

            Transform iconTrans = go.transform.FindChild("Icon");
            sprites[i] = iconTrans.GetComponent<UISprite>();
            // listNoShow holds the slots not yet revealed; each reveal removes one, so no slot is
            // shown twice.
            listNoShow.Add(i);
        }
        table.Reposition();
    }

    public void DoPerFrame()
    {        
        if (curPasswordCount < BattleCache.GetInstance().SpecialRuleCount)
        {
            int rand = MathHelper.GetRandom(0, listNoShow.Count - 1);
            // The sprite name is built from the slot index, so each slot shows its own image
            // whatever the reveal order.
            sprites[listNoShow[rand]].spriteName = "basu2_" + listNoShow[rand];
            listNoShow.RemoveAt(rand);
            curPasswordCount++;
        }
    }
}
