/*
 * Fills a quest-clear popup that survives scene loads with translated text naming the town whose
 * ID is passed. The town name is wrapped in NGUI colour tags.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
public class QuestClearContent : EffectAnimator
{
    public UILabel DiscriptionLabel;
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    public void RenewData(int townID)
    {
        var town = SourceCache<TownSource>.GetSource(townID);
        // A town ID with no source yields an empty name between the colour tags.
        var townName = town != null ? town.Name : string.Empty;
        DiscriptionLabel.text = TranslationHelper.Translate("Msg_NYJWC") + "[DCA605FF]" + townName + "[-]" + TranslationHelper.Translate("Msg_ZDSYRWL") + "!\n" + TranslationHelper.Translate("Msg_NKYQWXYDDJXZKNDMXLCL");
    }

    [ContextMenu("Test")]
    public void Test()
    {
        RenewData(2);
    }
}
