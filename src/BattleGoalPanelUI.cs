/*
 * Builds the battle goal panel. SetData splits the victory and loss strings on '|', and AddContent
 * rebuilds the table with a victory title, a pair of rows per victory condition, a loss title and
 * one row per loss condition. SetVictory marks one victory condition done and lays every row out
 * again.
 */
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;

public class BattleGoalPanelUI : MonoBehaviour
{
    public UILabel lblTitle;
    public UITable conditionTable;

 

    List<string> listVictory;
    List<string> listLose;

    GameObject victoryTitle;
    GameObject loseTitle;

    List<GameObject> listLoseCondition;
    List<GameObject> listVictoryCondition;

    void Awake()
    {
        listVictory = new List<string>();
        listLose = new List<string>();
        listVictoryCondition = new List<GameObject>();
        listLoseCondition = new List<GameObject>();
        lblTitle.text = string.Empty;
    }

    public void Reposition()
    {
        conditionTable.Reposition();
    }

    public void SetData(string victory, string lose)
    {
        lblTitle.text = BattleCache.GetInstance().BattleName;

        // The row lists are emptied before AddContent refills them, so rows from an earlier
        // SetData stay out of SetVictory's indexes.
        listVictoryCondition.Clear();
        listLoseCondition.Clear();

        listVictory.Clear();
        // An empty string still splits into one empty item, so it still gets a row.
        string[] items = victory.Split('|');
        int length = items.Length;
        for (int i = 0; i < length; i++)
        {
            listVictory.Add(items[i]);
        }

        listLose.Clear();
        items = lose.Split('|');
        length = items.Length;
        for (int i = 0; i < length; i++)
        {
            listLose.Add(items[i]);
        }

        AddContent();
    }

    void AddContent()
    {
        List<Transform> childs = conditionTable.GetChildList();
        int length = childs.Count;
        for (int i = 0; i < length; i++)
        {
            // Removes the rows from any earlier build of the table.
            Destroy(childs[i].gameObject);
        }

        // v.y starts at 0 for the victory title and drops by one for each row after it.
        Vector3 v = Vector3.zero;
        
        victoryTitle = BattleUIFactory.CreateBattleUI(BattleUIEnum.Victory_title, v, parent: conditionTable.transform).gameObject;
        length = listVictory.Count;
        for (int i = 0; i < length; i++)
        {
            v.y--;
            // Each victory condition adds an uncompleted row and then a hidden completed row, so
            // condition i owns entries 2i and 2i+1 of listVictoryCondition.
            Transform uncompletedRow = BattleUIFactory.CreateBattleUI(BattleUIEnum.Victory_nocompleted, v, parent: conditionTable.transform); ;
            SetVictoryContent(uncompletedRow, listVictory[i]);
            listVictoryCondition.Add(uncompletedRow.gameObject);
            		
            Transform completedRow =BattleUIFactory.CreateBattleUI(BattleUIEnum.Victory_completed, v, parent: conditionTable.transform);
            completedRow.gameObject.SetActive(false);
            listVictoryCondition.Add(completedRow.gameObject);
        }

        
        v.y--;
        loseTitle = BattleUIFactory.CreateBattleUI(BattleUIEnum.Lose_title, v, parent: conditionTable.transform).gameObject;
        length = listLose.Count;
        for (int i = 0; i < length; i++)
        {
            v.y--;
            Transform btn = BattleUIFactory.CreateBattleUI(BattleUIEnum.Lose_condition, v, parent: conditionTable.transform);
            listLoseCondition.Add(btn.gameObject);
            SetVictoryContent(btn, listLose[i]);
        }
        conditionTable.Reposition();
    }

    void SetVictoryContent(Transform tran, string content)
    {
        BattleUILableItem item = tran.GetComponent<BattleUILableItem>();
        item.SetContent(content);
    }



    /// <summary>
    /// Example: index 1 hides entry 2 and shows entry 3. Positions are then reassigned from 0
    /// downward in list order, hidden rows included, before the table repositions.
    /// </summary>
    public void SetVictory(int index)
    { 
        listVictoryCondition[index * 2].SetActive(false);
        listVictoryCondition[index * 2 + 1].SetActive(true);

        Vector3 v = Vector3.zero;
        victoryTitle.transform.localPosition = v;
        int length = listVictoryCondition.Count;
        for (int i = 0; i < length; i++)
        {
            v.y--;
            listVictoryCondition[i].transform.localPosition = v;
        }
        v.y--;
        loseTitle.transform.localPosition = v;
        length = listLoseCondition.Count;
        for (int i = 0; i < length; i++)
        {
            v.y--;
            listLoseCondition[i].transform.localPosition = v;
        }
        conditionTable.Reposition();

    }
}
