/*
 * Shows the technology given to RenewData. Confirm sends an upgrade request with its ID and hides
 * the panel, as the close button does.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Researching a technology not learned yet: what it is, and the button that learns it.
/// </summary>
public class TechnologyActiveContent : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtDesc;
    public GameObject BtnConfirm;
    public GameObject BtnClose;

    private TechnologySource _data;

    void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(BtnClose).onClick = go => NGUITools.SetActive(gameObject, false);
    }

    public void RenewData(TechnologySource data)
    {
        _data = data;
        TxtName.text = data.Name;
        TxtDesc.text = data.Description;
    }

    void OnConfirmClick(GameObject go)
    {
        // A click before any RenewData finds no technology and sends nothing.
        if (_data == null) return;
        ClientHelper.SendRequest(this, GameRequestType.UpgradeTechnology, _data.TechnologyID);
        // Hidden at once, without waiting for the server's answer.
        NGUITools.SetActive(gameObject, false);
    }
}
