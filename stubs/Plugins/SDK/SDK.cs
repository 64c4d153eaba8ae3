// Stand-in for the platform SDK bridge (sign-in, billing and analytics of the store's platform), a component on
// the ClientListener object. No platform service is here: platform login reports that there is none (the Debug
// passport is the login that works), a payment is never made so every order stays unpaid, analytics do nothing.
using UnityEngine;

public class SDK : MonoBehaviour
{
    public static SDK Instance { get; private set; }

    /// <summary>The platform's channel id: none here.</summary>
    public string channel = "";

    void Awake()
    {
        Instance = this;
    }

    public void Login()
    {
        Debug.LogWarning("SDK: no platform login here; log in with the Debug passport.");
    }

    public void CallUserCenter()
    {
        Debug.LogWarning("SDK: no platform user center here.");
    }

    /// <summary>No payment service: the order stays unpaid, and the server never reports it paid.</summary>
    public void DoPay(string orderID, string productID, string productName, string productDesc, int productPrice, int platform)
    {
        Debug.LogWarning("SDK: no payment service here; order " + orderID + " stays unpaid.");
    }

    /// <summary>False: the platform shows no exit dialog, so the game quits by itself.</summary>
    public bool QuitGame()
    {
        return false;
    }

    // Analytics reports: nothing to report to.
    public void InitLoginInfo() { }
    public void EnterServer() { }
    public void UserLogin() { }
    public void CreateGamer() { }
    public void ChangeNickName(string nickName, bool isCreate) { }
    public void ChargeSuccess(string orderID, string type) { }
    public void GamerLevelUp() { }
    public void NoviceOver() { }
    public void EnterShop() { }
    public void CompleteAchivement() { }
    public void TaskChange(string taskType, string taskID, string state, string progress, string taskName) { }
    public void ItemChange(string gain, string reason, string reasonID, string itemType, string itemID, string number, string total) { }
    public void ChangeGold(bool gain, string reason, string reasonID, int number) { }
    public void ChangeRMB(bool gain, string reason, string reasonID, int number) { }
    public void ChangeEnerge(bool gain, string reason, string reasonID, int number) { }
}
