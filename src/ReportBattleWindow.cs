/*
 * Collects a text report about a battle replay and another player, then sends it as a ReportBattle
 * request. SetReportInfo must run before submit so that the IDs are set, and both buttons destroy
 * the window.
 */
using UnityEngine;
using XLua;
using Destiny;

public class ReportBattleWindow : MonoBehaviour {

    public UIInput contentInput;
    public UILabel showLabel;

    public GameObject cancelBtn;
    public GameObject submitBtn;

    private string targetGamerId;
    private string replayId;


    void Start()
    {
        UIEventListener.Get(cancelBtn).onClick = OnCancelClick;
        UIEventListener.Get(submitBtn).onClick = OnSubmitClick;
    }

    public void SetReportInfo(string targetGamerId, string replayId)
    {
        this.targetGamerId = targetGamerId;
        this.replayId = replayId;
    }

    void Update()
    {
        // Checked every frame, so the hint label shows only while the input is empty.
        if (contentInput.value == string.Empty)
        {
            UnityHelper.SetGOActive(showLabel, true);
        }
        else
        {
            UnityHelper.SetGOActive(showLabel, false);
        }
    }

    void OnCancelClick(GameObject go)
    {
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }

    void OnSubmitClick(GameObject go)
    {
        string content = contentInput.value;
        ClientHelper.SendRequest(this, GameRequestType.ReportBattle, replayId, targetGamerId, content);
        Close();
    }
}
