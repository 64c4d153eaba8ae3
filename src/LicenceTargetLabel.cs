/*
 * Shows a target text with a count in the child label "Num". Awake keeps the label's starting
 * colour as the default.
 */
using UnityEngine;

public class LicenceTargetLabel : MonoBehaviour
{

    private UILabel TxtTarget;

    private UILabel TxtNum;

    private Color defaultColor;

    private Color completeColor;


    void Awake()
    {
        TxtTarget = GetComponent<UILabel>();
        TxtNum = transform.FindChild("Num").GetComponent<UILabel>();
        defaultColor = TxtTarget.color;
        completeColor = new Color(144.0f / 255.0f, 115.0f / 255.0f, 80.0f / 255.0f);
    }

    public void SetTarget(string targetText, int currentNum, int sourceNum)
    {
        TxtTarget.text = targetText;
        TxtNum.text = string.Format("（{0}/{1}）", currentNum, sourceNum);
        // The completed colour is used once the current count reaches the target, so 3/5 stays
        // default and 5/5 changes.
        TxtTarget.color = currentNum < sourceNum ? defaultColor : completeColor;
    }

    public void Reset()
    {
        // Clears both texts but leaves the colour as it was.
        TxtTarget.text = string.Empty;
        TxtNum.text = string.Empty;
    }
}
