/*
 * Applies stored user settings at startup. Sound and music volumes are stored as integer
 * percentages; on first run they are written with defaults and applied. The outline, push, shock
 * and speed-up flags are read only if already stored, and otherwise the LocalCache values are left
 * as they are. Speed-up is keyed by gamer ID, so LocalCache.Gamer must be set before this runs.
 */
using Destiny.Game;


using UnityEngine;

static public class SettingManager
{
    static public void InitSettingData()
    {
        //sound
        if (!LocalStorage.HasKey(LocalStorageType.SoundSetting, ""))
        {
            // On first run this stores 50 and sets the volume to 0.5, the same result as the
            // stored value divided by 100.
            LocalStorage.Save<int>(LocalStorageType.SoundSetting, 50, "");
            SoundManager.Instance.SetSoundVolume(0.5f);
        }
        else
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.SoundSetting, "");
            // Scales the stored integer to a fraction; for example, 30 gives 30 * 1f / 100 = 0.3.
            // The 1f forces float division, since 30 / 100 in integers would be 0.
            SoundManager.Instance.SetSoundVolume( result * 1f /100 );
        }

        //music
        if (!LocalStorage.HasKey(LocalStorageType.MusicSetting, ""))
        {
            LocalStorage.Save<int>(LocalStorageType.MusicSetting, 30, "");
            SoundManager.Instance.SetMusicVolume(0.3f);
        }
        else
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.MusicSetting, "");
            SoundManager.Instance.SetMusicVolume( result * 1f /100 );
        }

        //outline
        if (LocalStorage.HasKey(LocalStorageType.OutlineSetting, ""))
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.OutlineSetting, "");
            // Any stored value other than 1 turns the option off.
            LocalCache.EnableOutline = result==1?true:false;
        }

        //message push
        if (LocalStorage.HasKey(LocalStorageType.PushSetting, ""))
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.PushSetting, "");
            LocalCache.EnablePushMsg = result==1?true:false;
        }

        //shock
        if (LocalStorage.HasKey(LocalStorageType.ShockSetting, ""))
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.ShockSetting, "");
            LocalCache.EnableShock = result == 1 ? true : false;
        }

        // Unlike the settings above, speed-up is stored under the current gamer's ID, so each
        // account keeps its own value.
        if (LocalStorage.HasKey(LocalStorageType.SpeedUpSetting, LocalCache.Gamer.GamerID))
        {
            var result = (int)LocalStorage.Load<int>(LocalStorageType.SpeedUpSetting, LocalCache.Gamer.GamerID);
            LocalCache.EnableSpeedUp = result == 1 ? true : false;
        }
    }

}
