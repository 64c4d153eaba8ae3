/*
 * Fills a licence card from a VentureLicenceSource: the name, the gamer's current head, the
 * licence icon and the privilege lines. The chest button shows only when this is the gamer's
 * current licence and TodayLicenceRewardTimes is 0. Start caches a VentureLicenceController found
 * in the scene.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

public class LicenceInfo : MonoBehaviour
{
    public UILabel TxtLicenceName;

    public UISprite IconHead;

    public UISprite IconLicence;

    public List<UILabel> PrivilegeList;

    public GameObject BtnChest;

    private VentureLicenceSource licenceData;

    public void SetData(VentureLicenceSource data)
    {
        if (data == null) return;
        licenceData = data;
        TxtLicenceName.text = data.Name;
        var avtar = LocalCache.Gamer.Avatar;
        UIHelper.SetGamerHead(IconHead, avtar);
        IconLicence.spriteName = data.Icon;
        // The loop runs over the labels, so PrivilegeTexts needs at least as many entries as
        // PrivilegeList.
        for (var i = 0; i < PrivilegeList.Count; i++)
        {
            if (data.PrivilegeTexts[i] != string.Empty)
            {
                PrivilegeList[i].text = _getPrivilegetText(data.PrivilegeTexts[i]);
            }
            else
            {
                PrivilegeList[i].text = string.Empty;
            }

        }

        var reward = LocalCache.Gamer.VentureLicenceID == licenceData.SourceID &&
                     LocalCache.Gamer.TodayLicenceRewardTimes == 0;

        BtnChest.transform.localScale = reward ? Vector3.one : Vector3.zero;
    }

    private VentureLicenceController _controller;

    void Start()
    {
        _controller = FindObjectOfType<VentureLicenceController>();
    }
    string _getPrivilegetText(string source)
    {
        var result = source;
        // Text without "[" is returned unchanged. Otherwise every "[" and "]" is removed while the
        // text between them stays, so "Gain [10] gold" becomes "Gain 10 gold".
        if (result == string.Empty || result.IndexOf("[") == -1) return result;
        result = result.Replace("[", string.Empty);
        result = result.Replace("]", string.Empty);

        return result;
    }
}
