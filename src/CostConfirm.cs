/*
 * Fills a cost confirmation panel: Awake finds the three child widgets by name, and SetData then
 * writes the message text, the sprite for the cost type and the amount.
 */
using Destiny.Game;
using UnityEngine;

public class CostConfirm : MonoBehaviour
{
    UILabel ContentLabel;
    UISprite CostTypeSprite;
    UILabel CostValueLabel;

    void Awake()
    {
        this.ContentLabel = transform.Find("Content").GetComponent<UILabel>();
        this.CostTypeSprite = transform.Find("CostType").GetComponent<UISprite>();
        this.CostValueLabel = transform.Find("CostValue").GetComponent<UILabel>();
    }

    public void SetData(string content, GameValueType type, int value)
    {
        ContentLabel.text = content;
        CostTypeSprite.spriteName = UIHelper.GetCostTypeSpriteName(type);
        // The amount is prefixed with x, so a value of 5 shows as x5.
        CostValueLabel.text = "x" + value;
    }
}
