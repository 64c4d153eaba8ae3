/*
 * A system-unlock popup built on EffectAnimator. It fills an icon, name and description, and plays
 * the unlock sound when opening starts instead of the base sound. On enable and disable it reports
 * a PopupContent window opening and closing to WindowManager listeners, which collapses the bottom
 * bar's extra board.
 */
using Destiny.Game;
using UnityEngine;

public class SystemOpenContent : EffectAnimator
{
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtDesc;

    protected override void Awake()
    {
        base.Awake();
        this.NeedSound = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Invoked only when the delegate has subscribers, since calling a null delegate would
        // throw.
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
    }

    public void RenewData(SystemLockSource data, string desc)
    {
        if (data == null) return;

        // The fallback sprite name is used when the source icon cannot be set; a null source
        // leaves all fields unchanged.
        UIHelper.SetIcon(spIcon, data.Icon,"button_system_set_off");
        txtName.text = data.Name;
        txtDesc.text = desc;
       
    }

    public override void OnOpenStart()
    {
        base.OnOpenStart();
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SystemUnlock, false);
    }
}
