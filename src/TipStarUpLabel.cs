using UnityEngine;

/// <summary>
/// 星级提示控制器
/// </summary>
public class TipStarUpLabel : MonoBehaviour {

    public UILabel txtType;

    public UILabel txtValue;

    public UILabel txtAddValue;

    /// <summary>
    /// 星级属性显示
    /// 类型、属性值、升星属性值
    /// </summary>
    public void SetData(string type, double value, double addValue) {
        txtType.text = type;
        txtValue.text = value.ToString("f2");
        // addValue is the upgraded total, so the difference is shown; for example, 12.5 and 15
        // show "12.50" and "(+2.50)".
        txtAddValue.text = "(+" + (addValue - value).ToString("f2") + ")";
    }

}
