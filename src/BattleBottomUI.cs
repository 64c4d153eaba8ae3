/*
 * Shows a pause button only in Record battles, and repositions the optional table once at start.
 */
using UnityEngine;

public class BattleBottomUI : MonoBehaviour
{
    public bool isPauseBtn;
    public UITable Table;

    private void Start()
    {
        if (isPauseBtn)
        {
            gameObject.SetActive(LocalCache.BattleMode == BattleModeEnum.Record);
        }
        if (Table != null)
        {
            Table.Reposition();
        }
    }
}
