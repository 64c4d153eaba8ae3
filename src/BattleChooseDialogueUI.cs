/*
 * Fills a dialogue choice panel with a title and one button per option.
 */
using Destiny.Game;
using UnityEngine;

public class BattleChooseDialogueUI : MonoBehaviour
{
    public UILabel LabelTitle;
    public UIGrid GridButton;

    /// <summary>
    /// 显示选择对白按钮
    /// </summary>
    public void SetData(string title, string select)
    {
        LabelTitle.text = title;
        // Each semicolon-separated entry becomes one item with its zero-based index; for example
        // "a;b" gives items 0 and 1, and an empty string still yields one empty item.
        string[] arrSelect = select.Split(';');
        int iCount = arrSelect.Length;
        Transform trans;
        for (int i = 0; i < iCount; i++)
        {
            trans = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIChooseItem, Vector3.zero, string.Empty, 0, 0);
            trans.parent = GridButton.transform;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            BattleChooseDialogueItem chooseItem = trans.GetComponent<BattleChooseDialogueItem>();
            chooseItem.SetData(arrSelect[i], i);
            // The grid is repositioned after every added item rather than once at the end.
            GridButton.Reposition();
        }
    }
}
