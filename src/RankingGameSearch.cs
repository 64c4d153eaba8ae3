/*
 * Shows a 60-second matchmaking countdown and cancels the search through the controller when time
 * runs out or the cancel button is pressed.
 */
using UnityEngine;
using Destiny;

public class RankingGameSearch:MonoBehaviour
{
    public UILabel LblLeftTime;
    public GameObject BtnCancel;

    private float endTime;

    private RankingGameWindowController controller;

    void Awake()
    {
        // A huge end time stands for "not started": Update sees more than 9999 seconds left and
        // hides the panel until SetStart sets a real deadline.
        endTime = int.MaxValue;
    }

    void Start()
    {
        UIEventListener.Get(BtnCancel).onClick = OnClickCancel;
    }

    public void SetStart(RankingGameWindowController ctr)
    {
        controller = ctr;
        endTime = Time.realtimeSinceStartup + 60;
    }

    void Update()
    {
        if(endTime-Time.realtimeSinceStartup>9999)
        {
            gameObject.SetActive(false);
            return;
        }

        LblLeftTime.text = TranslationHelper.Translate("Msg_YJDDSJ") + TimeHelper.GetRemainTimeStr3(System.Convert.ToInt32(endTime - Time.realtimeSinceStartup));

        if (endTime< Time.realtimeSinceStartup)
        {
            gameObject.SetActive(false);
            UIManager.ShowTransMessage("Msg_ZSMYZDDSQSHJX");
            if(controller !=null)
            {
                controller.CancelSearch();
            }
        }
    }

    void OnClickCancel(GameObject go)
    {
        gameObject.SetActive(false);
        // controller is set only by SetStart, so this relies on SetStart having run first.
        controller.CancelSearch();
    }

}
