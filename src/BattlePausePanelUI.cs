/*
 * Loads the battle pause panel's settings from LocalStorage on Start and writes them back when the
 * player changes a control. Sound and music volumes are stored as whole percentages, the effect
 * level as an index into BattleEffectLevels, and each damage, heal or status number toggle as 1 or
 * 0. Every value read or saved is also copied into the static BattleSetting fields, so other
 * battle code can read it without this panel.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using UnityEngine;

public class BattlePausePanelUI : MonoBehaviour
{
    public UISlider SliderSound;

    public UISlider SliderMusic;

    public List<UIToggle> BattleEffectLevels;

    public List<UIToggle> JumpTexts;

    public GameObject GoBtnStatistic;

    private void Start()
    {
        // A stored 75 becomes 0.75 for both the slider and the sound manager. With no saved key,
        // the slider keeps its scene value and the volume is left untouched.
        if (LocalStorage.HasKey(LocalStorageType.SoundSetting))
        {
            int value = (int)LocalStorage.Load<int>(LocalStorageType.SoundSetting);
            float sound = value / 100f;
            SliderSound.value = sound;
            SoundManager.Instance.SetSoundVolume(sound);
        }

        if (LocalStorage.HasKey(LocalStorageType.MusicSetting))
        {
            int value = (int)LocalStorage.Load<int>(LocalStorageType.MusicSetting);
            float music = value / 100f;
            SliderMusic.value = music;
            SoundManager.Instance.SetMusicVolume(music);
        }

        GetBattleEffectLevel();

        GetJumpText();
    }

    private void GetBattleEffectLevel()
    {
        // Level 2 is the default when nothing is stored. The level selects the toggle that starts
        // active, so it must be a valid index into BattleEffectLevels.
        BattleSetting.BattleEffectLevel = 2;
        if (LocalStorage.HasKey(LocalStorageType.BattleEffectLevel))
        {
            BattleSetting.BattleEffectLevel = (int)LocalStorage.Load<int>(LocalStorageType.BattleEffectLevel);
        }

        BattleEffectLevels[BattleSetting.BattleEffectLevel].startsActive = true;
    }

    private void GetJumpText()
    {
        BattleSetting.JumpText_Our_Damage = true;
        if (LocalStorage.HasKey(LocalStorageType.JumpText_Our_Damage))
        {
            // Any nonzero stored value reads as on, and with no key the default stays on. The same
            // pattern repeats for the other four toggles, whose positions in JumpTexts are fixed
            // from 0 to 4.
            int ret = (int)LocalStorage.Load<int>(LocalStorageType.JumpText_Our_Damage) == 0 ? 0 : 1;
            BattleSetting.JumpText_Our_Damage = ret != 0;
        }

        JumpTexts[0].value = BattleSetting.JumpText_Our_Damage;

        BattleSetting.JumpText_Our_Heal = true;
        if (LocalStorage.HasKey(LocalStorageType.JumpText_Our_Heal))
        {
            int ret = (int)LocalStorage.Load<int>(LocalStorageType.JumpText_Our_Heal) == 0 ? 0 : 1;
            BattleSetting.JumpText_Our_Heal = ret != 0;
        }

        JumpTexts[1].value = BattleSetting.JumpText_Our_Heal;

        BattleSetting.JumpText_Enemy_Damage = true;
        if (LocalStorage.HasKey(LocalStorageType.JumpText_Enemy_Damage))
        {
            int ret = (int)LocalStorage.Load<int>(LocalStorageType.JumpText_Enemy_Damage) == 0 ? 0 : 1;
            BattleSetting.JumpText_Enemy_Damage = ret != 0;
        }

        JumpTexts[2].value = BattleSetting.JumpText_Enemy_Damage;

        BattleSetting.JumpText_Enemy_Heal = true;
        if (LocalStorage.HasKey(LocalStorageType.JumpText_Enemy_Heal))
        {
            int ret = (int)LocalStorage.Load<int>(LocalStorageType.JumpText_Enemy_Heal) == 0 ? 0 : 1;
            BattleSetting.JumpText_Enemy_Heal = ret != 0;
        }

        JumpTexts[3].value = BattleSetting.JumpText_Enemy_Heal;

        BattleSetting.JumpText_Status_Effect = true;
        if (LocalStorage.HasKey(LocalStorageType.JumpText_Status_Effect))
        {
            int ret = (int)LocalStorage.Load<int>(LocalStorageType.JumpText_Status_Effect) == 0 ? 0 : 1;
            BattleSetting.JumpText_Status_Effect = ret != 0;
        }

        JumpTexts[4].value = BattleSetting.JumpText_Status_Effect;
    }

    private void OnClickStatistic(GameObject go)
    {
        UIContainer.Instance.StatisticMain.Show(gameObject);
    }

    /// <summary>
    /// The first toggle found on sets the level. If none is on, nothing is saved and BattleSetting
    /// keeps its previous level.
    /// </summary>
    public void SaveBattleEffect()
    {
        bool save = false;
        for (int i = 0, len = BattleEffectLevels.Count; i < len; i++)
        {
            if (BattleEffectLevels[i].value)
            {
                BattleSetting.BattleEffectLevel = i;

                save = true;

                break;
            }
        }

        if (save)
        {
            LocalStorage.Save<int>(LocalStorageType.BattleEffectLevel, BattleSetting.BattleEffectLevel);
        }
    }

    /// <summary>
    /// Each Save method pairs with one JumpTexts index and stores the toggle as 1 or 0, the form
    /// GetJumpText reads back.
    /// </summary>
    public void SaveJumpText_Our_Damage()
    {
        BattleSetting.JumpText_Our_Damage = JumpTexts[0].value;
        LocalStorage.Save<int>(LocalStorageType.JumpText_Our_Damage, BattleSetting.JumpText_Our_Damage ? 1 : 0);
    }

    public void SaveJumpText_Our_Heal()
    {
        BattleSetting.JumpText_Our_Heal = JumpTexts[1].value;
        LocalStorage.Save<int>(LocalStorageType.JumpText_Our_Heal, BattleSetting.JumpText_Our_Heal ? 1 : 0);
    }

    public void SaveJumpText_Enemy_Damage()
    {
        BattleSetting.JumpText_Enemy_Damage = JumpTexts[2].value;
        LocalStorage.Save<int>(LocalStorageType.JumpText_Enemy_Damage, BattleSetting.JumpText_Enemy_Damage ? 1 : 0);
    }

    public void SaveJumpText_Enemy_Heal()
    {
        BattleSetting.JumpText_Enemy_Heal = JumpTexts[3].value;
        LocalStorage.Save<int>(LocalStorageType.JumpText_Enemy_Heal, BattleSetting.JumpText_Enemy_Heal ? 1 : 0);
    }

    public void SaveJumpText_Status_Effect()
    {
        BattleSetting.JumpText_Status_Effect = JumpTexts[4].value;
        LocalStorage.Save<int>(LocalStorageType.JumpText_Status_Effect, BattleSetting.JumpText_Status_Effect ? 1 : 0);
    }
}

/// <summary>
/// Static battle display settings shared by the scene. Until BattlePausePanelUI loads or saves
/// them, they keep the C# defaults of 0 and false.
/// </summary>
public class BattleSetting
{
    public static int BattleEffectLevel;

    public static bool JumpText_Our_Damage;

    public static bool JumpText_Our_Heal;

    public static bool JumpText_Enemy_Damage;

    public static bool JumpText_Enemy_Heal;

    public static bool JumpText_Status_Effect;
}
