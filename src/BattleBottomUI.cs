using UnityEngine;

public class BattleBottomUI : MonoBehaviour
{
    public bool isPauseBtn;
    public UITable Table;

    private void Start()
    {
        // The pause button is activated only in record playback.
        if (LocalCache.BattleMode == BattleModeEnum.Record)
        {
            if (isPauseBtn)
            {
                gameObject.SetActive(true);
            }
        }
        if (Table != null)
        {
            Table.Reposition();
        }
    }
}
