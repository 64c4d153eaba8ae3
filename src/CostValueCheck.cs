/*
 * Colours and raises a UILabel that shows a needed amount. Awake caches the label with its
 * starting color and depth, and Check turns it red when the need is above what is held and back to
 * the starting color otherwise.
 */
using UnityEngine;

public class CostValueCheck:MonoBehaviour
{
    private UILabel txtLabel;
    private Color defaultColor;
    private int labelDepth;
    void Awake()
    {
        txtLabel = GetComponent<UILabel>();
        defaultColor = txtLabel.color;
        labelDepth = txtLabel.depth;
    }

    public void Check(int needValue, int actualValue, bool changeColor, bool topDepth=true)
    {
        if (txtLabel == null)
            return;

        if (topDepth)
        { 
            // The depth is raised from the cached value, so repeated calls keep it at start plus
            // 10 instead of adding more each time.
            txtLabel.depth = labelDepth + 10;
        }

        if (changeColor)
        {    
            // Needing 100 while holding 40 turns it red; holding 100 or more restores the default
            // color.
            txtLabel.color = needValue > actualValue ? Color.red : defaultColor;
        }
    }
}
