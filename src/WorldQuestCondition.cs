/*
 * Shows a world quest condition string in a label.
 */
using UnityEngine;

public class WorldQuestCondition : MonoBehaviour 
{
    public UILabel txtCondition;

    public void RenewData(string condition)
    {
        this.txtCondition.text = condition;
    }
}
