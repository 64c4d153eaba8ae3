/*
 * Shows the privileges a venture licence unlocks. SetData loads the licence source by id and adds
 * one UnlockLabel for each non-empty privilege text under PrivilegeListOuter, then repositions
 * that table. Once the close animation ends, Notify.Close is called on the panel.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class LicenceUpContent : EffectAnimator
{
    public Transform PrivilegeListOuter;

    public void SetData(int licenceId)
    {
        VentureLicenceSource licenceSource = SourceCache<VentureLicenceSource>.GetSource(licenceId);
        List<string> unlockTextList = licenceSource.PrivilegeTexts;

        for (int i = 0; i < unlockTextList.Count; i++)
        {
            // Empty entries produce no label.
            if (unlockTextList[i] == string.Empty)
                continue;

            UnlockLabel ul = _getUnlockLabel();
            ul.SetText(_getUnockText(unlockTextList[i]));
        }

        UnityHelper.RepositionUITable(PrivilegeListOuter.gameObject);
    }

    /// <summary>
    /// Returns the text between the first "[" and the next "]", e.g. "Gain [Extra slot] now"
    /// becomes "Extra slot"; text without "[" comes back unchanged.
    /// </summary>
    private string _getUnockText(string source)
    {
        string result = source;

        if (result == string.Empty || result.IndexOf("[") == -1)
        {
            return result;
        }

        result = result.Substring(source.IndexOf("[") + 1);
        result = result.Substring(0, result.IndexOf("]"));

        return result;
    }

    private UnlockLabel _getUnlockLabel()
    {
        // Each call instantiates a new label; nothing is pooled or reused here.
        GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/UnlockLabel");

        go.transform.parent = PrivilegeListOuter;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        return go.GetComponent<UnlockLabel>();
    }

    public override void OnCloseFinished()
    {
        base.OnCloseFinished();
        Notify.Close(this.gameObject);
    }
}
