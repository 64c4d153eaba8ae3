/*
 * Displays the icon and name of a dungeon and plays the dungeon-open sound when it starts.
 * DontDestroyOnLoad keeps the object across scene loads.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DungeonOpenContent : EffectAnimator
{
    #region UI
    public UISprite Icon;
    public UILabel NameTxt;
    #endregion

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    public void SetData(SecretLandSource data)
    {
        // Null data leaves the previous icon and name unchanged.
        if (data == null)
        {
            return;
        }
        UIHelper.SetIcon(Icon, data.Icon, "icon_region");
        NameTxt.text = data.Name;
    }

    private void Start()
    {
        /*-------Sound-------*/
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.DungeonOpen, false, string.Empty);


    }
}
