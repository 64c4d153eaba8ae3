/*
 * Stacks destiny-use notices in battle. Each UseDestiny call first tells every notice already
 * shown to play its move, then creates a new notice of the given type from the info and tracks it.
 */
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;
using Destiny;

public class BattleDestinyUseUI : MonoBehaviour
{
    List<BattleDestinyUseUIItem> listItem;

    private void Start()
    {
        listItem = new List<BattleDestinyUseUIItem>();
    }

    public void UseDestiny(DestinyUseInfo info,int type)
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].PlayMove();
        }
        Transform trans = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIUseDestinyInfo, Vector3.zero, type:type);
        BattleDestinyUseUIItem item = trans.GetComponent<BattleDestinyUseUIItem>();
        item.SetData(info);
        listItem.Add(item);
    }

    void Update()
    {
        // Walks backwards so that RemoveAt never shifts an entry that has not been checked yet;
        // destroyed Unity objects compare equal to null here.
        for (int i = listItem.Count-1; i >= 0; i--)
        {
            if (listItem[i] == null)
            {
                listItem.RemoveAt(i);
            }
        }
    }

}

public class DestinyUseInfo
{
    public string DestinyName;
    public string Icon;
    public int ColorType;
    public string ControllerName;
    public bool IsSpecial;
    public int Index;

}
