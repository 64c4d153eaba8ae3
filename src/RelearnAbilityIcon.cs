/*
 * Draws one ability cell of the relearn display. SetData shows an ability source. Three overlays
 * (a dark mask, a light highlight and a current-ability label) are shown or hidden by scaling them
 * to one or zero. PlayAni and PlayResultState light the cell, OnShineStart removes the mask, and
 * OnShineEnd darkens the cell again before raising OnShineEndAction. Pressing the icon shows an
 * ability tip, and releasing it hides the tip.
 */
using Destiny.Game;

public class RelearnAbilityIcon : UnityEngine.MonoBehaviour
{
    public AbilityIcon icon;

    public UILabel txtCurSign;

    public UISprite spLight;

    public UISprite spDark;

    public System.Action<RelearnAbilityIcon> OnShineEndAction;

    private AbilitySource mAbility;

    private void Start()
    {
        txtCurSign.text = TranslationHelper.Translate("Msg_DQJNn");
        icon.OnIconPress = OnAbilityPress;
    }

    public void SetData(AbilitySource data, bool isCurrent)
    {
        mAbility = data;
        icon.SetAbilityData(data);
        // Cells that are not current start darkened, and only the current cell shows the label.
        IsGray = !isCurrent;
        IsLight = false;
        IsCurrent = isCurrent;
    }

    public void PlayAni()
    {
        IsGray = false;
        IsLight = true;
    }

    public void PlayResultState()
    {
        IsGray = false;
        IsLight = true;
    }

    public void OnShineStart()
    {
        IsGray = false;
    }

    public void OnShineEnd()
    {
        IsGray = true;
        IsLight = false;
        if (OnShineEndAction != null)
        {
            // Passes this cell back so the listener knows which cell finished.
            OnShineEndAction(this);
        }
    }

    private void OnAbilityPress(bool isPress, Ability_UI ability, UnityEngine.GameObject go)
    {
        if (isPress)
        {
            Tip.ShowAbilityTip(ability, go);
        }
        else
        {
            Tip.Hide();
        }
    }

    public bool IsGray
    {
        set
        {
            // Visibility is switched through scale, so the sprite's GameObject stays active.
            spDark.transform.localScale = value ? UnityEngine.Vector3.one : UnityEngine.Vector3.zero;
        }
    }

    public bool IsLight
    {
        set
        {
            spLight.transform.localScale = value ? UnityEngine.Vector3.one : UnityEngine.Vector3.zero;
        }
    }

    public bool IsCurrent
    {
        set
        {
            txtCurSign.transform.localScale = value ? UnityEngine.Vector3.one : UnityEngine.Vector3.zero;
        }
    }

    public int AbilityID
    {
        get
        {
            // Returns 0 until SetData has supplied a source.
            return mAbility == null ? 0 : mAbility.AbilityID;
        }
    }
}
