/*
 * Shows one condition text in two styles: the done label is scaled to full size when isDone is
 * true, and the pending label is scaled up otherwise. Both labels always hold the same text.
 */
using UnityEngine;

public class QuestLockDescLabel : MonoBehaviour
{
    public Transform DoneConditionObj;
    public Transform ConditionObj;

    public UILabel DoneConditionTxt;
    public UILabel ConditionTxt;

    public void SetData(string condition, bool isDone)
    {
        DoneConditionObj.localScale = !isDone ? Vector3.zero : Vector3.one;
        ConditionObj.localScale = !isDone ? Vector3.one : Vector3.zero;

        DoneConditionTxt.text = condition;
        ConditionTxt.text = condition;
    }
}
