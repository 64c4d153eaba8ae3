/*
 * Wraps one choice in a dialogue menu: Awake hooks the ButtonBase press callback, SetData stores
 * the text and its position, and releasing the button sends that position to
 * ChooseDialogueManager.ChooseOne.
 */
using Destiny.Game;
using UnityEngine;

public class BattleChooseDialogueItem : MonoBehaviour
{
    public UILabel LabelContent;

    private ButtonBase button;
    private int index;

    void Awake()
    {
        button = GetComponent<ButtonBase>();
        button.PressFunc = OnClickChoose;
    }

    public void SetData(string pContent, int pIndex)
    {
        index = pIndex;
        LabelContent.text = pContent;
    }

    private void OnClickChoose(bool isDown)
    {
        if (!isDown)
        {
            ChooseDialogueManager.ChooseOne(index);
        }
    }
}
