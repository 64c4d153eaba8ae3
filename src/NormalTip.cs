/*
 * Sets a single description text and reflows the surrounding table.
 */
using UnityEngine;
using Destiny.Game;

public class NormalTip : MonoBehaviour
{
    public UILabel txtDesc;
    public UITable tableOuter;

    public void SetText(string txt)
    {
        txtDesc.text = txt;
        tableOuter.Reposition();
    }
}
