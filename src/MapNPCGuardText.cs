/*
 * Shows a countdown label for the current NPC guard. Awake destroys the object when there is no
 * guard data or guard source; otherwise it caches the guarded mob name and end time and fills the
 * text at once. FixedUpdate then rebuilds the text each physics step and destroys the object once
 * server time passes the end time.
 */
using System;
using Destiny.Framework;
using UnityEngine;

public class MapNPCGuardText : MonoBehaviour
{
    public UILabel LblText;

    public DateTime EndTime;
    public string GuardMobName;
    public string GuardEndName;

    void Awake()
    {
        if(LocalCache.CurrentNPCGuardData==null)
        {
            Destroy(gameObject);
            return;
        }

        var guard = SourceCache<Destiny.Game.NPCGuardSource>.GetSource(LocalCache.CurrentNPCGuardData.GuardID);
        if(guard==null)
        {
            Destroy(gameObject);
            return;
        }

        var mob = SourceCache<Destiny.Game.NPCSource>.GetSource(guard.NPCID);
        GuardMobName = mob.Mob.Name;

        EndTime = LocalCache.CurrentNPCGuardData.EndMoveTime;
        FixedUpdate();
    }

    void FixedUpdate()
    {
        transform.localPosition = Vector3.zero;
        // The remaining seconds are truncated to int and can be negative on the step when the end
        // time has passed, because the destroy check runs after the text is set.
        string str = TimeHelper.GetRemainTimeStr2(((int)(EndTime - TimeHelper.GetServerTime()).TotalSeconds));
        LblText.text =
            string.Empty +TranslationHelper.Translate("Msg_JL") +""+ GuardMobName +""+ TranslationHelper.Translate("Msg_DDMDD")+ "  [ffc000]" + str + "[-]";
        if(EndTime < TimeHelper.GetServerTime())
        {
            Destroy(gameObject);
        }
    }
}
