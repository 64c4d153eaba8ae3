/*
 * Groups detail attribute items under one titled table. Call Reset, then AddAttItem for each item,
 * then Reposition. The board stays hidden unless at least one item was added, and transContrainer
 * is moved into the table only for layout.
 */
using System;
using UnityEngine;

public class GodDetailAttBoard : MonoBehaviour
{
    public UILabel txtTitle;
    public UITable tableOuter;
    public Transform transContrainer;
    
    private int index = 0;

    public void Reset()
    {
        index = 0;
        transContrainer.parent = transform;
        this.SetGOActive(false);
    }

    public void AddAttItem(GodAttrDetailItem item)
    {
        item.Index = index;
        item.transform.parent = tableOuter.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        index++;
    }

    public string Title
    { 
        set { txtTitle.text = value; }
    }

    public void Reposition()
    {
        if (index > 0)
        {
            this.SetGOActive(true);
        }
        transContrainer.parent = tableOuter.transform;
        tableOuter.Reposition();
    }
}
