/*
 * Shows a two-line banner before a fight and holds the arguments needed to open the fight window
 * afterwards. Both lines are picked by the battle mode that FormationHelper reads from the
 * argument array. SetData must run before the start button is clicked, because OnStartClick passes
 * on the stored window type, dependency flag and arguments unchanged.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FightBeginPrompt : MonoBehaviour
{

    public UILabel txtTitle1;
    public UILabel txtTitle2;
    public GameObject btnStart;

    private WindowType _type;
    private bool _isnoDependent;
    private object[] _vars;

    void Start()
    {
        // The click handler is wired in Start, so the button only responds once Unity has run
        // Start on this component.
        UIEventListener.Get(btnStart).onClick = OnStartClick;
    }

    public void SetData(WindowType windowType, bool isNoDependent, params object[] vars)
    {
        _type = windowType;
        _isnoDependent = isNoDependent;
        // The same array is kept so that it can be passed on unchanged when the start button opens
        // the window.
        _vars = vars;
        renewData(vars);
    }

    void renewData(params object[] vars)
    {
        // The mode is read from the same arguments that OnStartClick later forwards, so the banner
        // matches the window it opens.
        BattleMode mode = FormationHelper.GetFormationBattleMode(vars);

        txtTitle1.text = _getTitle1(mode);
        txtTitle2.text = _getTitle2(mode);
    }

    void OnStartClick(GameObject go)
    {
        // Each click opens the window with whatever SetData stored last; if SetData has never run,
        // the default type and a null array are passed.
        WindowManager.OpenWindow(_type, _isnoDependent, _vars);
    }

    #region private

    /// <summary>
    /// Any mode not listed leaves the title empty. Four listed modes use the same key; only Defence
    /// uses a different key and adds a full-width exclamation mark.
    /// </summary>
    private string _getTitle1(BattleMode mode)
    {
        string result = string.Empty;
        switch (mode)
        {
            case BattleMode.ProtectAlliance:
                result = "" + TranslationHelper.Translate("Msg_NJJKSYC") + "";
                break;
            case BattleMode.Defence:
                result = "" + TranslationHelper.Translate("Msg_DRJTXWM") + "！";
                break;
            case BattleMode.FollowAttack:
                result = "" + TranslationHelper.Translate("Msg_NJJKSYC") + "";
                break;
            case BattleMode.QTE:
                result = "" + TranslationHelper.Translate("Msg_NJJKSYC") + "";
                break;
            case BattleMode.FixStone:
                result = "" + TranslationHelper.Translate("Msg_NJJKSYC") + "";
                break;
        }

        return result;
    }

    /// <summary>
    /// Each listed mode has its own key followed by a full-width exclamation mark; an unlisted mode
    /// gives an empty second line.
    /// </summary>
    private string _getTitle2(BattleMode mode)
    {
        string result = string.Empty;
        switch (mode)
        {
            case BattleMode.ProtectAlliance:
                result = "" + TranslationHelper.Translate("Msg_SWYJDZD") + "！";
                break;
            case BattleMode.Defence:
                result = "" + TranslationHelper.Translate("Msg_ZYFS") + "！";
                break;
            case BattleMode.FollowAttack:
                result = "" + TranslationHelper.Translate("Msg_ZJZ") + "！";
                break;
            case BattleMode.QTE:
                result = "" + TranslationHelper.Translate("Msg_TSZD") + "！";
                break;
            case BattleMode.FixStone:
                result = "" + TranslationHelper.Translate("Msg_JKSYGYTMDZD") + "！";
                break;
        }

        return result;
    }

    #endregion
}
