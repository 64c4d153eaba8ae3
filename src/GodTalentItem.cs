/*
 * A talent icon that tells a tap from a long press. The press records its start time, and
 * LateUpdate fires OnTalentPress(true) once when the hold passes 500 ms. On release, a shown tip
 * is closed with OnTalentPress(false); otherwise OnTalentClick fires. SetData fills the icon, name
 * and brief from the ability source.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GodTalentItem : MonoBehaviour
{
    public UISprite IconSprite;
    public UILabel NameLabel;
    public GameObject SelectObj;
    public Action<PetTalentData_UI> OnTalentClick;
    public Action<bool, GameObject, PetTalentData_UI> OnTalentPress;
    public UILabel BriefLabel; 

    public PetTalentData_UI talentData;
    public int AbilityID;
    DateTime _pressTime;
    bool hasPress;
    bool showTip;
    void Awake()
    {
        UIEventListener.Get(gameObject).onPress = onIconPress;
    }

    public void SetData(PetTalentData_UI data)
    {
        // Null data, or data without a source, leaves the previous contents and AbilityID in
        // place.
        if (data == null || data.TalentSource==null)
            return;
        talentData = data;
        AbilityID = data.TalentSource.AbilityID;
        var ss = SourceCache<AbilitySource>.GetSource(data.TalentSource.AbilityID);
        // A null Talent means the pet has not learned it, so SelectObj stays hidden.
        bool isLocked = data.Talent == null;
        // Uses the fallback sprite "S_382" when the ability source is missing.
        UIHelper.SetIcon(IconSprite, ss != null ? ss.Icon : string.Empty, "S_382");
        NameLabel.text = ss == null ? string.Empty : ss.Name;
        if (BriefLabel != null)
        {
            BriefLabel.text = data.TalentSource.Brief;
        }
 
        NGUITools.SetActive(SelectObj, !isLocked);
    }

    void LateUpdate()
    {
        if (hasPress)
        {
            // The showTip check makes the tip fire only once per hold, even though LateUpdate runs
            // every frame.
            if ((DateTime.Now - _pressTime).TotalMilliseconds > 500 && !showTip)
            {
                showTip = true;
                if (OnTalentPress != null)
                {
                    OnTalentPress(true, IconSprite.gameObject, talentData);
                }
            }
        }
    }

    void onIconPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            hasPress = true;
            _pressTime = DateTime.Now;
        }
        else
        {
            hasPress = false;
            if (showTip)
            {
                if (OnTalentPress != null)
                {
                    OnTalentPress(false, go, talentData);
                }
                // Clearing showTip lets the next press start fresh, and also keeps a long press
                // from counting as a click.
                showTip = false;
            }
            else if (OnTalentClick != null)
            {
                OnTalentClick(talentData);
            }
        }
    }
}
