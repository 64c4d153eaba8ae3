/*
 * Chooses, stores and applies a graphics effect level. On first use, with no stored level, it
 * picks one by matching the normalized device model against a built-in table, falls back to system
 * memory size, and saves the result. The stored level is then mapped to a Unity quality level.
 * Changing the level notifies each non-null bound IEffectConfigUser and, unless told otherwise,
 * saves the new level and reapplies quality settings. GetEffectLevel initializes lazily, so
 * callers need not call Initialize first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class EffectManager
{
    private static int scaleWidth = 0;
    private static int scaleHeight = 0;
    /// <summary>
    /// Level currently in effect; it is set from storage in Initialize or by SetEffectLevel, and
    /// read through GetEffectLevel.
    /// </summary>
    private static EffectLevelType currentType;

    public static void Initialize()
    {
        if (!LocalStorage.HasKey(LocalStorageType.EffectLevel, string.Empty))
        {
            AutoSetEffectLevel();
        }
        // The stored int comes back boxed as object and is unboxed before the enum cast; on a
        // first run, AutoSetEffectLevel has just saved the key.
        object level = LocalStorage.Load<int>(LocalStorageType.EffectLevel, string.Empty);
        currentType = (EffectLevelType)(int)level;
        // Set before SetQualitySetting, whose GetEffectLevel call would otherwise re-enter
        // Initialize.
        hasInitial = true;
        SetDesignContentScale();
        SetQualitySetting();
    }

    /// <summary>
    /// With ignoreQualitySetting true, users are renewed but the stored level and the Unity quality
    /// level stay as they were.
    /// </summary>
    public static void SetEffectLevel(EffectLevelType type, bool ignoreQualitySetting = false)
    {
        currentType = type;

        // Null entries are skipped here rather than removed; UnBind purges them.
        for (int c = 0, max = userList.Count; c < max; c++)
        {
            IEffectConfigUser configUser = userList[c];
            if (configUser == null)
            {
                continue;
            }
            configUser.RenewEffect(type);
        }

        if (!ignoreQualitySetting)
        {
            LocalStorage.Save<int>(LocalStorageType.EffectLevel, (int)type, string.Empty);
            SetDesignContentScale();
            SetQualitySetting();
        }
    }

    public static void Bind(IEffectConfigUser effectConfigUser)
    {
        userList.Add(effectConfigUser);
    }

    public static void UnBind(IEffectConfigUser effectConfigUser)
    {
        userList.Remove(effectConfigUser);
        // Also purges any null entries, which Bind accepts and the renew loop skips.
        userList.RemoveAll((IEffectConfigUser u) => u == null);
    }

    /// <summary>
    /// Duplicates are allowed, and Remove takes out only one occurrence, so a user bound twice
    /// stays bound after one UnBind.
    /// </summary>
    private static List<IEffectConfigUser> userList = new List<IEffectConfigUser>();

    public static void AdvanceLowConfig()
    {
    }

    public static EffectLevelType GetEffectLevel()
    {
        if (!hasInitial)
        {
            Initialize();
        }
        return currentType;
    }

    /// <summary>
    /// Spaces and hyphens are removed and the name is uppercased, the same normalization
    /// AutoSetEffectLevel applies to the device model, so "sm-g9350" is stored as "SMG9350"; the
    /// note argument is not stored.
    /// </summary>
    private static void RegistDevice(string deviceName, EffectLevelType effectLevel, string note = "")
    {
        string checkModelName = deviceName.Replace(" ", string.Empty).Replace("-", string.Empty).ToUpper();
        _effectTable.Add(
            new DeviceModelEffect
            {
                Name = checkModelName,
                EffectLevel = effectLevel
            }
        );
    }

    //编写动态表
    private static List<DeviceModelEffect> _effectTable = new List<DeviceModelEffect>();
    /// <summary>
    /// Order matters because the lookup takes the first entry whose name is a substring of the
    /// device model. "NEXT" therefore matches any model containing NEXT, and "sm-g9350" and
    /// "SM-G9350" both become "SMG9350", so the later entry is never the one found.
    /// </summary>
    private static void _initializeDeviceModelEffecTable()
    {
        //optimal
        RegistDevice("sm-g9350", EffectLevelType.High, "三星S7 Edge");
        RegistDevice("X9077", EffectLevelType.High, "OPPO Find 7 标准版 X9077");
        RegistDevice("OPPO R9tm", EffectLevelType.High, "OPPO R9（全网通）");
        RegistDevice("vivo X6SPlus D", EffectLevelType.High, "vivo X6S Plus（全网通）");
        RegistDevice("vivo X6S A", EffectLevelType.High, "vivo X6S（全网通）");
        RegistDevice("NEXT", EffectLevelType.High, "华为 Mate 8");
        RegistDevice("HUAWEI CRR-UL00", EffectLevelType.High, "华为 MATE S");
        RegistDevice("HUAWEI P8max", EffectLevelType.High, "华为 P8max");
        RegistDevice("EVA-AL10", EffectLevelType.High, "华为 P9");
        RegistDevice("VIE-AL10", EffectLevelType.High, "华为 P9 Plus");
        RegistDevice("PRO 5", EffectLevelType.High, "魅族 PRO 5");
        RegistDevice("SM-A7100", EffectLevelType.High, "三星 Galaxy A7（A7100/全网通）");
        RegistDevice("SM-N9200", EffectLevelType.High, "三星 Galaxy Note 5（SM-N9200）");
        RegistDevice("SM-N9108V", EffectLevelType.High, "三星 Galaxy Note4 移动版（N9108V）");
        RegistDevice("SM-G9280", EffectLevelType.High, "三星 Galaxy S6 Edge +");
        RegistDevice("SM-G9350", EffectLevelType.High, "三星 Galaxy S7 Edge（SM-G9350/全网通）");
        RegistDevice("SM-G930F", EffectLevelType.High, "三星 Galaxy S7 港版（SM-G930F）");
        RegistDevice("SM-G9300", EffectLevelType.High, "三星 Galaxy S7（SM-G9300/全网通）");
        RegistDevice("HTC A9w", EffectLevelType.High, "HTC ONE A9");
        RegistDevice("vivo X6Plus D", EffectLevelType.High, "vivo X6Plus");
        RegistDevice("E6883", EffectLevelType.High, "索尼 Xperia Z5 尊享版 E6883");
        //optimal

        //normal
        RegistDevice("vivo Xplay5A", EffectLevelType.Normal, "vivo Xplay5（全网通）");
        RegistDevice("HUAWEI RIO-TL00", EffectLevelType.Normal, "华为 G7 Plus");
        RegistDevice("HUAWEI GRA-TL00", EffectLevelType.Normal, "华为 P8 移动4G标配版");
        RegistDevice("ATH-AL00", EffectLevelType.Normal, "华为 荣耀 7i");
        RegistDevice("MX5", EffectLevelType.Normal, "魅族 MX5 公开版");
        RegistDevice("SM-A5108", EffectLevelType.Normal, "三星 Galaxy A5 2016（A5108/移动4G）");
        RegistDevice("SM-G9006W", EffectLevelType.Normal, "三星 Galaxy S5 联通版（G9006W）");
        RegistDevice("MI 4C", EffectLevelType.Normal, "小米 4 电信版");
        RegistDevice("HTC X9u", EffectLevelType.Normal, "HTC One X9（公开版）");
        RegistDevice("Nexus 6", EffectLevelType.Normal, "Moto Nexus 6港版");
        RegistDevice("R8207", EffectLevelType.Normal, "OPPO R1C（R8207/移动4G）");
        RegistDevice("vivo X6D", EffectLevelType.Normal, "vivo X6D");
        RegistDevice("vivo Y35", EffectLevelType.Normal, "vivo Y35L 移动4G");
        RegistDevice("SM801", EffectLevelType.Normal, "锤子 T2");
        RegistDevice("GN9010", EffectLevelType.Normal, "金立 S6");
        RegistDevice("Coolpad A8-930", EffectLevelType.Normal, "酷派 锋尚Max");
        RegistDevice("Lenovo X3c50", EffectLevelType.Normal, "联想 乐檬 X3");
        RegistDevice("NX508J", EffectLevelType.Normal, "努比亚 Z9");
        //normal

        //low
        RegistDevice("samsung SM-C5000", EffectLevelType.Low, "三星 Galaxy X5");
        RegistDevice("Xiaomi MI 3", EffectLevelType.Low, "小米3");
        //low
    }

    public static void SetDesignContentScale()
    {
    }

    //根据机型来指定特效等级
    private static void AutoSetEffectLevel()
    {
        //构造机型测试表
        _initializeDeviceModelEffecTable();

        // A device reporting "SM-G9350 " becomes "SMG9350" and matches, while the row "samsung
        // SM-C5000", stored as "SAMSUNGSMC5000", only matches models that contain that whole
        // string.
        string checkModelName = SystemInfo.deviceModel.Replace(" ", string.Empty).Replace("-", string.Empty).ToUpper();
        DeviceModelEffect reDevice = _effectTable.Find((DeviceModelEffect d) => checkModelName.IndexOf(d.Name) >= 0);
        // Normal is kept if the memory query throws.
        EffectLevelType autoEffectLevel = EffectLevelType.Normal;
        if (reDevice != null)
        {
            autoEffectLevel = reDevice.EffectLevel;
        }
        else
        {
            //未匹配

            //1.先采用内存解决。
            try
            {
                // Unity reports this in megabytes: 2048 gives Low, 3072 gives Normal, and 6144
                // gives High.
                int memorySize = SystemInfo.systemMemorySize;

                Debug.Log("获取系统内存:" + memorySize);
                if (memorySize <= 2048)
                {
                    autoEffectLevel = EffectLevelType.Low;
                }
                else if (memorySize <= 4096)
                {
                    autoEffectLevel = EffectLevelType.Normal;
                }
                else
                {
                    autoEffectLevel = EffectLevelType.High;
                }
            }
            catch (System.Exception e)
            {
                Logger.Log(e.ToString());
            }
        }
        LocalStorage.Save<int>(LocalStorageType.EffectLevel, (int)autoEffectLevel, string.Empty);
        // The table is dropped after one lookup; a later call rebuilds it from scratch.
        _effectTable = new List<DeviceModelEffect>();
    }

    /// <summary>
    /// Maps High, Normal and Low to indices 2, 1 and 0 in the project's quality list, passing true
    /// so expensive changes such as anti-aliasing apply at once; any other value leaves the quality
    /// unchanged.
    /// </summary>
    public static void SetQualitySetting()
    {
        // This call can run Initialize if it has not run yet.
        EffectLevelType effect = GetEffectLevel();
        switch (effect)
        {
            case EffectLevelType.High:
                QualitySettings.SetQualityLevel(2, true);
                break;
            case EffectLevelType.Normal:
                QualitySettings.SetQualityLevel(1, true);
                break;
            case EffectLevelType.Low:
                QualitySettings.SetQualityLevel(0, true);
                break;
        }
    }

    private static Vector2 originalDesignSize = Vector2.zero;
    private static bool hasInitial = false;

}

/// <summary>
/// One row of the device table: Name holds the normalized model string that is matched as a
/// substring of the device model.
/// </summary>
public class DeviceModelEffect
{
    public string Name;
    public EffectLevelType EffectLevel;
}
