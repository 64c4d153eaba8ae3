/*
 * Keeps a running total of float bonuses for each gamer ID and enhance type. Init must run first
 * because the table starts out null. Add and GetValueByType both look up the gamer's entry through
 * GetEnhancesByGamerID. Add sums repeated values for the same type, and GetValueByType returns
 * that sum, or 0 when the type was never added.
 */
using Destiny.Framework;
using System.Collections.Generic;


public class AbilityEnhanceManager
{
    static Dictionary<string, Enhances> EnhanceOfGamer = null;

    public static void Init()
    {
        if (EnhanceOfGamer == null)
        {
             EnhanceOfGamer = new Dictionary<string, Enhances>();
        }
        else
        {
           EnhanceOfGamer.Clear();
        }
    }

    public static void Add(string gamerID, EnhanceType type, float value)
    {
        Enhances enhances = GetEnhancesByGamerID(gamerID);
        AddEnhanceModelToEnhances(enhances, type, value);
    }

    /// <summary>
    /// An unknown gamer ID creates and stores an empty Enhances. Even a read through GetValueByType
    /// therefore adds an entry to the table.
    /// </summary>
    static Enhances GetEnhancesByGamerID(string gamerID)
    {
        Enhances enhances = null;

        if (EnhanceOfGamer.ContainsKey(gamerID))
        {
            enhances = EnhanceOfGamer[gamerID];
        }
        else
        {
            enhances = new Enhances();
            EnhanceOfGamer.Add(gamerID, enhances);
        }
        return enhances;
    }

    private static void AddEnhanceModelToEnhances(Enhances enhances, EnhanceType type, float value)
    {
        if (enhances.Enhance.ContainsKey(type))
        {
            // Repeated adds accumulate. For example, adding 0.1 and then 0.2 for the same type
            // leaves 0.3, subject to float rounding.
            enhances.Enhance[type].Value += value;
        }
        else
        {
            EnhanceModel model = new EnhanceModel();
            model.Type = type;
            model.Value = value;
            enhances.Enhance.Add(type, model);
        }
    }

    /// <summary>
    /// Returns the summed value for the type, or 0 when nothing of that type was added for this
    /// gamer.
    /// </summary>
    public static float GetValueByType(string gamerID, EnhanceType type)
    {
        Enhances enhances = GetEnhancesByGamerID(gamerID);
        if (enhances.Enhance.ContainsKey(type))
        {
            return enhances.Enhance[type].Value;
        }
        return 0f;
    }
}

public class Enhances
{
    public Dictionary<EnhanceType, EnhanceModel> Enhance = new Dictionary<EnhanceType, EnhanceModel>();
}

public class EnhanceModel
{
    public EnhanceType Type;
    public float Value;
} 
