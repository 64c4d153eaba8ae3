/*
 * Groups attribute items under one heading. Reset zeroes the count and hides the board, AddAttItem
 * numbers and reparents each item, and Reposition shows the board only if items were added, then
 * lays them out.
 */
using UnityEngine;

public class HeroDetailAttrTypeBoard : MonoBehaviour
{
    public UILabel TitleTxt;
    public UISprite TypeSprite;
    public Transform ItemOuter;

    public Transform Contrainer;
    int index;
    public void Reset()
    {
        index = 0;
        // Contrainer waits under the board while it is filled and is moved under ItemOuter in
        // Reposition, so it joins the table layout.
        Contrainer.parent = transform;
        NGUITools.SetActive(gameObject, false);
    }

    public void AddAttItem(HeroAttrDetailItem item)
    {
        item.Index = index;
        item.transform.parent = ItemOuter;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        index++;
    }

    public void Reposition()
    {
        if (index > 0)
        {
            NGUITools.SetActive(gameObject, true);
        }
        Contrainer.parent = ItemOuter;
        UnityHelper.RepositionUITable(ItemOuter.gameObject);
    }
}
