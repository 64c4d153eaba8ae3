/*
 * Sends the text in the key field as an exchange request when the exchange button is clicked; a
 * null or empty entry sends nothing.
 */
using Destiny.Framework;
using UnityEngine;
/// <summary>
/// 设置界面的兑换码部分
/// </summary>
public class ExchangeContent : MonoBehaviour
{

    public UIInput TxtKeyCode;
	public GameObject BtnExchange;
	void Start ()
	{
		UIEventListener.Get(BtnExchange).onClick = OnExchangeClick;
	}

    private void OnExchangeClick(GameObject go)
    {
        string cdkey = TxtKeyCode.value;
        if (cdkey == null || cdkey == string.Empty)
        {
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.ExchangeCDKey, cdkey);
    }
}
